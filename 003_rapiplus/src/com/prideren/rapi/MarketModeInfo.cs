using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Contains market mode info
    /// </summary>
    public class MarketModeInfo
    {
		#region Private Members

        /// <summary>
        /// Objects built with the public constructor keep null strings and zero timestamps until
        /// extract fills them.
        /// </summary>
        string PRI_sExchange;
        string PRI_sSymbol;
        string PRI_sMarketMode;
        string PRI_sReason;
        string PRI_sEvent;
        CallbackType PRI_eCallbackType;
        int PRI_iSourceSsboe;
        int PRI_iSourceUsecs;
        int PRI_iSourceNsecs;
        int PRI_iJopSsboe;
        int PRI_iJopNsecs;
        int PRI_iSsboe;
        int PRI_iUsecs;
        object PRI_oUserCtx;

		#endregion

		#region Properties

        /// <summary>
        /// Specifies the type of callback for this market mode info notification
        /// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
            set { PRI_eCallbackType = value; }
        }

        /// <summary>
        /// Specifies the market event state
        /// values:
        /// 'S' : Reported by remote/exchange system. Event is transitioning.
        /// 'P' : Reported by remote/exchange system. Event has been completed or is in progress.
        /// 'U' : Changed by user (RAPI/website).
        /// </summary>
        public string Event
        {
            get { return PRI_sEvent; }
            set { PRI_sEvent = value; }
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
        /// Market mode
        /// </summary>
        public string MarketMode
        {
            get { return PRI_sMarketMode; }
            set { PRI_sMarketMode = value; }
        }

        /// <summary>
        /// Market mode reason
        /// </summary>
        public string Reason
        {
            get { return PRI_sReason; }
            set { PRI_sReason = value; }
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
        /// Source timestamp of the event (in UTC) sec since Epoch (1970/1/1)
        /// </summary>
        public int SourceSsboe
        {
            get { return PRI_iSourceSsboe; }
            set { PRI_iSourceSsboe = value; }
        }

        /// <summary>
        /// Source timestamp of the event (in UTC) usecs
        /// </summary>
        public int SourceUsecs
        {
            get { return PRI_iSourceUsecs; }
            set { PRI_iSourceUsecs = value; }
        }

        /// <summary>
        /// Source timestamp of the event (in UTC) nsecs
        /// </summary>
        public int SourceNsecs
        {
            get { return PRI_iSourceNsecs; }
            set { PRI_iSourceNsecs = value; }
        }

        /// <summary>
        /// The timestamp when this market mode info is received by the Order Routing System. JOP time in UTC sec since Epoch (1970/1/1)
        /// </summary>
        public int JopSsboe
        {
            get { return PRI_iJopSsboe; }
            set { PRI_iJopSsboe = value; }
        }

        /// <summary>
        /// The timestamp when this market mode info is received by the Order Routing System. JOP time in UTC nsecs
        /// </summary>
        public int JopNsecs
        {
            get { return PRI_iJopNsecs; }
            set { PRI_iJopNsecs = value; }
        }


        /// <summary>
        /// Market mode notification timestamp sec since Epoch (aka JopSsboe)
        /// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }
            set { PRI_iSsboe = value; }
        }

        /// <summary>
        /// Market mode notification timestamp usecs (aka JopUsecs)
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
        /// <param name="sb">StringBuilder object where the contents of MarketModeInfo will be written</param>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("   MarketModeInfo : \n");

            sb.AppendFormat("           symbol : {0}\n", Symbol);
            sb.AppendFormat("         exchange : {0}\n", Exchange);
            sb.AppendFormat("      market mode : {0}\n", MarketMode);
            sb.AppendFormat("           reason : {0}\n", Reason);
            sb.AppendFormat("            event : {0}\n", Event);
            sb.AppendFormat("    callback type : {0}\n", CallbackType);
            sb.AppendFormat("          context : {0}\n", Context);
            // Microseconds are padded to six digits and nanoseconds to nine. A value of 5 prints
            // as .000005 and .000000005 respectively.
            sb.AppendFormat(" source timestamp : {0}.{1:000000}\n", SourceSsboe, SourceUsecs);
            // The source time is printed twice after the same SourceSsboe, once with SourceUsecs
            // and once with SourceNsecs.
            sb.AppendFormat(" source timestamp : {0}.{1:000000000} (nanoseconds)\n", SourceSsboe, SourceNsecs);
            sb.AppendFormat("    jop timestamp : {0}.{1:000000000} (nanoseconds)\n", JopSsboe, JopNsecs);
            sb.AppendFormat("        timestamp : {0}.{1:000000}\n", Ssboe, Usecs);
        }

		#endregion
		#region Constructors

        /// <summary>
        /// Public Constructor
        /// </summary>
        public MarketModeInfo()
        {
        }

        /// <summary>
        /// Internal constructor
        /// </summary>
        internal MarketModeInfo(com.prideren.zenberix.om.OMNM oNM, PriceRefData oPrd)
        {
            // Throws the same error as extract when oNM is null.
            extract(oNM, oPrd);
        }

        /// <summary>
        /// Extract API message.
        /// </summary>
        /// <param name="oNM">OMNM containing the API msg.</param>
        internal void extract(com.prideren.zenberix.om.OMNM oNM, PriceRefData oPrd)
        {
            // Only oNM is checked. oPrd is not read in this method, so a null oPrd is accepted.
            if (oNM == null)
            {
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALPAR, this, "extract");
            }

            PRI_sExchange = oNM.OMgetDataString(OMFields.OM_ID_EXCHANGE, 0);
            PRI_sSymbol = oNM.OMgetDataString(OMFields.OM_ID_SYMBOL, 0);

            // Event comes from the market mode status field, not from a field named for events.
            PRI_sMarketMode = oNM.OMgetDataString(OMFields.OM_ID_MARKET_MODE, 0);
            PRI_sReason = oNM.OMgetDataString(OMFields.OM_ID_MARKET_MODE_REASON, 0);
            PRI_sEvent = oNM.OMgetDataString(OMFields.OM_ID_MARKET_MODE_STATUS, 0);

            // SourceUsecs and SourceNsecs come from separate fields, and neither is computed from
            // the other.
            Utils.extractInt32(oNM, 50400, 0, 0, out PRI_iSourceSsboe);
            Utils.extractInt32(oNM, 50401, 0, 0, out PRI_iSourceUsecs);
            Utils.extractInt32(oNM, 50404, 0, 0, out PRI_iSourceNsecs);

            // JOP time is read with a nanosecond part only. No microsecond field is taken for it.
            Utils.extractInt32(oNM, 50600, 0, 0, out PRI_iJopSsboe);
            Utils.extractInt32(oNM, 50604, 0, 0, out PRI_iJopNsecs);

            // Ssboe and Usecs use the same field ids as in LowPriceLimitInfo.
            Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);
        }

		#endregion
		#region Private Methods

        /// <summary>
        /// This routine is used to determine whether the API message at hand is one containing market mode info
        /// </summary>
        /// <param name="oNM">The OMNM containing the API message</param>
        /// <returns>If the API message contains market mode info, then this routine returns TRUE, otherwise will return FALSE</returns>
        internal static bool isMatch(OMNM oNM)
        {
            // A message matches on the presence of the market mode field alone. Reason, status and
            // timestamp fields are not required.
            if(oNM.OMgetFieldCount(OMFields.OM_ID_MARKET_MODE) <= 0)
                return false;

            return true;
        }
		#endregion
	}
}
