using System.Collections.Generic;
using System.Collections.ObjectModel;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    /// <summary>
    /// The TsConn class is for Trading System connections.
    /// </summary>
    internal class TsConn : BaseConn
    {
        protected internal ListAccountsRqCb PRO_oListAccountsRqCb;
        protected internal OrderReportWatchCb PRO_oOrderReportWatchCb;
        protected internal ExitPositionRqCb PRO_oExitPositionRqCb;
        protected internal SubmitQuoteRqCb PRO_oSubmitQuoteRqCb;
        protected internal SubmitQuoteCancelRqCb PRO_oSubmitQuoteCancelRqCb;

        private WatchInfo PRI_oAccountWatch;

        public TsConn(REngine oEngine, string sName) : base(oEngine, sName)
        {
            init();
        }

        protected internal void init()
        {
            PRO_oListAccountsRqCb = new ListAccountsRqCb(this);
            PRO_oOrderReportWatchCb = new OrderReportWatchCb(this);
            PRO_oExitPositionRqCb = new ExitPositionRqCb(this);
            PRO_oSubmitQuoteRqCb = new SubmitQuoteRqCb(this);
            PRO_oSubmitQuoteCancelRqCb = new SubmitQuoteCancelRqCb(this);
        }

        public override string Description()
        {
            return "Trading System Connection";
        }

        public override ConnectionId ConnectionId
        {
            get { return ConnectionId.TradingSystem; }
        }

        protected override void postStop()
        {
            PRI_oAccountWatch = null;
        }

        // asks for the accounts of the logged in user's FCM/IB, optionally only those of one status
        protected internal void listAccounts(string sStatus)
        {
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "listAccounts");
            }

            OMNM oNM = new OMNM();
            oNM.OMaddData(0, Constants.LIST_ACCOUNTS_RQ);
            oNM.OMaddData(FieldIds.MNM_FCM_ID, FcmId);
            oNM.OMaddData(FieldIds.MNM_IB_ID, IbId);
            if (!string.IsNullOrEmpty(sStatus))
            {
                oNM.OMaddData(FieldIds.MNM_ACCOUNT_STATUS, sStatus);
            }

            PRO_oOse.addRqDontStore(oNM, PRO_oListAccountsRqCb, new ListAccountsRqCtx(null));
        }

        // order updates of the accounts a trader may trade
        protected internal void addTraderAccountWatch()
        {
            addAccountWatch(new int[] { FieldIds.MNM_FCM_ID, FieldIds.MNM_IB_ID, FieldIds.MNM_USER },
                new string[] { FcmId, IbId, User });
        }

        // order updates of all accounts of an FCM/IB administrator
        protected internal void addAdminAccountWatch()
        {
            addAccountWatch(new int[] { FieldIds.MNM_FCM_ID, FieldIds.MNM_IB_ID },
                new string[] { FcmId, IbId });
        }

        private void addAccountWatch(int[] aiFlds, string[] asData)
        {
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "addAccountWatch");
            }
            if (PRI_oAccountWatch != null)
            {
                throw OMErrors.OMcreate(8, this, "addAccountWatch");
            }

            PRI_oAccountWatch = PRO_oOse.addWatch(aiFlds, asData, PRO_oOrderReportWatchCb, null,
                false, 0L, true, false, true, false);
        }

        // flattens the position of an account in one instrument
        protected internal void exitPosition(AccountInfo oAccount, string sExch, string sSym, string sEntryType,
            string sTag, string sTradingAlgorithm, string sUserMsg, string sWindowName, object oContext)
        {
            if (oAccount == null || string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "exitPosition");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "exitPosition");
            }

            OMNM oNM = new OMNM();
            oNM.OMaddData(0, Constants.EXIT_POSITION_RQ);
            addAccount(oNM, oAccount);
            oNM.OMaddData(FieldIds.MNM_EXCHANGE, sExch);
            oNM.OMaddData(FieldIds.MNM_SYMBOL, sSym);
            oNM.OMaddData(FieldIds.MNM_MANUAL_OR_AUTO, sEntryType ?? string.Empty);
            oNM.OMaddData(54120, sTag ?? string.Empty);
            oNM.OMaddData(FieldIds.MNM_TRADING_ALGORITHM, sTradingAlgorithm ?? string.Empty);
            oNM.OMaddData(FieldIds.MNM_OMNETRADE_CLIENT_USER_MSG, sUserMsg ?? string.Empty);
            oNM.OMaddData(FieldIds.MNM_WINDOW_NAME, sWindowName ?? string.Empty);

            PRO_oOse.addRq(oNM, PRO_oExitPositionRqCb, new ExitPositionRqCtx(this, oAccount, sExch, sSym,
                sEntryType, sTag, sTradingAlgorithm, sUserMsg, sWindowName, oContext));
        }

        // sends quotes (bid and/or ask per instrument); prices go out in feed units, so the price
        // reference data of every instrument is fetched first
        protected internal void submitQuoteList(ReadOnlyCollection<QuoteParams> oList)
        {
            if (oList == null || oList.Count == 0)
            {
                throw OMErrors.OMcreate(6, this, "submitQuoteList");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "submitQuoteList");
            }

            Dictionary<string, PriceRefData> oMissing = new Dictionary<string, PriceRefData>();
            List<PriceRefData> oPrds = new List<PriceRefData>(oList.Count);
            foreach (QuoteParams oQp in oList)
            {
                PriceRefData oPrd;
                TickSizeTable oTst;
                int iRpCode;
                bool bMissingPrd;
                bool bMissingTst;

                if (oQp == null || oQp.Account == null || string.IsNullOrEmpty(oQp.Exchange) ||
                    string.IsNullOrEmpty(oQp.Symbol))
                {
                    throw OMErrors.OMcreate(6, this, "submitQuoteList");
                }
                PRO_oEngine.verifyPrd(oQp.Exchange, oQp.Symbol, out oPrd, out oTst, out iRpCode,
                    out bMissingPrd, out bMissingTst);
                if (bMissingPrd)
                {
                    oMissing[oPrd.Key] = oPrd;
                }
                else if (bMissingTst)
                {
                    PRO_oEngine.giveTstypeTbl(new TstDefRqCtx(new SubmitQuoteRqCtx(this, oList), oPrd.TickSizeType));
                    return;
                }
                else if (iRpCode != 0)
                {
                    throw OMErrors.OMcreate(iRpCode, this, "submitQuoteList");
                }
                oPrds.Add(oPrd);
            }
            if (oMissing.Count > 0)
            {
                PRO_oEngine.priceRefData(new PriceRefDataRqCtx(new SubmitQuoteRqCtx(this, oList), oMissing));
                return;
            }

            OMNM oNM = new OMNM();
            oNM.OMaddData(0, Constants.SUBMIT_QUOTE_LIST_RQ);
            addAccount(oNM, oList[0].Account);
            for (int i = 0; i < oList.Count; i++)
            {
                QuoteParams oQp = oList[i];
                oNM.OMaddData(FieldIds.MNM_EXCHANGE, oQp.Exchange);
                oNM.OMaddData(FieldIds.MNM_SYMBOL, oQp.Symbol);
                oNM.OMaddData(FieldIds.MNM_BID_PRICE, oQp.Bid ? feedPrice(oQp.BidPrice, oPrds[i]) : string.Empty);
                oNM.OMaddData(FieldIds.MNM_BID_SIZE, oQp.Bid ? oQp.BidQty.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
                oNM.OMaddData(FieldIds.MNM_ASK_PRICE, feedPrice(oQp.AskPrice, oPrds[i]));
                oNM.OMaddData(FieldIds.MNM_ASK_SIZE, oQp.AskQty.ToString(System.Globalization.CultureInfo.InvariantCulture));
                oNM.OMaddData(FieldIds.MNM_OMNETRADE_CLIENT_USER_MSG, oQp.UserMsg ?? string.Empty);
            }

            PRO_oOse.addRqDontStore(oNM, PRO_oSubmitQuoteRqCb, new SubmitQuoteRqCtx(this, oList));
        }

        // cancels the quotes of the instruments given
        protected internal void cancelQuoteList(ReadOnlyCollection<QuoteCancelParams> oList)
        {
            if (oList == null || oList.Count == 0 || oList[0] == null || oList[0].Account == null)
            {
                throw OMErrors.OMcreate(6, this, "cancelQuoteList");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "cancelQuoteList");
            }

            OMNM oNM = new OMNM();
            oNM.OMaddData(0, Constants.CANCEL_QUOTE_LIST_RQ);
            addAccount(oNM, oList[0].Account);
            foreach (QuoteCancelParams oQcp in oList)
            {
                if (oQcp == null || string.IsNullOrEmpty(oQcp.Exchange) || string.IsNullOrEmpty(oQcp.Symbol))
                {
                    throw OMErrors.OMcreate(6, this, "cancelQuoteList");
                }
                oNM.OMaddData(FieldIds.MNM_EXCHANGE, oQcp.Exchange);
                oNM.OMaddData(FieldIds.MNM_SYMBOL, oQcp.Symbol);
                oNM.OMaddData(FieldIds.MNM_OMNETRADE_CLIENT_USER_MSG, oQcp.UserMsg ?? string.Empty);
            }

            PRO_oOse.addRqDontStore(oNM, PRO_oSubmitQuoteCancelRqCb, new SubmitQuoteCancelRqCtx(this, oList));
        }

        private static void addAccount(OMNM oNM, AccountInfo oAccount)
        {
            oNM.OMaddData(FieldIds.MNM_FCM_ID, oAccount.FcmId);
            oNM.OMaddData(FieldIds.MNM_IB_ID, oAccount.IbId);
            oNM.OMaddData(FieldIds.MNM_ACCOUNT_ID, oAccount.AccountId);
        }

        private static string feedPrice(double dPrice, PriceRefData oPrd)
        {
            double dFeedPrice = dPrice * oPrd.QtofPrice;
            return Utils.formatDouble(dFeedPrice, oPrd.getFeedPricePrecision(dFeedPrice));
        }
    }
}
