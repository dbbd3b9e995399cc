namespace com.prideren.rapi
{
    // context of an equity option strategy list request: the answer being gathered
    internal class MrvEquityOptionStrategyRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal EquityOptionStrategyListInfo PRO_oInfo;

        protected internal MrvEquityOptionStrategyRqCtx(MdConn oConn, string sExch, string sUnderlying,
            string sStrat, string sExp, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new EquityOptionStrategyListInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
