/*
 * Pairs a watch with the user object supplied at construction; that object is copied into each
 * TradeRouteInfo that TradeRouteWatchCb delivers.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    class TradeRouteWatchCtx
    {
        private WatchInfo PRI_oWatch;
        private object    PRI_oUserCtx;

        public WatchInfo Watch
        {
            get
            {
                return PRI_oWatch;
            }
            set
            {
                PRI_oWatch = value;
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

        public TradeRouteWatchCtx(object oUserCtx)
        {
            // Watch stays null until the setter assigns it.
            PRI_oWatch    = null;            
            PRI_oUserCtx  = oUserCtx;
        }
    }
}
