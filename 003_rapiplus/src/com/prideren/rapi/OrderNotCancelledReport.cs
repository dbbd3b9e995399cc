/*
 * Adds a not-cancelled size to OrderReport. The extract method reads the base fields, then this
 * report's id and size, and Dump prints the size after the base output.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderNotCancelledReport : OrderReport
  {
    long                        PRI_lNotCancelledSize;
    public long NotCancelledSize
    {
      get { return PRI_lNotCancelledSize; }
      set { PRI_lNotCancelledSize = value; }
    }
    public OrderNotCancelledReport() : base()
    {
      // The size stays 0 until extract fills it.
      PRI_lNotCancelledSize = 0;
    }
    public override void Dump(StringBuilder sb)
    {
      base.Dump(sb);
      sb.AppendFormat(" OrderNotCancelledReport : \n");
      sb.AppendFormat("      Not Cancelled Size : {0}\n", NotCancelledSize);
    }
    internal override void extract(REngine oEngine, OMNM oNM, int iType)
    {
      base.extract(oEngine, oNM, iType);
      // This is read after base.extract, so it replaces any ReportId the base class set.
      ReportId = oNM.OMgetDataString(10338, 0);
      Utils.extractInt64(oNM, 10335, 0, 0, out PRI_lNotCancelledSize);
    }
  }
}
