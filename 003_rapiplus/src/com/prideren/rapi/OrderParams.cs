using System;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
  /** 
   * The order parameters for submitting an order.
   */
  public class OrderParams
  {
    AccountInfo       PRI_oAccount;
    string            PRI_sExchange;
    string            PRI_sSymbol;
    string            PRI_sBuySellType;
    string            PRI_sOrderType;
    string            PRI_sDuration;
    string            PRI_sEntryType;
    long              PRI_lQty;
    bool              PRI_bMinQty;
    long              PRI_lMinQty;
    bool              PRI_bMaxShowQty;
    long              PRI_lMaxShowQty;
    double            PRI_dPrice;
    double            PRI_dTriggerPrice;
    bool              PRI_bTrailingStop;
    int               PRI_iTrailByTicks;
    int               PRI_iTrailByPriceId;
    string            PRI_sTriggerExchange;
    string            PRI_sTriggerSymbol;
    int               PRI_iTriggerPriceId;
    CmpOperator       PRI_eTriggerCmpOperator;
    string            PRI_sTradeRoute;
    string            PRI_sRoutingInstructions;
    string            PRI_sReleaseCommand;
    bool              PRI_bReleaseSsboe;
    int               PRI_iReleaseSsboe;
    bool              PRI_bReleaseUsecs;
    int               PRI_iReleaseUsecs;
    bool              PRI_bCancelSsboe;
    int               PRI_iCancelSsboe;
    bool              PRI_bCancelUsecs;
    int               PRI_iCancelUsecs;
    bool              PRI_bCancelAfter;
    int               PRI_iCancelAfter;
    bool              PRI_bToMarketAt;
    int               PRI_iToMarketAtSsboe;
    int               PRI_iToMarketAtUsecs;
    bool              PRI_bToMarketAfterPartialFillInSeconds;
    int               PRI_iToMarketAfterPartialFillInSeconds;
    string            PRI_sToMarketOnReject;
    string            PRI_sToMarketWhenLimitPriceTouched;
    string            PRI_sTradingAlgorithm;
    bool              PRI_bReleaseCondition;
    int               PRI_iReleaseConditionPriceId;
    CmpOperator       PRI_eReleaseConditionPriceCmpOperator;
    double            PRI_dReleaseConditionPrice;
    int               PRI_iReleaseConditionSizeId;
    CmpOperator       PRI_eReleaseConditionSizeCmpOperator;
    long              PRI_lReleaseConditionSize;
    string            PRI_sTag;
    string            PRI_sUserTag;
    string            PRI_sUserMsg;
    string            PRI_sWindowName;
    object            PRI_oContext;
    /**
      * The account to be used for this order.
      */
    public AccountInfo Account
    {
      set { PRI_oAccount = value; }
      get { return PRI_oAccount; }
    }
    /**
      * The exchange of the symbol.
      */
    public string Exchange
    {
      get { return PRI_sExchange; }
      set { PRI_sExchange = value; }
    }
    /**
      * The symbol to be ordered.
      */
    public string Symbol
    {
      get { return PRI_sSymbol; }
      set { PRI_sSymbol = value; }
    }
    /**
      * Buy or sell.
      */
    public string BuySellType
    {
      get { return PRI_sBuySellType; }
      set { PRI_sBuySellType = value; }
    }
    /**
      * The type of order: Market, Limit, etc.
      */
    public string OrderType
    {
      get { return PRI_sOrderType; }
      set { PRI_sOrderType = value; }
    }
    /**
      * The duration of the order: Day, GTC, etc.
      */
    public string Duration
    {
      get { return PRI_sDuration; }
      set { PRI_sDuration = value; }
    }
    /**
      * The entry type of the order: Auto, Manual.
      */
    public string EntryType
    {
      get { return PRI_sEntryType; }
      set { PRI_sEntryType = value; }
    }
    /**
      * The size for this order.
      */
    public long Qty
    {
      get { return PRI_lQty; }
      set { PRI_lQty = value; }
    }
    /**
      * An indicator if we are to use the MinQty value.
      */
    public bool MinQtyFlag
    {
      get { return PRI_bMinQty; }
      set { PRI_bMinQty = value; }
    }
    /**
      * The minimum fill size for FAK and FOK orders.
      */
    public long MinQty
    {
      get { return PRI_lMinQty; }
      set { PRI_lMinQty = value; }
    }
    /**
      * An indicator if we are to use the MaxShowQty value.
      */
    public bool MaxShowQtyFlag
    {
      get { return PRI_bMaxShowQty; }
      set { PRI_bMaxShowQty = value; }
    }
    /**
      * The maximum shown size for iceberg orders.
      */
    public long MaxShowQty
    {
      get { return PRI_lMaxShowQty; }
      set { PRI_lMaxShowQty = value; }
    }
    /**
      * The 'limit' price for limit orders. Note that this can be different
      * from the trigger price that used by some order types.
      */
    public double Price
    {
      get { return PRI_dPrice; }
      set { PRI_dPrice = value; }
    }
    /**
      * The trigger price for various order types is specified by this property.
      */
    public double TriggerPrice
    {
      get { return PRI_dTriggerPrice; }
      set { PRI_dTriggerPrice = value; }
    }
    /**
      * An indicator if this is to be a trailing stop order if the order
      * type supports it.
      */
    public bool TrailingStop
    {
      get { return PRI_bTrailingStop; }
      set { PRI_bTrailingStop = value; }
    }
    /**
      * For trailing stop orders, this specifies the number of price ticks to
      * trail.
      * Use this for a "Trail By Ticks" type trail for a trailing stop order.
      * Note that the Trail By Price Id is to be 0 when specifying this type trail
      */
    public int TrailByTicks
    {
      get { return PRI_iTrailByTicks; }
      set { PRI_iTrailByTicks = value; }
    }
    /**
      * For trailing stop orders, this specifies the TICK_SIZE price id to use when
      * trailing.
      * Use this for a "Trail By <price>" type trail for a trailing stop order
      * Note that the Trail By Ticks is to be 0 when specifying this type trail.
      */
    public int TrailByPriceId
    {
      get { return PRI_iTrailByPriceId; }
      set { PRI_iTrailByPriceId = value; }
    }
    /**
      * The exchange of the trigger symbol.
      */
    public string TriggerExchange
    {
      get { return PRI_sTriggerExchange; }
      set { PRI_sTriggerExchange = value; }
    }
    /**
      * The trigger symbol.
      */
    public string TriggerSymbol
    {
      get { return PRI_sTriggerSymbol; }
      set { PRI_sTriggerSymbol = value; }
    }
    /**
      * The trigger price id.
      */
    public int TriggerPriceId
    {
      get { return PRI_iTriggerPriceId; }
      set { PRI_iTriggerPriceId = value; }
    }
    /**
      * The comparison operator for the trigger.
      */
    public CmpOperator TriggerCmpOperator
    {
      get { return PRI_eTriggerCmpOperator; }
      set { PRI_eTriggerCmpOperator = value; }
    }
    /**
      * An indicator if we are to use the ToMarketAt value.
      */
    public bool ToMarketAtFlag
    {
      get { return PRI_bToMarketAt; }
      set { PRI_bToMarketAt = value; }
    }
    /**
      * The seconds the order changes to a market order.
      */
    public int ToMarketAtSsboe
    {
      get { return PRI_iToMarketAtSsboe; }
      set { PRI_iToMarketAtSsboe = value; }
    }
    /**
      * The usecs the order changes to a market order.
      */
    public int ToMarketAtUsecs
    {
      get { return PRI_iToMarketAtUsecs; }
      set { PRI_iToMarketAtUsecs = value; }
    }
    /**
      * An indicator of if we are to use the ToMarketAfterPartialFillInSeconds value.
      */
    public bool ToMarketAfterPartialFillInSecondsFlag
    {
      get { return PRI_bToMarketAfterPartialFillInSeconds; }
      set { PRI_bToMarketAfterPartialFillInSeconds = value; }
    }
    /**
      * The seconds the order changes to a market order after receiving
      * a partial fill report.
      */
    public int ToMarketAfterPartialFillInSeconds
    {
      get { return PRI_iToMarketAfterPartialFillInSeconds; }
      set { PRI_iToMarketAfterPartialFillInSeconds = value; }
    }
    /**
      * An indicator if this order is to go to market if rejected from entry.
      * "yes" or "no"
      */
    public string ToMarketOnReject
    {
      get { return PRI_sToMarketOnReject; }
      set { PRI_sToMarketOnReject = value; }
    }
    /**
      * An indicator if this order is to go to market if the limit price is ever touched.
      * Only valid for limit orders.
      * "yes" or "no"
      */
    public string ToMarketWhenLimitPriceTouched
    {
      get { return PRI_sToMarketWhenLimitPriceTouched; }
      set { PRI_sToMarketWhenLimitPriceTouched = value; }
    }
    /**
      * An optional trading algorithm to use versus specifying a trade route.
      */
    public string TradingAlgorithm
    {
      get { return PRI_sTradingAlgorithm; }
      set { PRI_sTradingAlgorithm = value; }
    }
    /**
      * An optional trade route.
      */
    public string TradeRoute
    {
      get { return PRI_sTradeRoute; }
      set { PRI_sTradeRoute = value; }
    }
    /**
      * An optional routing instruction to use in conjuction withe the trade
      * route.
      */
    public string RoutingInstructions
    {
      get { return PRI_sRoutingInstructions; }
      set { PRI_sRoutingInstructions = value; }
    }
    /**
      * An optional user tag to assign to the order for later identification
      * by the caller. User tags are strings of up to 64 characters in length.  
      * Note that this user tag is not guaranteed to be unique in the system.
      */
    public string Tag
    {
      get { return PRI_sTag; }
      set { PRI_sTag = value; }
    }
    /**
      * Message of up to 200 chars to be attached to the order.
      */
    public string UserMsg
    {
      get { return PRI_sUserMsg; }
      set { PRI_sUserMsg = value; }
    }
    /**
      * Identification of the window initiating the order.
      */
    public string WindowName
    {
      get { return PRI_sWindowName; }
      set { PRI_sWindowName = value; }
    }
    /**
      * User tags are character strings that may be assigned to any order.
      * These can be useful to external subsystems trying to track orders.
      * User tags are not guaranteed to be unique across orders, however.
      */
    public string UserTag
    {
      get { return PRI_sUserTag; }
      set { PRI_sUserTag = value; }
    }
    /**
      * Release command, reserved for future use.  Not implemented.
      */
    public string ReleaseCommand
    {
      get { return PRI_sReleaseCommand; }
      set { PRI_sReleaseCommand = value; }
    }
    /**
      * An indicator if we are to use the ReleaseSsboe value.
      */
    public bool ReleaseSsboeFlag
    {
      get { return PRI_bReleaseSsboe; }
      set { PRI_bReleaseSsboe = value; }
    }
    /**
      * An indicator if we are to use the ReleaseUsecs value.
      */
    public bool ReleaseUsecsFlag
    {
      get { return PRI_bReleaseUsecs; }
      set { PRI_bReleaseUsecs = value; }
    }
    /**
      * The Release SSBOE, reserved for future use.  Not implemented.
      */
    public int ReleaseSsboe
    {
      get { return PRI_iReleaseSsboe; }
      set { PRI_iReleaseSsboe = value; }
    }
    /**
      * The Release USECS, reserved for future use.  Not implemented.
      */
    public int ReleaseUsecs
    {
      get { return PRI_iReleaseUsecs; }
      set { PRI_iReleaseUsecs = value; }
    }
    /**
      * An indicator if we are to use the CancelSsboe value.
      */
    public bool CancelSsboeFlag
    {
      get { return PRI_bCancelSsboe; }
      set { PRI_bCancelSsboe = value; }
    }
    /**
      * The cancel timer SSBOE value.
      */
    public int CancelSsboe
    {
      get { return PRI_iCancelSsboe; }
      set { PRI_iCancelSsboe = value; }
    }
    /**
      * An indicator if we are to use the CancelUsecs value.
      */
    public bool CancelUsecsFlag
    {
      get { return PRI_bCancelUsecs; }
      set { PRI_bCancelUsecs = value; }
    }
    /**
      * The cancel timer USECS value.
      */
    public int CancelUsecs
    {
      get { return PRI_iCancelUsecs; }
      set { PRI_iCancelUsecs = value; }
    }
    /**
      * An indicator if we are to use the CancelAfter value.
      */
    public bool CancelAfterFlag
    {
      get { return PRI_bCancelAfter; }
      set { PRI_bCancelAfter = value; }
    }
    /**
      * The cancel after value.
      */
    public int CancelAfter
    {
      get { return PRI_iCancelAfter; }
      set { PRI_iCancelAfter = value; }
    }
    /**
      * An indicator if we are to use the ReleaseCondition value.
      */
    public bool ReleaseCondition
    {
      get { return PRI_bReleaseCondition; }
      set { PRI_bReleaseCondition = value; }
    }
    /**
      * The release condition price id
      */
    public int ReleaseConditionPriceId
    {
      get { return PRI_iReleaseConditionPriceId; }
      set { PRI_iReleaseConditionPriceId = value; }
    }
    /**
      * The release condition comparison operator
      */
    public CmpOperator ReleaseConditionPriceCmpOperator
    {
      get { return PRI_eReleaseConditionPriceCmpOperator; }
      set { PRI_eReleaseConditionPriceCmpOperator = value; }
    }
    /**
      * The release condition price
      */
    public double ReleaseConditionPrice
    {
      get { return PRI_dReleaseConditionPrice; }
      set { PRI_dReleaseConditionPrice = value; }
    }
    /**
      * The release condition size id
      */
    public int ReleaseConditionSizeId
    {
      get { return PRI_iReleaseConditionSizeId; }
      set { PRI_iReleaseConditionSizeId = value; }
    }
    /**
      * The release condition comparison operator
      */
    public CmpOperator ReleaseConditionSizeCmpOperator
    {
      get { return PRI_eReleaseConditionSizeCmpOperator; }
      set { PRI_eReleaseConditionSizeCmpOperator = value; }
    }
    /**
      * The release condition size
      */
    public long ReleaseConditionSize
    {
      get { return PRI_lReleaseConditionSize; }
      set { PRI_lReleaseConditionSize = value; }
    }
    /**
      * An optional user context.
      */
    public object Context
    {
      get { return PRI_oContext; }
      set { PRI_oContext = value; }
    }
    public OrderParams()
    {
      clearHandles();
    }
    public OrderParams(MarketOrderParams oParamsIn)
    {
      clearHandles();
      PRI_oAccount = new AccountInfo(oParamsIn.Account.FcmId,
        oParamsIn.Account.IbId, oParamsIn.Account.AccountId);
      PRI_sExchange = oParamsIn.Exchange;
      PRI_sSymbol = oParamsIn.Symbol;
      PRI_sBuySellType = oParamsIn.BuySellType;
      PRI_sOrderType = Constants.ORDER_TYPE_MARKET;
      PRI_sDuration = oParamsIn.Duration;
      PRI_sEntryType = oParamsIn.EntryType;
      PRI_lQty = oParamsIn.Qty;
      PRI_sTradeRoute = oParamsIn.TradeRoute;
      PRI_sRoutingInstructions = oParamsIn.RoutingInstructions;
      PRI_sTradingAlgorithm = oParamsIn.TradingAlgorithm;
      PRI_sTag = oParamsIn.Tag;
      PRI_sUserMsg = oParamsIn.UserMsg;
      PRI_oContext = oParamsIn.Context;
    }
    public OrderParams(LimitOrderParams oParamsIn)
    {
      clearHandles();
      PRI_oAccount = new AccountInfo(oParamsIn.Account.FcmId,
        oParamsIn.Account.IbId, oParamsIn.Account.AccountId);
      PRI_sExchange = oParamsIn.Exchange;
      PRI_sSymbol = oParamsIn.Symbol;
      PRI_sBuySellType = oParamsIn.BuySellType;
      PRI_sOrderType = Constants.ORDER_TYPE_LIMIT;
      PRI_sDuration = oParamsIn.Duration;
      PRI_sEntryType = oParamsIn.EntryType;
      PRI_lQty = oParamsIn.Qty;
      PRI_dPrice = oParamsIn.Price;
      PRI_sTradeRoute = oParamsIn.TradeRoute;
      PRI_sRoutingInstructions = oParamsIn.RoutingInstructions;
      PRI_sTradingAlgorithm = oParamsIn.TradingAlgorithm;
      PRI_sTag = oParamsIn.Tag;
      PRI_sUserMsg = oParamsIn.UserMsg;
      PRI_oContext = oParamsIn.Context;
    }
    public OrderParams(StopMarketOrderParams oParamsIn)
    {
      clearHandles();
      PRI_oAccount = new AccountInfo(oParamsIn.Account.FcmId,
        oParamsIn.Account.IbId, oParamsIn.Account.AccountId);
      PRI_sExchange = oParamsIn.Exchange;
      PRI_sSymbol = oParamsIn.Symbol;
      PRI_sBuySellType = oParamsIn.BuySellType;
      PRI_sOrderType = Constants.ORDER_TYPE_STOP_MARKET;
      PRI_sDuration = oParamsIn.Duration;
      PRI_sEntryType = oParamsIn.EntryType;
      PRI_lQty = oParamsIn.Qty;
      PRI_dTriggerPrice = oParamsIn.TriggerPrice;
      PRI_sTradeRoute = oParamsIn.TradeRoute;
      PRI_sRoutingInstructions = oParamsIn.RoutingInstructions;
      PRI_sTradingAlgorithm = oParamsIn.TradingAlgorithm;
      PRI_sTag = oParamsIn.Tag;
      PRI_sUserMsg = oParamsIn.UserMsg;
      PRI_oContext = oParamsIn.Context;
    }
    public OrderParams(StopLimitOrderParams oParamsIn)
    {
      clearHandles();
      PRI_oAccount = new AccountInfo(oParamsIn.Account.FcmId,
        oParamsIn.Account.IbId, oParamsIn.Account.AccountId);
      PRI_sExchange = oParamsIn.Exchange;
      PRI_sSymbol = oParamsIn.Symbol;
      PRI_sBuySellType = oParamsIn.BuySellType;
      PRI_sOrderType = Constants.ORDER_TYPE_STOP_LIMIT;
      PRI_sDuration = oParamsIn.Duration;
      PRI_sEntryType = oParamsIn.EntryType;
      PRI_lQty = oParamsIn.Qty;
      PRI_dPrice = oParamsIn.Price;
      PRI_dTriggerPrice = oParamsIn.TriggerPrice;
      PRI_sTradeRoute = oParamsIn.TradeRoute;
      PRI_sRoutingInstructions = oParamsIn.RoutingInstructions;
      PRI_sTradingAlgorithm = oParamsIn.TradingAlgorithm;
      PRI_sTag = oParamsIn.Tag;
      PRI_sUserMsg = oParamsIn.UserMsg;
      PRI_oContext = oParamsIn.Context;
    }
    /**
      * Create a clone copy of the passed in order parameter
      * object.
      */                      
    public OrderParams(OrderParams oParamsIn)
    {
      PRI_oAccount = new AccountInfo(oParamsIn.Account.FcmId,
        oParamsIn.Account.IbId, oParamsIn.Account.AccountId);
      PRI_sExchange = oParamsIn.Exchange;
      PRI_sSymbol = oParamsIn.Symbol;
      PRI_sBuySellType = oParamsIn.BuySellType;
      PRI_sOrderType = oParamsIn.OrderType;
      PRI_sDuration = oParamsIn.Duration;
      PRI_sEntryType = oParamsIn.EntryType;
      PRI_lQty = oParamsIn.Qty;
      PRI_bMinQty = oParamsIn.MinQtyFlag;
      PRI_lMinQty = oParamsIn.MinQty;
      PRI_bMaxShowQty = oParamsIn.MaxShowQtyFlag;
      PRI_lMaxShowQty = oParamsIn.MaxShowQty;
      PRI_dPrice = oParamsIn.Price;
      PRI_dTriggerPrice = oParamsIn.TriggerPrice;
      PRI_bTrailingStop = oParamsIn.TrailingStop;
      PRI_iTrailByTicks = oParamsIn.TrailByTicks;
      PRI_iTrailByPriceId = oParamsIn.TrailByPriceId;
      PRI_sTriggerExchange = oParamsIn.TriggerExchange;
      PRI_sTriggerSymbol = oParamsIn.TriggerSymbol;
      PRI_iTriggerPriceId = oParamsIn.TriggerPriceId;
      PRI_eTriggerCmpOperator = oParamsIn.TriggerCmpOperator;
      PRI_sTradeRoute = oParamsIn.TradeRoute;
      PRI_sRoutingInstructions = oParamsIn.RoutingInstructions;
      PRI_bToMarketAt = oParamsIn.ToMarketAtFlag;
      PRI_iToMarketAtSsboe = oParamsIn.ToMarketAtSsboe;
      PRI_iToMarketAtUsecs = oParamsIn.ToMarketAtUsecs;
      PRI_bToMarketAfterPartialFillInSeconds = oParamsIn.ToMarketAfterPartialFillInSecondsFlag;
      PRI_iToMarketAfterPartialFillInSeconds = oParamsIn.ToMarketAfterPartialFillInSeconds;
      PRI_sToMarketOnReject = oParamsIn.ToMarketOnReject;
      PRI_sToMarketWhenLimitPriceTouched = oParamsIn.ToMarketWhenLimitPriceTouched;
      PRI_sReleaseCommand = oParamsIn.ReleaseCommand;
      PRI_bReleaseSsboe = oParamsIn.ReleaseSsboeFlag;
      PRI_iReleaseSsboe = oParamsIn.ReleaseSsboe;
      PRI_bReleaseUsecs = oParamsIn.ReleaseUsecsFlag;
      PRI_iReleaseUsecs = oParamsIn.ReleaseUsecs;
      PRI_bCancelSsboe = oParamsIn.CancelSsboeFlag;
      PRI_iCancelSsboe = oParamsIn.CancelSsboe;
      PRI_bCancelUsecs = oParamsIn.CancelUsecsFlag;
      PRI_iCancelUsecs = oParamsIn.CancelUsecs;
      PRI_bCancelAfter = oParamsIn.CancelAfterFlag;
      PRI_iCancelAfter = oParamsIn.CancelAfter;
      PRI_sTradingAlgorithm = oParamsIn.TradingAlgorithm;
      PRI_bReleaseCondition = oParamsIn.ReleaseCondition;
      PRI_iReleaseConditionPriceId = oParamsIn.ReleaseConditionPriceId;
      PRI_eReleaseConditionPriceCmpOperator = oParamsIn.ReleaseConditionPriceCmpOperator;
      PRI_dReleaseConditionPrice = oParamsIn.ReleaseConditionPrice;
      PRI_iReleaseConditionSizeId = oParamsIn.ReleaseConditionSizeId;
      PRI_eReleaseConditionSizeCmpOperator = oParamsIn.ReleaseConditionSizeCmpOperator;
      PRI_lReleaseConditionSize = oParamsIn.ReleaseConditionSize;
      PRI_sTag = oParamsIn.Tag;
      PRI_sUserMsg = oParamsIn.UserMsg;
      PRI_sUserTag = oParamsIn.UserTag;
      PRI_sWindowName = oParamsIn.WindowName;
      PRI_oContext = oParamsIn.Context;
    }
    internal void clearHandles()
    {
      PRI_oAccount = null;
      PRI_sExchange = string.Empty;
      PRI_sSymbol = string.Empty;
      PRI_sBuySellType = string.Empty;
      PRI_sOrderType = string.Empty;
      PRI_sDuration = string.Empty;
      PRI_sEntryType = string.Empty;
      PRI_lQty = 0;
      PRI_bMinQty = false;
      PRI_lMinQty = 0;
      PRI_bMaxShowQty = false;
      PRI_lMaxShowQty = 0;
      PRI_dPrice = Double.NaN;
      PRI_dTriggerPrice = Double.NaN;
      PRI_bTrailingStop = false;
      PRI_iTrailByTicks = 0;
      PRI_iTrailByPriceId = 0;
      PRI_sTriggerExchange = string.Empty;
      PRI_sTriggerSymbol = string.Empty;
      PRI_iTriggerPriceId = 0;
      PRI_eTriggerCmpOperator = CmpOperator.None;
      PRI_sTradeRoute = string.Empty;
      PRI_sRoutingInstructions = string.Empty;
      PRI_bToMarketAt = false;
      PRI_iToMarketAtSsboe = 0;
      PRI_iToMarketAtUsecs = 0;
      PRI_bToMarketAfterPartialFillInSeconds = false;
      PRI_iToMarketAfterPartialFillInSeconds = 0;
      PRI_sToMarketOnReject = string.Empty;
      PRI_sToMarketWhenLimitPriceTouched = string.Empty;
      PRI_sReleaseCommand = string.Empty;
      PRI_bReleaseSsboe = false;
      PRI_iReleaseSsboe = 0;
      PRI_bReleaseUsecs = false;
      PRI_iReleaseUsecs = 0;
      PRI_bCancelSsboe = false;
      PRI_iCancelSsboe = 0;
      PRI_bCancelUsecs = false;
      PRI_iCancelUsecs = 0;
      PRI_bCancelAfter = false;
      PRI_iCancelAfter = 0;
      PRI_sTradingAlgorithm = string.Empty;
      PRI_bReleaseCondition = false;
      PRI_iReleaseConditionPriceId = 0;
      PRI_eReleaseConditionPriceCmpOperator = CmpOperator.None;
      PRI_dReleaseConditionPrice = 0;
      PRI_iReleaseConditionSizeId = 0;
      PRI_eReleaseConditionSizeCmpOperator = CmpOperator.None;
      PRI_lReleaseConditionSize = 0;
      PRI_sTag = string.Empty;
      PRI_sUserTag = string.Empty;
      PRI_sUserMsg = string.Empty;
      PRI_sWindowName = string.Empty;
      PRI_oContext = null;
    }
    internal bool validate()
    {
      if (ToMarketAtFlag == true)
      {
        if (OrderType == Constants.ORDER_TYPE_MARKET ||
            OrderType == Constants.ORDER_TYPE_MKT_IF_TOUCHED ||
            OrderType == Constants.ORDER_TYPE_LMT_IF_TOUCHED)
        {
          return false;
        }
      }
      if (string.IsNullOrEmpty(ToMarketWhenLimitPriceTouched) == false)
      {
        if (ToMarketWhenLimitPriceTouched != "yes" &&
            ToMarketWhenLimitPriceTouched != "no")
        {
          return false;
        }
        if (OrderType != Constants.ORDER_TYPE_LIMIT &&
            OrderType != Constants.ORDER_TYPE_STOP_LIMIT)
        {
          return false;
        }
      }
      return true;
    }
  }
}
