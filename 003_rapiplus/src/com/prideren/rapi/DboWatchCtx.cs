using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // context of a depth-by-order watch for one instrument (and optionally one feed price)
    internal class DboWatchCtx
    {
        private string PRI_sKey;
        private object PRI_oUserCtx;
        private PriceRefData PRI_oPrd;
        private WatchInfo PRI_oWatch;

        public DboWatchCtx(MdConn oConn, string sExch, string sSym, string sFeedPrice, object oUserCtx)
        {
            PRI_oUserCtx = oUserCtx;
            PRI_sKey = buildKey(sExch, sSym, sFeedPrice, oUserCtx);
        }

        public static string buildKey(string sExch, string sSym, string sFeedPrice, object oUserCtx)
        {
            return Utils.getHash(new string[] { sExch, sSym, sFeedPrice,
                (oUserCtx == null) ? "null" : oUserCtx.ToString() });
        }

        public string Key
        {
            get { return PRI_sKey; }
        }

        public object Context
        {
            get { return PRI_oUserCtx; }
        }

        public PriceRefData Prd
        {
            get { return PRI_oPrd; }
            set { PRI_oPrd = value; }
        }

        public WatchInfo Watch
        {
            get { return PRI_oWatch; }
            set { PRI_oWatch = value; }
        }
    }
}
