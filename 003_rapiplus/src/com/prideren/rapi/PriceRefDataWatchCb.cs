using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // keeps a cached price reference data up to date from its watch
    internal class PriceRefDataWatchCb : BaseWatchCb
    {
        public PriceRefDataWatchCb(BaseConn oConn) : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            string sExch = oNM.OMgetDataString(Fields.EXCHANGE, 0);
            string sSym = oNM.OMgetDataString(Fields.SYMBOL, 0);
            PriceRefData oPrd = null;

            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym) ||
                !PRO_oEngine.TryGetPrd(Utils.getHash(sExch, sSym), out oPrd))
            {
                return;
            }

            lock (oPrd)
            {
                oPrd.extract(oNM);
            }
        }
    }
}
