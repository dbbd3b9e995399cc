/*
 * Holds a low price update, in the same shape as the other single-price info classes. extract
 * checks its arguments, rejects reference data whose FtoqPrice is NaN, reads exchange and symbol,
 * and multiplies the raw low price by FtoqPrice. It also reads the two timestamp fields. isMatch
 * is true only when the message has at least one low price field. Dump writes the fields as an
 * indented text block.
 */
using com.prideren.zenberix.om;
using System;
using System.Text;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Low price.</newpara></summary>
    public class LowPriceInfo
    {
        private String PRI_sExchange;
        private String PRI_sSymbol;
        private double PRI_dPrice;
        private CallbackType PRI_eCallbackType;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        private object PRI_oUserCtx;

        public CallbackType CallbackType { get => PRI_eCallbackType; set => PRI_eCallbackType = value; }
        public String Exchange { get => PRI_sExchange; set => PRI_sExchange = value; }
        public double Price { get => PRI_dPrice; set => PRI_dPrice = value; }
        public String Symbol { get => PRI_sSymbol; set => PRI_sSymbol = value; }
        public int Ssboe { get => PRI_iSsboe; set => PRI_iSsboe = value; }
        public int Usecs { get => PRI_iUsecs; set => PRI_iUsecs = value; }
        public object Context { get => PRI_oUserCtx; set => PRI_oUserCtx = value; }

        /// <summary>
        /// Leaves every field at its default value: null strings, a price of 0 and zero timestamps.
        /// </summary>
        public LowPriceInfo() { }

        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("  LowPriceInfo : \n");
            sb.AppendFormat("        symbol : {0}\n", PRI_sSymbol);
            sb.AppendFormat("      exchange : {0}\n", PRI_sExchange);
            sb.AppendFormat("         price : {0}\n", PRI_dPrice);
            sb.AppendFormat(" callback type : {0}\n", PRI_eCallbackType);
            sb.AppendFormat("       context : {0}\n", PRI_oUserCtx);
            // Microseconds are zero-padded to six digits, so 7 prints as 000007 after the dot.
            sb.AppendFormat("     timestamp : {0}.{1:000000}\n", PRI_iSsboe, PRI_iUsecs);
        }   // End of method dump.

        /// <summary>
        /// Used internally to build the object from a message in one step. Any argument or divisor
        /// error propagates from extract.
        /// </summary>
        internal LowPriceInfo(OMNM oNM, PriceRefData oPrd)
        {
            extract(oNM, oPrd);
        }   // End of constructor LowPriceInfo.

        internal void extract(OMNM oNM, PriceRefData oPrd)
        {
            if (oNM == null || oPrd == null)
                throw OMErrors.OMcreate(Errors.INVALID_ARG, this, "extract");

            // A NaN divisor raises NO_PRD_DIVISOR_F2Q before any field is changed, so an existing
            // object keeps its old values.
            if (Double.IsNaN(oPrd.FtoqPrice))
                throw OMErrors.OMcreate(Errors.NO_PRD_DIVISOR_F2Q, this, "extract");

            // Get the quote
            PRI_sExchange = oNM.OMgetDataString(Constants.TR_TAG_EXCHANGE, 0);
            PRI_sSymbol = oNM.OMgetDataString(Constants.TR_TAG_SYMBOL, 0);

            // Get the price
            double newPrice;
            // Only index 0 of the low price field is read.
            Utils.extractDouble(oNM, Constants.TR_TAG_LOW_PRICE, 0, out newPrice);
            // Example: raw 250 with FtoqPrice 0.25 gives 62.5. A NaN raw value is stored as NaN.
            if (!Double.IsNaN(newPrice))
                PRI_dPrice = newPrice * oPrd.FtoqPrice;
            else
                PRI_dPrice = Double.NaN;    // Price is abnormal. Treat as invalid.

            // Timestamps.
            Utils.extractInt32(oNM, Constants.TR_TAG_TS_SSBOE, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, Constants.TR_TAG_TS_USECS, 0, 0, out PRI_iUsecs);
        }   // End of method extract.

        /// <summary>
        /// Exchange, symbol and timestamp fields are not checked here. Their presence is not
        /// required for a match.
        /// </summary>
        internal static bool isMatch(OMNM oNM)
        {
            // Check for mandatory tag
            if (oNM.OMgetFieldCount(Constants.TR_TAG_LOW_PRICE) <= 0)
                return false;

            return true;
        }   // End of method isMatch.
    }   // End of class LowPriceInfo.
}
