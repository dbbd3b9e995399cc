using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary> SodReport - a start-of-day position report (or its modification). </summary>
    public class SodReport
    {
        private AccountInfo PRI_oAccount;
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private string PRI_sReportType;
        private string PRI_sReportId;
        private long PRI_lBuyQty;
        private long PRI_lSellQty;
        private double PRI_dAvgPrice;
        private int PRI_iSsboe;
        private int PRI_iUsecs;

        public AccountInfo Account { get { return PRI_oAccount; } }
        public string Exchange { get { return PRI_sExchange; } }
        public string Symbol { get { return PRI_sSymbol; } }
        public string ReportType { get { return PRI_sReportType; } }
        public string ReportId { get { return PRI_sReportId; } }
        public long BuyQty { get { return PRI_lBuyQty; } }
        public long SellQty { get { return PRI_lSellQty; } }
        public double AvgPrice { get { return PRI_dAvgPrice; } }
        public int Ssboe { get { return PRI_iSsboe; } }
        public int Usecs { get { return PRI_iUsecs; } }

        public SodReport()
        {
        }

        /// <summary> The average price is scaled with the price ref data when the engine has it, NaN otherwise. </summary>
        internal void extract(REngine oEngine, OMNM oNM)
        {
            PRI_oAccount = new AccountInfo(oNM.OMgetDataString(Constants.TR_TAG_FCM_ID, 0),
                oNM.OMgetDataString(Constants.TR_TAG_IB_ID, 0), oNM.OMgetDataString(FieldIds.MNM_ACCOUNT_ID, 0));
            PRI_sExchange = oNM.OMgetDataString(Constants.TR_TAG_EXCHANGE, 0);
            PRI_sSymbol = oNM.OMgetDataString(Constants.TR_TAG_SYMBOL, 0);
            PRI_sReportType = oNM.OMgetDataString((int)ReportField.REPORT_TYPE, 0);
            PRI_sReportId = oNM.OMgetDataString(54251, 0);
            Utils.extractInt64(oNM, FieldIds.MNM_BUY_QTY, 0, 0, out PRI_lBuyQty);
            Utils.extractInt64(oNM, FieldIds.MNM_SELL_QTY, 0, 0, out PRI_lSellQty);
            Utils.extractInt32(oNM, Constants.TR_TAG_TS_SSBOE, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, Constants.TR_TAG_TS_USECS, 0, 0, out PRI_iUsecs);

            double dAvgPrice;
            PriceRefData oPrd;
            Utils.extractDouble(oNM, FieldIds.MNM_AVG_PRICE, 0, out dAvgPrice);
            if (!string.IsNullOrEmpty(PRI_sExchange) && !string.IsNullOrEmpty(PRI_sSymbol)
                && oEngine.TryGetPrd(Utils.getHash(PRI_sExchange, PRI_sSymbol), out oPrd))
            {
                PRI_dAvgPrice = dAvgPrice * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dAvgPrice = double.NaN;
            }
        }
    }
}
