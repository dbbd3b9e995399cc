namespace com.prideren.rapi
{
    // context of an instrument-by-underlying request: the answer being gathered
    internal class MrvUnderlyingRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal InstrumentByUnderlyingInfo PRO_oInfo;

        protected internal MrvUnderlyingRqCtx(MdConn oConn, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new InstrumentByUnderlyingInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
