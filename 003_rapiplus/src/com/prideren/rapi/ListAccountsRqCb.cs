/*
 * Builds the account list for a list accounts request. Each request handle message becomes an
 * AccountInfo with its auto-liquidate and RMS parts, is cached in the engine's shared
 * INT_oAccounts dictionary if new, and is added to the request context. The final response records
 * any error code, syncs the engine's account state the first time only, raises the account list
 * callback and removes the request.
 */
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles rq hndl and rp messages for list accounts requests.</newpara></summary>
    internal class ListAccountsRqCb : DontStoreRqCb
    {

        public ListAccountsRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
                return;

            ListAccountsRqCtx listAccountsRqCtx = (ListAccountsRqCtx)oContext;

            AccountInfo accountInfo = null;
            AccountInfo accountInfoCached = null;
            AutoLiquidateInfo autoLiquidateInfo = null;
            RmsInfo rmsInfo = null;

            accountInfo = new AccountInfo();
            accountInfo.extract(oNM);
            autoLiquidateInfo = new AutoLiquidateInfo();

            // Any exception from the auto-liquidate extraction is discarded. The account then
            // still carries the AutoLiquidateInfo object created above.
            try
            {
                autoLiquidateInfo.extract(oNM);
            }
            catch { }

            accountInfo.AutoLiquidateInfo = autoLiquidateInfo;
            rmsInfo = new RmsInfo();
            rmsInfo.extract(oNM);
            accountInfo.RmsInfo = rmsInfo;

            // The lock on the shared dictionary makes the check and add below a single step
            // against other code that locks the same object.
            lock (PRO_oEngine.INT_oAccounts)
            {
                if (!PRO_oEngine.INT_oAccounts.ContainsKey(accountInfo.getHash()))
                {
                    // The cached copy holds only the ids, the name and the creation time.
                    // Auto-liquidate and RMS data stay on the per-request object.
                    accountInfoCached = new AccountInfo(accountInfo.FcmId, accountInfo.IbId, accountInfo.AccountId);
                    accountInfoCached.AccountName = accountInfo.AccountName;
                    accountInfoCached.CreationSsboe = accountInfo.CreationSsboe;
                    accountInfoCached.CreationUsecs = accountInfo.CreationUsecs;
                    
                    PRO_oEngine.INT_oAccounts.Add(accountInfoCached.getHash(), accountInfoCached);
                }

                // After the add above this condition holds in both branches, so every extracted
                // account reaches the request context.
                if (PRO_oEngine.INT_oAccounts.ContainsKey(accountInfo.getHash()))
                    listAccountsRqCtx.add(accountInfo);
            }   // End of lock.
        }   // End of method processRqHndl.

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {

            if (oContext == null)
                return;

            ListAccountsRqCtx listAccountsRqCtx = (ListAccountsRqCtx)oContext;

            switch (iRpCode)
            {
                // Codes 0 and 7 leave the list's RpCode unchanged. Any other code is reported
                // through processServiceError and stored on the list.
                case 0:
                    break;
                case 7:     // No records found
                    break;
                default:
                    processServiceError(oRq, iRpCode);
                    listAccountsRqCtx.AccountListInfo.RpCode = iRpCode;
                    break;
            }

            // Only the first list response syncs the engine's accounts and then links FCM and IB
            // ids to them. The flag is set after both calls, and later lists only raise the
            // callback.
            if (!PRO_oEngine.RcvdAccountListImage)
            {
                PRO_oEngine.syncAccounts(listAccountsRqCtx.AccountListInfo);
                PRO_oEngine.syncFcmIbToAccounts();
                PRO_oEngine.RcvdAccountListImage = true;
            }

            PRO_oEngine.invokeAccountListCb(listAccountsRqCtx.AccountListInfo);
            removeRq(oRq);
        }   // End of method processRp.
    }   // End of class ListAccountsRqCb.
}
