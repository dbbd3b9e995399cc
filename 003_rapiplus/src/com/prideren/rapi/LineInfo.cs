/*
 * Holds one order line's fields and fills them either from a message whose fields are read by
 * number or from an order failure report, then renders them as aligned text. The message-based
 * extract requires FCM, IB and account ids. It then looks up price reference data through the
 * engine for the order's instrument and, when different, its trigger instrument, adding any entry
 * not yet known. Raw prices are multiplied by a conversion factor taken from that data or from an
 * exchange-supplied value. The report-based extract copies the report and forces a completed,
 * failed state with zeroed quantities, and Dump reads only the public properties, so it shows
 * whatever the last extract or setter left.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Timers;
using com.prideren.zenberix;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Mutable record for one order line. Each private field has a public get/set property with no
    /// validation, so callers can overwrite any value before or after an extract call.
    /// </summary>
    public class LineInfo
    {
        private long PRI_lCancelled;
        private int PRI_iCancelAfter;
        private long PRI_lCancelPendingSize;
        private int PRI_iCancelSsboe;
        private int PRI_iCancelUsecs;
        private long PRI_lFilled;
        /// <summary>
        /// Read from message field 54640 and printed by Dump under the "Gtwy Buffer Bytes Behind"
        /// label; 0 when the constructor ran and no extract set it.
        /// </summary>
        private int PRI_iGatewayBufferBytesBehind;
        /// <summary>
        /// Together with PRI_iGatewayUsecs this forms a timestamp that Dump prints as GatewaySsboe,
        /// a dot, then GatewayUsecs padded to six digits.
        /// </summary>
        private int PRI_iGatewaySsboe;
        private int PRI_iGatewayUsecs;
        private long PRI_lMaxShowQty;
        private long PRI_lMinQty;
        private long PRI_lModifyPendingSize;
        /// <summary>
        /// Parsed from the message as text, not extracted as a number; it is set to 0 when the
        /// field is empty or the text does not parse as a 64-bit integer.
        /// </summary>
        private long PRI_lQuantityToFill;
        private long PRI_lReleasePendingSize;
        private int PRI_iReleaseSsboe;
        private int PRI_iReleaseUsecs;
        private int PRI_iRpCode;
        /// <summary>
        /// Paired with PRI_iUsecs to form the line's own timestamp, printed by Dump in the same
        /// seconds-dot-six-digit form as the gateway pair.
        /// </summary>
        private int PRI_iSsboe;
        private int PRI_iToMarketAtSsboe;
        private int PRI_iToMarketAtUsecs;
        /// <summary>
        /// Gates PRI_iToMarketAfterPartialFillInSeconds: extract sets this true only when the
        /// matching message field was read without error, and Dump prints the seconds value only
        /// while it is true.
        /// </summary>
        private bool PRI_bToMarketAfterPartialFillInSeconds;
        private int PRI_iToMarketAfterPartialFillInSeconds;
        /// <summary>
        /// Set from the text of message field 54453 through Utils.convertToPriceOperator; it starts
        /// as CmpOperator.None.
        /// </summary>
        private CmpOperator PRI_eTriggerCmpOperator;
        private int PRI_iTrailByPriceId;
        private int PRI_iTrailByTicks;
        private int PRI_iTriggerPriceId;
        private long PRI_lUnfilled;
        private int PRI_iUsecs;
        /// <summary>
        /// Replaced by a new AccountInfo on each successful message extract, or shared with the
        /// report on the failure path. Dump dereferences it, so it must be non-null before Dump
        /// runs.
        /// </summary>
        private AccountInfo PRI_oAccount;      
        private string PRI_sOrderNum;
        private string PRI_sOriginalOrderNum;
        private string PRI_sInitialSequenceNumber;
        private string PRI_sCurrentSequenceNumber;
        private string PRI_sOmnibusAccount;
        private string PRI_sBracketType;
        private string PRI_sBuySellType;
        private string PRI_sCompletionReason;
        private string PRI_sEntryType;
        private string PRI_sExchange;
        private string PRI_sExchOrdId;
        private string PRI_sLinkedOrderNums;
        private string PRI_sOrderDuration;
        private string PRI_sOrderOperationType;
        private string PRI_sOrderType;
        private string PRI_sOriginalOrderType;
        private string PRI_sOriginatorWindowName;
        private string PRI_sReleaseCommand;
        private string PRI_sRemarks;
        private string PRI_sRoutingInstructions;
        private string PRI_sStatus;
        private string PRI_sSymbol;
        private string PRI_sTag;
        private string PRI_sText;
        private string PRI_sTickerPlantExchOrdId;
        private string PRI_sToMarketOnReject;
        private string PRI_sToMarketWhenLimitPriceTouched;
        private string PRI_sTradeRoute;
        private string PRI_sTradingAlgorithm;
        private string PRI_sTriggerExchange;
        private string PRI_sTriggerSymbol;
        private string PRI_sUser;
        private string PRI_sUserMsg;
        private string PRI_sUserTag;
        private string PRI_sWindowName;
        /// <summary>
        /// The three prices start as NaN rather than zero, so a price the message never supplied
        /// stays distinguishable from a real zero price.
        /// </summary>
        private double PRI_dAvgFillPrice;
        private double PRI_dPriceToFill;
        private double PRI_dTriggerPrice;        
        /// <summary>
        /// Opaque caller object, obtained from the engine by order number during extract or copied
        /// from a failure report; Dump prints it through its string form.
        /// </summary>
        private System.Object PRI_oUserCtx;        
        /// <summary>
        /// Records which kind of message filled this line; the message extract maps its numeric
        /// type argument onto this value.
        /// </summary>
        private CallbackType PRI_eCallbackType;

       public long Cancelled
        {
            get { return PRI_lCancelled; }
            set { PRI_lCancelled = value; }
        }

        public int CancelAfter
        {
            get { return PRI_iCancelAfter;  }
            set { PRI_iCancelAfter = value; }
        }

        public int CancelSsboe
        {
            get { return PRI_iCancelSsboe;  }
            set { PRI_iCancelSsboe = value; }
        }

        public int CancelUsecs
        {
            get { return PRI_iCancelUsecs;  }
            set { PRI_iCancelUsecs = value; }
        }

        public long CancelPendingSize
        {
            get { return PRI_lCancelPendingSize; }
            set { PRI_lCancelPendingSize = value; }
        }

        public long Filled
        {
            get { return PRI_lFilled; }
            set { PRI_lFilled = value; }
        }

        public int GatewayBufferBytesBehind
        {
            get { return PRI_iGatewayBufferBytesBehind;  }
            set { PRI_iGatewayBufferBytesBehind = value; }
        }

        public int GatewaySsboe
        {
            get { return PRI_iGatewaySsboe;  }
            set { PRI_iGatewaySsboe = value; }
        }

        public int GatewayUsecs
        {
            get { return PRI_iGatewayUsecs; }
            set { PRI_iGatewayUsecs = value; }
        }

        public long MaxShowQty
        {
            get { return PRI_lMaxShowQty; }
            set { PRI_lMaxShowQty = value; }
        }

        public long MinQty
        {
            get { return PRI_lMinQty; }
            set { PRI_lMinQty = value; }
        }

        public long ModifyPendingSize
        {
            get { return PRI_lModifyPendingSize; }
            set { PRI_lModifyPendingSize = value; }
        }

        public long QuantityToFill
        {
            get { return PRI_lQuantityToFill; }
            set { PRI_lQuantityToFill = value; }
        }

        public long ReleasePendingSize
        {
            get { return PRI_lReleasePendingSize; }
            set { PRI_lReleasePendingSize = value; }
        }

        public int ReleaseSsboe
        {
            get { return PRI_iReleaseSsboe;  }
            set { PRI_iReleaseSsboe = value; }
        }

        public int ReleaseUsecs
        {
            get { return PRI_iReleaseUsecs;  }
            set { PRI_iReleaseUsecs = value; }
        }

        public int RpCode
        {
            get { return PRI_iRpCode;  }
            set { PRI_iRpCode = value; }
        }

        public int Ssboe
        {
            get { return PRI_iSsboe;  }
            set { PRI_iSsboe = value; }
        }

        public int ToMarketAtSsboe
        {
            get { return PRI_iToMarketAtSsboe;  }
            set { PRI_iToMarketAtSsboe = value; }
        }

        public int ToMarketAtUsecs
        {
            get { return PRI_iToMarketAtUsecs;  }
            set { PRI_iToMarketAtUsecs = value; }
        }

        /// <summary>
        /// Read this before ToMarketAfterPartialFillInSeconds: when false, the seconds value has
        /// been forced to 0 and carries no meaning.
        /// </summary>
        public bool ToMarketAfterPartialFillInSecondsFlag
        {
            get { return PRI_bToMarketAfterPartialFillInSeconds;  }
            set { PRI_bToMarketAfterPartialFillInSeconds = value; }
        }

        public int ToMarketAfterPartialFillInSeconds
        {
            get { return PRI_iToMarketAfterPartialFillInSeconds;  }
            set { PRI_iToMarketAfterPartialFillInSeconds = value; }
        }

        public int TrailByTicks
        {
            get { return PRI_iTrailByTicks; } 
            set { PRI_iTrailByTicks = value; }
        }

        public int TrailByPriceId
        {
            get { return PRI_iTrailByPriceId;  }
            set { PRI_iTrailByPriceId = value; }
        }

        public CmpOperator TriggerCmpOperator
        {
            get { return PRI_eTriggerCmpOperator; }
            set { PRI_eTriggerCmpOperator = value; }
        }

        public int TriggerPriceId
        {
            get { return PRI_iTriggerPriceId; }
            set { PRI_iTriggerPriceId = value; }
        }

        public long Unfilled
        {
            get { return PRI_lUnfilled; }
            set { PRI_lUnfilled = value; }
        }

        public int Usecs
        {
            get { return PRI_iUsecs; }
            set { PRI_iUsecs = value; }
        }

        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value;}
        }

        public string OrderNum
        {
            get { return PRI_sOrderNum; }
            set { PRI_sOrderNum = value; }
        }

        public string OriginalOrderNum
        {
            get { return PRI_sOriginalOrderNum;  }
            set { PRI_sOriginalOrderNum = value; }
        }

        public string InitialSequenceNumber
        {
            get { return PRI_sInitialSequenceNumber; }
            set { PRI_sInitialSequenceNumber = value; }
        }

        public string CurrentSequenceNumber
        {
            get { return PRI_sCurrentSequenceNumber; }
            set { PRI_sCurrentSequenceNumber = value; }
        }

        public string OmnibusAccount
        {
            get { return PRI_sOmnibusAccount;  }
            set { PRI_sOmnibusAccount = value; }
        }

        public string BracketType
        {
            get { return PRI_sBracketType; }
            set { PRI_sBracketType = value; }
        }

        public string BuySellType
        {
            get { return PRI_sBuySellType; }
            set { PRI_sBuySellType = value; }
        }

        public string CompletionReason
        {
            get { return PRI_sCompletionReason; }
            set { PRI_sCompletionReason = value; }
        }

        public string EntryType
        {
            get { return PRI_sEntryType; }
            set { PRI_sEntryType = value; }
        }

        public string Exchange
        {
            get { return PRI_sExchange; }
            set { PRI_sExchange = value; }
        }

        public string ExchOrdId
        {
            get { return PRI_sExchOrdId; }
            set { PRI_sExchOrdId = value; }
        }

        public string LinkedOrderNums
        {
            get { return PRI_sLinkedOrderNums; }
            set { PRI_sLinkedOrderNums = value; }
        }

        public string OrderDuration
        {
            get { return PRI_sOrderDuration; }
            set { PRI_sOrderDuration = value; }
        }

        public string OrderOperationType
        {
            get { return PRI_sOrderOperationType;  }
            set { PRI_sOrderOperationType = value; }
        }

        public string OrderType
        {
            get { return PRI_sOrderType; }
            set { PRI_sOrderType = value; }
        }

        public string OriginalOrderType
        {
            get { return PRI_sOriginalOrderType;  }
            set { PRI_sOriginalOrderType = value; }
        }

        public string OriginatorWindowName
        {
            get { return PRI_sOriginatorWindowName;  }
            set { PRI_sOriginatorWindowName = value; }
        }

        public string ReleaseCommand
        {
            get { return PRI_sReleaseCommand; }
            set { PRI_sReleaseCommand = value; }
        }

        public string Remarks
        {
            get { return PRI_sRemarks; }
            set { PRI_sRemarks = value; }
        }

        public string RoutingInstructions
        {
            get { return PRI_sRoutingInstructions; }
            set { PRI_sRoutingInstructions = value; }
        }

        public string Status
        {
            get { return PRI_sStatus; }
            set { PRI_sStatus = value; }
        }

        public string Symbol
        {
            get { return PRI_sSymbol; }
            set { PRI_sSymbol = value; }
        }

        public string Tag
        {
            get { return PRI_sTag; }
            set { PRI_sTag = value; }
        }

        public string Text
        {
            get { return PRI_sText; }
            set { PRI_sText = value; }
        }

        public string TickerPlantExchOrdId
        {
            get { return PRI_sTickerPlantExchOrdId;  }
            set { PRI_sTickerPlantExchOrdId = value; }
        }

        public string ToMarketOnReject
        {
            get { return PRI_sToMarketOnReject; }
            set { PRI_sToMarketOnReject = value; }
        }

        public string ToMarketWhenLimitPriceTouched
        {
            get { return PRI_sToMarketWhenLimitPriceTouched; }
            set { PRI_sToMarketWhenLimitPriceTouched = value; }
        }

        public string TradeRoute
        {
            get { return PRI_sTradeRoute; }
            set { PRI_sTradeRoute = value; }
        }

        public string TradingAlgorithm
        {
            get { return PRI_sTradingAlgorithm; }
            set { PRI_sTradingAlgorithm = value; }
        }

        public string TriggerExchange
        {
            get { return PRI_sTriggerExchange; }
            set { PRI_sTriggerExchange = value; }
        }

        public string TriggerSymbol
        {
            get { return PRI_sTriggerSymbol; }
            set { PRI_sTriggerSymbol = value; }
        }

        public string User
        {
            get { return PRI_sUser; }
            set { PRI_sUser = value; }
        }

        public string UserMsg
        {
            get { return PRI_sUserMsg; }
            set { PRI_sUserMsg = value; }
        }

        public string UserTag
        {
            get { return PRI_sUserTag; }
            set { PRI_sUserTag = value; }
        }

        public string WindowName
        {
            get { return PRI_sWindowName; }
            set { PRI_sWindowName = value; }
        }

        public double AvgFillPrice
        {
            get { return PRI_dAvgFillPrice; }
            set { PRI_dAvgFillPrice = value; }
        }

        public double PriceToFill
        {
            get { return PRI_dPriceToFill; }
            set { PRI_dPriceToFill = value; }
        }

        /// <summary>
        /// NaN unless the message carried field 49247. An if-touched order with no trigger
        /// instrument also yields NaN even when that field is present.
        /// </summary>
        public double TriggerPrice
        {
            get { return PRI_dTriggerPrice; }
            set { PRI_dTriggerPrice = value; }
        }

        /// <summary>
        /// Returned exactly as stored, without copying or checking its type.
        /// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType;  }
            set { PRI_eCallbackType = value; }
        }

        /// <summary>
        /// Starts counts and timestamps at zero, text fields at null, the three prices at NaN, the
        /// trigger operator at None and the callback type at Undefined. Fields it does not assign,
        /// such as CancelAfter, the gateway timestamp and the trail settings, keep the language
        /// default of zero, false or null.
        /// </summary>
        public LineInfo()
        {
            PRI_lCancelled = 0;
            PRI_lCancelPendingSize = 0;
            PRI_lFilled = 0;
            PRI_lMaxShowQty = 0;
            PRI_lMinQty = 0;
            PRI_lModifyPendingSize = 0;
            PRI_lQuantityToFill = 0;
            PRI_lReleasePendingSize = 0;
            PRI_iReleaseSsboe = 0;
            PRI_iReleaseUsecs = 0;
            PRI_iRpCode = 0;
            PRI_iSsboe = 0;
            PRI_iToMarketAtSsboe = 0;
            PRI_iToMarketAtUsecs = 0;
            PRI_eTriggerCmpOperator = CmpOperator.None;
            PRI_iTriggerPriceId = 0;
            PRI_lUnfilled = 0;
            PRI_iUsecs = 0;
            PRI_oAccount = null;
            PRI_sOrderNum = null;
            PRI_sInitialSequenceNumber = null;
            PRI_sCurrentSequenceNumber = null;
            PRI_sOmnibusAccount = null;
            PRI_sBuySellType = null;
            PRI_sCompletionReason = null;
            PRI_sEntryType = null;
            PRI_sExchange = null;
            PRI_sOrderDuration = null;
            PRI_sOrderType = null;
            PRI_sOriginalOrderType = null;
            PRI_sOriginatorWindowName = null;
            PRI_sReleaseCommand = null;
            PRI_sRemarks = null;
            PRI_sRoutingInstructions = null;
            PRI_sStatus = null;
            PRI_sSymbol = null;
            PRI_sTag = null;
            PRI_sText = null;
            PRI_sTradeRoute = null;
            // TradingAlgorithm alone starts as an empty string rather than null; Dump prints both
            // the same way.
            PRI_sTradingAlgorithm = String.Empty;
            PRI_sTriggerExchange = null;
            PRI_sTriggerSymbol = null;
            PRI_sUser = null;
            PRI_sUserMsg = null;
            PRI_sUserTag = null;
            PRI_sWindowName = null;
            // NaN here is what the message extract relies on: it only overwrites a price when the
            // raw value is present, so a missing price stays NaN.
            PRI_dAvgFillPrice = Double.NaN;
            PRI_dPriceToFill = Double.NaN;
            PRI_dTriggerPrice = Double.NaN;
            PRI_oUserCtx = null;
            PRI_eCallbackType = CallbackType.Undefined;
        }

        /// <summary>
        /// Appends one labelled line per field to the caller's builder and returns nothing. Account
        /// must be set first, because its ids are read directly. Null strings and a null Context
        /// format as empty text, not as an error.
        /// </summary>
        public void Dump( StringBuilder sb )
        {
            sb.AppendFormat( "                 LineInfo : \n" );
            // The three account lines come from AccountInfo, so a LineInfo built by the
            // constructor and never extracted fails here, since Account is still null.
            sb.AppendFormat( "                   FCM ID : {0}\n", Account.FcmId );
            sb.AppendFormat( "                    IB ID : {0}\n", Account.IbId );
            sb.AppendFormat( "               Account ID : {0}\n", Account.AccountId );
            sb.AppendFormat( "                   Symbol : {0}\n", Symbol );
            sb.AppendFormat( "                 Exchange : {0}\n", Exchange );
            sb.AppendFormat( "             Order Number : {0}\n", OrderNum );
            sb.AppendFormat( "    Original Order Number : {0}\n", OriginalOrderNum );
            sb.AppendFormat( "     Init Sequence Number : {0}\n", InitialSequenceNumber );
            sb.AppendFormat( "      Cur Sequence Number : {0}\n", CurrentSequenceNumber );
            sb.AppendFormat( "          Omnibus Account : {0}\n", OmnibusAccount );
            sb.AppendFormat( "              Exch Ord Id : {0}\n", ExchOrdId );
            sb.AppendFormat( " Ticker Plant Exch Ord Id : {0}\n", TickerPlantExchOrdId );
            sb.AppendFormat( "            Price To Fill : {0}\n", PriceToFill );
            sb.AppendFormat( "           Avg Fill Price : {0}\n", AvgFillPrice );
            sb.AppendFormat( "            Trigger Price : {0}\n", TriggerPrice );
            sb.AppendFormat( "         Quantity To Fill : {0}\n", QuantityToFill );
            sb.AppendFormat( "         Minimum Quantity : {0}\n", MinQty );
            sb.AppendFormat( "        Max Show Quantity : {0}\n", MaxShowQty );
            sb.AppendFormat( "                   Filled : {0}\n", Filled );
            sb.AppendFormat( "                 Unfilled : {0}\n", Unfilled );
            sb.AppendFormat( "                Cancelled : {0}\n", Cancelled );
            sb.AppendFormat( "      Cancel Pending Size : {0}\n", CancelPendingSize );
            sb.AppendFormat( "      Modify Pending Size : {0}\n", ModifyPendingSize );
            sb.AppendFormat( "     Release Pending Size : {0}\n", ReleasePendingSize );
            sb.AppendFormat( "               Order Type : {0}\n", OrderType );
            sb.AppendFormat( "      Original Order Type : {0}\n", OriginalOrderType );
            sb.AppendFormat( "            Buy Sell Type : {0}\n", BuySellType );
            sb.AppendFormat( "           Order Duration : {0}\n", OrderDuration );
            sb.AppendFormat( "     Order Operation Type : {0}\n", OrderOperationType );
            sb.AppendFormat( "             Bracket Type : {0}\n", BracketType );
            sb.AppendFormat( "               Entry Type : {0}\n", EntryType );
            sb.AppendFormat( "        Linked Order Nums : {0}\n", LinkedOrderNums );
            sb.AppendFormat( "          Release Command : {0}\n", ReleaseCommand );
            sb.AppendFormat( "            Release Ssboe : {0}\n", ReleaseSsboe );
            sb.AppendFormat( "            Release Usecs : {0}\n", ReleaseUsecs );
            sb.AppendFormat( "             Cancel Ssboe : {0}\n", CancelSsboe );
            sb.AppendFormat( "             Cancel Usecs : {0}\n", CancelUsecs );
            sb.AppendFormat( "             Cancel After : {0}\n", CancelAfter );
            sb.AppendFormat( "       To Market At Ssboe : {0}\n", ToMarketAtSsboe );
            sb.AppendFormat( "       To Market At Usecs : {0}\n", ToMarketAtUsecs );
            
            // The seconds value is printed only when its flag is set; otherwise a fixed "n/a" line
            // keeps the layout unchanged.
            if( ToMarketAfterPartialFillInSecondsFlag )
            {
                sb.AppendFormat( "          To Market After : {0} seconds once partially filled\n", ToMarketAfterPartialFillInSeconds );
            }
            else
            {
                sb.Append( "          To Market After : n/a\n" );
            }

            sb.AppendFormat( "      To Market On Reject : {0}\n", ToMarketOnReject );
            sb.AppendFormat( "  To Mkt When Lmt Pr Tchd : {0}\n", ToMarketWhenLimitPriceTouched );
            sb.AppendFormat( "     Routing Instructions : {0}\n", RoutingInstructions );
            sb.AppendFormat( "              Trade Route : {0}\n", TradeRoute );
            sb.AppendFormat( "        Trading Algorithm : {0}\n", TradingAlgorithm );
            sb.AppendFormat( "           Trail By Ticks : {0}\n", TrailByTicks );
            sb.AppendFormat( "        Trail By Price ID : {0}\n", TrailByPriceId );
            sb.AppendFormat( "         Trigger Exchange : {0}\n", TriggerExchange );
            sb.AppendFormat( "           Trigger Symbol : {0}\n", TriggerSymbol );
            sb.AppendFormat( "         Trigger Price ID : {0}\n", TriggerPriceId );
            sb.AppendFormat( "     Trigger Cmp Operator : {0}\n", TriggerCmpOperator );
            sb.AppendFormat( "             Order Status : {0}\n", Status );
            sb.AppendFormat( "        Completion Reason : {0}\n", CompletionReason );
            sb.AppendFormat( "                  Remarks : {0}\n", Remarks );
            sb.AppendFormat( "                     Text : {0}\n", Text );
            sb.AppendFormat( "                      Tag : {0}\n", Tag );
            sb.AppendFormat( "                 User Tag : {0}\n", UserTag );
            sb.AppendFormat( "                 User Msg : {0}\n", UserMsg );
            sb.AppendFormat( "              Window Name : {0}\n", WindowName );
            sb.AppendFormat( "   Originator Window Name : {0}\n", OriginatorWindowName );
            sb.AppendFormat( "                  Context : {0}\n", Context );
            sb.AppendFormat( "                     User : {0}\n", User );
            sb.AppendFormat( "            Callback Type : {0}\n", this.CallbackType );
            sb.AppendFormat( " Gtwy Buffer Bytes Behind : {0}\n", GatewayBufferBytesBehind );
            // Timestamps are printed as seconds, a dot, then the second part padded to six digits;
            // for example, GatewaySsboe 1500 with GatewayUsecs 42 prints as "1500.000042".
            sb.AppendFormat( "        Gateway Timestamp : {0}.{1:000000}\n", GatewaySsboe, GatewayUsecs );
            sb.AppendFormat( "                Timestamp : {0}.{1:000000}\n", Ssboe, Usecs );
            sb.AppendFormat( "                  Rp Code : {0}\n", RpCode );
        }

        /// <summary>
        /// Fills this line from a message in a fixed order: account ids, identifiers and
        /// instrument, price reference lookups, conversion factors and scaled prices, then the
        /// remaining text, integer and quantity fields, the caller context and the callback type.
        /// It can return early or throw partway through, and fields assigned before that point stay
        /// assigned.
        /// </summary>
        internal void extract( REngine oEngine, OMNM oNM, int iType )
        {
            PriceRefData oPRD = null;
            PriceRefData oTriggerPRD = null;
            String       hash = null;
            String       triggerHash = null;
            String       tmpStr = null;
            String       fcmId = null;
            String       ibId = null;
            String       accountId = null;
            double       priceToFill = Double.NaN;
            bool         needToFillConversionFactor = false;
            bool         needToTriggerConversionFactor = false;                       

            // All three account ids are required. If any is null or empty, the method returns
            // without any signal and leaves every field, including prices and status, at its
            // previous value.
            fcmId = oNM.OMgetDataString( 54013/*FID_FCM_ACCT_ID*/, 0 );

            if( String.IsNullOrEmpty( fcmId ) ) return;

            ibId = oNM.OMgetDataString( 54014/*FID_IB_ACCT_ID*/, 0 );

            if( String.IsNullOrEmpty( ibId ) ) return;

            accountId = oNM.OMgetDataString( 54008/*FID_ACCT_ID*/, 0 );

            if( String.IsNullOrEmpty( accountId ) ) return;

            // A new AccountInfo is built on each call, so the account from an earlier extract is
            // not reused.
            PRI_oAccount = new AccountInfo( fcmId, ibId, accountId );          
            PRI_sOrderNum = oNM.OMgetDataString( 10300/*FID_ORDER_NUM*/, 0 );
            PRI_sOriginalOrderNum = oNM.OMgetDataString( 54497/*FID_ORIGINAL_ORDER_NUM*/, 0 );
            PRI_sInitialSequenceNumber = oNM.OMgetDataString( 49264/*FID_INITIAL_SEQ_NUM*/, 0 );
            PRI_sCurrentSequenceNumber = oNM.OMgetDataString( 12002/* FID_CURR_SEQ_NUM */, 0 );
            PRI_sOmnibusAccount = oNM.OMgetDataString( 57002/*FID_OMNIBUS_ACCT*/, 0 );
            PRI_sExchOrdId = oNM.OMgetDataString( 49238/*FID_EXCH_ORD_ID*/, 0 );
            PRI_sTickerPlantExchOrdId = oNM.OMgetDataString( 53647/* FID_TICKER_PLANT_EXCH_ORD_ID */, 0 );
            PRI_sExchange = oNM.OMgetDataString( 10101/*FID_EXCH*/, 0 );
            PRI_sSymbol = oNM.OMgetDataString( 10100/*FID_SYMBOL*/, 0 );

            // Reference data is fetched only when both exchange and symbol are present; otherwise
            // oPRD stays null, and the fill conversion factor takes the null branch below.
            if( !String.IsNullOrEmpty( PRI_sExchange ) && !String.IsNullOrEmpty( PRI_sSymbol ) )
            {
                hash = Utils.getHash( PRI_sExchange, PRI_sSymbol );

                // The key comes from Utils.getHash over exchange and symbol. On a miss the engine
                // adds an entry, so later messages for the same instrument find it.
                if( !oEngine.TryGetPrd( hash, out oPRD ) )
                {
                    oPRD = oEngine.addPrd( PRI_sExchange, PRI_sSymbol );
                }

                // A NaN FtoqPrice is fatal only while the request state is NoRq or RqSent. In any
                // other state extraction continues, and the factor below becomes NaN unless the
                // exchange-supplied value applies.
                if( Double.IsNaN( oPRD.FtoqPrice ) )
                {
                    if( oPRD.PRO_eRqState == RqState.NoRq || oPRD.PRO_eRqState == RqState.RqSent )
                    {
                        // Throwing here abandons the call after account, order numbers, ids,
                        // exchange and symbol have already been written to this object.
                        throw OMErrors.OMcreate( 23/*RP_ERR_CONTEXT*/, this,
                                                 "extract" );
                    }
                }
            }

            bool found = false;
            bool done = false;
            bool err = false;
            bool first = false;
            double val = 0.0;
            
            // Reads field 54384 with separate found, done and error flags, so a missing or bad
            // value is reported through the flags rather than by an exception.
            Utils.extractDouble( oNM, 54384/*FID_EXCH_SUPPLIED_STRATEGY_PRICE*/, 0, out found, out done, out err, out val );

            // "first" becomes true only for a value that was found, completed, free of error and
            // nonzero; a value of exactly 0.0 counts as absent, so the reference data factor is
            // used instead.
            if( found && done && !err && val != 0.0 )
            {
                first = true;
            }
            else
            {
                first = false;
            }

            PRI_sTriggerExchange = oNM.OMgetDataString( 54452/*FID_EXCH_FOR_TRIGGER*/, 0 );
            PRI_sTriggerSymbol = oNM.OMgetDataString( 54451/*FID_TRIGGER_SYMBOL*/, 0 );                        

            // A trigger instrument gets its own reference data only when both trigger fields are
            // set and differ from the order's own instrument. A trigger on the same instrument
            // leaves oTriggerPRD null and is priced with the fill factor.
            if( !String.IsNullOrEmpty( PRI_sTriggerExchange ) && !String.IsNullOrEmpty( PRI_sTriggerSymbol ) &&
                !( PRI_sTriggerSymbol == PRI_sSymbol && PRI_sTriggerExchange == PRI_sExchange ) )
            {
                triggerHash = Utils.getHash( PRI_sTriggerExchange, PRI_sTriggerSymbol );

                if( !oEngine.TryGetPrd( triggerHash, out oTriggerPRD ) )
                {
                    oTriggerPRD = oEngine.addPrd( PRI_sTriggerExchange, PRI_sTriggerSymbol );
                }

                // Same rule as for the order's own instrument: a missing FtoqPrice throws while
                // the trigger's request state is NoRq or RqSent.
                if( Double.IsNaN( oTriggerPRD.FtoqPrice ) )
                {
                    if( oTriggerPRD.PRO_eRqState == RqState.NoRq || oTriggerPRD.PRO_eRqState == RqState.RqSent )
                    {
                        throw OMErrors.OMcreate( 23/*RP_ERR_CONTEXT*/, 
                                                 this, "extract" );
                    }
                }
            }

            // Any exception from reading the price to fill is swallowed and treated as an absent
            // price (NaN), so a malformed price never aborts the extract.
            try
            {
                Utils.extractDouble( oNM, 10306/*FID_VAL_TO_FILL*/, 0, out priceToFill );
            }

            catch
            {
                priceToFill = Double.NaN;
            }

            double AvgFillPrice = Double.NaN;

            try
            {
                Utils.extractDouble( oNM, 10322/*FID_AVG_FILL_PRICE*/, 0, out AvgFillPrice );
            }

            catch
            {
                AvgFillPrice = Double.NaN;
            }

            double otherPrice = Double.NaN;

            // Either fill-side price being present means the fill conversion factor must be
            // resolved.
            if( !Double.IsNaN( priceToFill ) || !Double.IsNaN( AvgFillPrice ) )
            {
                needToFillConversionFactor = true;
            }

            try
            {
                Utils.extractDouble( oNM, 49247/*FID_PRICE*/, 0, out otherPrice );
            }

            catch
            {
                otherPrice = Double.NaN;
            }

            bool doIt = false;

            // Field 49247 decides which factor is needed. It uses the trigger factor only when a
            // distinct trigger instrument exists and otherwise uses the fill factor, with doIt
            // recording which case applied.
            if( !Double.IsNaN( otherPrice ) )
            {
                if( !String.IsNullOrEmpty( PRI_sTriggerExchange ) &&
                    !String.IsNullOrEmpty( PRI_sTriggerSymbol ) )
                {
                    if( !(PRI_sSymbol == PRI_sTriggerSymbol &&
                          PRI_sExchange == PRI_sTriggerExchange ) )
                    {
                        needToTriggerConversionFactor = true;
                        doIt = true;
                    }
                }
                if( doIt == false )
                {
                    needToFillConversionFactor = true;
                }
            }

            // This 0.0 start value is never multiplied into a price, because each path below that
            // multiplies by the fill factor has already set needToFillConversionFactor.
            double fillConversionFactor = 0.0;

            // Precedence: a valid exchange-supplied value wins; then a non-NaN FtoqPrice;
            // otherwise NaN with a log entry. For example, with first true and val 0.25, a raw
            // price of 400 becomes 100.
            if( needToFillConversionFactor )
            {
                // Without reference data (no exchange or symbol), only the exchange-supplied value
                // can give a usable factor.
                if( oPRD == null )
                {
                    if( first )
                    {
                        fillConversionFactor = val;
                    }
                    else
                    {
                        oEngine.log( "LineInfo::extract(" + PRI_sOrderNum + ") : " + PRI_sSymbol + "."
                        + PRI_sExchange + " has no mftoq/prd, using NaN",
                        TraceEventType.Information );
                        fillConversionFactor = double.NaN;
                    }
                }
                else
                {
                    if( !Double.IsNaN( oPRD.FtoqPrice ) )
                    {
                        if( first )
                        {
                            fillConversionFactor = val;
                        }
                        else
                        {     
                            // Reached only when there is no usable exchange-supplied value and the
                            // reference data has a real FtoqPrice.
                            fillConversionFactor = oPRD.FtoqPrice;
                        }
                    }
                    else
                    {
                        if( first )
                        {
                            fillConversionFactor = val;
                        }
                        else
                        {
                            oEngine.log("LineInfo::extract("+PRI_sOrderNum+") : "+PRI_sSymbol+"."
                            +PRI_sExchange+" has no mftoq/prd, using NaN",
                            TraceEventType.Information);
                            fillConversionFactor = double.NaN;
                        }
                    }
                }
            }

            // Like the fill factor, this 0.0 is only ever multiplied after
            // needToTriggerConversionFactor is set, which happens only together with doIt.
            double triggerConversionFactor = 0.0;

            // Unlike the fill factor, the trigger factor takes no exchange-supplied override; it
            // comes only from the trigger instrument's FtoqPrice, or NaN when that is unavailable.
            if( needToTriggerConversionFactor )
            {
                if( oTriggerPRD == null )
                {                                        
                    oEngine.log( "LineInfo::extract(" + PRI_sOrderNum + ") : " + PRI_sTriggerSymbol + "."
                                    + PRI_sTriggerExchange + " has no trigger prd (null), using NaN",
                                    TraceEventType.Information );
                    triggerConversionFactor = double.NaN;
                }
                else if( Double.IsNaN( oTriggerPRD.FtoqPrice ) )
                {
                    oEngine.log( "LineInfo::extract(" + PRI_sOrderNum + ") : " + PRI_sTriggerSymbol + "."
                                    + PRI_sTriggerExchange + " has no trigger prd, using NaN",
                                    TraceEventType.Information );
                    triggerConversionFactor = double.NaN;
                }
                else
                {
                    triggerConversionFactor = oTriggerPRD.FtoqPrice;
                }                                
            }           

            // A NaN factor makes the stored price NaN. A raw price that is absent leaves the field
            // untouched rather than resetting it, so repeated extracts on one object keep an
            // earlier value.
            if( !Double.IsNaN( priceToFill ) )
            {
                PRI_dPriceToFill = priceToFill * fillConversionFactor;
            }

            if( !Double.IsNaN( AvgFillPrice ) )
            {
                // Uses the same fill factor as the price to fill; for example, an average of 250
                // raw units with factor 0.5 is stored as 125.
                PRI_dAvgFillPrice = AvgFillPrice * fillConversionFactor;
            }

            string orderType;

            // TriggerPrice is written only when field 49247 is present; otherwise it keeps its
            // previous value, which is NaN for a newly constructed line.
            if( !Double.IsNaN( otherPrice ) ) { 
                // The order type is read here only to choose the trigger branch. It is read again
                // from the same field when PRI_sOrderType is stored further down.
                orderType = oNM.OMgetDataString( 12008/*FID_ORDER_TYPE*/, 0 );
                // An if-touched order type with no trigger instrument gets a NaN trigger price,
                // even though the fill factor was resolved for it.
                if( ( orderType == Constants.ORDER_TYPE_LMT_IF_TOUCHED ||
                      orderType == Constants.ORDER_TYPE_MKT_IF_TOUCHED ) &&
                    ( String.IsNullOrEmpty( PRI_sTriggerExchange ) ||
                      String.IsNullOrEmpty( PRI_sTriggerSymbol ) ) )
                {
                    PRI_dTriggerPrice = Double.NaN;
                }
                else if( !String.IsNullOrEmpty( PRI_sTriggerExchange ) && 
                         !String.IsNullOrEmpty( PRI_sTriggerSymbol ) &&
                         !(PRI_sSymbol == PRI_sTriggerSymbol && 
                           PRI_sExchange == PRI_sTriggerExchange ) )
                {
                    // A distinct trigger instrument scales by its own factor; for example, 1200
                    // raw with trigger factor 0.01 gives 12.
                    PRI_dTriggerPrice = otherPrice * triggerConversionFactor; 
                }
                else
                {
                    // No trigger instrument, or one equal to the order's instrument, scales by the
                    // fill factor, the same factor used for the fill prices.
                    PRI_dTriggerPrice = otherPrice * fillConversionFactor;
                }
            }
            
            tmpStr = oNM.OMgetDataString( 54453/*FID_CMP_OPERATOR_FOR_TRIGGER*/, 0 );
            PRI_eTriggerCmpOperator = Utils.convertToPriceOperator( tmpStr );
            // Integer fields from here on are read through Utils.extractInt32 or extractInt64
            // straight into the backing fields, bypassing the property setters.
            Utils.extractInt32( oNM, 54454/*FID_TRIGGER_PRICE_ID*/, 0, 0, out PRI_iTriggerPriceId );
            PRI_sBracketType = oNM.OMgetDataString( 57087/*FID_BRACKET_TYPE*/, 0 );
            PRI_sBuySellType = oNM.OMgetDataString( 12003/*FID_BUY_SELL_TYPE*/, 0 );
            PRI_sEntryType = oNM.OMgetDataString( 54710/*FID_ENTRY_TYPE*/, 0 );
            PRI_sLinkedOrderNums = oNM.OMgetDataString( 10358/*FID_LINKED_ORD_NUMS*/, 0 );
            PRI_sOrderDuration = oNM.OMgetDataString( 12005/*FID_ORDER_DURATION*/, 0 );
            PRI_sOrderOperationType = oNM.OMgetDataString( 54482/*FID_ORDER_OPERATION_TYPE*/, 0 );
            PRI_sOrderType = oNM.OMgetDataString( 12008/*FID_ORDER_TYPE*/, 0 );
            PRI_sOriginalOrderType = oNM.OMgetDataString( 54770/*FID_ORIGINAL_ORDER_TYPE*/, 0 );
            PRI_sOriginatorWindowName = oNM.OMgetDataString( 54671/*FID_WINDOW_NAME_FOR_ORIGINATING_REQUEST*/, 0 );
            PRI_sReleaseCommand = oNM.OMgetDataString( 54490/*FID_RELEASE_COMMAND*/, 0 );
            PRI_sRemarks = oNM.OMgetDataString( 54806/*FID_REMARKS*/, 0 );
            PRI_sRoutingInstructions = oNM.OMgetDataString( 54569/*FID_INSTRUCTIONS_TEXT*/, 0 );
            PRI_sToMarketOnReject = oNM.OMgetDataString( 54856/*FID_TO_MARKET_ON_REJECT_FLAG*/, 0 );
            PRI_sToMarketWhenLimitPriceTouched = oNM.OMgetDataString( 57150/*FID_TO_MARKET_WHEN_LIMIT_PRICE_TOUCHED_FLAG*/, 0 );
            PRI_sTradeRoute = oNM.OMgetDataString( 12016/*FID_TRADE_ROUTE*/, 0 );
            PRI_sWindowName = oNM.OMgetDataString( 54629/*FID_WINDOW_NAME_FOR_CANCEL_ORDER_NUM*/, 0 );
            Utils.extractInt32( oNM, 54487/*FID_RELEASE_SSBOE*/, 0, 0, out PRI_iReleaseSsboe );
            Utils.extractInt32( oNM, 54549/*FID_RELEASE_USECS*/, 0, 0, out PRI_iReleaseUsecs );
            Utils.extractInt32( oNM, 57085/*FID_CANCEL_SSBOE*/, 0, 0, out PRI_iCancelSsboe );
            Utils.extractInt32( oNM, 57086/*FID_CANCEL_USECS*/, 0, 0, out PRI_iCancelUsecs );
            Utils.extractInt32( oNM, 54488/*FID_CANCEL_AFTER_SECS*/, 0, 0, out PRI_iCancelAfter );
            Utils.extractInt32( oNM, 57133/*FID_TO_MARKET_AT_SSBOE*/, 0, 0, out PRI_iToMarketAtSsboe );
            Utils.extractInt32( oNM, 57134/*FID_TO_MARKET_AT_USECS*/, 0, 0, out PRI_iToMarketAtUsecs );

            bool toMarketAfterPartialFillInSecondsFlag = false;
            bool toMarketAfterPartialFillInSecondsFlagExists = false;
            bool toMarketAfterPartialFillInSecondsFlagError = false;
            int toMarketAfterPartialFillInSeconds = 0;

            // Field 57128 is read with three status flags, in the same found, exists and error
            // order used for field 54384 above.
            Utils.extractInt32( oNM, 57128, 0, out toMarketAfterPartialFillInSecondsFlag,
                             out toMarketAfterPartialFillInSecondsFlagExists,
                             out toMarketAfterPartialFillInSecondsFlagError,
                             out toMarketAfterPartialFillInSeconds );

            // The seconds value is kept only when the field was found, exists and has no error;
            // any other outcome clears both the flag and the seconds to false and 0, which Dump
            // shows as "n/a".
            if( !toMarketAfterPartialFillInSecondsFlag ||
                 !toMarketAfterPartialFillInSecondsFlagExists ||
                 toMarketAfterPartialFillInSecondsFlagError )
            {
                PRI_bToMarketAfterPartialFillInSeconds = false;
                PRI_iToMarketAfterPartialFillInSeconds = 0;
            }
            else
            {
                PRI_bToMarketAfterPartialFillInSeconds = true;
                PRI_iToMarketAfterPartialFillInSeconds = toMarketAfterPartialFillInSeconds;
            }

            Utils.extractInt32( oNM, 57064/*FID_TRAIL_BY_TICKS*/, 0, 0, out PRI_iTrailByTicks );
            Utils.extractInt32( oNM, 57065/*FID_TRAIL_BY_PRICE_ID*/, 0, 0, out PRI_iTrailByPriceId );
            PRI_sTradingAlgorithm = oNM.OMgetDataString( 54698/*FID_TRADING_ALGORITHM*/, 0 );
            PRI_sCompletionReason = oNM.OMgetDataString( 49273/*FID_COMPLETION_REASON*/, 0 );
            PRI_sStatus = oNM.OMgetDataString( 10303/*FID_ORDER_STATUS*/, 0 );

            // The text message field takes priority when present at all; only when its count is
            // zero does the error text field fill Text.
            if( oNM.OMgetFieldCount( 20028/*FID_TEXT_MSG*/ ) > 0 )
            {
               PRI_sText = oNM.OMgetDataString( 20028/*FID_TEXT_MSG*/, 0 );
            }
            else
            {
               PRI_sText = oNM.OMgetDataString( 20008/*FID_ERROR_TEXT*/, 0 );
            }

            PRI_sTag = oNM.OMgetDataString( 54120/*FID_REPORT_TAG*/, 0 );
            PRI_sUserMsg = oNM.OMgetDataString( 54347/*FID_USER_MSG*/, 0 );
            PRI_sUserTag = oNM.OMgetDataString( 54119/*FID_USER_TAG*/, 0 );
            PRI_sUser = oNM.OMgetDataString( 31003/*FID_LOGIN_ID*/, 0 );

            // A null or empty login id falls back to the connection username, so User can come
            // from either field.
            if( String.IsNullOrEmpty( PRI_sUser ) )
            {
               PRI_sUser = oNM.OMgetDataString( 54247/*FID_CONNECTION_USERNAME*/, 0 );
            }

            tmpStr = oNM.OMgetDataString( 12004/*FID_QTY_TO_FILL*/, 0 );                       

            // The empty check runs first, so TryParseInt64 never sees an empty string. A value
            // such as "12x" fails to parse and leaves the quantity at 0.
            if( String.IsNullOrEmpty( tmpStr ) || !Utils.TryParseInt64( tmpStr, out PRI_lQuantityToFill ) )
            {
               PRI_lQuantityToFill = 0;
            }

            tmpStr = oNM.OMgetDataString( 49246/*FID_MIN_QTY*/, 0 );

            if( String.IsNullOrEmpty( tmpStr ) || !Utils.TryParseInt64( tmpStr, out PRI_lMinQty ) )
            {
               PRI_lMinQty = 0;
            }

            // The remaining quantities and timestamps are extracted as numbers directly into the
            // backing fields, unlike the two quantities above, which are parsed from text.
            Utils.extractInt64( oNM, 54190/*FID_QTY_TO_DISPLAY*/, 0, 0, out PRI_lMaxShowQty );
            Utils.extractInt64( oNM, 10308/*FID_FILLED_QTY*/, 0, 0, out PRI_lFilled );
            Utils.extractInt64( oNM, 10304/*FID_UNFILLED_QTY*/, 0, 0, out PRI_lUnfilled );
            Utils.extractInt64( oNM, 10318/*FID_CANCELLED_QTY*/, 0, 0, out PRI_lCancelled );
            Utils.extractInt64( oNM, 12027/*FID_RELEASE_PENDING_TRANSACTION_SIZE*/, 0, 0, out PRI_lReleasePendingSize );
            Utils.extractInt64( oNM, 10325/*FID_PENDING_CXL_SIZE*/, 0, 0, out PRI_lCancelPendingSize );
            Utils.extractInt64( oNM, 49243/*FID_MODIFY_PENDING_QTY*/, 0, 0, out PRI_lModifyPendingSize );
            Utils.extractInt32( oNM, 54640/*FID_GWAY_RECV_SSBOE_MSECS_BEHIND*/, 0, 0, out PRI_iGatewayBufferBytesBehind );
            Utils.extractInt32( oNM, 54638/*FID_GWAY_RECV_SSBOE*/, 0, 0, out PRI_iGatewaySsboe );
            Utils.extractInt32( oNM, 54639/*FID_GWAY_RECV_USECS*/, 0, 0, out PRI_iGatewayUsecs );
            Utils.extractInt32( oNM, 50100/*FID_SSBOE*/, 0, 0, out PRI_iSsboe );
            Utils.extractInt32( oNM, 50101/*FID_USECS*/, 0, 0, out PRI_iUsecs );
            // The caller context is resolved by the engine from the message, so two lines with the
            // same order number can share one context object.
            PRI_oUserCtx = oEngine.findOrderNumContext( oNM, 0 );
                         
            // Numeric message types map to callback kinds: 1 is Image, 2 is Update and 10000 is
            // History; any other value, including 0, gives Undefined.
            if( iType == 1 )
            {
                PRI_eCallbackType = CallbackType.Image;
            }
            else if( iType == 2 )
            {
                PRI_eCallbackType = CallbackType.Update;                
            }
            else if( iType == 10000 )
            {
                PRI_eCallbackType = CallbackType.History;
            }
            else
            {
                PRI_eCallbackType = CallbackType.Undefined;
            }
        }

        /// <summary>
        /// Turns a failure report into a completed line. It copies the report's identity, price,
        /// trigger and timestamp fields, zeroes every quantity, marks the completion reason as
        /// failure and records the caller's code. Fields not assigned here, such as BracketType,
        /// TradeRoute, TrailByTicks and the sequence numbers, keep whatever value the object
        /// already had.
        /// </summary>
        internal void extract( OrderFailureReport oReport, int iRpCode )
        {
            // A null report throws with code 6 before anything is assigned, so the object is left
            // unchanged.
            if( oReport == null ) throw OMErrors.OMcreate( 6/*RP_ERR_PARAM*/, 
                                                           this, "extract" );

            // The report's AccountInfo and Context are assigned by reference, so this line and the
            // report share those objects afterwards.
            this.Account = oReport.Account;
            this.AvgFillPrice = oReport.AvgFillPrice;
            this.BuySellType = oReport.BuySellType;
            this.CallbackType = oReport.CallbackType;            
            // A failed order has no live quantities, so the fill, unfill, cancel, pending and size
            // counts are set to 0 instead of copied.
            this.Cancelled = 0;
            this.CancelAfter = 0;
            this.CancelPendingSize = 0;
            this.CancelSsboe = 0;
            this.CancelUsecs = 0;
            // Completion reason and status are fixed constants here, whatever the report itself
            // carries.
            this.CompletionReason = Constants.COMPLETION_REASON_FAILURE;
            this.Context = oReport.Context;
            this.EntryType = oReport.EntryType;
            this.Exchange = oReport.Exchange;
            this.ExchOrdId = oReport.ExchOrdId;
            this.Filled = 0;
            this.GatewayBufferBytesBehind = oReport.GatewayBufferBytesBehind;
            this.GatewaySsboe = oReport.GatewaySsboe;
            this.GatewayUsecs = oReport.GatewayUsecs;
            this.MaxShowQty = 0;
            this.MinQty = 0;
            this.ModifyPendingSize = 0;
            this.OrderDuration = oReport.OrderDuration;
            this.OrderNum = oReport.OrderNum;
            this.OrderType = oReport.OrderType;
            this.OriginalOrderNum = oReport.OriginalOrderNum;
            this.OriginatorWindowName = oReport.OriginatorWindowName;
            this.PriceToFill = oReport.PriceToFill;
            this.QuantityToFill = 0;
            // ReleaseCommand is set to an empty string rather than null, unlike the constructor's
            // default.
            this.ReleaseCommand = String.Empty;
            this.ReleasePendingSize = 0;
            this.ReleaseSsboe = 0;
            this.ReleaseUsecs = 0;
            // RpCode comes from the caller rather than the report; the message-based extract never
            // sets it.
            this.RpCode = iRpCode;
            this.Ssboe = oReport.Ssboe;
            this.Status = Constants.LINE_STATUS_COMPLETE;
            this.Symbol = oReport.Symbol;
            this.Tag = oReport.Tag;
            this.Text = oReport.Text;
            this.TickerPlantExchOrdId = oReport.TickerPlantExchOrdId;
            this.TriggerCmpOperator = oReport.TriggerCmpOperator;
            this.TriggerExchange = oReport.TriggerExchange;
            this.TriggerPrice = oReport.TriggerPrice;
            this.TriggerPriceId = oReport.TriggerPriceId;
            this.TriggerSymbol = oReport.TriggerSymbol;
            this.Unfilled = 0;
            this.Usecs = oReport.Usecs;
            this.User = oReport.User;
            this.UserMsg = oReport.UserMsg;
            this.UserTag = oReport.UserTag;
            this.WindowName = oReport.WindowName;
        }
    }
}
