/*
 * Holds the AccountListInfo for one list accounts request. ListAccountsRqCb fills it through add
 * and finally passes it to the account list callback. add stores a new AccountInfo built from the
 * given account's ids, name, creation time, auto-liquidate info and RMS info. The
 * AutoLiquidateInfo and RmsInfo values are assigned as they are, not rebuilt.
 */
namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">Stores state of a list accounts request.</newpara></summary>
    internal class ListAccountsRqCtx : BaseRqCtx
    {
        private AccountListInfo PRI_oInfo; 
        public AccountListInfo AccountListInfo { get => PRI_oInfo; set => PRI_oInfo = value; }

        public ListAccountsRqCtx(object oUserCtx)
        {
            PRI_oInfo = new AccountListInfo();
        }

        protected internal void add(AccountInfo oAccount)
        {
            AccountInfo accountInfo = new AccountInfo(oAccount.FcmId, oAccount.IbId, oAccount.AccountId);
            accountInfo.AccountName = oAccount.AccountName;
            accountInfo.CreationSsboe = oAccount.CreationSsboe;
            accountInfo.CreationUsecs = oAccount.CreationUsecs;
            accountInfo.AutoLiquidateInfo = oAccount.AutoLiquidateInfo;
            accountInfo.RmsInfo = oAccount.RmsInfo;

            PRI_oInfo.Accounts.Add(accountInfo);
        }   // End of method add
    }   // End of class ListAccountsRqCtx
}
