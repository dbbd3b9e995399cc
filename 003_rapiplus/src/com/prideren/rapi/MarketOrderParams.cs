using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Contains parameters for market order submit.
    /// </summary>
    public class MarketOrderParams
    {
		#region Private Members

        /// <summary>
        /// A plain holder: every property stores and returns the value as given. Nothing in this
        /// class checks a value or checks that required fields are set.
        /// </summary>
        AccountInfo PRI_oAccount;
        string PRI_sExchange;
        string PRI_sSymbol;
        /// <summary>
        /// The order codes are strings, not chars or enums, so an empty or multi-character value is
        /// stored unchanged.
        /// </summary>
        string PRI_sBuySellType;
        string PRI_sDuration;
        string PRI_sEntryType;
        /// <summary>
        /// No sign or range check is made, so a zero or negative quantity is kept as set.
        /// </summary>
        long PRI_lQty;
        string PRI_sTradeRoute;
        string PRI_sRoutingInstructions;
        string PRI_sTradingAlgorithm;
        /// <summary>
        /// Tag and UserMsg are separate fields, and setting one does not fill the other.
        /// </summary>
        string PRI_sTag;
        string PRI_sUserMsg;
        /// <summary>
        /// Held as the reference given, so later changes to that object are visible through
        /// Context.
        /// </summary>
        object PRI_oContext;

		#endregion

		#region Properties

        /// <summary>
        /// The trading account the order will be submitted under.
        /// </summary>
        public AccountInfo Account
        {
            // Stored as the reference given, not as a copy of the account.
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }

        /// <summary>
        ///  The type of order. The possible values are: 'B' (Buy) or 'S' (Sell).
        /// </summary>
        public string BuySellType
        {
            get { return PRI_sBuySellType; }
            set { PRI_sBuySellType = value; }
        }

        /// <summary>
        /// The duration of the order. The possible values are: 'D' (Day), or 'V' (FOK, Fill or Kill)
        /// </summary>
        public string Duration
        {
            get { return PRI_sDuration; }
            set { PRI_sDuration = value; }
        }

        /// <summary>
        /// The entry type of the order. The possible values are; 'M' (Manual) or 'A' (Automated)
        /// </summary>
        public string EntryType
        {
            get { return PRI_sEntryType; }
            set { PRI_sEntryType = value; }
        }

        /// <summary>
        /// Name of the exchange on which the order is to be submitted
        /// </summary>
        public string Exchange
        {
            get { return PRI_sExchange; }
            set { PRI_sExchange = value; }
        }

        /// <summary>
        /// Order quantity
        /// </summary>
        public long Qty
        {
            get { return PRI_lQty; }
            set { PRI_lQty = value; }
        }

        /// <summary>
        /// Routing instructions
        /// </summary>
        public string RoutingInstructions
        {
            get { return PRI_sRoutingInstructions; }
            set { PRI_sRoutingInstructions = value; }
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
        /// Batch ID. This RAPI+ feature is deprecated. Use UserMsg instead
        /// This is a 'tag' that is used to identify a specific order or group of orders and their responses.
        /// You can use the C/C++ API routine rapi_getIdentifierFromBuf to extract the Tag from a Report Structure.                     
        /// </summary>
        public string Tag
        {
            get { return PRI_sTag; }
            set { PRI_sTag = value; }
        }

        /// <summary>
        /// Trading route
        /// </summary>
        public string TradeRoute
        {
            get { return PRI_sTradeRoute; }
            set { PRI_sTradeRoute = value; }
        }

        /// <summary>
        /// Trading algorithm
        /// </summary>
        public string TradingAlgorithm
        {
            get { return PRI_sTradingAlgorithm; }
            set { PRI_sTradingAlgorithm = value; }
        }

        /// <summary>
        /// Reserved for API client use.
        /// </summary>
        public string UserMsg
        {
            get { return PRI_sUserMsg; }
            set { PRI_sUserMsg = value; }
        }

        /// <summary>
        /// An optional context that will be attached to the internal structure for this object.
        /// If specified, it will be returned by any function that provide a void pointer reference
        /// as a parameter.
        /// This is only accessible by Managed Code (.NET Wrappers)
        /// </summary>
        public object Context
        {
            get { return PRI_oContext; }
            set { PRI_oContext = value; }
        }

		#endregion

		#region Constructors

        /// <summary>
        /// Public Constructor
        /// </summary>
        public MarketOrderParams() 
        { 
        }
		#endregion
	}
}
