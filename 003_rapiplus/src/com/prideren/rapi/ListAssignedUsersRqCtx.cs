namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Stores state of a list assigned users request.</newpara></summary>
    internal class ListAssignedUsersRqCtx : BaseRqCtx
    {
        protected internal AssignedUserListInfo PRO_oInfo;

        public ListAssignedUsersRqCtx(AccountInfo oAccount, object oUserCtx) : base()
        {
            PRO_oInfo = new AssignedUserListInfo();
            // Only the FCM, IB and account id are copied, so the callback gets a new account
            // object rather than the caller's.
            PRO_oInfo.Account = new AccountInfo(oAccount.FcmId, oAccount.IbId, oAccount.AccountId);
            PRO_oInfo.Context = oUserCtx;
        }   // End of constructor ListAssignedUsersRqCtx
    }   // End of class ListAssignedUsersRqCtx
}
