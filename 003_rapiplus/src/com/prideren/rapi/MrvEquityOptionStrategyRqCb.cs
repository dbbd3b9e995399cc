using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of an equity option strategy list request, then an EquityOptionStrategyList callback
    internal class MrvEquityOptionStrategyRqCb : MrvListRqCb
    {
        public MrvEquityOptionStrategyRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            EquityOptionStrategyListInfo oInfo = ((MrvEquityOptionStrategyRqCtx)oContext).PRO_oInfo;

            addValues(oInfo.Exchanges, oNM, FieldIds.MNM_EXCHANGE);
            addValues(oInfo.Underlyings, oNM, FieldIds.MNM_UNDERLYING_SYMBOL);
            addValues(oInfo.StrategyTypes, oNM, FieldIds.MNM_STRATEGY_TYPE);
            addValues(oInfo.Expirations, oNM, FieldIds.MNM_EXPIRATION_DATE);
            addValues(oInfo.Symbols, oNM, FieldIds.MNM_SYMBOL);
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            EquityOptionStrategyListInfo oInfo = ((MrvEquityOptionStrategyRqCtx)oContext).PRO_oInfo;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeEquityOptionStrategyListCb(oInfo);
        }
    }
}
