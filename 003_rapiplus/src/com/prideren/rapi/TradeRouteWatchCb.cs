/*
 * Turns each trade route watch message into a TradeRouteInfo tagged with the watch context's user
 * object and hands it to the engine's trade route callback; messages with no context are dropped.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    class TradeRouteWatchCb : BaseWatchCb
    {
        public TradeRouteWatchCb(BaseConn oConn)
            : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            if (null == oContext)
            {
                return;
            }

            // The context must be a TradeRouteWatchCtx; any other type throws
            // InvalidCastException.
            TradeRouteWatchCtx oWatchCtx = (TradeRouteWatchCtx)oContext;
            TradeRouteInfo oInfo = new TradeRouteInfo(oNM);
            oInfo.Context = oWatchCtx.Context;

            PRO_oEngine.invokeTradeRouteCb(oInfo);            
        }  
    }
}
