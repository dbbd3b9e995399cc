using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a strategy list request, then a StrategyList callback
    internal class MrvStrategyExRqCb : MrvListRqCb
    {
        public MrvStrategyExRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            StrategyListInfo oInfo = ((MrvStrategyExRqCtx)oContext).PRO_oInfo;

            addValues(oInfo.Exchanges, oNM, FieldIds.MNM_EXCHANGE);
            addValues(oInfo.Products, oNM, FieldIds.MNM_PRODUCT_CODE);
            addValues(oInfo.StrategyTypes, oNM, FieldIds.MNM_STRATEGY_TYPE);
            addValues(oInfo.Expirations, oNM, FieldIds.MNM_EXPIRATION_CCYYMM);
            addValues(oInfo.Symbols, oNM, FieldIds.MNM_SYMBOL);
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            StrategyListInfo oInfo = ((MrvStrategyExRqCtx)oContext).PRO_oInfo;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeStrategyListCb(oInfo);
        }
    }
}
