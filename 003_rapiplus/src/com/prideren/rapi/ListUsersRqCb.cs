using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles rq hndl and rp messages for list user requests.</newpara></summary>
    internal class ListUsersRqCb : DontStoreRqCb
    {
        public ListUsersRqCb(BaseConn oConn) : base(oConn) { }

        /// <summary>
        /// Unlike the other list handlers, each user is delivered at once to the user callback as
        /// an image, tagged with the request's context. The list callback in processRp receives the
        /// response code, not users added here.
        /// </summary>
        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null) return;

            ListUsersRqCtx listUsersRqCtx = (ListUsersRqCtx)oContext;
            UserInfo oUser = new UserInfo(oNM);
            oUser.Context = listUsersRqCtx.oInfo.Context;
            oUser.CallbackType = CallbackType.Image;
            PRO_oEngine.invokeUserCb(oUser);
        }   // End of method processRqHndl

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext == null) return;

            ListUsersRqCtx listUsersRqCtx = (ListUsersRqCtx)oContext;
            listUsersRqCtx.oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeUserListCb(listUsersRqCtx.oInfo);
            removeRq(oRq);
        }   // End of method processRp
    }   // End of class ListUsersRqCb
}
