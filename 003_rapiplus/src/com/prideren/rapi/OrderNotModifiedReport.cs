/*
 * Adds a not-modified size to OrderReport. The extract method reads the base fields first, then
 * this report's own id and a 64-bit size, and Dump appends the size after the base dump.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderNotModifiedReport : OrderReport
  {
    long                    PRI_lNotModifiedSize;
    public long NotModifiedSize
    {
      set { PRI_lNotModifiedSize = value; }
      get { return PRI_lNotModifiedSize; }
    }
    public OrderNotModifiedReport() : base()
    {
      // The default is 0 until extract runs.
      PRI_lNotModifiedSize = 0;
    }
    public override void Dump(StringBuilder sb)
    {
      base.Dump(sb);
      sb.AppendFormat(" OrderNotModifiedReport : \n");
      sb.AppendFormat("      Not Modified Size : {0}\n", NotModifiedSize);
    }
    internal override void extract(REngine oEngine, OMNM oNM, int iType)
    {
      base.extract(oEngine, oNM, iType);
      // This is assigned after base.extract, so this ReportId wins.
      ReportId = oNM.OMgetDataString(49260, 0);
      Utils.extractInt64(oNM, 49254, 0, 0, out PRI_lNotModifiedSize);
    }
  }
}
