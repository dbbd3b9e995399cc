/*
 * Handles a password change reply by wrapping its result code in a PasswordChangeInfo, passing it
 * to the engine's password change callback and only then removing the request.
 */
using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    internal class ChangePasswordRqCb : BaseRqCb
    {
        public ChangePasswordRqCb(BaseConn oConn) : base(oConn) { }

       protected internal override void processRp(OMRequest oRq, OMNM oNM, Object oContext, int iRpCode)
        {
           PasswordChangeInfo oInfo = new PasswordChangeInfo (iRpCode);
           PRO_oEngine.invokePasswordChangeCb (oInfo);
           
           removeRq (oRq);
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, Object oContext) { }
    }
}
