namespace com.prideren.rapi
{
    // context of a strategy list request: the answer being gathered
    internal class MrvStrategyExRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal StrategyListInfo PRO_oInfo;

        protected internal MrvStrategyExRqCtx(MdConn oConn, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new StrategyListInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
