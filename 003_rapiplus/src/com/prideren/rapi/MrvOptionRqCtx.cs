namespace com.prideren.rapi
{
    // context of an option list request: the answer being gathered
    internal class MrvOptionRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal OptionListInfo PRO_oInfo;

        protected internal MrvOptionRqCtx(MdConn oConn, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new OptionListInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
