using com.prideren.zenberix.om;
using System;
using System.Text;

namespace com.prideren.rapi
{
    /// <summary>
    /// public class to store Quote report
    /// </summary>
    public class QuoteReport
    {
        /// <summary>
        /// account info
        /// </summary>
        private AccountInfo PRI_oAccount;
        /// <summary>
        /// contract symbol
        /// </summary>
        private string PRI_sSymbol;
        /// <summary>
        /// contract exchange
        /// </summary>
        private string PRI_sExchange;
        /// <summary>
        /// Quote id
        /// </summary>
        private string PRI_sQuoteId;
        /// <summary>
        /// Quote msg id
        /// </summary>
        private string PRI_sQuoteMsgId;
        /// <summary>
        /// status of Quote
        /// </summary>
        private string PRI_sReportType;
        /// <summary>
        /// Report Id
        /// </summary>
        private string PRI_sReportId;
        /// <summary>
        /// remarks
        /// </summary>
        private string PRI_sRemarks;
        /// <summary>
        /// userid of the user who send the Quote
        /// </summary>
        private string PRI_sUser;
        /// <summary>
        /// user message
        /// </summary>
        private string PRI_sUserMsg;
        /// <summary>
        /// true if its bid side
        /// </summary>
        private bool PRI_bBid;
        /// <summary>
        /// bid price
        /// </summary>
        private double PRI_dBidPriceToFill;
        /// <summary>
        /// bid quantity
        /// </summary>
        private long PRI_lBidQuantityToFill;
        /// <summary>
        /// true if ask side
        /// </summary>
        private bool PRI_bAsk;
        /// <summary>
        /// ask price
        /// </summary>
        private double PRI_dAskPriceToFill;
        /// <summary>
        /// ask Quantity
        /// </summary>
        private long PRI_lAskQuantityToFill;
        /// <summary>
        /// is fill?y/n
        /// </summary>
        private bool PRI_bFill;
        /// <summary>
        /// fill side
        /// </summary>
        private string PRI_sFillSide;
        /// <summary>
        /// fill price
        /// </summary>
        private double PRI_dFillPrice;
        /// <summary>
        /// fill size
        /// </summary>
        private long PRI_lFillSize;
        /// <summary>
        /// source time of the message
        /// </summary>
        private int PRI_iSourceSsboe;
        /// <summary>
        /// source usec time of the message
        /// </summary>
        private int PRI_iSourceNsecs;
        /// <summary>
        /// time of the message
        /// </summary>
        private int PRI_iSsboe;
        /// <summary>
        /// usec time of the message
        /// </summary>
        private int PRI_iUsecs;
        /// <summary>
        /// Callbacktype
        /// </summary>
        private CallbackType PRI_eCallbackType;

        /// <summary>
        /// true if ask
        /// </summary>
        public Boolean Ask
        {
            get { return PRI_bAsk; }
            set { PRI_bAsk = value; }
        }

        /// <summary>
        /// double ask Price
        /// </summary>
        public double AskPriceToFill
        {
            get { return PRI_dAskPriceToFill; }
            set { PRI_dAskPriceToFill = value; }
        }

        /// <summary>
        /// long ask Quantity
        /// </summary>
        public long AskQuantityToFill
        {
            get { return PRI_lAskQuantityToFill; }
            set { PRI_lAskQuantityToFill = value; }
        }

        /// <summary>
        /// true if bid
        /// </summary>
        public Boolean Bid
        {
            get { return PRI_bBid; }
            set { PRI_bBid = value; }
        }

        /// <summary>
        /// double bid price
        /// </summary>
        public double BidPriceToFill
        {
            get { return PRI_dBidPriceToFill; }
            set { PRI_dBidPriceToFill = value; }
        }

        /// <summary>
        /// long bid quantity
        /// </summary>
        public long BidQuantityToFill
        {
            get { return PRI_lBidQuantityToFill; }
            set { PRI_lBidQuantityToFill = value; }
        }

        /// <summary>
        /// source time of the message
        /// </summary>
        public int SourceSsboe
        {
            get { return PRI_iSourceSsboe; }
            set { PRI_iSourceSsboe = value; }
        }

        /// <summary>
        /// source usec time of the message
        /// </summary>
        public int SourceNsecs
        {
            get { return PRI_iSourceNsecs; }
            set { PRI_iSourceNsecs = value; }
        }

        /// <summary>
        /// time of the message
        /// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }
            set { PRI_iSsboe = value; }
        }

        /// <summary>
        /// usec timne of the message
        /// </summary>
        public int Usecs
        {
            get { return PRI_iUsecs; }
            set { PRI_iUsecs = value; }
        }

        /// <summary>
        /// account info
        /// </summary>
        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }

        /// <summary>
        /// quote id
        /// </summary>
        public string QuoteId
        {
            get { return PRI_sQuoteId; }
            set { PRI_sQuoteId = value; }
        }

        /// <summary>
        /// Quote msg id
        /// </summary>
        public string QuoteMsgId
        {
            get { return PRI_sQuoteMsgId; }
            set { PRI_sQuoteMsgId = value; }
        }

        /// <summary>
        /// Exchange
        /// </summary>
        public string Exchange
        {
            get { return PRI_sExchange; }
            set { PRI_sExchange = value; }
        }

        /// <summary>
        /// status of Quote
        /// </summary>
        public string ReportType
        {
            get { return PRI_sReportType; }
            set { PRI_sReportType = value; }
        }

        /// <summary>
        /// Report Id
        /// </summary>
        public string ReportId
        {
            get { return PRI_sReportId; }
            set { PRI_sReportId = value; }
        }

        /// <summary>
        /// remarks
        /// </summary>
        public string Remarks
        {
            get { return PRI_sRemarks; }
            set { PRI_sRemarks = value; }
        }

        /// <summary>
        /// Symbol
        /// </summary>
        public string Symbol
        {
            get { return PRI_sSymbol; }
            set { PRI_sSymbol = value; }
        }

        /// <summary>
        /// userid of the user who send the Quote
        /// </summary>
        public string User
        {
            get { return PRI_sUser; }
            set { PRI_sUser = value; }
        }

        /// <summary>
        /// user message
        /// </summary>
        public string UserMsg
        {
            get { return PRI_sUserMsg; }
            set { PRI_sUserMsg = value; }
        }

        /// <summary>
        /// is fill?y/n
        /// </summary>
        public Boolean Fill
        {
            get { return PRI_bFill; }
            set { PRI_bFill = value; }
        }

        /// <summary>
        /// fill side
        /// </summary>
        public string FillSide
        {
            get { return PRI_sFillSide; }
            set { PRI_sFillSide = value; }
        }

        /// <summary>
        /// fill price
        /// </summary>
        public double FillPrice
        {
            get { return PRI_dFillPrice; }
            set { PRI_dFillPrice = value; }
        }

        /// <summary>
        /// long fill size
        /// </summary>
        public long FillSize
        {
            get { return PRI_lFillSize; }
            set { PRI_lFillSize = value; }
        }

        /// <summary>
        /// Callbacktype
        /// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
            set { PRI_eCallbackType = value; }
        }


        /// <summary>
        /// QuoteReport constructor
        /// </summary>
        public QuoteReport()
        {
            PRI_oAccount = null;
            PRI_sSymbol = string.Empty;
            PRI_sExchange = string.Empty;
            PRI_sQuoteId = string.Empty;
            PRI_sQuoteMsgId = string.Empty;
            PRI_sReportType = string.Empty;
            PRI_sReportId = string.Empty;
            PRI_sRemarks = string.Empty;
            PRI_sUserMsg = string.Empty;
            PRI_sUser = string.Empty;
            PRI_bBid = false;
            PRI_lBidQuantityToFill = 0;
            PRI_dBidPriceToFill = double.NaN;
            PRI_bAsk = false;
            PRI_lAskQuantityToFill = 0;
            PRI_dAskPriceToFill = double.NaN;
            PRI_bFill = false;
            PRI_sFillSide = string.Empty;
            PRI_dFillPrice = double.NaN;
            PRI_lFillSize = 0;
            PRI_iSourceSsboe = 0;
            PRI_iSourceNsecs = 0;
            PRI_iSsboe = 0;
            PRI_iUsecs = 0;
            PRI_eCallbackType = CallbackType.Undefined;
        }

        /// <summary>
        /// used to print a Quote report
        /// </summary>
        /// <param name="sb"></param>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("             QuoteReport : \n");
            sb.AppendFormat("                  FCM ID : {0}\n", Account.FcmId);
            sb.AppendFormat("                   IB ID : {0}\n", Account.IbId);
            sb.AppendFormat("              Account ID : {0}\n", Account.AccountId);
            sb.AppendFormat("                  Symbol : {0}\n", Symbol);
            sb.AppendFormat("                Exchange : {0}\n", Exchange);
            sb.AppendFormat("                Quote ID : {0}\n", QuoteId);
            sb.AppendFormat("            Quote Msg ID : {0}\n", QuoteMsgId);
            sb.AppendFormat("             Report Type : {0}\n", ReportType);
            sb.AppendFormat("               Report ID : {0}\n", ReportId);
            sb.AppendFormat("                 Remarks : {0}\n", Remarks);
            sb.AppendFormat("                    User : {0}\n", User);
            sb.AppendFormat("                User Msg : {0}\n", UserMsg);
            sb.AppendFormat("                     Bid : {0}\n", Bid);
            sb.AppendFormat("       Bid Price To Fill : {0}\n", BidPriceToFill);
            sb.AppendFormat("         Bid Qty To Fill : {0}\n", BidQuantityToFill);
            sb.AppendFormat("                     Ask : {0}\n", Ask);
            sb.AppendFormat("       Ask Price To Fill : {0}\n", AskPriceToFill);
            sb.AppendFormat("         Ask Qty To Fill : {0}\n", AskQuantityToFill);
            sb.AppendFormat("                    Fill : {0}\n", Fill);
            sb.AppendFormat("               Fill Side : {0}\n", FillSide);
            sb.AppendFormat("              Fill Price : {0}\n", FillPrice);
            sb.AppendFormat("               Fill Size : {0}\n", FillSize);
            sb.AppendFormat("        Source Timestamp : {0}.{1:000000000}\n", SourceSsboe, SourceNsecs);
            sb.AppendFormat("           Callback Type : {0}\n", this.CallbackType);
            sb.AppendFormat("               Timestamp : {0}.{1:000000}\n", Ssboe, Usecs);
        }

        /// <summary>
        /// used to extract a Quote report from the response notification
        /// </summary>
        /// <param name="oEngine"></param>
        /// <param name="oNM"></param>
        /// <param name="iType"></param>
        internal void extract(REngine oEngine, OMNM oNM, int iType)
        {
            PriceRefData oPrd = null;
            string sHashValue = null;
            string sFcmId = null;
            string sIbId = null;
            string sAccountId = null;

            // veridate request type
            int iQuoteId = oNM.OMgetFieldCount(10135);
            int iQuoteMsgId = oNM.OMgetFieldCount(10137);
            if (iQuoteId <= 0 || iQuoteMsgId <= 0)
            {
                return;
            }


            // extract and verify repeat information
            PRI_sQuoteId = oNM.OMgetDataString(10135, 0);
            PRI_sQuoteMsgId = oNM.OMgetDataString(10137, 0);
            PRI_sReportType = oNM.OMgetDataString(20001, 0);
            PRI_sReportId = oNM.OMgetDataString(54251, 0);

            sFcmId = oNM.OMgetDataString(54013, 0);
            if (string.IsNullOrEmpty(sFcmId))
            {
                return;
            }

            sIbId = oNM.OMgetDataString(54014, 0);
            if (string.IsNullOrEmpty(sIbId))
            {
                return;
            }

            sAccountId = oNM.OMgetDataString(54008, 0);
            if (string.IsNullOrEmpty(sAccountId))
            {
                return;
            }

            PRI_oAccount = new AccountInfo(sFcmId, sIbId, sAccountId);

            PRI_sRemarks = oNM.OMgetDataString(54806, 0);
            PRI_sExchange = oNM.OMgetDataString(10101, 0);
            PRI_sSymbol = oNM.OMgetDataString(10100, 0);

            if (!string.IsNullOrEmpty(PRI_sExchange) && !string.IsNullOrEmpty(PRI_sSymbol))
            {
                sHashValue = Utils.getHash(PRI_sExchange, PRI_sSymbol);
                if (oEngine.TryGetPrd(sHashValue, out oPrd) == false)
                {
                    oPrd = oEngine.addPrd(PRI_sExchange, PRI_sSymbol);
                }
            }

            double dTempBidPrice = double.NaN;
            double dTempAskPrice = double.NaN;
            bool bMissingTickSize = false;

            Utils.extractDouble(oNM, 22, 0, out dTempBidPrice);
            Utils.extractDouble(oNM, 25, 0, out dTempAskPrice);

            // extract Quote data
            bool bIfError = false;
            bool bFlag = false;
            bool bDblVal = false;

            Utils.extractDouble(oNM, 22, 0, out bIfError, out bFlag, out bDblVal, out dTempBidPrice);
            if (bIfError == false)
            {
                PRI_bBid = false;
            }else
            {
                PRI_bBid = true;
            }

            Utils.extractDouble(oNM, 25, 0, out bIfError, out bFlag, out bDblVal, out dTempAskPrice);
            if (bIfError == false)
            {
                PRI_bAsk = false;
            }
            else
            {
                PRI_bAsk = true;
            }

            // did we find at least one price
            if (!double.IsNaN(dTempAskPrice) || !double.IsNaN(dTempBidPrice))
            {
                bMissingTickSize = true;
            }

            // if we found prices but didnt find a price conversion for the ticksize, throw
            // appropriate exception
            if (bMissingTickSize && oPrd != null && double.IsNaN(oPrd.FtoqPrice))
            {
                if (oPrd.PRO_eRqState == RqState.RqWait || oPrd.PRO_eRqState == RqState.RqSent)
                {
                    throw OMErrors.OMcreate(23, this, "extract");
                }
                else
                {
                    throw OMErrors.OMcreate(31, this, "extract");
                }
            }

            // convert prices
            if (!double.IsNaN(dTempBidPrice) && oPrd != null)
            {
                PRI_dBidPriceToFill = dTempBidPrice * oPrd.FtoqPrice;
            }

            if (!double.IsNaN(dTempAskPrice) && oPrd != null)
            {
                PRI_dAskPriceToFill = dTempAskPrice * oPrd.FtoqPrice;
            }

            PRI_sUserMsg = oNM.OMgetDataString(54347, 0);
            PRI_sUser = oNM.OMgetDataString(31003, 0);
            if (string.IsNullOrEmpty(PRI_sUser))
            {
                PRI_sUser = oNM.OMgetDataString(54247, 0);
            }

            Utils.extractInt64(oNM, 10308, 0, 0, out PRI_lFillSize);
            Utils.extractInt64(oNM, 31, 0, 0, out PRI_lAskQuantityToFill);
            Utils.extractInt64(oNM, 30, 0, 0, out PRI_lBidQuantityToFill);

            Utils.extractInt32(oNM, 50400, 0, 0, out PRI_iSourceSsboe);
            Utils.extractInt32(oNM, 50404, 0, 0, out PRI_iSourceNsecs);
            Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);

            if (iType == 1)
            {
                PRI_eCallbackType = CallbackType.Image;
            }
            else if (iType == 2)
            {
                PRI_eCallbackType = CallbackType.Update;
            }
            else if (iType == 10000)
            {
                PRI_eCallbackType = CallbackType.History;
            }
            else
            {
                PRI_eCallbackType = CallbackType.Undefined;
            }
        }

        /// <summary>
        /// used to extract a Quote queued report
        /// </summary>
        /// <param name="oParams"></param>
        /// <param name="sRemarks"></param>
        /// <param name="iSsboe"></param>
        /// <param name="iUsecs"></param>
        internal void extract(QuoteParams oParams, string sRemarks, int iSsboe, int iUsecs)
        {
            PRI_sReportType = Constants.REPORT_TYPE_FAILURE;
            PRI_oAccount = oParams.Account;
            if (string.IsNullOrEmpty(sRemarks))
            {
                PRI_sRemarks = string.Empty;
            }
            else
            {
                PRI_sRemarks = sRemarks;
            }
            PRI_sExchange = oParams.Exchange;
            PRI_sSymbol = oParams.Symbol;
            PRI_bBid = oParams.Bid;
            PRI_dBidPriceToFill = oParams.BidPrice;
            PRI_lBidQuantityToFill = oParams.BidQty;
            PRI_bAsk = true;
            PRI_dAskPriceToFill= oParams.AskPrice;
            PRI_lAskQuantityToFill = oParams.AskQty;
            PRI_sUserMsg = oParams.UserMsg;
            PRI_iSsboe = iSsboe;
            PRI_iUsecs = iUsecs;

            PRI_eCallbackType = CallbackType.Update;
        }

        /// <summary>
        /// used to extract a Quote Cancel queued report
        /// </summary>
        /// <param name="oParams"></param>
        /// <param name="sRemarks"></param>
        /// <param name="iSsboe"></param>
        /// <param name="iUsecs"></param>
        internal void extract(QuoteCancelParams oParams, string sRemarks, int iSsboe, int iUsecs)
        {
            PRI_sReportType = Constants.REPORT_TYPE_FAILURE;
            PRI_oAccount = oParams.Account;
            if (string.IsNullOrEmpty(sRemarks))
            {
                PRI_sRemarks = string.Empty;
            }
            else
            {
                PRI_sRemarks = sRemarks;
            }
            PRI_sExchange = oParams.Exchange;
            PRI_sSymbol = oParams.Symbol;
            PRI_sUserMsg = oParams.UserMsg;
            PRI_iSsboe = iSsboe;
            PRI_iUsecs = iUsecs;
            PRI_eCallbackType = CallbackType.Update;
        }
    }
}
