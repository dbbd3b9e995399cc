namespace com.prideren.rapi
{
    // context of a strategy definition request: the strategy being gathered
    internal class MrvStrategyRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal StrategyInfo PRO_oInfo;

        protected internal MrvStrategyRqCtx(MdConn oConn, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new StrategyInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
