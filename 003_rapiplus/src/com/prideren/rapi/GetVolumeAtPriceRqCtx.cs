namespace com.prideren.rapi
{
    // context of a volume at price request; redone once its price reference data is there
    internal class GetVolumeAtPriceRqCtx : BaseRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal string PRO_sExch;
        protected internal string PRO_sSym;
        protected internal object PRO_oUserCtx;

        protected internal GetVolumeAtPriceRqCtx(MdConn oConn, string sExch, string sSym, object oContext)
        {
            PRO_oConn = oConn;
            PRO_sExch = sExch;
            PRO_sSym = sSym;
            PRO_oUserCtx = oContext;
        }

        protected internal override void redo()
        {
            PRO_oConn.getVolumeAtPrice(PRO_sExch, PRO_sSym, PRO_oUserCtx);
        }
    }
}
