using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // takes the price reference data replies into the engine's cache, then redoes what waited for them
    internal class PriceRefDataRqCb : BaseRqCb
    {
        public PriceRefDataRqCb(BaseConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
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
                Utils.extractInt32(oNM, Fields.COMMON_USE_RESPONSE_STATUS, 0, 0, out oPrd.PRO_iRpCode);
                if (double.IsNaN(oPrd.FtoqPrice) && oPrd.PRO_iRpCode == 0)
                {
                    oPrd.PRO_iRpCode = OMErrors.OM_NOEXIST;
                }
                oPrd.PRO_eRqState = RqState.RpRcvd;
            }
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            PriceRefDataRqCtx oCtx = (PriceRefDataRqCtx)oContext;
            PriceRefData oPrd = null;

            foreach (KeyValuePair<string, PriceRefData> oKvp in oCtx.PRO_oPrdDict)
            {
                if (PRO_oEngine.TryGetPrd(oKvp.Key, out oPrd))
                {
                    lock (oPrd)
                    {
                        if (oPrd.PRO_eRqState != RqState.RpRcvd)
                        {
                            // no data for it in the reply
                            oPrd.PRO_iRpCode = (iRpCode != 0) ? iRpCode : OMErrors.OM_NOEXIST;
                            oPrd.PRO_eRqState = RqState.RpRcvd;
                        }
                    }
                }
            }

            oCtx.redo();
        }
    }
}
