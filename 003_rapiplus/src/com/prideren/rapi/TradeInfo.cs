/*
 * Holds one trade for a symbol. The public setters let callers build it by hand, while the
 * internal constructor and extract fill it from a message, turning tick-based prices into prices
 * by multiplying by the FtoqPrice of the given PriceRefData. The bCondition flag picks a second
 * pair of price and size fields and swaps net and percent change for a condition code. isMatch
 * tests for the same price field that extract would use, so a caller can check a message first.
 */
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Plain data holder; the setters do no validation, so any combination of values can be stored.
    /// </summary>
    public class TradeInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private double PRI_dPrice;
        private long PRI_lSize;
        private double PRI_dNetChange;
        private double PRI_dPercentChange;
        private string PRI_sAggressorSide;
        private string PRI_sCondition;
        private string PRI_sAggressorExchOrdId;
        private string PRI_sExchOrdId;
        private long PRI_lVolumeBought;
        private long PRI_lVolumeSold;
        private double PRI_dVwap;
        private double PRI_dVwapLong;
        /// <summary>
        /// Never set by extract; it keeps whatever the setter last stored.
        /// </summary>
        private CallbackType PRI_eCallbackType;
        /// <summary>
        /// The source triple, the jop pair and the last pair are separate timestamps. Each is a
        /// leading integer plus a fraction part read from its own field, and Dump prints each as
        /// integer.fraction.
        /// </summary>
        private int PRI_iSourceSsboe;
        private int PRI_iSourceUsecs;
        private int PRI_iSourceNsecs;
        private int PRI_iJopSsboe;
        private int PRI_iJopNsecs;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        /// <summary>
        /// Not touched by extract; it is whatever the Context setter last stored.
        /// </summary>
        private object PRI_oUserCtx;


        // STANDARD METHODS...
        //
        public CallbackType CallbackType
        {
            get
            {
                return PRI_eCallbackType;
            }
            set
            {
                PRI_eCallbackType = value;
            }
        }

        public string Exchange
        {
            get
            {
                return PRI_sExchange;
            }

            set
            {
                PRI_sExchange = value;
            }
        }

        public string Symbol
        {
            get
            {
                return PRI_sSymbol;
            }

            set
            {
                PRI_sSymbol = value;
            }
        }

        public double Price
        {
            get
            {
                return PRI_dPrice;
            }

            set
            {
                PRI_dPrice = value;
            }
        }

        public long Size
        {
            get
            {
                return PRI_lSize;
            }

            set
            {
                PRI_lSize = value;
            }
        }

        public double NetChange
        {
            get
            {
                return PRI_dNetChange;
            }

            set
            {
                PRI_dNetChange = value;
            }
        }

        public double PercentChange
        {
            get
            {
                return PRI_dPercentChange;
            }

            set
            {
                PRI_dPercentChange = value;
            }
        }

        public double Vwap
        {
            get
            {
                return PRI_dVwap;
            }

            set
            {
                PRI_dVwap = value;
            }
        }

        public double VwapLong
        {
            get
            {
                return PRI_dVwapLong;
            }

            set
            {
                PRI_dVwapLong = value;
            }
        }

        public string AggressorSide
        {
            get
            {
                return PRI_sAggressorSide;
            }

            set
            {
                PRI_sAggressorSide = value;
            }
        }

        public long VolumeBought
        {
            get
            {
                return PRI_lVolumeBought;
            }

            set
            {
                PRI_lVolumeBought = value;
            }
        }

        public long VolumeSold
        {
            get
            {
                return PRI_lVolumeSold;
            }

            set
            {
                PRI_lVolumeSold = value;
            }
        }

        public string AggressorExchOrdId
        {
            get
            {
                return PRI_sAggressorExchOrdId;
            }

            set
            {
                PRI_sAggressorExchOrdId = value;
            }
        }

        public string ExchOrdId
        {
            get
            {
                return PRI_sExchOrdId;
            }

            set
            {
                PRI_sExchOrdId = value;
            }
        }

        public string Condition
        {
            get
            {
                return PRI_sCondition;
            }

            set
            {
                PRI_sCondition = value;
            }
        }

        public int SourceSsboe
        {
            get
            {
                return PRI_iSourceSsboe;
            }

            set
            {
                PRI_iSourceSsboe = value;
            }
        }

        public int SourceUsecs
        {
            get
            {
                return PRI_iSourceUsecs;
            }

            set
            {
                PRI_iSourceUsecs = value;
            }
        }

        public int SourceNsecs
        {
            get
            {
                return PRI_iSourceNsecs;
            }

            set
            {
                PRI_iSourceNsecs = value;
            }
        }

        public int JopSsboe
        {
            get
            {
                return PRI_iJopSsboe;
            }

            set
            {
                PRI_iJopSsboe = value;
            }
        }

        public int JopNsecs
        {
            get
            {
                return PRI_iJopNsecs;
            }

            set
            {
                PRI_iJopNsecs = value;
            }
        }


        public int Ssboe
        {
            get
            {
                return PRI_iSsboe;
            }

            set
            {
                PRI_iSsboe = value;
            }
        }

        public int Usecs
        {
            get
            {
                return PRI_iUsecs;
            }

            set
            {
                PRI_iUsecs = value;
            }
        }

        public object Context
        {
            get
            {
                return PRI_oUserCtx;
            }

            set
            {
                PRI_oUserCtx = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default: null strings and zero numbers, including a zero price
        /// rather than NaN.
        /// </summary>
        public TradeInfo()
        {
        }


        /// <summary>
        /// Prints through the public getters in a fixed order using the current culture; a null
        /// string prints as empty.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("             TradeInfo : \n");
            sb.AppendFormat("                symbol : {0}\n", Symbol);
            sb.AppendFormat("              exchange : {0}\n", Exchange);
            sb.AppendFormat("                 price : {0}\n", Price);
            sb.AppendFormat("                  size : {0}\n", Size);            
            sb.AppendFormat("           exch ord id : {0}\n", ExchOrdId);
            sb.AppendFormat(" aggressor exch ord id : {0}\n", AggressorExchOrdId);
            sb.AppendFormat("           net change  : {0}\n", NetChange);
            sb.AppendFormat("        percent change : {0}\n", PercentChange);
            sb.AppendFormat("        aggressor side : {0}\n", AggressorSide);
            sb.AppendFormat("         volume bought : {0}\n", VolumeBought);
            sb.AppendFormat("           volume sold : {0}\n", VolumeSold);
            sb.AppendFormat("                  vwap : {0}\n", Vwap);
            sb.AppendFormat("             long vwap : {0}\n", VwapLong);
            sb.AppendFormat("             condition : {0}\n", Condition);
            sb.AppendFormat("         callback type : {0}\n", CallbackType);
            sb.AppendFormat("               context : {0}\n", Context);
            // Microsecond fractions are padded to six digits and nanosecond fractions to nine. For
            // example, SourceSsboe 12 with SourceUsecs 5000 prints 12.005000, and with SourceNsecs
            // 42 prints 12.000000042.
            sb.AppendFormat("      source timestamp : {0}.{1:000000}\n", SourceSsboe, SourceUsecs);
            sb.AppendFormat("      source timestamp : {0}.{1:000000000} (nanoseconds)\n", SourceSsboe, SourceNsecs);
            sb.AppendFormat("         jop timestamp : {0}.{1:000000000} (nanoseconds)\n", JopSsboe, JopNsecs);
            sb.AppendFormat("             timestamp : {0}.{1:000000}\n", Ssboe, Usecs);

        }

        internal TradeInfo(
            OMNM oNM,
            PriceRefData oPrd,         
            bool bCondition)            
        {
            // All extraction rules, including the exceptions, come from extract.
            extract(oNM, oPrd, bCondition);
        }
        
        /// <summary>
        /// Overwrites every field except CallbackType and Context, so one instance can be refilled
        /// from a new message.
        /// </summary>
        internal void extract(
            OMNM oNM,
            PriceRefData oPrd,            
            bool bCondition)            
        {
            // Both checks throw before any field is written, so a reused instance keeps its
            // earlier values when they fail.
            if (null == oNM || null == oPrd)
            {
                throw OMErrors.OMcreate(6, this, "extract");
            }

            // A NaN factor would make every converted price NaN, so it is rejected here instead.
            if (double.IsNaN(oPrd.FtoqPrice))
            {
                throw OMErrors.OMcreate(11, this, "extract");
            }

            // Field numbers for price and size. With bCondition both switch to the alternate pair,
            // which matches the choice in isMatch.
            int iPriceField = 6; 
            int iSizeField = 178;  

            if(bCondition)
            {
                iPriceField = 54031;
                iSizeField = 54032;  
            }

            // Exchange and symbol come from the same field numbers that SymWatchCtx maps to its
            // exchange and symbol key data.
            PRI_sExchange = oNM.OMgetDataString(10101, 0);            
            PRI_sSymbol = oNM.OMgetDataString(10100, 0);

            //convert from ticks
            double dPrice;
            // The raw value is a tick count: 12345 ticks with FtoqPrice 0.25 gives 3086.25. A NaN
            // raw value stays NaN instead of being multiplied.
            Utils.extractDouble(
                oNM,
                iPriceField,
                0,
                out dPrice);
            if (!double.IsNaN(dPrice))
            {
                PRI_dPrice = dPrice * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dPrice = double.NaN;
            }

            // Size, the exchange order ids, aggressor side and volumes are copied without tick
            // conversion.
            Utils.extractInt64(
                oNM,
                iSizeField, 
                0, 
                0, 
                out PRI_lSize);
            
            PRI_sExchOrdId = oNM.OMgetDataString(49238, 0);
            PRI_sAggressorExchOrdId = oNM.OMgetDataString(54641, 0);
            PRI_sAggressorSide = oNM.OMgetDataString(12003, 0);

            // Volume bought and sold come from their own fields and do not depend on bCondition.
            Utils.extractInt64(
                oNM, 54715,
                0,
                0,                
                out PRI_lVolumeBought);
            Utils.extractInt64(
                oNM, 54716,
                0,
                0,                
                out PRI_lVolumeSold);

            // A condition trade carries a condition code and no change values, so net and percent
            // change become NaN; otherwise the condition is set to empty. Either branch overwrites
            // what an earlier extract left.
            if (bCondition)
            {
                /* COND_CODE */
                PRI_sCondition = oNM.OMgetDataString(54377, 0);
                PRI_dNetChange = double.NaN;
                PRI_dPercentChange = double.NaN;
            }
            else
            {
                PRI_sCondition = string.Empty;
                //NET_CHG
                //convert from ticks
                Utils.extractDouble(
                    oNM,
                    11,
                    0,
                    out dPrice);
                // Net change is a tick count converted like the price, while percent change below
                // is stored as read.
                if (!double.IsNaN(dPrice))
                {
                    PRI_dNetChange = dPrice * oPrd.FtoqPrice;
                }
                else
                {
                    PRI_dNetChange = double.NaN;
                }

                Utils.extractDouble(
                    oNM,
                    56,
                    0,
                    out PRI_dPercentChange);
            }

            //convert from ticks
            Utils.extractDouble(
                oNM,
                1379,
                0,
                out dPrice);
            // Both VWAP values are tick counts converted with the same factor, and NaN stays NaN.
            if(!double.IsNaN(dPrice))
            {
                PRI_dVwap = dPrice * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dVwap = double.NaN;
            }

            //convert from ticks
            Utils.extractDouble(
                oNM,
                53629,
                0,
                out dPrice);
            if (!double.IsNaN(dPrice))
            {
                PRI_dVwapLong = dPrice * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dVwapLong = double.NaN;
            }

            // Timestamp parts are stored as read, with no conversion and no range check on the
            // fraction.
            Utils.extractInt32(
                oNM,
                50400,
                0,
                0,                
                out PRI_iSourceSsboe);
            Utils.extractInt32(
                oNM,
                50401,
                0,
                0,                
                out PRI_iSourceUsecs);
            Utils.extractInt32(
                oNM,
                50404,
                0,
                0,
                out PRI_iSourceNsecs);

            // The jop pair has only a nanosecond fraction, unlike the source triple, which has
            // both microsecond and nanosecond fractions.
            Utils.extractInt32(
                oNM,
                50600,
                0,
                0,
                out PRI_iJopSsboe);
            Utils.extractInt32(
                oNM,
                50604,
                0,
                0,
                out PRI_iJopNsecs);

            // The last pair has only a microsecond fraction.
            Utils.extractInt32(
                oNM,
                50100,
                0,
                0,                
                out PRI_iSsboe);
            Utils.extractInt32(
                oNM,
                50101,
                0,
                0,                
                out PRI_iUsecs);
        }

        /// <summary>
        /// Looks only at the price field that extract would choose for the same flag; any instance
        /// of it makes the message match. Keep the two field choices in step when changing either
        /// one.
        /// </summary>
        internal static bool isMatch(
            OMNM oNM,
            bool bCondition)            
        {            
            int fieldName = 6;

            if (bCondition)
            {                
                fieldName = 54031;
            }

            if (oNM.OMgetFieldCount(fieldName) > 0)                
            {
                return true;
            }

            return false;
        }

    }
}
