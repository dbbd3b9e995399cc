/*
 * Adds a rejected size and a replacement-to-follow flag to OrderReport. The extract method reads
 * the base fields, then the id, the size as a 64-bit integer, and the flag, which depends only on
 * whether a field is present. Dump prints both after the base output.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderRejectReport : OrderReport
  {
    long                    PRI_lRejectedSize;
    bool              PRI_bReplacementOrderToFollow;
    /**
      * The number of shares or contracts affecting this report.
      */
    public long RejectedSize
    {
      get { return PRI_lRejectedSize; }
      set { PRI_lRejectedSize = value; }
    }
    public bool ReplacementOrderToFollow
    {
      get { return PRI_bReplacementOrderToFollow; }
      set { PRI_bReplacementOrderToFollow = value; }
    }
    public OrderRejectReport() : base()
    {
      // Both values stay at these defaults until extract runs.
      PRI_lRejectedSize = 0;
      PRI_bReplacementOrderToFollow = false;
    }
    public override void Dump(StringBuilder sb)
    {
      base.Dump(sb);
      sb.AppendFormat("           OrderRejectReport : \n");
      sb.AppendFormat("               Rejected Size : {0}\n", RejectedSize);
      sb.AppendFormat(" Replacement Order To Follow : {0}\n", ReplacementOrderToFollow);
    }
    internal override void extract(REngine oEngine, OMNM oNM, int iType)
    {
      base.extract(oEngine, oNM, iType);
      // This is assigned after base.extract, so it overrides any ReportId the base class set.
      ReportId = oNM.OMgetDataString(10321, 0);
      Utils.extractInt64(oNM, 10318, 0, 0, out PRI_lRejectedSize);
      // Only the presence of field 57152 matters, not its contents. A count of 1 or 3 gives true,
      // and 0 gives false.
      if (oNM.OMgetFieldCount(57152) > 0)
      {
        PRI_bReplacementOrderToFollow = true;
      }
      else
      {
        // This explicit reset means extracting into a reused report cannot leave an earlier true
        // value behind.
        PRI_bReplacementOrderToFollow = false;
      }
    }
  }
}
