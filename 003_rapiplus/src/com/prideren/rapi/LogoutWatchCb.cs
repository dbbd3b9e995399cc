using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using System;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles forced logout response.</newpara></summary>
    internal class LogoutWatchCb : BaseWatchCb
    {
        public LogoutWatchCb(BaseConn oConn) : base(oConn) { }

        /// <summary>
        /// Any notification on this watch forces a logout. The message, type and context are not
        /// examined.
        /// </summary>
        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, Object oContext)
        {
            PRO_oConn.forcedLogout();
        }   // End of method notify.
    }   // End of class LogoutWatchCb.
}
