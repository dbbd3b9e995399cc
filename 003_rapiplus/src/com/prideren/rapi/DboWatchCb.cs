using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // depth-by-order watch callback: each order message becomes a Dbo callback
    internal class DboWatchCb : BaseWatchCb
    {
        public DboWatchCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            if (oNM == null || oContext == null)
            {
                return;
            }

            DboWatchCtx oCtx = (DboWatchCtx)oContext;
            DboInfo oInfo = new DboInfo(oNM, oCtx.Prd);

            oInfo.Context = oCtx.Context;
            oInfo.CallbackType = (iType == WatchCb.MSG_IMAGE) ? CallbackType.Image : CallbackType.Update;

            PRO_oEngine.invokeDboCb(oInfo);
        }
    }
}
