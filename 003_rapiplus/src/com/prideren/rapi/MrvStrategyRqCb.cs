using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a strategy definition request: the strategy and its legs, then a Strategy callback
    internal class MrvStrategyRqCb : BaseRqCb
    {
        public MrvStrategyRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            StrategyInfo oInfo = ((MrvStrategyRqCtx)oContext).PRO_oInfo;

            if (oNM.OMgetFieldCount(FieldIds.MNM_SYMBOL) > 0)
            {
                oInfo.extract(oNM);
            }
            if (StrategyLegInfo.isMatch(oNM))
            {
                oInfo.Add(new StrategyLegInfo(oNM));
            }
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            StrategyInfo oInfo = ((MrvStrategyRqCtx)oContext).PRO_oInfo;
            if (iRpCode != 0)
            {
                oInfo.RpCode = iRpCode;
            }
            PRO_oEngine.invokeStrategyCb(oInfo);
        }
    }
}
