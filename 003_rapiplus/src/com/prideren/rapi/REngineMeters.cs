/******************************************************************************
 * RapiPlus C# .NET wrapper for the Rapi CPlusPlus API.                       *
 ******************************************************************************/
using System;
using System.Text;
using System.Globalization;

using com.prideren.zenberix.om;

namespace com.prideren.rapi {
	 /// <summary>
	 /// Keeps call statistics for engine operations: each operation has three int counters, a total
	 /// plus Good and Bad tallies, and one timestamp marks the start of the current rate window.
	 /// The constructor runs reset, so a new instance starts with every counter at zero and the
	 /// window starting at construction time. display appends the raw counts as a fixed-width text
	 /// table to a caller's StringBuilder. displayRates appends the same rows as per-second rates,
	 /// dividing by the seconds since the window start. The counters are protected internal and
	 /// nothing in this class increments them; the class only zeroes, stamps and prints them.
	 /// </summary>
	 class REngineMeters {

		 /// <summary>
		 /// Start of the rate window. reset sets it from DateTime.Now, after zeroing the counters,
		 /// and displayRates subtracts it from the current local time to get one divisor for every
		 /// row. Because the constructor runs reset, an instance starts stamped rather than at
		 /// DateTime.MinValue. From MinValue the elapsed span would be about 6.3e10 seconds, and
		 /// every F2 rate would round to 0.00.
		 /// </summary>
		 protected internal DateTime PRO_oDt;

		 /// <summary>
		 /// Each operation owns a trio like this one: the plain field is the total, and the Good
		 /// and Bad fields are the outcome tallies. Nothing here forces total to equal Good plus
		 /// Bad, so the reports print whatever was stored. As 32-bit ints they hold at most
		 /// 2147483647, and an unchecked increment past that wraps to -2147483648. The class does
		 /// no synchronization of its own around these fields.
		 /// </summary>
		 protected internal int PRO_iLogin;
		 protected internal int PRO_iLoginGood;
		 protected internal int PRO_iLoginBad;

		 /// <summary>
		 /// Printed directly under the Login row in both reports. A blank line follows the pair,
		 /// setting the two session rows apart from the profile row.
		 /// </summary>
		 protected internal int PRO_iLogout;
		 protected internal int PRO_iLogoutGood;
		 protected internal int PRO_iLogoutBad;

		 /// <summary>
		 /// Both reports give this trio a row of its own, with a blank line after it.
		 /// </summary>
		 protected internal int PRO_iGetUserProfile;
		 protected internal int PRO_iGetUserProfileGood;
		 protected internal int PRO_iGetUserProfileBad;

		 /// <summary>
		 /// Shown together with the Unsubscribe trio as a two-row group in both reports, followed
		 /// by a blank line.
		 /// </summary>
		 protected internal int PRO_iSubscribe;
		 protected internal int PRO_iSubscribeGood;
		 protected internal int PRO_iSubscribeBad;

		 /// <summary>
		 /// reset zeroes this trio near its end rather than beside the plain Subscribe trio, so a
		 /// search for it must cover the tail of reset.
		 /// </summary>
		 protected internal int PRO_iSubscribeByUnderlying;
		 protected internal int PRO_iSubscribeByUnderlyingGood;
		 protected internal int PRO_iSubscribeByUnderlyingBad;

		 /// <summary>
		 /// Paired with Subscribe: reset zeroes both trios next to each other, and both reports
		 /// print them on adjacent rows.
		 /// </summary>
		 protected internal int PRO_iUnsubscribe;
		 protected internal int PRO_iUnsubscribeGood;
		 protected internal int PRO_iUnsubscribeBad;

		 /// <summary>
		 /// Zeroed in the tail of reset, directly after SubscribeByUnderlying.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeByUnderlying;
		 protected internal int PRO_iUnsubscribeByUnderlyingGood;
		 protected internal int PRO_iUnsubscribeByUnderlyingBad;

		 protected internal int PRO_iListBinaryContracts;
		 protected internal int PRO_iListBinaryContractsGood;
		 protected internal int PRO_iListBinaryContractsBad;

		 /// <summary>
		 /// Zeroed near the end of reset. In both reports its row sits in the reference-data block
		 /// that ends with Replay Trades.
		 /// </summary>
		 protected internal int PRO_iGetAuxRefData;
		 protected internal int PRO_iGetAuxRefDataGood;
		 protected internal int PRO_iGetAuxRefDataBad;

		 /// <summary>
		 /// Printed after the easy-to-borrow subscribe and unsubscribe rows rather than among the
		 /// other Get rows. This keeps it in one visual group with that subscription pair.
		 /// </summary>
		 protected internal int PRO_iGetEasyToBorrowList;
		 protected internal int PRO_iGetEasyToBorrowListGood;
		 protected internal int PRO_iGetEasyToBorrowListBad;

		 /// <summary>
		 /// Its label is the widest in either table. The other labels are space-padded by hand so
		 /// that most colons line up under this one's.
		 /// </summary>
		 protected internal int PRO_iGetEquityOptionStrategyList;
		 protected internal int PRO_iGetEquityOptionStrategyListGood;
		 protected internal int PRO_iGetEquityOptionStrategyListBad;

		 /// <summary>
		 /// In display its row reads Get Instrument By Underlying. reset zeroes this trio first
		 /// among the reference-data counters, ahead of the strategy and option trios.
		 /// </summary>
		 protected internal int PRO_iGetInstrumentByUnderlying;
		 protected internal int PRO_iGetInstrumentByUnderlyingGood;
		 protected internal int PRO_iGetInstrumentByUnderlyingBad;

		 /// <summary>
		 /// Printed between the instrument row and the price info row in display, inside the
		 /// reference-data block.
		 /// </summary>
		 protected internal int PRO_iGetOptionList;
		 protected internal int PRO_iGetOptionListGood;
		 protected internal int PRO_iGetOptionListBad;

		 /// <summary>
		 /// One of the consecutive Get rows in both reports. No blank line separates it from its
		 /// neighbours.
		 /// </summary>
		 protected internal int PRO_iGetPriceInfo;
		 protected internal int PRO_iGetPriceInfoGood;
		 protected internal int PRO_iGetPriceInfoBad;

		 /// <summary>
		 /// Zeroed right after GetPriceInfo in reset, matching its place in both reports.
		 /// </summary>
		 protected internal int PRO_iGetRefData;
		 protected internal int PRO_iGetRefDataGood;
		 protected internal int PRO_iGetRefDataBad;

		 /// <summary>
		 /// The single-strategy trio. Its list counterpart follows it in declaration, reset and
		 /// both reports.
		 /// </summary>
		 protected internal int PRO_iGetStrategy;
		 protected internal int PRO_iGetStrategyGood;
		 protected internal int PRO_iGetStrategyBad;

		 protected internal int PRO_iGetStrategyList;
		 protected internal int PRO_iGetStrategyListGood;
		 protected internal int PRO_iGetStrategyListBad;

		 /// <summary>
		 /// Last Get row before the book and trade rows in both reports.
		 /// </summary>
		 protected internal int PRO_iGetVolumeAtPrice;
		 protected internal int PRO_iGetVolumeAtPriceGood;
		 protected internal int PRO_iGetVolumeAtPriceBad;

		 /// <summary>
		 /// Zeroed in the tail of reset, between GetAuxRefData and CancelOrderList.
		 /// </summary>
		 protected internal int PRO_iIsThereAnAggregator;
		 protected internal int PRO_iIsThereAnAggregatorGood;
		 protected internal int PRO_iIsThereAnAggregatorBad;

		 /// <summary>
		 /// Printed just before Replay Trades. A separate trio further down counts the Dbo book
		 /// rebuild.
		 /// </summary>
		 protected internal int PRO_iRebuildBook;
		 protected internal int PRO_iRebuildBookGood;
		 protected internal int PRO_iRebuildBookBad;

		 /// <summary>
		 /// Closes the reference and market-data block. A blank line follows its row in both
		 /// reports.
		 /// </summary>
		 protected internal int PRO_iReplayTrades;
		 protected internal int PRO_iReplayTradesGood;
		 protected internal int PRO_iReplayTradesBad;

		 /// <summary>
		 /// Both reports print this trio on a row of its own, with blank lines above and below.
		 /// </summary>
		 protected internal int PRO_iSearchInstrument;
		 protected internal int PRO_iSearchInstrumentGood;
		 protected internal int PRO_iSearchInstrumentBad;

		 /// <summary>
		 /// First of the three Dbo trios. The reports print the rebuild, subscribe and unsubscribe
		 /// rows together, then a blank line.
		 /// </summary>
		 protected internal int PRO_iRebuildDboBook;
		 protected internal int PRO_iRebuildDboBookGood;
		 protected internal int PRO_iRebuildDboBookBad;

		 /// <summary>
		 /// Its report label is SubscribeDbo with no space, unlike the spaced labels around it.
		 /// Searches of the output need that exact text.
		 /// </summary>
		 protected internal int PRO_iSubscribeDbo;
		 protected internal int PRO_iSubscribeDboGood;
		 protected internal int PRO_iSubscribeDboBad;

		 /// <summary>
		 /// Last of the Dbo group in both reports, followed by a blank line.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeDbo;
		 protected internal int PRO_iUnsubscribeDboGood;
		 protected internal int PRO_iUnsubscribeDboBad;

		 /// <summary>
		 /// Printed with SetOrderContext as a two-row group, then a blank line.
		 /// </summary>
		 protected internal int PRO_iGetOrderContext;
		 protected internal int PRO_iGetOrderContextGood;
		 protected internal int PRO_iGetOrderContextBad;

		 /// <summary>
		 /// Zeroed right after GetOrderContext in reset, matching the report order.
		 /// </summary>
		 protected internal int PRO_iSetOrderContext;
		 protected internal int PRO_iSetOrderContextGood;
		 protected internal int PRO_iSetOrderContextBad;

		 /// <summary>
		 /// Heads the four cancel rows in both reports. The group closes with Cancel Quote List and
		 /// a blank line.
		 /// </summary>
		 protected internal int PRO_iCancelAllOrders;
		 protected internal int PRO_iCancelAllOrdersGood;
		 protected internal int PRO_iCancelAllOrdersBad;

		 /// <summary>
		 /// Printed between Cancel All Orders and Cancel Order List.
		 /// </summary>
		 protected internal int PRO_iCancelOrder;
		 protected internal int PRO_iCancelOrderGood;
		 protected internal int PRO_iCancelOrderBad;

		 /// <summary>
		 /// reset zeroes this trio in its tail, not next to CancelOrder. Code that relies on the
		 /// cancel trios being cleared together depends on reset running to the end.
		 /// </summary>
		 protected internal int PRO_iCancelOrderList;
		 protected internal int PRO_iCancelOrderListGood;
		 protected internal int PRO_iCancelOrderListBad;

		 /// <summary>
		 /// Last cancel row in both reports. Like CancelOrderList, it is zeroed in the tail of
		 /// reset.
		 /// </summary>
		 protected internal int PRO_iCancelQuoteList;
		 protected internal int PRO_iCancelQuoteListGood;
		 protected internal int PRO_iCancelQuoteListBad;

		 /// <summary>
		 /// Printed alone between blank lines in both reports.
		 /// </summary>
		 protected internal int PRO_iChangePassword;
		 protected internal int PRO_iChangePasswordGood;
		 protected internal int PRO_iChangePasswordBad;

		 /// <summary>
		 /// A row of its own in both reports, with a blank line after it.
		 /// </summary>
		 protected internal int PRO_iCreateUserDefinedSpread;
		 protected internal int PRO_iCreateUserDefinedSpreadGood;
		 protected internal int PRO_iCreateUserDefinedSpreadBad;

		 /// <summary>
		 /// Printed alone, framed by blank lines.
		 /// </summary>
		 protected internal int PRO_iExitPosition;
		 protected internal int PRO_iExitPositionGood;
		 protected internal int PRO_iExitPositionBad;

		 /// <summary>
		 /// Printed after the order subscription pair rather than with the other Get rows. The
		 /// three rows share one block ended by a blank line.
		 /// </summary>
		 protected internal int PRO_iGetAccounts;
		 protected internal int PRO_iGetAccountsGood;
		 protected internal int PRO_iGetAccountsBad;

		 /// <summary>
		 /// Zeroed in reset between GetEasyToBorrowList and LinkOrders.
		 /// </summary>
		 protected internal int PRO_iGetProductRmsInfo;
		 protected internal int PRO_iGetProductRmsInfoGood;
		 protected internal int PRO_iGetProductRmsInfoBad;

		 /// <summary>
		 /// A standalone row in both reports, followed by a blank line.
		 /// </summary>
		 protected internal int PRO_iLinkOrders;
		 protected internal int PRO_iLinkOrdersGood;
		 protected internal int PRO_iLinkOrdersBad;

		 /// <summary>
		 /// First of four list rows: assigned users, exchanges, Ibs and order history dates. A
		 /// blank line ends the group.
		 /// </summary>
		 protected internal int PRO_iListAssignedUsers;
		 protected internal int PRO_iListAssignedUsersGood;
		 protected internal int PRO_iListAssignedUsersBad;

		 /// <summary>
		 /// Printed between List Assigned Users and List Ibs.
		 /// </summary>
		 protected internal int PRO_iListExchanges;
		 protected internal int PRO_iListExchangesGood;
		 protected internal int PRO_iListExchangesBad;

		 /// <summary>
		 /// Printed under the label List Ibs. The name is used as it stands.
		 /// </summary>
		 protected internal int PRO_iListIbs;
		 protected internal int PRO_iListIbsGood;
		 protected internal int PRO_iListIbsBad;

		 /// <summary>
		 /// Closes the list block in both reports. The last row before the order context pair.
		 /// </summary>
		 protected internal int PRO_iListOrderHistoryDates;
		 protected internal int PRO_iListOrderHistoryDatesGood;
		 protected internal int PRO_iListOrderHistoryDatesBad;

		 /// <summary>
		 /// Printed with the trade route subscription pair, as the third row of that group.
		 /// </summary>
		 protected internal int PRO_iListTradeRoutes;
		 protected internal int PRO_iListTradeRoutesGood;
		 protected internal int PRO_iListTradeRoutesBad;

		 /// <summary>
		 /// Closes the user subscription group in both reports; a blank line follows.
		 /// </summary>
		 protected internal int PRO_iListUsers;
		 protected internal int PRO_iListUsersGood;
		 protected internal int PRO_iListUsersBad;

		 /// <summary>
		 /// First of the three modify rows: order, order list and order ref data.
		 /// </summary>
		 protected internal int PRO_iModifyOrder;
		 protected internal int PRO_iModifyOrderGood;
		 protected internal int PRO_iModifyOrderBad;

		 /// <summary>
		 /// reset zeroes this trio in its tail, apart from ModifyOrder.
		 /// </summary>
		 protected internal int PRO_iModifyOrderList;
		 protected internal int PRO_iModifyOrderListGood;
		 protected internal int PRO_iModifyOrderListBad;

		 /// <summary>
		 /// Also zeroed in the tail of reset. Printed as the last modify row, followed by a blank
		 /// line.
		 /// </summary>
		 protected internal int PRO_iModifyOrderRefData;
		 protected internal int PRO_iModifyOrderRefDataGood;
		 protected internal int PRO_iModifyOrderRefDataBad;

		 /// <summary>
		 /// Printed alone between blank lines in both reports.
		 /// </summary>
		 protected internal int PRO_iPing;
		 protected internal int PRO_iPingGood;
		 protected internal int PRO_iPingBad;

		 /// <summary>
		 /// In both reports this row follows Replay Executions, although the trio is declared
		 /// before it.
		 /// </summary>
		 protected internal int PRO_iReplayAllOrders;
		 protected internal int PRO_iReplayAllOrdersGood;
		 protected internal int PRO_iReplayAllOrdersBad;

		 /// <summary>
		 /// Heads the replay block in both reports.
		 /// </summary>
		 protected internal int PRO_iReplayExecutions;
		 protected internal int PRO_iReplayExecutionsGood;
		 protected internal int PRO_iReplayExecutionsBad;

		 /// <summary>
		 /// Zeroed in the tail of reset, between ModifyOrderRefData and SendOcaList.
		 /// </summary>
		 protected internal int PRO_iReplayHistoricalOrders;
		 protected internal int PRO_iReplayHistoricalOrdersGood;
		 protected internal int PRO_iReplayHistoricalOrdersBad;

		 /// <summary>
		 /// Printed third in the replay block, after Replay All Orders.
		 /// </summary>
		 protected internal int PRO_iReplayOpenOrders;
		 protected internal int PRO_iReplayOpenOrdersGood;
		 protected internal int PRO_iReplayOpenOrdersBad;

		 /// <summary>
		 /// Its report label keeps the name Pnl as it stands.
		 /// </summary>
		 protected internal int PRO_iReplayPnl;
		 protected internal int PRO_iReplayPnlGood;
		 protected internal int PRO_iReplayPnlBad;

		 /// <summary>
		 /// Printed after Replay Pnl and before Replay Single Order.
		 /// </summary>
		 protected internal int PRO_iReplayQuotes;
		 protected internal int PRO_iReplayQuotesGood;
		 protected internal int PRO_iReplayQuotesBad;

		 /// <summary>
		 /// Last row of the replay block; a blank line follows in both reports.
		 /// </summary>
		 protected internal int PRO_iReplaySingleOrder;
		 protected internal int PRO_iReplaySingleOrderGood;
		 protected internal int PRO_iReplaySingleOrderBad;

		 /// <summary>
		 /// First of four send trios that reset zeroes as a run: limit, market, order list, stop
		 /// limit, stop market.
		 /// </summary>
		 protected internal int PRO_iSendLimitOrder;
		 protected internal int PRO_iSendLimitOrderGood;
		 protected internal int PRO_iSendLimitOrderBad;

		 /// <summary>
		 /// Zeroed right after SendLimitOrder in reset.
		 /// </summary>
		 protected internal int PRO_iSendMarketOrder;
		 protected internal int PRO_iSendMarketOrderGood;
		 protected internal int PRO_iSendMarketOrderBad;

		 /// <summary>
		 /// Printed in the send block under the label Send Oca List; the name is used as it stands.
		 /// Zeroed in the tail of reset.
		 /// </summary>
		 protected internal int PRO_iSendOcaList;
		 protected internal int PRO_iSendOcaListGood;
		 protected internal int PRO_iSendOcaListBad;

		 /// <summary>
		 /// Printed after Send Oca List and before Submit Quote List in both reports.
		 /// </summary>
		 protected internal int PRO_iSendOrderList;
		 protected internal int PRO_iSendOrderListGood;
		 protected internal int PRO_iSendOrderListBad;

		 /// <summary>
		 /// Zeroed between SendOrderList and SendStopMarketOrder in reset.
		 /// </summary>
		 protected internal int PRO_iSendStopLimitOrder;
		 protected internal int PRO_iSendStopLimitOrderGood;
		 protected internal int PRO_iSendStopLimitOrderBad;

		 /// <summary>
		 /// Last of the consecutive send trios in reset, just before SubmitQuoteList.
		 /// </summary>
		 protected internal int PRO_iSendStopMarketOrder;
		 protected internal int PRO_iSendStopMarketOrderGood;
		 protected internal int PRO_iSendStopMarketOrderBad;

		 /// <summary>
		 /// Closes the send block in both reports; a blank line follows.
		 /// </summary>
		 protected internal int PRO_iSubmitQuoteList;
		 protected internal int PRO_iSubmitQuoteListGood;
		 protected internal int PRO_iSubmitQuoteListBad;

		 /// <summary>
		 /// Printed as a pair with its unsubscribe counterpart, then a blank line.
		 /// </summary>
		 protected internal int PRO_iSubscribeAutoLiquidate;
		 protected internal int PRO_iSubscribeAutoLiquidateGood;
		 protected internal int PRO_iSubscribeAutoLiquidateBad;

		 /// <summary>
		 /// Heads the easy-to-borrow group: subscribe, unsubscribe, then the list row.
		 /// </summary>
		 protected internal int PRO_iSubscribeEasyToBorrow;
		 protected internal int PRO_iSubscribeEasyToBorrowGood;
		 protected internal int PRO_iSubscribeEasyToBorrowBad;

		 /// <summary>
		 /// Printed first in the order block, ahead of its unsubscribe trio and Get Accounts.
		 /// </summary>
		 protected internal int PRO_iSubscribeOrder;
		 protected internal int PRO_iSubscribeOrderGood;
		 protected internal int PRO_iSubscribeOrderBad;

		 /// <summary>
		 /// Printed as a two-row group with UnsubscribePnl, then a blank line.
		 /// </summary>
		 protected internal int PRO_iSubscribePnl;
		 protected internal int PRO_iSubscribePnlGood;
		 protected internal int PRO_iSubscribePnlBad;

		 /// <summary>
		 /// Heads the trade route group, which ends with List Trade Routes.
		 /// </summary>
		 protected internal int PRO_iSubscribeTradeRoute;
		 protected internal int PRO_iSubscribeTradeRouteGood;
		 protected internal int PRO_iSubscribeTradeRouteBad;

		 /// <summary>
		 /// First row of the user group, followed by Unsubscribe User and List Users.
		 /// </summary>
		 protected internal int PRO_iSubscribeUser;
		 protected internal int PRO_iSubscribeUserGood;
		 protected internal int PRO_iSubscribeUserBad;

		 /// <summary>
		 /// Second row of the auto liquidate pair in both reports.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeAutoLiquidate;
		 protected internal int PRO_iUnsubscribeAutoLiquidateGood;
		 protected internal int PRO_iUnsubscribeAutoLiquidateBad;

		 /// <summary>
		 /// Printed between the easy-to-borrow subscribe row and the list row.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeEasyToBorrow;
		 protected internal int PRO_iUnsubscribeEasyToBorrowGood;
		 protected internal int PRO_iUnsubscribeEasyToBorrowBad;

		 /// <summary>
		 /// Sits between Subscribe Order and Get Accounts in both reports.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeOrder;
		 protected internal int PRO_iUnsubscribeOrderGood;
		 protected internal int PRO_iUnsubscribeOrderBad;

		 /// <summary>
		 /// Second row of the Pnl pair; a blank line follows.
		 /// </summary>
		 protected internal int PRO_iUnsubscribePnl;
		 protected internal int PRO_iUnsubscribePnlGood;
		 protected internal int PRO_iUnsubscribePnlBad;

		 /// <summary>
		 /// Middle row of the trade route group.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeTradeRoute;
		 protected internal int PRO_iUnsubscribeTradeRouteGood;
		 protected internal int PRO_iUnsubscribeTradeRouteBad;

		 /// <summary>
		 /// Middle row of the user group.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeUser;
		 protected internal int PRO_iUnsubscribeUserGood;
		 protected internal int PRO_iUnsubscribeUserBad;

		 /// <summary>
		 /// Heads the four bracket rows printed after the replay block: tier, replays, subscribe,
		 /// unsubscribe.
		 /// </summary>
		 protected internal int PRO_iModifyBracketTier;
		 protected internal int PRO_iModifyBracketTierGood;
		 protected internal int PRO_iModifyBracketTierBad;

		 /// <summary>
		 /// Printed between Modify Bracket Tier and Subscribe Bracket.
		 /// </summary>
		 protected internal int PRO_iReplayBrackets;
		 protected internal int PRO_iReplayBracketsGood;
		 protected internal int PRO_iReplayBracketsBad;

		 /// <summary>
		 /// Printed first in the send block, before Send Oca List. Zeroed in the tail of reset.
		 /// </summary>
		 protected internal int PRO_iSendBracketOrder;
		 protected internal int PRO_iSendBracketOrderGood;
		 protected internal int PRO_iSendBracketOrderBad;

		 /// <summary>
		 /// Third bracket row in both reports.
		 /// </summary>
		 protected internal int PRO_iSubscribeBracket;
		 protected internal int PRO_iSubscribeBracketGood;
		 protected internal int PRO_iSubscribeBracketBad;

		 /// <summary>
		 /// Closes the bracket group; a blank line follows.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeBracket;
		 protected internal int PRO_iUnsubscribeBracketGood;
		 protected internal int PRO_iUnsubscribeBracketBad;

		 /// <summary>
		 /// One of three bar trios zeroed together just before reset stamps PRO_oDt.
		 /// </summary>
		 protected internal int PRO_iSubscribeBar;
		 protected internal int PRO_iSubscribeBarGood;
		 protected internal int PRO_iSubscribeBarBad;

		 /// <summary>
		 /// Zeroed right after SubscribeBar.
		 /// </summary>
		 protected internal int PRO_iUnsubscribeBar;
		 protected internal int PRO_iUnsubscribeBarGood;
		 protected internal int PRO_iUnsubscribeBarBad;

		 /// <summary>
		 /// The last counter trio reset clears before it stamps the window start.
		 /// </summary>
		 protected internal int PRO_iReplayBars;
		 protected internal int PRO_iReplayBarsGood;
		 protected internal int PRO_iReplayBarsBad;

		 /// <summary>
		 /// Heads the repository group: login, logout and agreements, then a blank line.
		 /// </summary>
		 protected internal int PRO_iLoginRepository;
		 protected internal int PRO_iLoginRepositoryGood;
		 protected internal int PRO_iLoginRepositoryBad;

		 /// <summary>
		 /// Printed between Login Repository and List Agreements.
		 /// </summary>
		 protected internal int PRO_iLogoutRepository;
		 protected internal int PRO_iLogoutRepositoryGood;
		 protected internal int PRO_iLogoutRepositoryBad;

		 /// <summary>
		 /// Closes the repository group in both reports.
		 /// </summary>
		 protected internal int PRO_iListAgreements;
		 protected internal int PRO_iListAgreementsGood;
		 protected internal int PRO_iListAgreementsBad;

		 /// <summary>
		 /// In both reports this row follows Get Environment, although the trio is declared before
		 /// it.
		 /// </summary>
		 protected internal int PRO_iListEnvironments;
		 protected internal int PRO_iListEnvironmentsGood;
		 protected internal int PRO_iListEnvironmentsBad;

		 /// <summary>
		 /// Heads the environment group, the last block of both reports.
		 /// </summary>
		 protected internal int PRO_iGetEnvironment;
		 protected internal int PRO_iGetEnvironmentGood;
		 protected internal int PRO_iGetEnvironmentBad;


		 /// <summary>
		 /// Printed as the second-to-last row of both reports.
		 /// </summary>
		 protected internal int PRO_iSetEnvironmentVariable;
		 protected internal int PRO_iSetEnvironmentVariableGood;
		 protected internal int PRO_iSetEnvironmentVariableBad;

		 /// <summary>
		 /// Its row is the final line each report writes.
		 /// </summary>
		 protected internal int PRO_iUnsetEnvironmentVariable;
		 protected internal int PRO_iUnsetEnvironmentVariableGood;
		 protected internal int PRO_iUnsetEnvironmentVariableBad;

		 //---------------------------------------------------------------------
		 // constructors
		 //---------------------------------------------------------------------
		 public REngineMeters() {
			  // The int fields already start at zero by CLR default. What this call adds is the
			  // PRO_oDt stamp, so displayRates measures from construction time without a separate
			  // call.
			  reset();
		 }

		/// <summary>
		/// Appends to the builder and never clears it, so text already in sb stays ahead of the
		/// table. Several reports can share one builder. A null sb throws NullReferenceException at
		/// the first append. Each count is formatted with the invariant culture, so no digit
		/// grouping is added, then right-aligned to 10 characters. For example, 42 becomes eight
		/// spaces followed by 42. To add a counter, edit four places by hand: the field list, this
		/// method, displayRates and reset.
		/// </summary>
		public void display(StringBuilder sb) {
			// Called with no format arguments, so this text must stay free of braces. A literal {
			// or } would make AppendFormat throw FormatException.
			sb.AppendFormat("                  REngine Meters : \n");
			// Column headings padded to the same width of 10 as the numbers, so total, good and
			// bad sit over their columns. For example, total becomes five spaces followed by
			// total.
			sb.AppendFormat("                                   {0} {1} {2}\n",
			                "total".PadLeft(10),
			                "good".PadLeft(10),
			                "bad".PadLeft(10));

			// Width 10 fits the largest positive int exactly, since 2147483647 has ten digits. A
			// single space in the format string is then the only gap between columns. A negative
			// count such as -2147483648 is eleven characters; PadLeft does not truncate, so that
			// row grows by one.
			sb.AppendFormat("                           Login : {0} {1} {2}\n",
			                this.PRO_iLogin.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLoginGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLoginBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// Rows end with a bare \n from the format string.
			sb.AppendFormat("                          Logout : {0} {1} {2}\n",
			                this.PRO_iLogout.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLogoutGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLogoutBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// AppendLine adds Environment.NewLine, which is \r\n on Windows. The blank separator
			// lines therefore use the platform newline, while the rows above use \n.
			sb.AppendLine();

			// Gets a row of its own, framed by blank lines.
			sb.AppendFormat("                Get User Profile : {0} {1} {2}\n",
			                this.PRO_iGetUserProfile.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetUserProfileGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetUserProfileBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Subscribe and Unsubscribe form one two-row group.
			sb.AppendFormat("                       Subscribe : {0} {1} {2}\n",
			                this.PRO_iSubscribe.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                     Unsubscribe : {0} {1} {2}\n",
			                this.PRO_iUnsubscribe.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// Blank line closing the subscription pair before the reference-data block.
			sb.AppendLine();

			// The label here is Get Binary Contract List, which differs from the field name.
			sb.AppendFormat("        Get Binary Contract List : {0} {1} {2}\n",
			                this.PRO_iListBinaryContracts.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListBinaryContractsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListBinaryContractsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// Start of the run of reference-data rows, with no blank lines between them, through
			// Replay Trades.
			sb.AppendFormat("                Get Aux Ref Data : {0} {1} {2}\n",
			                this.PRO_iGetAuxRefData.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetAuxRefDataGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetAuxRefDataBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// The one label that starts in the first column; the others are padded to end at the
			// same colon.
			sb.AppendFormat(" Get Equity Option Strategy List : {0} {1} {2}\n",
			                this.PRO_iGetEquityOptionStrategyList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEquityOptionStrategyListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEquityOptionStrategyListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("    Get Instrument By Underlying : {0} {1} {2}\n",
			                this.PRO_iGetInstrumentByUnderlying.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetInstrumentByUnderlyingGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetInstrumentByUnderlyingBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// Rows keep the same order as in displayRates so the two reports can be read side by
			// side.
			sb.AppendFormat("                 Get Option List : {0} {1} {2}\n",
			                this.PRO_iGetOptionList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetOptionListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetOptionListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                  Get Price Info : {0} {1} {2}\n",
			                this.PRO_iGetPriceInfo.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetPriceInfoGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetPriceInfoBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                    Get Ref Data : {0} {1} {2}\n",
			                this.PRO_iGetRefData.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetRefDataGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetRefDataBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                    Get Strategy : {0} {1} {2}\n",
			                this.PRO_iGetStrategy.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetStrategyGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetStrategyBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Get Strategy List : {0} {1} {2}\n",
			                this.PRO_iGetStrategyList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetStrategyListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetStrategyListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("             Get Volume At Price : {0} {1} {2}\n",
			                this.PRO_iGetVolumeAtPrice.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetVolumeAtPriceGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetVolumeAtPriceBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// Book and trade rows close the reference-data run.
			sb.AppendFormat("                    Rebuild Book : {0} {1} {2}\n",
			                this.PRO_iRebuildBook.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iRebuildBookGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iRebuildBookBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                   Replay Trades : {0} {1} {2}\n",
			                this.PRO_iReplayTrades.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayTradesGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayTradesBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// Blank line ending the reference-data block.
			sb.AppendLine();

			// Isolated row; the blank lines around it set it apart.
			sb.AppendFormat("               Search Instrument : {0} {1} {2}\n",
			                this.PRO_iSearchInstrument.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSearchInstrumentGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSearchInstrumentBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Start of the three-row Dbo group.
			sb.AppendFormat("                Rebuild Dbo Book : {0} {1} {2}\n",
			                this.PRO_iRebuildDboBook.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iRebuildDboBookGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iRebuildDboBookBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			// Labels SubscribeDbo and UnsubscribeDbo are written without spaces.
			sb.AppendFormat("                    SubscribeDbo : {0} {1} {2}\n",
			                this.PRO_iSubscribeDbo.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeDboGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeDboBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                  UnsubscribeDbo : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeDbo.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeDboGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeDboBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// Blank line ending the Dbo group.
			sb.AppendLine();

			// Order subscription pair plus Get Accounts make one block.
			sb.AppendFormat("                 Subscribe Order : {0} {1} {2}\n",
			                this.PRO_iSubscribeOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Unsubscribe Order : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                    Get Accounts : {0} {1} {2}\n",
			                this.PRO_iGetAccounts.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetAccountsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetAccountsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// Blank line after Get Accounts.
			sb.AppendLine();

			// Auto liquidate pair.
			sb.AppendFormat("        Subscribe Auto Liquidate : {0} {1} {2}\n",
			                this.PRO_iSubscribeAutoLiquidate.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeAutoLiquidateGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeAutoLiquidateBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("      Unsubscribe Auto Liquidate : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeAutoLiquidate.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeAutoLiquidateGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeAutoLiquidateBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Pnl pair, printed between blank lines.
			sb.AppendFormat("                   Subscribe Pnl : {0} {1} {2}\n",
			                this.PRO_iSubscribePnl.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribePnlGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribePnlBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                 Unsubscribe Pnl : {0} {1} {2}\n",
			                this.PRO_iUnsubscribePnl.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribePnlGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribePnlBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Easy-to-borrow group: subscribe, unsubscribe, list.
			sb.AppendFormat("        Subscribe Easy To Borrow : {0} {1} {2}\n",
			                this.PRO_iSubscribeEasyToBorrow.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeEasyToBorrowGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeEasyToBorrowBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("      Unsubscribe Easy To Borrow : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeEasyToBorrow.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeEasyToBorrowGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeEasyToBorrowBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("         Get Easy To Borrow List : {0} {1} {2}\n",
			                this.PRO_iGetEasyToBorrowList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEasyToBorrowListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEasyToBorrowListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Trade route group: subscribe, unsubscribe, list.
			sb.AppendFormat("           Subscribe Trade Route : {0} {1} {2}\n",
			                this.PRO_iSubscribeTradeRoute.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeTradeRouteGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeTradeRouteBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("         Unsubscribe Trade Route : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeTradeRoute.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeTradeRouteGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeTradeRouteBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               List Trade Routes : {0} {1} {2}\n",
			                this.PRO_iListTradeRoutes.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListTradeRoutesGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListTradeRoutesBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// User group: subscribe, unsubscribe, list. The labels here carry less padding than
			// most rows, so their colons sit further left.
			sb.AppendFormat("           Subscribe User : {0} {1} {2}\n",
			                this.PRO_iSubscribeUser.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeUserGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeUserBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("         Unsubscribe User : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeUser.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeUserGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeUserBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               List Users : {0} {1} {2}\n",
			                this.PRO_iListUsers.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListUsersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListUsersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Four list rows in a row, with no separator until the blank line after the order
			// history dates.
			sb.AppendFormat("             List Assigned Users : {0} {1} {2}\n",
			                this.PRO_iListAssignedUsers.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListAssignedUsersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListAssignedUsersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                  List Exchanges : {0} {1} {2}\n",
			                this.PRO_iListExchanges.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListExchangesGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListExchangesBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                        List Ibs : {0} {1} {2}\n",
			                this.PRO_iListIbs.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListIbsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListIbsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("        List Order History Dates : {0} {1} {2}\n",
			                this.PRO_iListOrderHistoryDates.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListOrderHistoryDatesGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListOrderHistoryDatesBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Order context get/set pair.
			sb.AppendFormat("               Get Order Context : {0} {1} {2}\n",
			                this.PRO_iGetOrderContext.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetOrderContextGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetOrderContextBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Set Order Context : {0} {1} {2}\n",
			                this.PRO_iSetOrderContext.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSetOrderContextGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSetOrderContextBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Standalone row, followed by a blank line.
			sb.AppendFormat("                 Change Password : {0} {1} {2}\n",
			                this.PRO_iChangePassword.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iChangePasswordGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iChangePasswordBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Four cancel rows in one block.
			sb.AppendFormat("               Cancel All Orders : {0} {1} {2}\n",
			                this.PRO_iCancelAllOrders.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelAllOrdersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelAllOrdersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("                    Cancel Order : {0} {1} {2}\n",
			                this.PRO_iCancelOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Cancel Order List : {0} {1} {2}\n",
			                this.PRO_iCancelOrderList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelOrderListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelOrderListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Cancel Quote List : {0} {1} {2}\n",
			                this.PRO_iCancelQuoteList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelQuoteListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCancelQuoteListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Standalone row.
			sb.AppendFormat("      Create User Defined Spread : {0} {1} {2}\n",
			                this.PRO_iCreateUserDefinedSpread.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCreateUserDefinedSpreadGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iCreateUserDefinedSpreadBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Standalone row.
			sb.AppendFormat("                   Exit Position : {0} {1} {2}\n",
			                this.PRO_iExitPosition.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iExitPositionGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iExitPositionBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Standalone row.
			sb.AppendFormat("                     Link Orders : {0} {1} {2}\n",
			                this.PRO_iLinkOrders.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLinkOrdersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLinkOrdersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Three modify rows in one block.
			sb.AppendFormat("                    Modify Order : {0} {1} {2}\n",
			                this.PRO_iModifyOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("               Modify Order List : {0} {1} {2}\n",
			                this.PRO_iModifyOrderList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));

			sb.AppendFormat("           Modify Order Ref Data : {0} {1} {2}\n",
			                this.PRO_iModifyOrderRefData.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderRefDataGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyOrderRefDataBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Short label padding; the colon falls well left of the others.
			sb.AppendFormat("           Ping : {0} {1} {2}\n",
			                this.PRO_iPing.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iPingGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iPingBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Send block: bracket order, Oca list, order list and quote list. No blank lines
			// appear between these four rows.
			sb.AppendFormat("              Send Bracket Order : {0} {1} {2}\n",
			                this.PRO_iSendBracketOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendBracketOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendBracketOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                   Send Oca List : {0} {1} {2}\n",
			                this.PRO_iSendOcaList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendOcaListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendOcaListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                 Send Order List : {0} {1} {2}\n",
			                this.PRO_iSendOrderList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendOrderListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSendOrderListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("               Submit Quote List : {0} {1} {2}\n",
			                this.PRO_iSubmitQuoteList.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubmitQuoteListGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubmitQuoteListBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// Blank line between the send block and the replay block.
			sb.AppendLine();
			// Replay block of six rows, ending with Replay Single Order.
			sb.AppendFormat("               Replay Executions : {0} {1} {2}\n",
			                this.PRO_iReplayExecutions.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayExecutionsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayExecutionsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("               Replay All Orders : {0} {1} {2}\n",
			                this.PRO_iReplayAllOrders.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayAllOrdersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayAllOrdersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("              Replay Open Orders : {0} {1} {2}\n",
			                this.PRO_iReplayOpenOrders.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayOpenOrdersGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayOpenOrdersBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                      Replay Pnl : {0} {1} {2}\n",
			                this.PRO_iReplayPnl.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayPnlGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayPnlBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                   Replay Quotes : {0} {1} {2}\n",
			                this.PRO_iReplayQuotes.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayQuotesGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayQuotesBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("             Replay Single Order : {0} {1} {2}\n",
			                this.PRO_iReplaySingleOrder.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplaySingleOrderGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplaySingleOrderBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Bracket block of four rows.
			sb.AppendFormat("             Modify Bracket Tier : {0} {1} {2}\n",
			                this.PRO_iModifyBracketTier.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyBracketTierGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iModifyBracketTierBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                 Replay Brackets : {0} {1} {2}\n",
			                this.PRO_iReplayBrackets.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayBracketsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iReplayBracketsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("               Subscribe Bracket : {0} {1} {2}\n",
			                this.PRO_iSubscribeBracket.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeBracketGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSubscribeBracketBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("             Unsubscribe Bracket : {0} {1} {2}\n",
			                this.PRO_iUnsubscribeBracket.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeBracketGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsubscribeBracketBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();

			// Repository block: login, logout and agreements.
			sb.AppendFormat("                Login Repository : {0} {1} {2}\n",
			                this.PRO_iLoginRepository.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLoginRepositoryGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLoginRepositoryBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("               Logout Repository : {0} {1} {2}\n",
			                this.PRO_iLogoutRepository.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLogoutRepositoryGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iLogoutRepositoryBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("                 List Agreements : {0} {1} {2}\n",
			                this.PRO_iListAgreements.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListAgreementsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListAgreementsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendLine();
			// Environment block. Its last row ends the output with \n and no trailing blank line.
			sb.AppendFormat("                 Get Environment : {0} {1} {2}\n",
			                this.PRO_iGetEnvironment.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEnvironmentGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iGetEnvironmentBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("               List Environments : {0} {1} {2}\n",
			                this.PRO_iListEnvironments.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListEnvironmentsGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iListEnvironmentsBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("        Set Environment Variable : {0} {1} {2}\n",
			                this.PRO_iSetEnvironmentVariable.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSetEnvironmentVariableGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iSetEnvironmentVariableBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			sb.AppendFormat("      Unset Environment Variable : {0} {1} {2}\n",
			                this.PRO_iUnsetEnvironmentVariable.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsetEnvironmentVariableGood.ToString(CultureInfo.InvariantCulture).PadLeft(10),
			                this.PRO_iUnsetEnvironmentVariableBad.ToString(CultureInfo.InvariantCulture).PadLeft(10));
			// The report is only appended to sb; nothing is returned.
			return;
		}


		 //---------------------------------------------------------------------
		 // display the REngineMeters rates as a string
		 //---------------------------------------------------------------------
		 public void displayRates(StringBuilder sb) {

			  // OMMisc.OMgetFmtTime turns the window start into text with two different mode
			  // arguments. The mode-3 string is printed first and the mode-1 string second on the
			  // start-time line.
			  string str_oDt    = OMMisc.OMgetFmtTime(this.PRO_oDt, 1);
			  string str_oTm    = OMMisc.OMgetFmtTime(this.PRO_oDt, 3);
			  // Local time at both ends, so a system clock change between reset and this call
			  // moves the interval with it. If the clock moved backwards, the span and every rate
			  // come out negative.
			  TimeSpan tmspn  = DateTime.Now - this.PRO_oDt;
			  // Computed once before any row, so every rate in the report shares one divisor.
			  // Recomputing per row would let later rows use a slightly larger interval. If this
			  // runs in the same clock tick as reset, Elapsed is 0. Double division then yields no
			  // exception: a nonzero count prints Infinity, a zero count prints NaN.
			  Double   Elapsed= tmspn.TotalSeconds;

			  sb.AppendFormat( "                   REngine Rates : \n");
			  sb.AppendFormat( "                 rate start time : {0} {1}\n",
					str_oTm, str_oDt);
			  // F6 keeps six decimals with the invariant culture's dot. For example, 12.3456789
			  // seconds prints as 12.345679.
			  sb.AppendFormat( "              elapsed time (sec) : {0}\n",
					Elapsed.ToString("F6", CultureInfo.InvariantCulture));
			  // Headings padded to 12 so they align with the wider rate columns.
			  sb.AppendFormat( "                                   {0} {1} {2}\n",
					"total".PadLeft(12),
					"good".PadLeft(12),
					"bad".PadLeft(12));

			  // Each count is converted to double before division, and F2 rounds to two decimals.
			  // For example, 7 over 3.5 seconds prints 2.00, left-padded to twelve characters.
			  sb.AppendFormat( "                           Login : {0} {1} {2}\n",
				  ((double) this.PRO_iLogin   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLoginGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLoginBad / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  // Same divisor as the Login row, so the two rows can be compared directly.
			  sb.AppendFormat( "                          Logout : {0} {1} {2}\n",
				  ((double) this.PRO_iLogout  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLogoutGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLogoutBad / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  // AppendLine uses Environment.NewLine, while the row format strings end in \n.
			  sb.AppendLine();

			  // Framed by blank lines, as in display.
			  sb.AppendFormat( "                Get User Profile : {0} {1} {2}\n",
				  ((double) this.PRO_iGetUserProfile / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetUserProfileGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetUserProfileBad / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Subscription pair, same grouping as display.
			  sb.AppendFormat( "                       Subscribe : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribe  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeBad / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                     Unsubscribe : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribe  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeBad / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  // Blank line ending the subscription pair.
			  sb.AppendLine();

			  // The reference-data run of this report starts here.
			  sb.AppendFormat( "                Get Aux Ref Data : {0} {1} {2}\n",
				  ((double) this.PRO_iGetAuxRefData      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetAuxRefDataGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetAuxRefDataBad  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "          Get Equity Option List : {0} {1} {2}\n",
				  ((double) this.PRO_iGetInstrumentByUnderlying      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetInstrumentByUnderlyingGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetInstrumentByUnderlyingBad  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  // Widest label, starting in the first column.
			  sb.AppendFormat( " Get Equity Option Strategy List : {0} {1} {2}\n",
				  ((double) this.PRO_iGetEquityOptionStrategyList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEquityOptionStrategyListGood / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEquityOptionStrategyListBad  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  // Rows follow the same order as in display.
			  sb.AppendFormat( "                 Get Option List : {0} {1} {2}\n",
				  ((double) this.PRO_iGetOptionList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetOptionListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetOptionListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                  Get Price Info : {0} {1} {2}\n",
				  ((double) this.PRO_iGetPriceInfo      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetPriceInfoGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetPriceInfoBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                    Get Ref Data : {0} {1} {2}\n",
				  ((double) this.PRO_iGetRefData      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetRefDataGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetRefDataBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                    Get Strategy : {0} {1} {2}\n",
				  ((double) this.PRO_iGetStrategy      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetStrategyGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetStrategyBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Get Strategy List : {0} {1} {2}\n",
				  ((double) this.PRO_iGetStrategyList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetStrategyListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetStrategyListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "             Get Volume At Price : {0} {1} {2}\n",
				  ((double) this.PRO_iGetVolumeAtPrice      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetVolumeAtPriceGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetVolumeAtPriceBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  // Book rebuild rate; the Dbo rebuild has its own row further down.
			  sb.AppendFormat( "                    Rebuild Book : {0} {1} {2}\n",
				  ((double) this.PRO_iRebuildBook      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iRebuildBookGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iRebuildBookBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                   Replay Trades : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayTrades      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayTradesGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayTradesBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  // Blank line ending the reference-data block.
			  sb.AppendLine();

			  // Isolated row between blank lines.
			  sb.AppendFormat( "               Search Instrument : {0} {1} {2}\n",
				  ((double) this.PRO_iSearchInstrument      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSearchInstrumentGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSearchInstrumentBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Dbo group of three rows.
			  sb.AppendFormat( "                Rebuild Dbo Book : {0} {1} {2}\n",
				  ((double) this.PRO_iRebuildDboBook      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iRebuildDboBookGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iRebuildDboBookBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                    SubscribeDbo : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeDbo      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeDboGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeDboBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                  UnsubscribeDbo : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeDbo      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeDboGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeDboBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  // Blank line ending the Dbo group.
			  sb.AppendLine();

			  // Order subscription pair plus Get Accounts.
			  sb.AppendFormat( "                 Subscribe Order : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Unsubscribe Order : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                    Get Accounts : {0} {1} {2}\n",
				  ((double) this.PRO_iGetAccounts      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetAccountsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetAccountsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Auto liquidate pair.
			  sb.AppendFormat( "        Subscribe Auto Liquidate : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeAutoLiquidate      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeAutoLiquidateGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeAutoLiquidateBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "      Unsubscribe Auto Liquidate : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeAutoLiquidate      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeAutoLiquidateGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeAutoLiquidateBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Pnl pair.
			  sb.AppendFormat( "                   Subscribe Pnl : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribePnl      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribePnlGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribePnlBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                 Unsubscribe Pnl : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribePnl      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribePnlGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribePnlBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Easy-to-borrow group of three rows.
			  sb.AppendFormat( "        Subscribe Easy To Borrow : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeEasyToBorrow      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeEasyToBorrowGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeEasyToBorrowBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "      Unsubscribe Easy To Borrow : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeEasyToBorrow      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeEasyToBorrowGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeEasyToBorrowBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "         Get Easy To Borrow List : {0} {1} {2}\n",
				  ((double) this.PRO_iGetEasyToBorrowList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEasyToBorrowListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEasyToBorrowListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Trade route group of three rows.
			  sb.AppendFormat( "           Subscribe Trade Route : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeTradeRoute      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeTradeRouteGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeTradeRouteBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "         Unsubscribe Trade Route : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeTradeRoute      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeTradeRouteGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeTradeRouteBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               List Trade Routes : {0} {1} {2}\n",
				  ((double) this.PRO_iListTradeRoutes      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListTradeRoutesGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListTradeRoutesBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // User group; in this report the labels are padded to the common width.
			  sb.AppendFormat( "                  Subscribe User : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeUser      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeUserGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeUserBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                Unsubscribe User : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeUser      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeUserGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeUserBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                      List Users : {0} {1} {2}\n",
				  ((double) this.PRO_iListUsers      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListUsersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListUsersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Four list rows without separators.
			  sb.AppendFormat( "             List Assigned Users : {0} {1} {2}\n",
				  ((double) this.PRO_iListAssignedUsers      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListAssignedUsersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListAssignedUsersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                  List Exchanges : {0} {1} {2}\n",
				  ((double) this.PRO_iListExchanges      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListExchangesGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListExchangesBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                  List Ibs : {0} {1} {2}\n",
				  ((double) this.PRO_iListIbs      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListIbsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListIbsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "        List Order History Dates : {0} {1} {2}\n",
				  ((double) this.PRO_iListOrderHistoryDates      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListOrderHistoryDatesGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListOrderHistoryDatesBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Order context pair.
			  sb.AppendFormat( "               Get Order Context : {0} {1} {2}\n",
				  ((double) this.PRO_iGetOrderContext      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetOrderContextGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetOrderContextBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Set Order Context : {0} {1} {2}\n",
				  ((double) this.PRO_iSetOrderContext      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSetOrderContextGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSetOrderContextBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Standalone row.
			  sb.AppendFormat( "                 Change Password : {0} {1} {2}\n",
				  ((double) this.PRO_iChangePassword      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iChangePasswordGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iChangePasswordBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Four cancel rows.
			  sb.AppendFormat( "               Cancel All Orders : {0} {1} {2}\n",
				  ((double) this.PRO_iCancelAllOrders      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelAllOrdersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelAllOrdersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                    Cancel Order : {0} {1} {2}\n",
				  ((double) this.PRO_iCancelOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Cancel Order List : {0} {1} {2}\n",
				  ((double) this.PRO_iCancelOrderList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelOrderListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelOrderListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Cancel Quote List : {0} {1} {2}\n",
				  ((double) this.PRO_iCancelQuoteList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelQuoteListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCancelQuoteListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Standalone row.
			  sb.AppendFormat( "      Create User Defined Spread : {0} {1} {2}\n",
				  ((double) this.PRO_iCreateUserDefinedSpread      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCreateUserDefinedSpreadGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iCreateUserDefinedSpreadBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Standalone row.
			  sb.AppendFormat( "                   Exit Position : {0} {1} {2}\n",
				  ((double) this.PRO_iExitPosition      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iExitPositionGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iExitPositionBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Standalone row.
			  sb.AppendFormat( "                     Link Orders : {0} {1} {2}\n",
				  ((double) this.PRO_iLinkOrders      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLinkOrdersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLinkOrdersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Three modify rows.
			  sb.AppendFormat( "                    Modify Order : {0} {1} {2}\n",
				  ((double) this.PRO_iModifyOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Modify Order List : {0} {1} {2}\n",
				  ((double) this.PRO_iModifyOrderList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "           Modify Order Ref Data : {0} {1} {2}\n",
				  ((double) this.PRO_iModifyOrderRefData      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderRefDataGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyOrderRefDataBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Short label; the colon falls left of the other rows.
			  sb.AppendFormat( "           Ping : {0} {1} {2}\n",
				  ((double) this.PRO_iPing      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iPingGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iPingBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Send block of four rows.
			  sb.AppendFormat( "              Send Bracket Order : {0} {1} {2}\n",
				  ((double) this.PRO_iSendBracketOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendBracketOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendBracketOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                   Send Oca List : {0} {1} {2}\n",
				  ((double) this.PRO_iSendOcaList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendOcaListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendOcaListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                 Send Order List : {0} {1} {2}\n",
				  ((double) this.PRO_iSendOrderList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendOrderListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSendOrderListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Submit Quote List : {0} {1} {2}\n",
				  ((double) this.PRO_iSubmitQuoteList      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubmitQuoteListGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubmitQuoteListBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Replay block of six rows.
			  sb.AppendFormat( "               Replay Executions : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayExecutions      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayExecutionsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayExecutionsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Replay All Orders : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayAllOrders      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayAllOrdersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayAllOrdersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "              Replay Open Orders : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayOpenOrders      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayOpenOrdersGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayOpenOrdersBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                      Replay Pnl : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayPnl      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayPnlGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayPnlBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                   Replay Quotes : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayQuotes      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayQuotesGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayQuotesBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "             Replay Single Order : {0} {1} {2}\n",
				  ((double) this.PRO_iReplaySingleOrder      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplaySingleOrderGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplaySingleOrderBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Bracket block of four rows.
			  sb.AppendFormat( "             Modify Bracket Tier : {0} {1} {2}\n",
				  ((double) this.PRO_iModifyBracketTier      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyBracketTierGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iModifyBracketTierBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                 Replay Brackets : {0} {1} {2}\n",
				  ((double) this.PRO_iReplayBrackets      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayBracketsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iReplayBracketsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Subscribe Bracket : {0} {1} {2}\n",
				  ((double) this.PRO_iSubscribeBracket      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeBracketGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSubscribeBracketBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "             Unsubscribe Bracket : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsubscribeBracket      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeBracketGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsubscribeBracketBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Repository block of three rows.
			  sb.AppendFormat( "                Login Repository : {0} {1} {2}\n",
				  ((double) this.PRO_iLoginRepository      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLoginRepositoryGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLoginRepositoryBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               Logout Repository : {0} {1} {2}\n",
				  ((double) this.PRO_iLogoutRepository      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLogoutRepositoryGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iLogoutRepositoryBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "                 List Agreements : {0} {1} {2}\n",
				  ((double) this.PRO_iListAgreements      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListAgreementsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListAgreementsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  sb.AppendLine();

			  // Environment block; the last row ends the report.
			  sb.AppendFormat( "                 Get Environment : {0} {1} {2}\n",
				  ((double) this.PRO_iGetEnvironment      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEnvironmentGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iGetEnvironmentBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "               List Environments : {0} {1} {2}\n",
				  ((double) this.PRO_iListEnvironments      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListEnvironmentsGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iListEnvironmentsBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "        Set Environment Variable : {0} {1} {2}\n",
				  ((double) this.PRO_iSetEnvironmentVariable      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSetEnvironmentVariableGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iSetEnvironmentVariableBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));

			  sb.AppendFormat( "      Unset Environment Variable : {0} {1} {2}\n",
				  ((double) this.PRO_iUnsetEnvironmentVariable      / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsetEnvironmentVariableGood  / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12),
				  ((double) this.PRO_iUnsetEnvironmentVariableBad   / Elapsed).ToString("F2", CultureInfo.InvariantCulture).PadLeft(12));
			  // Nothing is returned; the caller reads sb.
			  return;
		 }


		 /// <summary>
		 /// Sets every counter field in the class to zero, then restarts the rate window at the
		 /// current time. It runs from the constructor, and a caller may run it again mid-run to
		 /// discard all totals and start fresh rates. The trios are not cleared in declaration
		 /// order. Several, from SubscribeByUnderlying onward, sit in a tail section, so a new
		 /// counter can go anywhere in the list as long as it is added somewhere.
		 /// </summary>
		 public void reset() {

			  // Session counters first, matching their place at the top of both reports.
			  this.PRO_iLogin                    =                0 ;
			  this.PRO_iLoginGood                =                0 ;
			  this.PRO_iLoginBad                 =                0 ;

			  this.PRO_iLogout                   =                0 ;
			  this.PRO_iLogoutGood               =                0 ;
			  this.PRO_iLogoutBad                =                0 ;

			  // Plain assignment; no previous value is kept or returned.
			  this.PRO_iGetUserProfile           =                0 ;
			  this.PRO_iGetUserProfileGood       =                0 ;
			  this.PRO_iGetUserProfileBad        =                0 ;

			  // Subscription pair cleared together.
			  this.PRO_iSubscribe                =                0 ;
			  this.PRO_iSubscribeGood            =                0 ;
			  this.PRO_iSubscribeBad             =                0 ;

			  this.PRO_iUnsubscribe              =                0 ;
			  this.PRO_iUnsubscribeGood          =                0 ;
			  this.PRO_iUnsubscribeBad           =                0 ;

			  // Reference-data trios cleared in a run, in a different order from the declarations.
			  this.PRO_iGetInstrumentByUnderlying              =                0 ;
			  this.PRO_iGetInstrumentByUnderlyingGood          =                0 ;
			  this.PRO_iGetInstrumentByUnderlyingBad           =                0 ;

			  this.PRO_iGetEquityOptionStrategyList            =                0 ;
			  this.PRO_iGetEquityOptionStrategyListGood        =                0 ;
			  this.PRO_iGetEquityOptionStrategyListBad         =                0 ;

			  this.PRO_iGetOptionList              =                0 ;
			  this.PRO_iGetOptionListGood          =                0 ;
			  this.PRO_iGetOptionListBad           =                0 ;

			  this.PRO_iGetPriceInfo             =                0 ;
			  this.PRO_iGetPriceInfoGood         =                0 ;
			  this.PRO_iGetPriceInfoBad          =                0 ;

			  this.PRO_iGetRefData               =                0 ;
			  this.PRO_iGetRefDataGood           =                0 ;
			  this.PRO_iGetRefDataBad            =                0 ;

			  this.PRO_iGetStrategy              =                0 ;
			  this.PRO_iGetStrategyGood          =                0 ;
			  this.PRO_iGetStrategyBad           =                0 ;

			  this.PRO_iGetStrategyList          =                0 ;
			  this.PRO_iGetStrategyListGood      =                0 ;
			  this.PRO_iGetStrategyListBad       =                0 ;

			  this.PRO_iGetVolumeAtPrice         =                0 ;
			  this.PRO_iGetVolumeAtPriceGood     =                0 ;
			  this.PRO_iGetVolumeAtPriceBad      =                0 ;

			  // Book and trade replay trios.
			  this.PRO_iRebuildBook              =                0 ;
			  this.PRO_iRebuildBookGood          =                0 ;
			  this.PRO_iRebuildBookBad           =                0 ;

			  this.PRO_iReplayTrades             =                0 ;
			  this.PRO_iReplayTradesGood         =                0 ;
			  this.PRO_iReplayTradesBad          =                0 ;

			  // Search trio, then the three Dbo trios.
			  this.PRO_iSearchInstrument         =                0 ;
			  this.PRO_iSearchInstrumentGood     =                0 ;
			  this.PRO_iSearchInstrumentBad      =                0 ;

			  this.PRO_iRebuildDboBook           =                0 ;
			  this.PRO_iRebuildDboBookGood       =                0 ;
			  this.PRO_iRebuildDboBookBad        =                0 ;

			  this.PRO_iSubscribeDbo             =                0 ;
			  this.PRO_iSubscribeDboGood         =                0 ;
			  this.PRO_iSubscribeDboBad          =                0 ;

			  this.PRO_iUnsubscribeDbo           =                0 ;
			  this.PRO_iUnsubscribeDboGood       =                0 ;
			  this.PRO_iUnsubscribeDboBad        =                0 ;

			  // Order context pair.
			  this.PRO_iGetOrderContext          =                0 ;
			  this.PRO_iGetOrderContextGood      =                0 ;
			  this.PRO_iGetOrderContextBad       =                0 ;

			  this.PRO_iSetOrderContext          =                0 ;
			  this.PRO_iSetOrderContextGood      =                0 ;
			  this.PRO_iSetOrderContextBad       =                0 ;

			  // CancelAllOrders and CancelOrder here; the list and quote cancel trios are cleared
			  // later.
			  this.PRO_iCancelAllOrders          =                0 ;
			  this.PRO_iCancelAllOrdersGood      =                0 ;
			  this.PRO_iCancelAllOrdersBad       =                0 ;

			  this.PRO_iCancelOrder              =                0 ;
			  this.PRO_iCancelOrderGood          =                0 ;
			  this.PRO_iCancelOrderBad           =                0 ;

			  // Password, spread, exit and account trios follow one another.
			  this.PRO_iChangePassword           =                0 ;
			  this.PRO_iChangePasswordGood       =                0 ;
			  this.PRO_iChangePasswordBad        =                0 ;

			  this.PRO_iCreateUserDefinedSpread              =                0 ;
			  this.PRO_iCreateUserDefinedSpreadGood          =                0 ;
			  this.PRO_iCreateUserDefinedSpreadBad           =                0 ;

			  this.PRO_iExitPosition             =                0 ;
			  this.PRO_iExitPositionGood         =                0 ;
			  this.PRO_iExitPositionBad          =                0 ;

			  this.PRO_iGetAccounts              =                0 ;
			  this.PRO_iGetAccountsGood          =                0 ;
			  this.PRO_iGetAccountsBad           =                0 ;

			  // GetProductRmsInfo is cleared between this trio and LinkOrders.
			  this.PRO_iGetEasyToBorrowList      =                0 ;
			  this.PRO_iGetEasyToBorrowListGood  =                0 ;
			  this.PRO_iGetEasyToBorrowListBad   =                0 ;

			  this.PRO_iGetProductRmsInfo        =                0 ;
			  this.PRO_iGetProductRmsInfoGood    =                0 ;
			  this.PRO_iGetProductRmsInfoBad     =                0 ;

			  this.PRO_iLinkOrders               =                0 ;
			  this.PRO_iLinkOrdersGood           =                0 ;
			  this.PRO_iLinkOrdersBad            =                0 ;

			  // List trios, ending with ListUsers.
			  this.PRO_iListAssignedUsers        =                0 ;
			  this.PRO_iListAssignedUsersGood    =                0 ;
			  this.PRO_iListAssignedUsersBad     =                0 ;

			  this.PRO_iListExchanges            =                0 ;
			  this.PRO_iListExchangesGood        =                0 ;
			  this.PRO_iListExchangesBad         =                0 ;

			  this.PRO_iListIbs                  =                0 ;
			  this.PRO_iListIbsGood              =                0 ;
			  this.PRO_iListIbsBad               =                0 ;

			  this.PRO_iListOrderHistoryDates                 =                0 ;
			  this.PRO_iListOrderHistoryDatesGood             =                0 ;
			  this.PRO_iListOrderHistoryDatesBad              =                0 ;

			  this.PRO_iListTradeRoutes          =                0 ;
			  this.PRO_iListTradeRoutesGood      =                0 ;
			  this.PRO_iListTradeRoutesBad       =                0 ;

			  this.PRO_iListUsers                =                0 ;
			  this.PRO_iListUsersGood            =                0 ;
			  this.PRO_iListUsersBad             =                0 ;

			  // ModifyOrder only; the list and ref data modify trios are cleared in the tail.
			  this.PRO_iModifyOrder              =                0 ;
			  this.PRO_iModifyOrderGood          =                0 ;
			  this.PRO_iModifyOrderBad           =                0 ;

			  // Ping, then the replay trios except ReplayHistoricalOrders, which is cleared later.
			  this.PRO_iPing                     =                0 ;
			  this.PRO_iPingGood                 =                0 ;
			  this.PRO_iPingBad                  =                0 ;

			  this.PRO_iReplayAllOrders          =                0 ;
			  this.PRO_iReplayAllOrdersGood      =                0 ;
			  this.PRO_iReplayAllOrdersBad       =                0 ;

			  this.PRO_iReplayExecutions         =                0 ;
			  this.PRO_iReplayExecutionsGood     =                0 ;
			  this.PRO_iReplayExecutionsBad      =                0 ;

			  this.PRO_iReplayOpenOrders         =                0 ;
			  this.PRO_iReplayOpenOrdersGood     =                0 ;
			  this.PRO_iReplayOpenOrdersBad      =                0 ;

			  this.PRO_iReplayPnl                =                0 ;
			  this.PRO_iReplayPnlGood            =                0 ;
			  this.PRO_iReplayPnlBad             =                0 ;

			  this.PRO_iReplayQuotes             =                0 ;
			  this.PRO_iReplayQuotesGood         =                0 ;
			  this.PRO_iReplayQuotesBad          =                0 ;

			  this.PRO_iReplaySingleOrder        =                0 ;
			  this.PRO_iReplaySingleOrderGood    =                0 ;
			  this.PRO_iReplaySingleOrderBad     =                0 ;

			  // Send trios except SendOcaList and SendBracketOrder, which are cleared in the tail.
			  this.PRO_iSendLimitOrder           =                0 ;
			  this.PRO_iSendLimitOrderGood       =                0 ;
			  this.PRO_iSendLimitOrderBad        =                0 ;

			  this.PRO_iSendMarketOrder          =                0 ;
			  this.PRO_iSendMarketOrderGood      =                0 ;
			  this.PRO_iSendMarketOrderBad       =                0 ;

			  this.PRO_iSendOrderList            =                0 ;
			  this.PRO_iSendOrderListGood        =                0 ;
			  this.PRO_iSendOrderListBad         =                0 ;

			  this.PRO_iSendStopLimitOrder       =                0 ;
			  this.PRO_iSendStopLimitOrderGood   =                0 ;
			  this.PRO_iSendStopLimitOrderBad    =                0 ;

			  this.PRO_iSendStopMarketOrder      =                0 ;
			  this.PRO_iSendStopMarketOrderGood  =                0 ;
			  this.PRO_iSendStopMarketOrderBad   =                0 ;

			  this.PRO_iSubmitQuoteList          =                0 ;
			  this.PRO_iSubmitQuoteListGood      =                0 ;
			  this.PRO_iSubmitQuoteListBad       =                0 ;

			  // Subscribe trios for auto liquidate, easy to borrow, order, Pnl, trade route and
			  // user.
			  this.PRO_iSubscribeAutoLiquidate   =                0 ;
			  this.PRO_iSubscribeAutoLiquidateGood =              0 ;
			  this.PRO_iSubscribeAutoLiquidateBad =               0 ;

			  this.PRO_iSubscribeEasyToBorrow    =                0 ;
			  this.PRO_iSubscribeEasyToBorrowGood =               0 ;
			  this.PRO_iSubscribeEasyToBorrowBad =                0 ;

			  this.PRO_iSubscribeOrder           =                0 ;
			  this.PRO_iSubscribeOrderGood       =                0 ;
			  this.PRO_iSubscribeOrderBad        =                0 ;

			  this.PRO_iSubscribePnl             =                0 ;
			  this.PRO_iSubscribePnlGood         =                0 ;
			  this.PRO_iSubscribePnlBad          =                0 ;

			  this.PRO_iSubscribeTradeRoute      =                0 ;
			  this.PRO_iSubscribeTradeRouteGood  =                0 ;
			  this.PRO_iSubscribeTradeRouteBad   =                0 ;

			  this.PRO_iSubscribeUser            =                0 ;
			  this.PRO_iSubscribeUserGood        =                0 ;
			  this.PRO_iSubscribeUserBad         =                0 ;

			  // Matching unsubscribe trios in the same order.
			  this.PRO_iUnsubscribeAutoLiquidate =                0 ;
			  this.PRO_iUnsubscribeAutoLiquidateGood =            0 ;
			  this.PRO_iUnsubscribeAutoLiquidateBad  =            0 ;

			  this.PRO_iUnsubscribeEasyToBorrow  =                0 ;
			  this.PRO_iUnsubscribeEasyToBorrowGood  =            0 ;
			  this.PRO_iUnsubscribeEasyToBorrowBad  =             0 ;

			  this.PRO_iUnsubscribeOrder         =                0 ;
			  this.PRO_iUnsubscribeOrderGood     =                0 ;
			  this.PRO_iUnsubscribeOrderBad      =                0 ;

			  this.PRO_iUnsubscribePnl           =                0 ;
			  this.PRO_iUnsubscribePnlGood       =                0 ;
			  this.PRO_iUnsubscribePnlBad        =                0 ;

			  this.PRO_iUnsubscribeTradeRoute    =                0 ;
			  this.PRO_iUnsubscribeTradeRouteGood =               0 ;
			  this.PRO_iUnsubscribeTradeRouteBad =                0 ;

			  this.PRO_iUnsubscribeUser          =                0 ;
			  this.PRO_iUnsubscribeUserGood      =                0 ;
			  this.PRO_iUnsubscribeUserBad       =                0 ;

			  // Bracket trios except SendBracketOrder.
			  this.PRO_iModifyBracketTier         =                0 ;
			  this.PRO_iModifyBracketTierGood     =                0 ;
			  this.PRO_iModifyBracketTierBad      =                0 ;

			  this.PRO_iReplayBrackets            =                0 ;
			  this.PRO_iReplayBracketsGood        =                0 ;
			  this.PRO_iReplayBracketsBad         =                0 ;

			  this.PRO_iSubscribeBracket          =                0 ;
			  this.PRO_iSubscribeBracketGood      =                0 ;
			  this.PRO_iSubscribeBracketBad       =                0 ;

			  this.PRO_iUnsubscribeBracket        =                0 ;
			  this.PRO_iUnsubscribeBracketGood    =                0 ;
			  this.PRO_iUnsubscribeBracketBad     =                0 ;
			  
			  // Repository and agreement trios.
			  this.PRO_iLoginRepository           =                0 ;
			  this.PRO_iLoginRepositoryGood       =                0 ;
			  this.PRO_iLoginRepositoryBad        =                0 ;

			  this.PRO_iLogoutRepository          =                0 ;
			  this.PRO_iLogoutRepositoryGood      =                0 ;
			  this.PRO_iLogoutRepositoryBad       =                0 ;
			  
				this.PRO_iListAgreements = 0;
				this.PRO_iListAgreementsGood = 0;
				this.PRO_iListAgreementsBad = 0;

				// Environment trios.
				this.PRO_iListEnvironments = 0;
			   this.PRO_iListEnvironmentsGood = 0;
			   this.PRO_iListEnvironmentsBad = 0;

				this.PRO_iGetEnvironment = 0;
			   this.PRO_iGetEnvironmentGood = 0;
			   this.PRO_iGetEnvironmentBad = 0;


				this.PRO_iSetEnvironmentVariable = 0;
			  this.PRO_iSetEnvironmentVariableGood = 0;
			  this.PRO_iSetEnvironmentVariableBad = 0;

				this.PRO_iUnsetEnvironmentVariable = 0;
			  this.PRO_iUnsetEnvironmentVariableGood = 0;
			  this.PRO_iUnsetEnvironmentVariableBad = 0;

			  // Tail section: trios cleared here are spread across the field list and reports.
			  this.PRO_iSubscribeByUnderlying = 0;
			  this.PRO_iSubscribeByUnderlyingGood = 0;
			  this.PRO_iSubscribeByUnderlyingBad = 0;

			  this.PRO_iUnsubscribeByUnderlying = 0;
			  this.PRO_iUnsubscribeByUnderlyingGood = 0;
			  this.PRO_iUnsubscribeByUnderlyingBad = 0;

			  this.PRO_iListBinaryContracts = 0;
			  this.PRO_iListBinaryContractsGood = 0;
			  this.PRO_iListBinaryContractsBad = 0;

			  this.PRO_iGetAuxRefData = 0;
			  this.PRO_iGetAuxRefDataGood = 0;
			  this.PRO_iGetAuxRefDataBad = 0;

			  this.PRO_iIsThereAnAggregator = 0;
			  this.PRO_iIsThereAnAggregatorGood = 0;
			  this.PRO_iIsThereAnAggregatorBad = 0;

			  // The cancel list and quote trios from the cancel block.
			  this.PRO_iCancelOrderList = 0;
			  this.PRO_iCancelOrderListGood = 0;
			  this.PRO_iCancelOrderListBad = 0;

			  this.PRO_iCancelQuoteList = 0;
			  this.PRO_iCancelQuoteListGood = 0;
			  this.PRO_iCancelQuoteListBad = 0;

			  // Modify list and ref data trios from the modify block.
			  this.PRO_iModifyOrderList = 0;
			  this.PRO_iModifyOrderListGood = 0;
			  this.PRO_iModifyOrderListBad = 0;

			  this.PRO_iModifyOrderRefData = 0;
			  this.PRO_iModifyOrderRefDataGood = 0;
			  this.PRO_iModifyOrderRefDataBad = 0;

			  this.PRO_iReplayHistoricalOrders = 0;
			  this.PRO_iReplayHistoricalOrdersGood = 0;
			  this.PRO_iReplayHistoricalOrdersBad = 0;

			  // Send trios kept apart from the main send run above.
			  this.PRO_iSendOcaList = 0;
			  this.PRO_iSendOcaListGood = 0;
			  this.PRO_iSendOcaListBad = 0;

			  this.PRO_iSendBracketOrder = 0;
			  this.PRO_iSendBracketOrderGood = 0;
			  this.PRO_iSendBracketOrderBad = 0;

			  // Bar trios, the last counters zeroed.
			  this.PRO_iSubscribeBar = 0;
			  this.PRO_iSubscribeBarGood = 0;
			  this.PRO_iSubscribeBarBad = 0;

			  this.PRO_iUnsubscribeBar = 0;
			  this.PRO_iUnsubscribeBarGood = 0;
			  this.PRO_iUnsubscribeBarBad = 0;

			  this.PRO_iReplayBars = 0;
			  this.PRO_iReplayBarsGood = 0;
			  this.PRO_iReplayBarsBad = 0;

			  // Stamped after all counters are zeroed, so the window that displayRates measures
			  // starts no earlier than the clearing. DateTime.Now is local time, the same clock
			  // displayRates subtracts from.
			  this.PRO_oDt = DateTime.Now;

		 }
	}
}
