using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a volume at price request: ends in a VolumeAtPrice callback
    internal class GetVolumeAtPriceRqCb : BaseRqCb
    {
        public GetVolumeAtPriceRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            GetVolumeAtPriceRqCtx oCtx = (GetVolumeAtPriceRqCtx)oContext;
            VolumeAtPriceInfo oInfo = new VolumeAtPriceInfo();

            oInfo.Exchange = oCtx.PRO_sExch;
            oInfo.Symbol = oCtx.PRO_sSym;
            oInfo.Context = oCtx.PRO_oUserCtx;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeVolumeAtPriceCb(oInfo);
        }
    }
}
