/*
 * Handles the replies to a login info request in two modes. With no context it acts on the
 * login-time reply: it stores user type, FCM id and IB id on the connection and starts the account
 * watch and account listing that fit the user type. With a LoginInfoRqCtx it builds a
 * UserProfileInfo for the user profile callback. processRp raises that callback from the response
 * only when no request handle message arrived, and it always removes the request.
 */
using com.prideren.zenberix.om;
using System;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Impl for a IMPR login rq.</newpara></summary>
    internal class LoginInfoRqCb : BaseRqCb
    {
        public LoginInfoRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                SessionState sessionState = PRO_oEngine.SessionState;

                // In any logout or shutdown state the reply is ignored, and no connection fields
                // are set and no watches started.
                if (sessionState == SessionState.InLogoutRoutine || sessionState == SessionState.LogoutInProgress || sessionState == SessionState.Logout || sessionState == SessionState.Shutdown)
                    return;
                PRO_oConn.UserType = oNM.OMgetDataString(Constants.TR_TAG_USER_TYPE, 0);
                PRO_oConn.FcmId = oNM.OMgetDataString(Constants.TR_TAG_FCM_ID, 0);
                PRO_oConn.IbId = oNM.OMgetDataString(Constants.TR_TAG_IB_ID, 0);

                // User types other than trader, IB and FCM only get the three fields stored above.
                if (PRO_oConn.UserType == Constants.USER_TYPE_TRADER)
                {
                    try
                    {
                        PRO_oConn.Engine.TsConn.addTraderAccountWatch();
                    }
                    catch (OMException omE)
                    {
                        // Only error code 8 from adding the watch is tolerated. Any other code is
                        // rethrown, and the account listing that follows is skipped.
                        if (omE.OMgetLastError() != 8)
                            throw;
                    }
                    // Traders always list accounts with an empty status argument. The IB/FCM
                    // branch passes ACCOUNT_STATUS_ACTIVE and lists only when the auto-list flag
                    // is set.
                    PRO_oConn.Engine.TsConn.listAccounts(String.Empty);
                }
                else if (PRO_oConn.UserType == Constants.USER_TYPE_IB || PRO_oConn.UserType == Constants.USER_TYPE_FCM)
                {
                    try
                    {
                        PRO_oConn.Engine.TsConn.addAdminAccountWatch();
                    }
                    catch (OMException omE)
                    {
                        if (omE.OMgetLastError() != 8)
                            throw;
                    }
                    if (PRO_oConn.getAutoListAccountsFlag())
                    {
                        PRO_oConn.Engine.TsConn.listAccounts(Constants.ACCOUNT_STATUS_ACTIVE);
                    }
                }
            }
            else
            {
                LoginInfoRqCtx loginInfoRqCtx = (LoginInfoRqCtx)oContext;
                // Setting this flag before the callback makes processRp skip a second profile
                // callback for the same request.
                loginInfoRqCtx.RcvdRqHndlRp = true;
                UserProfileInfo userProfileInfo = new UserProfileInfo();
                userProfileInfo.extract(oNM);
                userProfileInfo.User = PRO_oConn.User;
                userProfileInfo.Context = loginInfoRqCtx.Context;
                userProfileInfo.ConnId = PRO_oConn.ConnectionId;
                PRO_oEngine.invokeUserProfileCb(userProfileInfo);
            }
        }   // End of method processRqHndl.

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext != null)
            {
                LoginInfoRqCtx loginInfoRqCtx = (LoginInfoRqCtx)oContext;
                if (!loginInfoRqCtx.RcvdRqHndlRp)
                {
                    UserProfileInfo userProfileInfo = new UserProfileInfo();
                    userProfileInfo.extract(oNM);
                    // Only the response path sets RpCode, so a profile raised from a request
                    // handle message keeps its default code.
                    userProfileInfo.RpCode = iRpCode;
                    userProfileInfo.User = PRO_oConn.User;
                    userProfileInfo.Context = loginInfoRqCtx.Context;
                    userProfileInfo.ConnId = PRO_oConn.ConnectionId;
                    PRO_oEngine.invokeUserProfileCb(userProfileInfo);
                }
            }
            // The request is removed whether or not a context was given.
            removeRq(oRq);
        }   // End of method processRp.
    }   // End of class LoginInfoRqCb.
}
