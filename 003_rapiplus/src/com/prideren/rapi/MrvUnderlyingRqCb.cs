using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of an instrument-by-underlying request: underlyings, exchanges, expirations and the
    // instruments found, then an InstrumentByUnderlying callback
    internal class MrvUnderlyingRqCb : MrvListRqCb
    {
        public MrvUnderlyingRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            InstrumentByUnderlyingInfo oInfo = ((MrvUnderlyingRqCtx)oContext).PRO_oInfo;

            addValues(oInfo.PRO_oUnderlyingList, oNM, FieldIds.MNM_UNDERLYING_SYMBOL);
            addValues(oInfo.PRO_oExchangeList, oNM, FieldIds.MNM_EXCHANGE);
            addValues(oInfo.PRO_oExpirationCCYYMMList, oNM, FieldIds.MNM_EXPIRATION_DATE);
            if (oNM.OMgetFieldCount(FieldIds.MNM_SYMBOL) > 0)
            {
                oInfo.PRO_oRefDataList.Add(new RefDataInfo(oNM));
            }
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            InstrumentByUnderlyingInfo oInfo = ((MrvUnderlyingRqCtx)oContext).PRO_oInfo;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeInstrumentByUnderlyingCb(oInfo);
        }
    }
}
