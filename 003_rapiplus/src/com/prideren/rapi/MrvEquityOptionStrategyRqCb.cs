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

            addValues(oInfo.Exchanges, oNM, 10101);
            addValues(oInfo.Underlyings, oNM, 1026);
            addValues(oInfo.StrategyTypes, oNM, 54139);
            addValues(oInfo.Expirations, oNM, 67);
            addValues(oInfo.Symbols, oNM, 10100);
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
