/*
 * Connection for profit-and-loss data. It sends P&L calculation requests for an account and keeps
 * at most one P&L watch per account hash, with the per-account state held in a dictionary.
 * Subscribe and unsubscribe reserve the account entry under the dictionary lock with in-progress
 * flags, then add or remove the watch outside the lock. The flag is cleared in finally, so an
 * overlapping call on the same account throws instead of running. Each request method throws
 * invalid-state while PRO_oOse is null.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using System;
using System.Collections.Generic;

namespace com.prideren.rapi
{
    internal class PnlConn : BaseConn
    {
        protected internal PnlWatchCb PRO_oPnlWatchCb;
        protected internal RmsCalcPnlRqCb PRO_oRmsCalcPnlRqCb;
        protected internal Dictionary<String, AccountWatchCtx> PRO_oAccountWatchDict;

        public override String Description()
        {
            return "PnL Connection";
        }

        public override ConnectionId ConnectionId
        {
            get { return ConnectionId.PnL; }
        }

        public PnlConn(REngine oEngine, String sName) : base(oEngine, sName)
        {
            init();
        }

        protected internal void init()
        {
            PRO_oPnlWatchCb = new PnlWatchCb(this);
            PRO_oRmsCalcPnlRqCb = new RmsCalcPnlRqCb(this);
            PRO_oAccountWatchDict = new Dictionary<String, AccountWatchCtx>();
        }

        protected override void preStart()
        {
        }

        protected override void postStop()
        {
        }

        protected internal void rmsCalcPnl(AccountInfo oAccount, Object oContext)
        {
            // The calculation needs all three ids, while subscribePnl and unsubscribePnl check
            // only the FCM id.
            if (oAccount == null || String.IsNullOrEmpty(oAccount.FcmId) || String.IsNullOrEmpty(oAccount.IbId) || String.IsNullOrEmpty(oAccount.AccountId))
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_ARG, this, "rmsCalcPnl");

            if (PRO_oOse == null)
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_STATE, this, "rmsCalcPnl");

            OMNM oNM = new OMNM();

            oNM.OMaddData((int)Field.REQUEST, Constants.RMS_CALC_PNL_RQ);
            oNM.OMaddData((int)Field.FCM_ID, oAccount.FcmId);
            oNM.OMaddData((int)Field.IB_ID, oAccount.IbId);
            // The account id is sent in the USER_NAME field of the request.
            oNM.OMaddData((int)Field.USER_NAME, oAccount.AccountId);

            RmsCalcPnlRqCtx oRqCtx = new RmsCalcPnlRqCtx(this, oAccount, oContext);
            // The response is handled by PRO_oRmsCalcPnlRqCb, which receives the RmsCalcPnlRqCtx
            // carrying the account and the caller's context.
            PRO_oOse.addRq(oNM, PRO_oRmsCalcPnlRqCb, oRqCtx);
        }

        protected internal void subscribePnl(AccountInfo oAccount)
        {
            if (oAccount == null || String.IsNullOrEmpty(oAccount.FcmId))
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_ARG, this, "subscribePnl");

            if (PRO_oOse == null)
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_STATE, this, "subscribePnl");

            AccountWatchCtx oWatchCtx2 = null;
            AccountWatchCtx oWatchCtx3 = null;
            WatchInfo oPnlWatch = null;
            // The entry is keyed by getHash, so two AccountInfo objects with the same hash share
            // one entry.
            String sHash = oAccount.getHash();

            lock (PRO_oAccountWatchDict)
            {
                if (PRO_oAccountWatchDict.TryGetValue(sHash, out oWatchCtx2))
                {
                    // An existing watch or a subscribe already in progress raises key-exists. An
                    // unsubscribe in progress raises error 9 instead.
                    if (oWatchCtx2.PRO_oPnlWatch != null)
                        throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_EXISTS, this, "subscribePnl");

                    if (oWatchCtx2.PRO_bSubscribePnlInProgress)
                        throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_EXISTS, this, "subscribePnl");

                    if (oWatchCtx2.PRO_bUnsubscribePnlInProgress)
                        throw OMErrors.OMcreate(9, this, "subscribePnl");

                    oWatchCtx3 = oWatchCtx2;
                }
                else
                {
                    // A new entry is created on first subscribe. unsubscribePnl never removes
                    // entries, so a later subscribe reuses this one.
                    oWatchCtx2 = new AccountWatchCtx();
                    PRO_oAccountWatchDict.Add(sHash, oWatchCtx2);
                    oWatchCtx3 = oWatchCtx2;
                }
                // The flag is set before the lock is released, so any concurrent call on the same
                // hash sees it and throws.
                oWatchCtx3.PRO_bSubscribePnlInProgress = true;
            }

            try
            {
                oPnlWatch = addPnlWatch(oAccount.FcmId, oAccount.IbId, oAccount.AccountId, null);
            }
            catch
            {
                if (oPnlWatch != null)
                {
                    PRO_oOse.removeWatch(oPnlWatch);
                    oPnlWatch = null;
                }
                throw;
            }
            finally
            {
                // Runs on success and on failure: it stores the added watch, or null when
                // addPnlWatch threw, and clears the flag, so a failed subscribe leaves the entry
                // free for a retry.
                oWatchCtx3.PRO_oPnlWatch = oPnlWatch;
                oWatchCtx3.PRO_bSubscribePnlInProgress = false;
            }
        }

        public void unsubscribePnl(AccountInfo oAccount)
        {
            if (oAccount == null || String.IsNullOrEmpty(oAccount.FcmId))
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_ARG, this, "unsubscribePnl");

            if (PRO_oOse == null)
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_STATE, this, "unsubscribePnl");

            AccountWatchCtx oWatchCtx = null;
            String sHash = oAccount.getHash();

            lock (PRO_oAccountWatchDict)
            {
                // A missing entry raises key-not-found. An entry with no watch, or with an
                // unsubscribe in progress, raises key-exists, and a subscribe in progress raises
                // error 9.
                if (PRO_oAccountWatchDict.TryGetValue(sHash, out oWatchCtx))
                {
                    if (oWatchCtx.PRO_oPnlWatch == null)
                        throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_EXISTS, this, "unsubscribePnl");

                    if (oWatchCtx.PRO_bSubscribePnlInProgress)
                        throw OMErrors.OMcreate(9, this, "unsubscribePnl");

                    if (oWatchCtx.PRO_bUnsubscribePnlInProgress)
                        throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_EXISTS, this, "unsubscribePnl");
                }
                else
                {
                    throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_NOT_FOUND, this, "unsubscribePnl");
                }
                oWatchCtx.PRO_bUnsubscribePnlInProgress = true;
            }

            try
            {
                if (oWatchCtx.PRO_oPnlWatch != null)
                {
                    PRO_oOse.removeWatch(oWatchCtx.PRO_oPnlWatch);
                    oWatchCtx.PRO_oPnlWatch = null;
                }
            }
            catch
            {
                // If removeWatch throws, the watch reference is still cleared, so the entry counts
                // as unsubscribed while the exception propagates.
                oWatchCtx.PRO_oPnlWatch = null;
                throw;
            }
            finally
            {
                oWatchCtx.PRO_bUnsubscribePnlInProgress = false;
            }

        }

        /// <summary>
        /// Only the FCM id is checked, so the IB id and account id may be null or empty. They are
        /// paired by position with the FCM, IB and account key fields, and the error raised names
        /// the method subscribe.
        /// </summary>
        protected internal WatchInfo addPnlWatch(String sFcmId, String sIbId, String sAccountId, Object oContext)
        {
            if (String.IsNullOrEmpty(sFcmId))
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_ARG, this, "subscribe");

            int[] aiKeyFlds = new int[] { (int)ReportField.FCM_ID, (int)ReportField.IB_ID, (int)ReportField.ACCT_ID };
            String[] asKeyData = new String[] { sFcmId, sIbId, sAccountId };

            return PRO_oOse.addWatch(aiKeyFlds, asKeyData, PRO_oPnlWatchCb, oContext, false, 0, true, false, true, false);
        }
    }
}
