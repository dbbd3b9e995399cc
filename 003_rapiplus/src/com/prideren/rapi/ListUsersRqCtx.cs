using System;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Stores state of a list users request.</newpara></summary>
    internal class ListUsersRqCtx : BaseRqCtx
    {
        public UserListInfo oInfo;

        /// <summary>
        /// The IB id and user type are kept as given, so they come back with the list result
        /// together with the user context.
        /// </summary>
        public ListUsersRqCtx(String sIbId, String sUsertype, object oUserCtx) : base()
        {
            oInfo = new UserListInfo();
            oInfo.IbId = sIbId;
            oInfo.UserType = sUsertype;
            oInfo.Context = oUserCtx;
        }   // End of constructor ListUsersRqCtx
    }   // End of class ListUsersRqCtx
}
