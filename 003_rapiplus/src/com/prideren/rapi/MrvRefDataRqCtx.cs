namespace com.prideren.rapi
{
    // context of a reference data request
    internal class MrvRefDataRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal string PRO_sSym;
        protected internal string PRO_sExch;
        protected internal object PRO_oUserCtx;
        protected internal RefDataInfo PRO_oInfo;

        protected internal MrvRefDataRqCtx(MdConn oConn, string sSym, string sExch, object oContext)
        {
            PRO_oConn = oConn;
            PRO_sSym = sSym;
            PRO_sExch = sExch;
            PRO_oUserCtx = oContext;
        }
    }
}
