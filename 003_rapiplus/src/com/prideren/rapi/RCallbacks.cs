namespace com.prideren.rapi {
/// This abstract class defines default method implementations for all Rapi+
/// callbacks. A user application creates it's own class by deriving from
/// RCallbacks, providing implementations for each callback relevant to the
/// messages being received by the application.
///
/// @see RCallbackList
/// @see Engine#setCallbacks
///
/// @deprecated
/// @see com.prideren.rapi.IListener
public class RCallbacks {

    /// Callback method to receive exchange alerts, typically only related
    /// to discrete market data.
    public virtual void Alert(AlertInfo oInfo)                            {}
    /// Callback method to receive aggregated quote and trade state for a non-regional instrument.
    public virtual void Aggregator(AggregatorInfo oInfo)                  {}
    /// Callback method to receive ask quotes.  This supercedes the 'BestAskQuote'
    /// callback and will be the only ask quote callback in a future release.
    public virtual void AskQuote(AskInfo oInfo)                           {}
    /// Callback method to receive auxiliary reference data.  This callback is the summary
    /// of all the refdata updates, WITHOUT the need for individual field modifications.
    public virtual void AuxRefData(AuxRefDataInfo oInfo)                  {}
    /// Callback method to receive best ask quote updates.  This callback will be removed
    /// in a future release and has been superceded by 'AskQuote'.
    public virtual void BestAskQuote(AskInfo oInfo)                       {}
    /// Callback method to receive simultaneous best bid and ask quote updates.
    /// This will be used instead of 'BestBidQuote' and 'BestAskQuote'.
    public virtual void BestBidAskQuote(BidInfo oBid, AskInfo oAsk)       {}
    /// Callback method to receive best bid quote updates.  This callback will be removed
    /// in a future release and has been superceded by 'BestBidAskQuote'.
    public virtual void BestBidQuote(BidInfo oInfo)                       {}
    /// Callback method to receive bid quotes.  This supercedes the 'BestBidQuote'
    /// callback and will be the only bid quote callback in a future release.
    public virtual void BidQuote(BidInfo oInfo)                           {}
    /// Callback method to receive binary contract list response.
    public virtual void BinaryContractList(BinaryContractListInfo oInfo)  {}
    /// Callback method to receive close mid price update.
    public virtual void CloseMidPrice(CloseMidPriceInfo oInfo)            {}
    /// Callback method to receive closing price update.
    public virtual void ClosePrice(ClosePriceInfo oInfo)                  {}
    /// Callback method to receive closing indicator update.
    public virtual void ClosingIndicator(ClosingIndicatorInfo oInfo)      {}
    /// Callback method to receive depth-by-order (DBO) book messages.
    public virtual void Dbo(DboInfo oInfo)                                {}
    /// Callback method to receive a DBO book rebuild.
    public virtual void DboBookRebuild(DboBookRebuildInfo oInfo)          {}
    /// Callback method to receive end quote update.
    public virtual void EndQuote(EndQuoteInfo oInfo)                      {}
    /// Callback method to receive Equity Option strategy list messages.
    public virtual void EquityOptionStrategyList(EquityOptionStrategyListInfo oInfo) {}
    /// Callback method to receive high price update.
    public virtual void HighPrice(HighPriceInfo oInfo)                    {}
    /// Callback method to receive high bid price limit.
    public virtual void HighBidPrice(HighBidPriceInfo oInfo)              {}
    /// Callback method to receive high price limit.
    public virtual void HighPriceLimit(HighPriceLimitInfo oInfo)          {}
    /// Callback method to receive instrument list by underlying response.
    public virtual void InstrumentByUnderlying(InstrumentByUnderlyingInfo oInfo) {}
    /// Callback method to receive instrument search response.
    public virtual void InstrumentSearch(InstrumentSearchInfo oInfo) {}
    /// Callback method to receive limit order book update.
    public virtual void LimitOrderBook(OrderBookInfo oInfo)               {}
    /// Callback method to receive low price update.
    public virtual void LowPrice(LowPriceInfo oInfo)                      {}
    /// Callback method to receive low ask price limit.
    public virtual void LowAskPrice(LowAskPriceInfo oInfo)                {}
    /// Callback method to receive low price limit.
    public virtual void LowPriceLimit(LowPriceLimitInfo oInfo)            {}
    /// Callback method to receive market mode update.
    public virtual void MarketMode(MarketModeInfo oInfo)                  {}
    /// Callback method to receive mid price update.
    public virtual void MidPrice(MidPriceInfo oInfo)                      {}
    /// Callback method to receive open interest update.
    public virtual void OpenInterest(OpenInterestInfo oInfo)              {}
    /// Callback method to receive open price update.
    public virtual void OpenPrice(OpenPriceInfo oInfo)                    {}
    /// Callback method to receive opening indicator update.
    public virtual void OpeningIndicator(OpeningIndicatorInfo oInfo)      {}
    /// Callback method to receive option list by underlying response.
    public virtual void OptionList(OptionListInfo oInfo)                  {}
    /// Callback method to receive price increment updates.
    public virtual void PriceIncrUpdate(PriceIncrInfo oInfo)              {}
    /// Callback method to receive projected settlement price
    public virtual void ProjectedSettlementPrice(ProjectedSettlementPriceInfo oInfo) {}
    /// Callback method to receive reference data response.
    public virtual void RefData(RefDataInfo oInfo)                        {}
    /// Callback method to receive settlement price.
    public virtual void SettlementPrice(SettlementPriceInfo oInfo)        {}
    /// Callback method to receive strategy update.
    public virtual void Strategy(StrategyInfo oInfo)                      {}
    /// Callback method to receive strategy list.
    public virtual void StrategyList(StrategyListInfo oInfo)              {}
    /// Callback method to receive trade condition.
    public virtual void TradeCondition(TradeInfo oInfo)                   {}
    /// Callback method to receive trade print.
    public virtual void TradePrint(TradeInfo oInfo)                       {}
    /// Callback method to receive trade volume.
    public virtual void TradeVolume(TradeVolumeInfo oInfo)                {}
    /// Callback method to receive user defined spread create
    public virtual void UserDefinedSpreadCreate(UserDefinedSpreadCreateInfo oInfo) {}
    /// Callback method to receive user profiling information.
    public virtual void UserProfile(UserProfileInfo oInfo)                {}
    /// Callback method to receive volume at price.
    public virtual void VolumeAtPrice(VolumeAtPriceInfo oInfo)            {}
    /// Callback method to receive individual chart bars.
    public virtual void Bar(BarInfo oInfo)                                {}
    /// Callback method to receive multiple chart bars in a single callback.
    public virtual void BarReplay(BarReplayInfo oInfo)                    {}
    /// Callback method to receive individual time bars.
    public virtual void TimeBar(TimeBarInfo oInfo)                        {}
    /// Callback method to receive multiple time bars in a single callback.
    public virtual void TimeBarReplay(TimeBarReplayInfo oInfo)            {}
    /// Callback method to receive individual historical ticks/trades.
    public virtual void TradeReplay(TradeReplayInfo oInfo)                {}
    /// Callback method to receive the account list.
    public virtual void AccountList(AccountListInfo oInfo)                {}
    /// Callback method to receive account updates.
    public virtual void AccountUpdate(AccountUpdateInfo oInfo)            {}
    /// Unused/Reserved for future use.
    public virtual void AssignedUserList(AssignedUserListInfo oInfo)      {}
    /// Callback method to receive auto liquidate updates.
    public virtual void AutoLiquidate(AutoLiquidateInfo oInfo) {}
    /// Callback method to receive bracket update history.
    public virtual void BracketReplay(BracketReplayInfo oInfo)            {}
    /// Callback method to receive bracketTierModify response.
    public virtual void BracketTierModify(BracketTierModifyInfo oInfo)    {}
    /// Callback method to receive bracket update messages.
    public virtual void BracketUpdate(BracketInfo oInfo)                  {}
    /// Callback method to receive EasyToBorrow update.
    public virtual void EasyToBorrow(EasyToBorrowInfo oInfo)              {}
    /// Callback method to receive EasyToBorrowList response.
    public virtual void EasyToBorrowList(EasyToBorrowListInfo oInfo)      {}
    /// Callback method to receive exchange list.
    public virtual void ExchangeList(ExchangeListInfo oInfo)              {}
    /// Callback method to receive order execution replay.
    public virtual void ExecutionReplay(ExecutionReplayInfo oInfo)        {}
    /// Callback method to receive IB list.
    public virtual void IbList(IbListInfo oInfo)                          {}
    /// Callback method to receive line position update message.
    public virtual void LineUpdate(LineInfo oInfo)                        {}
    /// Callback method to receive replay of open orders.
    public virtual void OpenOrderReplay(OrderReplayInfo oInfo)            {}
    /// Callback method to receive order history dates response.
    public virtual void OrderHistoryDates(OrderHistoryDatesInfo oInfo)    {}
    /// Callback method to receive replay of closed orders.
    public virtual void OrderReplay(OrderReplayInfo oInfo)                {}
    /// Callback method to receive password change response message.
    public virtual void PasswordChange(PasswordChangeInfo oInfo)          {}
    /// Callback method to receive ping response message.
    public virtual void Ping(PingInfo oInfo)                              {}
    /// Callback method to receive Account PNL replay response message.
    public virtual void PnlReplay(PnlReplayInfo oInfo)                    {}
    /// Callback method to receive Account PNL message.
    public virtual void PnlUpdate(PnlInfo oInfo)                          {}
    /// Callback method to receive Position exit replay message.
    public virtual void PositionExit(PositionExitInfo oInfo)              {}
    /// Callback method to receive product rms list response.
    public virtual void ProductRmsList(ProductRmsListInfo oInfo)          {}
    /// Callback method to receive quote update message.
    public virtual void Quote(QuoteInfo oInfo)                            {}
    /// Callback method to receive quote update message.  Used internally by the API.
    public virtual void Quote(QuoteReport oReport)                        {}
    /// Callback method to receive quote replay message.
    public virtual void QuoteReplay(QuoteReplayInfo oInfo)                {}
    /// Callback method to receive replay of a single order.
    public virtual void SingleOrderReplay(SingleOrderReplayInfo oInfo)    {}
    /// Callback method to receive Sod update report.
    public virtual void SodUpdate(SodReport oReport)                      {}
    /// Callback method to receive trade route response message.
    public virtual void TradeRoute(TradeRouteInfo oInfo)                  {}
    /// Callback method to receive trade route list response message.
    public virtual void TradeRouteList(TradeRouteListInfo oInfo)          {}
    /// Callback method to receive user information response message.
    public virtual void User(UserInfo oInfo)                              {}
    /// Callback method to receive user list response message.
    public virtual void UserList(UserListInfo oInfo)                      {}
    /// Callback method to receive bust order update.
    public virtual void BustReport(OrderBustReport oReport)               {}
    /// Callback method to receive cancelled order update.
    public virtual void CancelReport(OrderCancelReport oReport)           {}
    /// Callback method to receive order failure update.
    public virtual void FailureReport(OrderFailureReport oReport)         {}
    /// Callback method to receive fill order update.
    public virtual void FillReport(OrderFillReport oReport)               {}
    /// Callback method to receive modified order update.
    public virtual void ModifyReport(OrderModifyReport oReport)           {}
    /// Callback method to receive not cancelled update.
    public virtual void NotCancelledReport(OrderNotCancelledReport oReport) {}
    /// Callback method to receive not modified update.
    public virtual void NotModifiedReport(OrderNotModifiedReport oReport) {}
    /// Callback method to receive other update.
    public virtual void OtherReport(OrderReport oReport)                  {}
    /// Callback method to receive reject order update.
    public virtual void RejectReport(OrderRejectReport oReport)           {}
    /// Callback method to receive status update.
    public virtual void StatusReport(OrderStatusReport oReport)           {}
    /// Callback method to receive trade correct update.
    public virtual void TradeCorrectReport(OrderTradeCorrectReport oReport) {}
    /// Callback method to receive trigger pulled update.
    public virtual void TriggerPulledReport(OrderTriggerPulledReport oReport) {}
    /// Callback method to receive trigger update.
    public virtual void TriggerReport(OrderTriggerReport oReport)         {}
    /// Callback method to receive agreement list response
    public virtual void AgreementList(AgreementListInfo oInfo)            {}
}
}
