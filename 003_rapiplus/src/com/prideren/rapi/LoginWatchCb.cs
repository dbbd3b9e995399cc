using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles the login response.</newpara></summary>
    internal class LoginWatchCb : BaseWatchCb
    {
        public LoginWatchCb(BaseConn oConn) : base(oConn) { }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, Object oContext)
        {
            // A null message is ignored.
            if (oNM == null)
                return;

            try {
                String status = oNM.OMgetDataString(Constants.TR_TAG_RP_CODE, 0);
                PRO_oConn.processLoginRp(oNM, iType, oWatch, oContext, status);
            } // End of try.
            catch (OMException e)
            {
                // Error 8 is dropped and other OM errors propagate. A null reference raised during
                // login processing is also caught, so it never leaves the watch callback.
                if (e.OMgetLastError() != 8)
                    throw;
            }
            catch (NullReferenceException )
            {
                // swallow the exception
            }
        }   // End of method notify.
    }   // End of class LoginWatchCb.
}
