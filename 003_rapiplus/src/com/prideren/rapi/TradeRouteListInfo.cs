/*
 * Collects TradeRouteInfo entries together with a reply code and user context, and dumps a count
 * header followed by each entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace com.prideren.rapi
{
    public class TradeRouteListInfo
    {
        private List<TradeRouteInfo> PRI_oTradeRoutes;
        private int PRI_iRpCode;
        private object PRI_oUserCtx;

        public Collection<TradeRouteInfo> TradeRoutes
        {
            get
            {                
                // Collection wraps the internal list rather than copying it, so items added
                // through the returned collection land in the list; this is the only way entries
                // get into it.
                return new Collection<TradeRouteInfo>(PRI_oTradeRoutes);
            }
        }

        public int RpCode
        {
            get
            {
                return PRI_iRpCode;
            }
            set
            {
                PRI_iRpCode = value;
            }
        }
        public object Context
        {
            get
            {
                return PRI_oUserCtx;
            }
            set
            {
                PRI_oUserCtx = value;
            }
        }

        public TradeRouteListInfo()
        {
            PRI_oTradeRoutes = new List<TradeRouteInfo>();
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }


        public void Dump(StringBuilder sb)
        {
            // Count is taken through a fresh wrapper over the same list, so it matches the items
            // looped over next.
            sb.AppendFormat(" TradeRouteListInfo : {0} total\n", TradeRoutes.Count);
            sb.AppendFormat("            Context : {0}\n", Context);
            sb.AppendFormat("            Rp Code : {0}\n", RpCode);
            foreach (TradeRouteInfo oInfo in PRI_oTradeRoutes)
            {
                sb.AppendFormat("\n TradeRouteListInfo next item : \n");
                oInfo.Dump(sb);
            }
        }

    }
}
