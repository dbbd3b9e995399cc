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

            addValues(oInfo.Exchanges, oNM, 10101);
            addValues(oInfo.Products, oNM, 749);
            addValues(oInfo.StrategyTypes, oNM, 54139);
            addValues(oInfo.Expirations, oNM, 54322);
            addValues(oInfo.Symbols, oNM, 10100);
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
