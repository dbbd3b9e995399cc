using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a DBO book rebuild ("position in queue") request: its orders arrive as Dbo callbacks,
    // its end as a DboBookRebuild callback
    internal class DboBookRqCb : DontStoreRqCb
    {
        public DboBookRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            DboBookRqCtx oCtx = (DboBookRqCtx)oContext;
            PriceRefData oPrd = null;

            if (!PRO_oEngine.TryGetPrd(Utils.getHash(oCtx.PRO_sExch, oCtx.PRO_sSym), out oPrd))
            {
                return;
            }

            DboInfo oInfo = new DboInfo(oNM, oPrd);
            oInfo.Context = oCtx.PRO_oUserCtx;
            oInfo.CallbackType = CallbackType.Image;
            PRO_oEngine.invokeDboCb(oInfo);
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            DboBookRqCtx oCtx = (DboBookRqCtx)oContext;
            DboBookRebuildInfo oInfo = new DboBookRebuildInfo();

            oInfo.Exchange = oCtx.PRO_sExch;
            oInfo.Symbol = oCtx.PRO_sSym;
            oInfo.Price = oCtx.PRO_dPrice;
            oInfo.Context = oCtx.PRO_oUserCtx;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeDboBookRebuildCb(oInfo);
        }
    }
}
