/*
 * Collects user ids for a list assigned users request. Each request handle message adds the first
 * value of field 54220, if it is non-empty, to the context's UserIds. The final response stores
 * the code, raises the assigned user list callback and removes the request. A null context makes
 * either method return early.
 */
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles responses for list assigned users requests.</newpara></summary>
    internal class ListAssignedUsersRqCb : BaseRqCb
    {
        public ListAssignedUsersRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null) return;

            ListAssignedUsersRqCtx listAssignedUsersRqCtx = (ListAssignedUsersRqCtx)oContext;
            string userId = string.Empty;

            // Only index 0 of the field is read, so a message carrying several values adds just
            // the first.
            userId = oNM.OMgetDataString(54220, 0);

            if (string.IsNullOrEmpty(userId)) return;

            listAssignedUsersRqCtx.PRO_oInfo.UserIds.Add(userId); 
        }   // End of method processRqHndl

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext == null) return;

            ListAssignedUsersRqCtx listAssignedUsersRqCtx = (ListAssignedUsersRqCtx)oContext;

            // The response code is stored as received. Unlike the agreements handler, no code is
            // mapped to success here.
            listAssignedUsersRqCtx.PRO_oInfo.RpCode = iRpCode;

            PRO_oEngine.invokeAssignedUserListCb(listAssignedUsersRqCtx.PRO_oInfo);
            removeRq(oRq);
        }   // End of method processRp
    }   // End of class ListAssignedUsersRqCb
}
