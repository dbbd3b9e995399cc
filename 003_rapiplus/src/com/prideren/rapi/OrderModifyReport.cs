/*
 * Adds a new size to OrderReport for modify reports. The extract method reads it as a 64-bit
 * integer after the base fields, and Dump prints it after the base dump.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderModifyReport : OrderReport
  {
    long                    PRI_lNewSize;
    public long NewSize
    {
      get { return PRI_lNewSize; }
      set { PRI_lNewSize = value; }
    }
    public OrderModifyReport() : base()
    {
      // A report that is never extracted keeps a new size of 0.
      PRI_lNewSize = 0;
    }
    public override void Dump(StringBuilder sb)
    {
      base.Dump(sb);
      sb.AppendFormat("    OrderModifyReport : \n");
      sb.AppendFormat("             New Size : {0}\n", NewSize);
    }
    internal override void extract(REngine oEngine, OMNM oNM, int iType)
    {
      base.extract(oEngine, oNM, iType);
      // This runs after base.extract, so this ReportId takes precedence.
      ReportId = oNM.OMgetDataString(49244, 0);
      Utils.extractInt64(oNM, 49267, 0, 0, out PRI_lNewSize);
    }
  }
}
