using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of an auxiliary reference data request: ends in an AuxRefData callback
    internal class AuxRefDataRqCb : BaseRqCb
    {
        public AuxRefDataRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            AuxRefDataRqCtx oCtx = (AuxRefDataRqCtx)oContext;
            oCtx.PRO_oInfo = new AuxRefDataInfo();
            oCtx.PRO_oInfo.extract(oNM);
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            AuxRefDataRqCtx oCtx = (AuxRefDataRqCtx)oContext;
            AuxRefDataInfo oInfo = oCtx.PRO_oInfo;

            if (oInfo == null)
            {
                oInfo = new AuxRefDataInfo();
                oInfo.Exchange = oCtx.PRO_sExch;
                oInfo.Symbol = oCtx.PRO_sSym;
            }
            oInfo.RpCode = iRpCode;
            oInfo.Context = oCtx.PRO_oUserCtx;
            PRO_oEngine.invokeAuxRefDataCb(oInfo);
        }
    }
}
