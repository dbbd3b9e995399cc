using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a reference data request: ends in a RefData callback
    internal class MrvRefDataRqCb : BaseRqCb
    {
        public MrvRefDataRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            ((MrvRefDataRqCtx)oContext).PRO_oInfo = new RefDataInfo(oNM);
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            MrvRefDataRqCtx oCtx = (MrvRefDataRqCtx)oContext;
            RefDataInfo oInfo = oCtx.PRO_oInfo;

            if (oInfo == null)
            {
                oInfo = new RefDataInfo();
                oInfo.Exchange = oCtx.PRO_sExch;
                oInfo.Symbol = oCtx.PRO_sSym;
            }
            if (iRpCode != 0)
            {
                oInfo.RpCode = iRpCode;
            }
            oInfo.Context = oCtx.PRO_oUserCtx;
            PRO_oEngine.invokeRefDataCb(oInfo);
        }
    }
}
