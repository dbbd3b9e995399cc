/*
 * Holds one high price limit update for a symbol and exchange, with a timestamp and a
 * caller-supplied context. The internal constructor fills the object through extract. extract
 * reads the exchange, symbol, raw high value and timestamp from an OMNM message, and scales the
 * raw value by the FtoqPrice of the price reference data. isMatch tells whether a message carries
 * the field that extract takes the high value from. Dump writes every field as text lines into a
 * StringBuilder that the caller supplies.
 */
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// High price limit information.
    /// </summary>
    public class HighPriceLimitInfo
    {
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
            set { PRI_eCallbackType = value; }
        }
        public string Exchange
        {
            get { return PRI_sExchange; }
            set { PRI_sExchange = value; }
        }
        public double Price
        {
            get { return PRI_dPrice; }
            set { PRI_dPrice = value; }
        }
        public string Symbol
        {
            get { return PRI_sSymbol; }
            set { PRI_sSymbol = value; }
        }
        public int Ssboe
        {
            get { return PRI_iSsboe; }
            set { PRI_iSsboe = value; }
        }
        public int Usecs
        {
            get { return PRI_iUsecs; }
            set { PRI_iUsecs = value; }
        }

        /// <summary>
        /// Gets or sets the user context, by default this is a null.
        /// </summary>
        /// <value>User's Context.</value>
        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

        private string PRI_sExchange;                       //exchange
        private string PRI_sSymbol;                         //symbol

        private double PRI_dPrice;                          //high price limit

        private CallbackType PRI_eCallbackType;
        private int PRI_iSsboe;                             // seconds since beginning of epoc UTC
        private int PRI_iUsecs;                             // microseconds since beginning of second

        private object PRI_oUserCtx;                        //per conversation

        /// <summary>
        /// Initializes a new instance of the HighPriceLimitInfo class.
        /// </summary>
        public HighPriceLimitInfo()
        {
            
        }

        /// <summary>
        /// Dump contents of object.
        /// </summary>
        /// <param name="sb">string builder supplied by caller</param>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" HighPriceLimitInfo : \n");
            sb.AppendFormat("             symbol : {0}\n", this.Symbol);
            sb.AppendFormat("           exchange : {0}\n", this.Exchange);
            sb.AppendFormat("              price : {0}\n", this.Price);
            sb.AppendFormat("      callback type : {0}\n", this.CallbackType);
            sb.AppendFormat("            context : {0}\n", this.Context);
            // Prints seconds, then microseconds zero-padded to six digits, so 1700 and 42 appear
            // as 1700.000042.
            sb.AppendFormat("          timestamp : {0}.{1:000000}\n",
                            this.PRI_iSsboe, this.PRI_iUsecs);
        }

        /// <summary>
        /// Builds the object directly from a message. Any exception from extract propagates, so no
        /// partly filled instance is returned.
        /// </summary>
        internal HighPriceLimitInfo(OMNM oNM, PriceRefData oPrd)
        {
            this.extract(oNM, oPrd);
        }

        internal void extract(OMNM oNM, PriceRefData oPrd)
        {
            // Either null argument throws before any field is assigned, so existing values stay
            // untouched.
            if (oNM == null || oPrd == null)
            {
                throw OMErrors.OMcreate(6, this, "extract");
            }

            // A NaN multiplier rejects the whole message. A missing high value instead just leaves
            // the price as NaN.
            if (double.IsNaN(oPrd.FtoqPrice))
            {
                throw OMErrors.OMcreate(11, this, "extract");
            }

            PRI_sExchange = oNM.OMgetDataString(10101, 0);
            PRI_sSymbol = oNM.OMgetDataString(10100, 0);

            double iHigh;
            // A non-NaN raw value is multiplied by FtoqPrice, so a raw value of 1234 with a
            // multiplier of 0.25 gives a price of 308.5.
            Utils.extractDouble(oNM, 54079, 0, out iHigh);
            if (!double.IsNaN(iHigh))
            {
                PRI_dPrice = iHigh * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dPrice = double.NaN;
            }
            // Together, Ssboe and Usecs form the timestamp that Dump prints.
            Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);
        }

        internal static bool isMatch(OMNM oNM)
        {
            // A count of zero or less means the message has no high value, so extract would have
            // nothing to scale.
            if (oNM.OMgetFieldCount(54079) <= 0)
            {
                return (false);
            }
            return (true);
        }
    }
}
