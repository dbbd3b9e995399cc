using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Contains low price limit info
    /// </summary>
    public class LowPriceLimitInfo
    {
		#region Private Members

        /// <summary>
        /// Objects built with the public constructor keep default values: null strings and a Price
        /// of 0, not NaN. Only extract sets Price to NaN, so a 0 does not mark a missing limit.
        /// </summary>
        string PRI_sExchange;
        string PRI_sSymbol;
        double PRI_dPrice;
        CallbackType PRI_eCallbackType;
        int PRI_iSsboe;
        int PRI_iUsecs;
        object PRI_oUserCtx;

		#endregion

		#region Properties

        /// <summary>
        /// Specifies the type of callback for this low price limit notification
        /// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
            set { PRI_eCallbackType = value; }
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
        /// Latest low price limit
        /// </summary>
        public double Price
        {
            get { return PRI_dPrice; }
            set { PRI_dPrice = value; }
        }

        /// <summary>
        /// Symbol name
        /// </summary>
        public string Symbol
        {
            get { return PRI_sSymbol; }
            set { PRI_sSymbol = value; }
        }

        /// <summary>
        /// Low price limit notification timestamp sec since Epoch (aka JopSsboe)
        /// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }
            set { PRI_iSsboe = value; }
        }

        /// <summary>
        /// Low price limit notification timestamp usecs (aka JopUsecs)
        /// </summary>
        public int Usecs
        {
            get { return PRI_iUsecs; }
            set { PRI_iUsecs = value; }
        }

        /// <summary>
        /// The 'context' originally passed to the API function
        /// </summary>
        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

		#endregion
		#region Public methods

        /// <summary>
        /// Dump contents to a StringBuilder
        /// </summary>
        /// <param name="sb">StringBuilder object where the contents of LowPriceLimitInfo will be written</param>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" LowPriceLimitInfo : \n");

            sb.AppendFormat("            symbol : {0}\n", Symbol);
            sb.AppendFormat("          exchange : {0}\n", Exchange);
            sb.AppendFormat("             price : {0}\n", Price);
            sb.AppendFormat("     callback type : {0}\n", CallbackType);
            sb.AppendFormat("           context : {0}\n", Context);
            // Usecs is zero-padded to six digits, so Ssboe 100 with Usecs 5 prints as 100.000005
            // rather than 100.5.
            sb.AppendFormat("         timestamp : {0}.{1:000000}\n", PRI_iSsboe, PRI_iUsecs);
        }

		#endregion
		#region Constructors

        /// <summary>
        /// Public Constructor
        /// </summary>
        public LowPriceLimitInfo()
        {
        }

        /// <summary>
        /// Internal constructor
        /// </summary>
        internal LowPriceLimitInfo(com.prideren.zenberix.om.OMNM oNM, PriceRefData oPrd)
        {
            // Throws the same errors as extract when either argument is null or the scale is NaN.
            extract(oNM, oPrd);
        }

        /// <summary>
        /// Extract API message.
        /// </summary>
        /// <param name="oNM">OMNM containing the API msg.</param>
        internal void extract(com.prideren.zenberix.om.OMNM oNM, PriceRefData oPrd)
        {
            // Both arguments are required because the raw limit is scaled by oPrd below.
            if (oNM == null || oPrd == null)
            {
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALPAR, this, "extract");
            }

            // Checked before any field is written, so a failure leaves the object's previous
            // values untouched.
            if (double.IsNaN(oPrd.FtoqPrice))
            {
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INTERNAL, this, "extract");
            }

            PRI_sExchange = oNM.OMgetDataString(OMFields.OM_ID_EXCHANGE, 0);
            PRI_sSymbol = oNM.OMgetDataString(OMFields.OM_ID_SYMBOL, 0);

            double dRawPrice;
            // The message carries an unscaled value, and Price is the raw value times FtoqPrice.
            // For example, a raw 12345 with FtoqPrice 0.01 gives 123.45.
            Utils.extractDouble(oNM, OMFields.OM_ID_LOW_PRICE_LIMIT, 0, out dRawPrice);
            // A NaN raw value is kept as NaN rather than scaled. Callers must test it with
            // double.IsNaN, since NaN never equals itself.
            if (!double.IsNaN(dRawPrice))
            {
                PRI_dPrice = dRawPrice * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dPrice = double.NaN;
            }

            // Read by numeric field id. MarketModeInfo reads Ssboe and Usecs from the same two
            // ids.
            Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);
        }

		#endregion
		#region Private Methods

        /// <summary>
        /// This routine is used to determine whether the API message at hand is one containing low price limit info
        /// </summary>
        /// <param name="oNM">The OMNM containing the API message</param>
        /// <returns>If the API message contains low price limit info, then this routine returns TRUE, otherwise will return FALSE</returns>
        internal static bool isMatch(OMNM oNM)
        {
            // Any message with at least one low price limit field matches, whatever other fields
            // it carries.
            if(oNM.OMgetFieldCount(OMFields.OM_ID_LOW_PRICE_LIMIT) <= 0)
                return false;

            return true;
        }
		#endregion
	}
}
