using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // context of a "get_order_book" watch
    internal class GobWatchCtx
    {
        private PriceRefData PRI_oPrd;
        private object PRI_oUserCtx;
        private RqInfo PRI_oRqInfo;
        private WatchInfo PRI_oWatch;

        public GobWatchCtx(PriceRefData oPrd, object oUserCtx)
        {
            PRI_oPrd = oPrd;
            PRI_oUserCtx = oUserCtx;
        }

        public PriceRefData Prd
        {
            get { return PRI_oPrd; }
        }

        public object Context
        {
            get { return PRI_oUserCtx; }
        }

        public RqInfo RqInfo
        {
            get { return PRI_oRqInfo; }
            set { PRI_oRqInfo = value; }
        }

        public WatchInfo Watch
        {
            get { return PRI_oWatch; }
            set { PRI_oWatch = value; }
        }

        public void clearHandles()
        {
            PRI_oWatch = null;
            PRI_oRqInfo = null;
            PRI_oUserCtx = null;
        }
    }
}
