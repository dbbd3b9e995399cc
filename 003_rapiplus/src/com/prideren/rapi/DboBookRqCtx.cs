namespace com.prideren.rapi
{
    // context of a DBO book rebuild request; redone once its price reference data is there
    internal class DboBookRqCtx : BaseRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal string PRO_sExch;
        protected internal string PRO_sSym;
        protected internal double PRO_dPrice;
        protected internal object PRO_oUserCtx;

        protected internal DboBookRqCtx(MdConn oConn, string sExch, string sSym, double dPrice, object oContext)
        {
            PRO_oConn = oConn;
            PRO_sExch = sExch;
            PRO_sSym = sSym;
            PRO_dPrice = dPrice;
            PRO_oUserCtx = oContext;
        }

        protected internal override void redo()
        {
            PRO_oConn.rebuildDboBook(PRO_sExch, PRO_sSym, PRO_dPrice, PRO_oUserCtx);
        }
    }
}
