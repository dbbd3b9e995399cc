/*
 * Turns each easy-to-borrow watch notification into an EasyToBorrowInfo marked as an update and
 * carrying the subscription context, then hands it to the engine's callback.
 */
using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    internal class EasyToBorrowWatchCb : BaseWatchCb
    {
        public EasyToBorrowWatchCb(BaseConn oConn)
            : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, Object oContext)
        {
            // Parsing throws when a required field is missing, so no callback fires.
            EasyToBorrowInfo oInfo = new EasyToBorrowInfo(oNM);
            oInfo.CallbackType = CallbackType.Update;
            oInfo.Context = oContext;

            PRO_oEngine.invokeEasyToBorrowCb(oInfo);
        }
    }
}
