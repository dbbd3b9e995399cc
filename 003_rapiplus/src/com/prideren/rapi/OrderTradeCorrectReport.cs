/*
 * A trade-correction report: it adds fill type, settlement date, settlement currency and trade
 * date strings to the base order report. extract reads them from the message after the base
 * fields, and Dump prints them after the base output.
 */
using com.prideren.zenberix.om;
using System;
using System.Text;

namespace com.prideren.rapi
{
    public class OrderTradeCorrectReport : OrderReport
    {
        private String PRI_sFillType;
        private String PRI_sSettlementDate;
        private String PRI_sSettlementCurrency;
        private String PRI_sTradeDate;

        public String FillType
        {
            get { return PRI_sFillType; }
            set { PRI_sFillType = value; }
        }

        public String SettlementDate
        {
            get { return PRI_sSettlementDate; }
            set { PRI_sSettlementDate = value; }
        }

        public String SettlementCurrency
        {
            get { return PRI_sSettlementCurrency; }
            set { PRI_sSettlementCurrency = value; }
        }

        public String TradeDate
        {
            get { return PRI_sTradeDate; }
            set { PRI_sTradeDate = value; }
        }

        /// <summary>
        /// All four strings stay null until extract runs. AppendFormat in Dump prints a null value
        /// as an empty string.
        /// </summary>
        public OrderTradeCorrectReport() : base()
        {
            PRI_sFillType = null;
            PRI_sSettlementDate = null;
            PRI_sSettlementCurrency = null;
            PRI_sTradeDate = null;
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendFormat(" OrderTradeCorrectReport : \n");
            sb.AppendFormat("               Fill Type : {0}\n", FillType);
            sb.AppendFormat("         Settlement Date : {0}\n", SettlementDate);
            sb.AppendFormat("     Settlement Currency : {0}\n", SettlementCurrency);
            sb.AppendFormat("              Trade Date : {0}\n", TradeDate);
        }

        /// <summary>
        /// The base extract runs first, and then ReportId is overwritten with the ORDER_ID value,
        /// so any id the base set is replaced.
        /// </summary>
        internal override void extract(REngine oEngine, OMNM oNM, int iType)
        {
            base.extract(oEngine, oNM, iType);
            ReportId = oNM.OMgetDataString((int)ReportField.ORDER_ID, 0);
            PRI_sFillType = oNM.OMgetDataString((int)ReportField.FILL_TYPE, 0);
            PRI_sSettlementDate = oNM.OMgetDataString((int)ReportField.GMD_SETTLEMENT_DATE, 0);
            PRI_sSettlementCurrency = oNM.OMgetDataString((int)ReportField.SETTLEMENT_CURRENCY, 0);
            PRI_sTradeDate = oNM.OMgetDataString((int)Field.TRADE_DATE, 0);
        }
    }
}
