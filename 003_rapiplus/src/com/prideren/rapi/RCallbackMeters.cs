/*
 * Keeps running tallies for a large set of callback kinds, each held as a triple of int counters
 * (a total plus Good and Bad variants), together with the moment counting last restarted, and
 * renders them as fixed-width text. Nothing in the class increments a counter. The fields are
 * protected internal so that other code in the assembly, or a derived class, can write them
 * directly. The constructor runs reset, so a new instance starts with the counters reset lists at
 * zero and PRO_oDt at the current local time. display prints the raw counts, while displayRates
 * divides each count by the seconds elapsed since PRO_oDt, so one reset restarts both the counts
 * and the rate window.
 */
namespace com.prideren.rapi {
using System;
using System.Text;
using static com.prideren.zenberix.om.OMMisc;
    /// <summary>
    /// Plain holder with no locking. A report built while other code is changing the counters can
    /// mix values taken at slightly different moments, since each field is read on its own. Because
    /// the class is internal, its protected internal members can only be reached from this assembly
    /// or from subclasses inside it.
    /// </summary>
    internal class RCallbackMeters {
        // following lines put PRO_ in protected internal variable names to get warnings when non-PRO_ accessed
        protected internal System.DateTime PRO_oDt;            // wupd RCallbackMeters
        /// <summary>
        /// Alert triple. The unsuffixed field fills the total column and the Good and Bad fields
        /// fill the next two columns in both reports. Nothing in this class ties the three
        /// together, so a total need not equal Good plus Bad; each field is written on its own by
        /// whatever code updates it. Alert, Aggregator and UserProfile are each printed on a row of
        /// their own, followed by a blank line, ahead of the market data rows.
        /// </summary>
        protected internal int PRO_iAlert;            // wupd RCallbackMeters
        protected internal int PRO_iAlertGood;            // wupd RCallbackMeters
        protected internal int PRO_iAlertBad;            // wupd RCallbackMeters
        /// <summary>
        /// Aggregator triple, printed under "Aggregator" straight after the Alert row and its blank
        /// line in both reports. reset zeroes all three fields together, so after a reset the row
        /// reads 0 0 0 in display and 0.00 0.00 0.00 in displayRates, provided the elapsed time is
        /// not zero.
        /// </summary>
        protected internal int PRO_iAggregator;            // wupd RCallbackMeters
        protected internal int PRO_iAggregatorGood;            // wupd RCallbackMeters
        protected internal int PRO_iAggregatorBad;            // wupd RCallbackMeters
        /// <summary>
        /// UserProfile triple. Its printed label "UserProfile" keeps the field's unspaced spelling,
        /// whereas most multi-word labels split into words, such as "Ask Quote" for PRO_iAskQuote.
        /// Anyone searching report text for this row needs the unspaced form.
        /// </summary>
        protected internal int PRO_iUserProfile;             // wupd RCallbackMeters
        protected internal int PRO_iUserProfileGood;       // wupd RCallbackMeters
        protected internal int PRO_iUserProfileBad;        // wupd RCallbackMeters
        // id Au
        protected internal int PRO_iAskQuote;             // wupd RCallbackMeters
        protected internal int PRO_iAskQuoteGood;           // wupd RCallbackMeters
        protected internal int PRO_iAskQuoteBad;            // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Aux Ref Data", second in the market data block, between Ask Quote and Bid
        /// Quote. It is counted separately from PRO_iRefData, which has its own "Ref Data" row much
        /// further down.
        /// </summary>
        protected internal int PRO_iAuxRefData;          // wupd RCallbackMeters
        protected internal int PRO_iAuxRefDataGood;        // wupd RCallbackMeters
        protected internal int PRO_iAuxRefDataBad;         // wupd RCallbackMeters
        // id Ba
        protected internal int PRO_iBestAskQuote;          // wupd RCallbackMeters
        protected internal int PRO_iBestAskQuoteGood;        // wupd RCallbackMeters
        protected internal int PRO_iBestAskQuoteBad;         // wupd RCallbackMeters
        protected internal int PRO_iBestBidAskQuote;       // wupd RCallbackMeters
        protected internal int PRO_iBestBidAskQuoteGood;     // wupd RCallbackMeters
        protected internal int PRO_iBestBidAskQuoteBad;      // wupd RCallbackMeters
        protected internal int PRO_iBestBidQuote;          // wupd RCallbackMeters
        protected internal int PRO_iBestBidQuoteGood;        // wupd RCallbackMeters
        protected internal int PRO_iBestBidQuoteBad;         // wupd RCallbackMeters
        /// <summary>
        /// Declared last in its group but printed first of the bid and ask rows, under "Bid Quote".
        /// The raw count column in display is 10 characters wide. That holds any non-negative int,
        /// since int.MaxValue, 2147483647, has exactly 10 digits.
        /// </summary>
        protected internal int PRO_iBidQuote;              // wupd RCallbackMeters
        protected internal int PRO_iBidQuoteGood;            // wupd RCallbackMeters
        protected internal int PRO_iBidQuoteBad;             // wupd RCallbackMeters
        // id Bi
        protected internal int PRO_iBinaryContractList;          // wupd RCallbackMeters
        protected internal int PRO_iBinaryContractListGood;        // wupd RCallbackMeters
        protected internal int PRO_iBinaryContractListBad;         // wupd RCallbackMeters
        // id Cl
        protected internal int PRO_iCloseMidPrice;      // wupd RCallbackMeters
        protected internal int PRO_iCloseMidPriceGood;    // wupd RCallbackMeters
        protected internal int PRO_iCloseMidPriceBad;     // wupd RCallbackMeters
        protected internal int PRO_iClosePrice;         // wupd RCallbackMeters
        protected internal int PRO_iClosePriceGood;       // wupd RCallbackMeters
        protected internal int PRO_iClosePriceBad;        // wupd RCallbackMeters
        protected internal int PRO_iClosingIndicator;      // wupd RCallbackMeters
        protected internal int PRO_iClosingIndicatorGood;    // wupd RCallbackMeters
        protected internal int PRO_iClosingIndicatorBad;     // wupd RCallbackMeters
        // id En
        protected internal int PRO_iEndQuote;            // wupd RCallbackMeters
        protected internal int PRO_iEndQuoteGood;          // wupd RCallbackMeters
        protected internal int PRO_iEndQuoteBad;           // wupd RCallbackMeters
        /// <summary>
        /// Declared among the quote counters but printed with the instrument rows. "Instrument By
        /// Underlying" comes right after High Price Limit and before Instrument Search in both
        /// reports, and reset zeroes it next to PRO_iInstrumentSearch.
        /// </summary>
        protected internal int PRO_iInstrumentByUnderlying;              // wupd RCallbackMeters
        protected internal int PRO_iInstrumentByUnderlyingGood;            // wupd RCallbackMeters
        protected internal int PRO_iInstrumentByUnderlyingBad;             // wupd RCallbackMeters
        // id Eq
        protected internal int PRO_iEquityOptionStrategyList;        // wupd RCallbackMeters
        protected internal int PRO_iEquityOptionStrategyListGood;      // wupd RCallbackMeters
        protected internal int PRO_iEquityOptionStrategyListBad;       // wupd RCallbackMeters
        // id Hi
        protected internal int PRO_iHighPrice;            // wupd RCallbackMeters
        protected internal int PRO_iHighPriceGood;          // wupd RCallbackMeters
        protected internal int PRO_iHighPriceBad;           // wupd RCallbackMeters
        protected internal int PRO_iHighBidPrice;         // wupd RCallbackMeters
        protected internal int PRO_iHighBidPriceGood;       // wupd RCallbackMeters
        protected internal int PRO_iHighBidPriceBad;        // wupd RCallbackMeters
        protected internal int PRO_iHighPriceLimit;       // wupd RCallbackMeters
        protected internal int PRO_iHighPriceLimitGood;     // wupd RCallbackMeters
        protected internal int PRO_iHighPriceLimitBad;      // wupd RCallbackMeters
        // id In
        protected internal int PRO_iInstrumentSearch;            // wupd RCallbackMeters
        protected internal int PRO_iInstrumentSearchGood;          // wupd RCallbackMeters
        protected internal int PRO_iInstrumentSearchBad;           // wupd RCallbackMeters
        // id Li
        protected internal int PRO_iLimitOrderBook;        // wupd RCallbackMeters
        protected internal int PRO_iLimitOrderBookGood;      // wupd RCallbackMeters
        protected internal int PRO_iLimitOrderBookBad;       // wupd RCallbackMeters
        // id Lo
        protected internal int PRO_iLowPrice;     // wupd RCallbackMeters
        protected internal int PRO_iLowPriceGood;   // wupd RCallbackMeters
        protected internal int PRO_iLowPriceBad;    // wupd RCallbackMeters
        protected internal int PRO_iLowAskPrice;        // wupd RCallbackMeters
        protected internal int PRO_iLowAskPriceGood;      // wupd RCallbackMeters
        protected internal int PRO_iLowAskPriceBad;       // wupd RCallbackMeters
        protected internal int PRO_iLowPriceLimit;        // wupd RCallbackMeters
        protected internal int PRO_iLowPriceLimitGood;      // wupd RCallbackMeters
        protected internal int PRO_iLowPriceLimitBad;       // wupd RCallbackMeters
        // id Ma
        protected internal int PRO_iMarketMode;            // wupd RCallbackMeters
        protected internal int PRO_iMarketModeGood;          // wupd RCallbackMeters
        protected internal int PRO_iMarketModeBad;           // wupd RCallbackMeters
        // id Mi
        protected internal int PRO_iMidPrice;       // wupd RCallbackMeters
        protected internal int PRO_iMidPriceGood;     // wupd RCallbackMeters
        protected internal int PRO_iMidPriceBad;      // wupd RCallbackMeters
        // id Op
        protected internal int PRO_iOpenInterest;        // wupd RCallbackMeters
        protected internal int PRO_iOpenInterestGood;      // wupd RCallbackMeters
        protected internal int PRO_iOpenInterestBad;       // wupd RCallbackMeters
        /// <summary>
        /// Open Price, Opening Indicator and Option List are printed in this order in both reports.
        /// In display the Ping row follows directly after Option List with no blank line between
        /// them.
        /// </summary>
        protected internal int PRO_iOpenPrice;            // wupd RCallbackMeters
        protected internal int PRO_iOpenPriceGood;          // wupd RCallbackMeters
        protected internal int PRO_iOpenPriceBad;           // wupd RCallbackMeters
        protected internal int PRO_iOpeningIndicator;         // wupd RCallbackMeters
        protected internal int PRO_iOpeningIndicatorGood;       // wupd RCallbackMeters
        protected internal int PRO_iOpeningIndicatorBad;        // wupd RCallbackMeters
        protected internal int PRO_iOptionList;              // wupd RCallbackMeters
        protected internal int PRO_iOptionListGood;            // wupd RCallbackMeters
        protected internal int PRO_iOptionListBad;             // wupd RCallbackMeters
        // id Pi
        protected internal int PRO_iPing;                  // wupd RCallbackMeters
        protected internal int PRO_iPingGood;                // wupd RCallbackMeters
        protected internal int PRO_iPingBad;                 // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Price Update", after Ping. At high volumes this row can outgrow its column
        /// in displayRates. A count near int.MaxValue over exactly 1.0 second gives
        /// "2147483647.00", 13 characters. PadLeft(12) never truncates, so the longer text pushes
        /// the Good and Bad columns to the right.
        /// </summary>
        protected internal int PRO_iPriceUpdate;                // wupd RCallbackMeters
        protected internal int PRO_iPriceUpdateGood;              // wupd RCallbackMeters
        protected internal int PRO_iPriceUpdateBad;               // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Projected Settlement Price", a 26-character label preceded by 6 spaces so
        /// that it fits the 32-character label column. It is a separate counter from
        /// PRO_iSettlementPrice.
        /// </summary>
        protected internal int PRO_iProjectedSettlementPrice;           // wupd RCallbackMeters
        protected internal int PRO_iProjectedSettlementPriceGood;         // wupd RCallbackMeters
        protected internal int PRO_iProjectedSettlementPriceBad;          // wupd RCallbackMeters
        // id Re
        protected internal int PRO_iRefData;        // wupd RCallbackMeters
        protected internal int PRO_iRefDataGood;      // wupd RCallbackMeters
        protected internal int PRO_iRefDataBad;       // wupd RCallbackMeters
        // id Se
        protected internal int PRO_iSettlementPrice;             // wupd RCallbackMeters
        protected internal int PRO_iSettlementPriceGood;           // wupd RCallbackMeters
        protected internal int PRO_iSettlementPriceBad;            // wupd RCallbackMeters
        // id St
        protected internal int PRO_iStrategy;               // wupd RCallbackMeters
        protected internal int PRO_iStrategyGood;             // wupd RCallbackMeters
        protected internal int PRO_iStrategyBad;              // wupd RCallbackMeters
        protected internal int PRO_iStrategyList;         // wupd RCallbackMeters
        protected internal int PRO_iStrategyListGood;       // wupd RCallbackMeters
        protected internal int PRO_iStrategyListBad;        // wupd RCallbackMeters
        // id Tr
        protected internal int PRO_iTradeCondition;          // wupd RCallbackMeters
        protected internal int PRO_iTradeConditionGood;        // wupd RCallbackMeters
        protected internal int PRO_iTradeConditionBad;         // wupd RCallbackMeters
        protected internal int PRO_iTradePrint;       // wupd RCallbackMeters
        protected internal int PRO_iTradePrintGood;     // wupd RCallbackMeters
        protected internal int PRO_iTradePrintBad;      // wupd RCallbackMeters
        protected internal int PRO_iTradeReplay;         // wupd RCallbackMeters
        protected internal int PRO_iTradeReplayGood;       // wupd RCallbackMeters
        protected internal int PRO_iTradeReplayBad;        // wupd RCallbackMeters
        protected internal int PRO_iTradeVolume;          // wupd RCallbackMeters
        protected internal int PRO_iTradeVolumeGood;        // wupd RCallbackMeters
        protected internal int PRO_iTradeVolumeBad;         // wupd RCallbackMeters
        /// <summary>
        /// Volume At Price is the last row of the market data block. A blank line follows it in
        /// both reports and separates it from the two Dbo rows.
        /// </summary>
        protected internal int PRO_iVolumeAtPrice;        // wupd RCallbackMeters
        protected internal int PRO_iVolumeAtPriceGood;      // wupd RCallbackMeters
        protected internal int PRO_iVolumeAtPriceBad;       // wupd RCallbackMeters
        // other 'D' callbacks
        protected internal int PRO_iDbo;                 // wupd RCallbackMeters
        protected internal int PRO_iDboGood;               // wupd RCallbackMeters
        protected internal int PRO_iDboBad;                // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Dbo Book Rebuild". In both reports this row is followed by two blank lines,
        /// which mark the start of the account and order replay block.
        /// </summary>
        protected internal int PRO_iDboBookRebuild;      // wupd RCallbackMeters
        protected internal int PRO_iDboBookRebuildGood;    // wupd RCallbackMeters
        protected internal int PRO_iDboBookRebuildBad;     // wupd RCallbackMeters
        // other 'S' callbacks
        protected internal int PRO_iBar;            // wupd RCallbackMeters
        protected internal int PRO_iBarGood;          // wupd RCallbackMeters
        protected internal int PRO_iBarBad;           // wupd RCallbackMeters
        protected internal int PRO_iBarReplay;       // wupd RCallbackMeters
        protected internal int PRO_iBarReplayGood;     // wupd RCallbackMeters
        protected internal int PRO_iBarReplayBad;      // wupd RCallbackMeters
        // second level hits
        protected internal int PRO_iBracketReplay;            // wupd RCallbackMeters
        protected internal int PRO_iBracketReplayGood;          // wupd RCallbackMeters
        protected internal int PRO_iBracketReplayBad;           // wupd RCallbackMeters
        protected internal int PRO_iBracketTierModify;      // wupd RCallbackMeters
        protected internal int PRO_iBracketTierModifyGood;    // wupd RCallbackMeters
        protected internal int PRO_iBracketTierModifyBad;     // wupd RCallbackMeters
        protected internal int PRO_iBracketUpdate;          // wupd RCallbackMeters
        protected internal int PRO_iBracketUpdateGood;        // wupd RCallbackMeters
        protected internal int PRO_iBracketUpdateBad;         // wupd RCallbackMeters
        /// <summary>
        /// First row of the account and order replay block, printed as "Account List" straight
        /// after the two blank lines that follow the Dbo rows.
        /// </summary>
        protected internal int PRO_iAccountList;                // wupd RCallbackMeters
        protected internal int PRO_iAccountListGood;              // wupd RCallbackMeters
        protected internal int PRO_iAccountListBad;               // wupd RCallbackMeters
        // id Ac
        protected internal int PRO_iAccountUpdate;              // wupd RCallbackMeters
        protected internal int PRO_iAccountUpdateGood;            // wupd RCallbackMeters
        protected internal int PRO_iAccountUpdateBad;             // wupd RCallbackMeters
        // id As
        protected internal int PRO_iAssignedUserList;           // wupd RCallbackMeters
        protected internal int PRO_iAssignedUserListGood;         // wupd RCallbackMeters
        protected internal int PRO_iAssignedUserListBad;          // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Auto Liquidate". In display, Easy To Borrow comes next. In displayRates,
        /// Exchange List comes in between.
        /// </summary>
        protected internal int PRO_iAutoLiquidate;          // wupd RCallbackMeters
        protected internal int PRO_iAutoLiquidateGood;        // wupd RCallbackMeters
        protected internal int PRO_iAutoLiquidateBad;         // wupd RCallbackMeters
        /// <summary>
        /// "Easy To Borrow" and "Easy To Borrow List" are separate triples printed on adjacent rows
        /// in both reports.
        /// </summary>
        protected internal int PRO_iEasyToBorrow;               // wupd RCallbackMeters
        protected internal int PRO_iEasyToBorrowGood;             // wupd RCallbackMeters
        protected internal int PRO_iEasyToBorrowBad;              // wupd RCallbackMeters
        // id Ea
        protected internal int PRO_iEasyToBorrowList;           // wupd RCallbackMeters
        protected internal int PRO_iEasyToBorrowListGood;         // wupd RCallbackMeters
        protected internal int PRO_iEasyToBorrowListBad;          // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Exchange List". Its position differs between the reports: display puts it
        /// after Easy To Borrow List, while displayRates puts it before Easy To Borrow. Tools that
        /// read rows by position therefore need to treat the two reports separately.
        /// </summary>
        protected internal int PRO_iExchangeList;               // wupd RCallbackMeters
        protected internal int PRO_iExchangeListGood;             // wupd RCallbackMeters
        protected internal int PRO_iExchangeListBad;              // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Execution Replay", between Exchange List or Easy To Borrow List and Ib List,
        /// depending on the report.
        /// </summary>
        protected internal int PRO_iExecutionReplay;          // wupd RCallbackMeters
        protected internal int PRO_iExecutionReplayGood;        // wupd RCallbackMeters
        protected internal int PRO_iExecutionReplayBad;         // wupd RCallbackMeters
        // id Ib
        protected internal int PRO_iIbList;               // wupd RCallbackMeters
        protected internal int PRO_iIbListGood;             // wupd RCallbackMeters
        protected internal int PRO_iIbListBad;              // wupd RCallbackMeters
        // id Pa
        protected internal int PRO_iPasswordChange;            // wupd RCallbackMeters
        protected internal int PRO_iPasswordChangeGood;          // wupd RCallbackMeters
        protected internal int PRO_iPasswordChangeBad;           // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Position Exit", after Password Change in displayRates and after Pnl Replay
        /// in display, before Single Order Replay in both reports.
        /// </summary>
        protected internal int PRO_iPositionExit;        // wupd RCallbackMeters
        protected internal int PRO_iPositionExitGood;      // wupd RCallbackMeters
        protected internal int PRO_iPositionExitBad;       // wupd RCallbackMeters
        protected internal int PRO_iProductRmsList;           // wupd RCallbackMeters
        protected internal int PRO_iProductRmsListGood;         // wupd RCallbackMeters
        protected internal int PRO_iProductRmsListBad;          // wupd RCallbackMeters
        /// <summary>
        /// Line Update is printed alone between two blank lines in both reports, so it stands apart
        /// from the account block and from the order report rows.
        /// </summary>
        protected internal int PRO_iLineUpdate;         // wupd RCallbackMeters
        protected internal int PRO_iLineUpdateGood;       // wupd RCallbackMeters
        protected internal int PRO_iLineUpdateBad;        // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Open Order Replay", between Ib List and Order History Dates in both reports.
        /// </summary>
        protected internal int PRO_iOpenOrderReplay;          // wupd RCallbackMeters
        protected internal int PRO_iOpenOrderReplayGood;        // wupd RCallbackMeters
        protected internal int PRO_iOpenOrderReplayBad;         // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Order History Dates", straight before Order Replay in both reports.
        /// </summary>
        protected internal int PRO_iOrderHistoryDates;        // wupd RCallbackMeters
        protected internal int PRO_iOrderHistoryDatesGood;      // wupd RCallbackMeters
        protected internal int PRO_iOrderHistoryDatesBad;       // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Order Replay". It is a separate triple from PRO_iOpenOrderReplay and
        /// PRO_iSingleOrderReplay, each of which has its own row.
        /// </summary>
        protected internal int PRO_iOrderReplay;             // wupd RCallbackMeters
        protected internal int PRO_iOrderReplayGood;           // wupd RCallbackMeters
        protected internal int PRO_iOrderReplayBad;            // wupd RCallbackMeters
        /// <summary>
        /// Pnl Replay sits in a different place in each report. display prints it inside the
        /// account block, while displayRates prints it right above Pnl Update, between blank lines.
        /// </summary>
        protected internal int PRO_iPnlReplay;             // wupd RCallbackMeters
        protected internal int PRO_iPnlReplayGood;           // wupd RCallbackMeters
        protected internal int PRO_iPnlReplayBad;            // wupd RCallbackMeters
        /// <summary>
        /// display prints "Pnl Update" alone between blank lines after the Bracket rows.
        /// displayRates prints it directly under Pnl Replay.
        /// </summary>
        protected internal int PRO_iPnlUpdate;            // wupd RCallbackMeters
        protected internal int PRO_iPnlUpdateGood;          // wupd RCallbackMeters
        protected internal int PRO_iPnlUpdateBad;           // wupd RCallbackMeters
        /// <summary>
        /// Quote Info, Quote Replay and Quote Report form a block near the end of both reports. A
        /// blank line comes before them, after Sod Update, and another after them, before Agreement
        /// List.
        /// </summary>
        protected internal int PRO_iQuoteInfo;             // wupd RCallbackMeters
        protected internal int PRO_iQuoteInfoGood;           // wupd RCallbackMeters
        protected internal int PRO_iQuoteInfoBad;            // wupd RCallbackMeters
        protected internal int PRO_iQuoteReplay;        // wupd RCallbackMeters
        protected internal int PRO_iQuoteReplayGood;      // wupd RCallbackMeters
        protected internal int PRO_iQuoteReplayBad;       // wupd RCallbackMeters
        protected internal int PRO_iQuoteReport;          // wupd RCallbackMeters
        protected internal int PRO_iQuoteReportGood;        // wupd RCallbackMeters
        protected internal int PRO_iQuoteReportBad;         // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Single Order Replay", after Position Exit and before Trade Route in both
        /// reports.
        /// </summary>
        protected internal int PRO_iSingleOrderReplay;        // wupd RCallbackMeters
        protected internal int PRO_iSingleOrderReplayGood;      // wupd RCallbackMeters
        protected internal int PRO_iSingleOrderReplayBad;       // wupd RCallbackMeters
        /// <summary>
        /// "Trade Route" and "Trade Route List" are independent triples printed on consecutive
        /// rows, just before the User rows.
        /// </summary>
        protected internal int PRO_iTradeRoute;         // wupd RCallbackMeters
        protected internal int PRO_iTradeRouteGood;       // wupd RCallbackMeters
        protected internal int PRO_iTradeRouteBad;        // wupd RCallbackMeters
        protected internal int PRO_iTradeRouteList;            // wupd RCallbackMeters
        protected internal int PRO_iTradeRouteListGood;          // wupd RCallbackMeters
        protected internal int PRO_iTradeRouteListBad;           // wupd RCallbackMeters
        /// <summary>
        /// "User" and "User List" are printed on consecutive rows and end the account block. In
        /// both reports a blank line follows User List.
        /// </summary>
        protected internal int PRO_iUser;              // wupd RCallbackMeters
        protected internal int PRO_iUserGood;            // wupd RCallbackMeters
        protected internal int PRO_iUserBad;             // wupd RCallbackMeters
        /// <summary>
        /// Printed as "User Defined Spread Create", a 26-character label, alone between blank lines
        /// in both reports, right before the Bracket rows.
        /// </summary>
        protected internal int PRO_iUserDefinedSpreadCreate;             // wupd RCallbackMeters
        protected internal int PRO_iUserDefinedSpreadCreateGood;           // wupd RCallbackMeters
        protected internal int PRO_iUserDefinedSpreadCreateBad;            // wupd RCallbackMeters
        protected internal int PRO_iUserList;              // wupd RCallbackMeters
        protected internal int PRO_iUserListGood;            // wupd RCallbackMeters
        protected internal int PRO_iUserListBad;             // wupd RCallbackMeters
        /// <summary>
        /// First of the order report triples. In display they form one block of thirteen rows with
        /// no blank lines inside it, from Bust Report through Other Report.
        /// </summary>
        protected internal int PRO_iBustReport;           // wupd RCallbackMeters
        protected internal int PRO_iBustReportGood;         // wupd RCallbackMeters
        protected internal int PRO_iBustReportBad;          // wupd RCallbackMeters
        protected internal int PRO_iCancelReport;         // wupd RCallbackMeters
        protected internal int PRO_iCancelReportGood;       // wupd RCallbackMeters
        protected internal int PRO_iCancelReportBad;        // wupd RCallbackMeters
        protected internal int PRO_iFailureReport;        // wupd RCallbackMeters
        protected internal int PRO_iFailureReportGood;      // wupd RCallbackMeters
        protected internal int PRO_iFailureReportBad;       // wupd RCallbackMeters
        protected internal int PRO_iFillReport;           // wupd RCallbackMeters
        protected internal int PRO_iFillReportGood;         // wupd RCallbackMeters
        protected internal int PRO_iFillReportBad;          // wupd RCallbackMeters
        protected internal int PRO_iModifyReport;         // wupd RCallbackMeters
        protected internal int PRO_iModifyReportGood;       // wupd RCallbackMeters
        protected internal int PRO_iModifyReportBad;        // wupd RCallbackMeters
        protected internal int PRO_iNotCancelledReport;           // wupd RCallbackMeters
        protected internal int PRO_iNotCancelledReportGood;         // wupd RCallbackMeters
        protected internal int PRO_iNotCancelledReportBad;          // wupd RCallbackMeters
        protected internal int PRO_iNotModifiedReport;    // wupd RCallbackMeters
        protected internal int PRO_iNotModifiedReportGood;  // wupd RCallbackMeters
        protected internal int PRO_iNotModifiedReportBad;   // wupd RCallbackMeters
        protected internal int PRO_iRejectReport;         // wupd RCallbackMeters
        protected internal int PRO_iRejectReportGood;       // wupd RCallbackMeters
        protected internal int PRO_iRejectReportBad;        // wupd RCallbackMeters
        protected internal int PRO_iStatusReport;         // wupd RCallbackMeters
        protected internal int PRO_iStatusReportGood;       // wupd RCallbackMeters
        protected internal int PRO_iStatusReportBad;        // wupd RCallbackMeters
        protected internal int PRO_iTradeCorrectReport;           // wupd RCallbackMeters
        protected internal int PRO_iTradeCorrectReportGood;         // wupd RCallbackMeters
        protected internal int PRO_iTradeCorrectReportBad;          // wupd RCallbackMeters
        /// <summary>
        /// Declared before PRO_iTriggerReport, but both reports print "Trigger Report" first and
        /// "Trigger Pulled Report" after it.
        /// </summary>
        protected internal int PRO_iTriggerPulledReport;  // wupd RCallbackMeters
        protected internal int PRO_iTriggerPulledReportGood;  // wupd RCallbackMeters
        protected internal int PRO_iTriggerPulledReportBad;   // wupd RCallbackMeters
        protected internal int PRO_iTriggerReport;        // wupd RCallbackMeters
        protected internal int PRO_iTriggerReportGood;      // wupd RCallbackMeters
        protected internal int PRO_iTriggerReportBad;       // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Other Report", the last row of the order report block. A blank line follows
        /// it in both reports.
        /// </summary>
        protected internal int PRO_iOtherReport;              // wupd RCallbackMeters
        protected internal int PRO_iOtherReportGood;            // wupd RCallbackMeters
        protected internal int PRO_iOtherReportBad;             // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Sod Update", alone between blank lines in both reports, just before the
        /// Quote rows.
        /// </summary>
        protected internal int PRO_iSodUpdate;           // wupd RCallbackMeters
        protected internal int PRO_iSodUpdateGood;         // wupd RCallbackMeters
        protected internal int PRO_iSodUpdateBad;          // wupd RCallbackMeters
        /// <summary>
        /// Printed as "Agreement List", alone between blank lines in both reports, after the Quote
        /// rows.
        /// </summary>
        protected internal int PRO_iAgreementList;             // wupd RCallbackMeters
        protected internal int PRO_iAgreementListGood;           // wupd RCallbackMeters
        protected internal int PRO_iAgreementListBad;        // wupd RCallbackMeters
        /// <summary>
        /// Environment List and Environment are the final two rows of both reports. No blank line
        /// follows Environment, so text a caller appends later starts on the line after it.
        /// </summary>
        protected internal int PRO_iEnvironmentList;             // wupd RCallbackMeters
        protected internal int PRO_iEnvironmentListGood;           // wupd RCallbackMeters
        protected internal int PRO_iEnvironmentListBad;        // wupd RCallbackMeters
        protected internal int PRO_iEnvironment;             // wupd RCallbackMeters
        protected internal int PRO_iEnvironmentGood;           // wupd RCallbackMeters
        protected internal int PRO_iEnvironmentBad;            // wupd RCallbackMeters
        /// <summary>
        /// Calls reset rather than setting fields itself, so a new object and a freshly reset one
        /// look the same: the counters that reset lists are zero, and PRO_oDt holds the
        /// construction time. The first displayRates call therefore measures from construction.
        /// Fields that reset does not assign still hold the runtime default of zero here.
        /// </summary>
        public RCallbackMeters() {
            reset();
        }
        /// <summary>
        /// Appends the raw counts to the caller's builder without clearing it, so any text already
        /// in sb stays in front. Each row is a label, then three values, each right-aligned in 10
        /// characters and separated by single spaces, which makes the value part 32 characters wide
        /// when no value overflows. A null sb throws at the first append.
        /// </summary>
        public void display(StringBuilder sb) {
            // AppendFormat parses its format string even when no arguments are passed. A label
            // that contains a brace must write it doubled, as {{ or }}, or the call throws
            // FormatException.
            sb.AppendFormat("                RCallback Meters : \n");
            // Column header. "total".PadLeft(10) gives five spaces and then total, "good" gets six
            // leading spaces and "bad" gets seven, so each header word ends at the right edge of
            // its 10-character value column.
            sb.AppendFormat("                                   {0} {1} {2}\n", "total".PadLeft(10), "good".PadLeft(10), "bad".PadLeft(10));
            // Worked row: with 1234 total, 1200 good and 34 bad, the values print as six spaces
            // then 1234, six spaces then 1200, and eight spaces then 34. A negative value such as
            // int.MinValue has 11 characters, and since PadLeft never truncates, it would push the
            // later columns one place right.
            sb.AppendFormat("                           Alert : {0} {1} {2}\n", PRO_iAlert.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAlertGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAlertBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // AppendLine adds Environment.NewLine, while the data rows end with the literal \n in
            // their format strings. On a platform whose newline is \r\n, the blank separator lines
            // and the rows therefore end differently.
            sb.AppendLine();
            // Aggregator row, formatted the same way as Alert. Each ToString uses the invariant
            // culture, so the digits do not depend on the culture of the calling thread.
            sb.AppendFormat("                      Aggregator : {0} {1} {2}\n", PRO_iAggregator.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAggregatorGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAggregatorBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // UserProfile row, followed by the blank line that closes the three standalone rows.
            sb.AppendFormat("                     UserProfile : {0} {1} {2}\n", PRO_iUserProfile.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserProfileGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserProfileBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();

            // Start of the market data block. The blank line above it comes from the AppendLine
            // after the UserProfile row, not from an empty line in the format string.
            sb.AppendFormat("                       Ask Quote : {0} {1} {2}\n", PRO_iAskQuote.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAskQuoteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAskQuoteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Aux Ref Data : {0} {1} {2}\n", PRO_iAuxRefData.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAuxRefDataGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAuxRefDataBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Bid Quote is printed here, before the Best quote rows, even though its field is
            // declared after them. Row order in display is set only by the order of these calls.
            sb.AppendFormat("                       Bid Quote : {0} {1} {2}\n", PRO_iBidQuote.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBidQuoteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBidQuoteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  Best Ask Quote : {0} {1} {2}\n", PRO_iBestAskQuote.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestAskQuoteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestAskQuoteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("              Best Bid Ask Quote : {0} {1} {2}\n", PRO_iBestBidAskQuote.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestBidAskQuoteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestBidAskQuoteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  Best Bid Quote : {0} {1} {2}\n", PRO_iBestBidQuote.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestBidQuoteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBestBidQuoteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // The label "Binary Contract" drops the word List from the field name
            // PRO_iBinaryContractList that supplies its values.
            sb.AppendFormat("                 Binary Contract : {0} {1} {2}\n", PRO_iBinaryContractList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBinaryContractListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBinaryContractListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                 Close Mid Price : {0} {1} {2}\n", PRO_iCloseMidPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iCloseMidPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iCloseMidPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                     Close Price : {0} {1} {2}\n", PRO_iClosePrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iClosePriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iClosePriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("               Closing Indicator : {0} {1} {2}\n", PRO_iClosingIndicator.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iClosingIndicatorGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iClosingIndicatorBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // The longest label in this block. All labels, long or short, are padded to the same
            // 32 characters before " : ", so the value columns start at the same offset on every
            // row.
            sb.AppendFormat("     Equity Option Strategy List : {0} {1} {2}\n", PRO_iEquityOptionStrategyList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEquityOptionStrategyListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEquityOptionStrategyListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                      High Price : {0} {1} {2}\n", PRO_iHighPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  High Bid Price : {0} {1} {2}\n", PRO_iHighBidPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighBidPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighBidPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                High Price Limit : {0} {1} {2}\n", PRO_iHighPriceLimit.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighPriceLimitGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iHighPriceLimitBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Instrument By Underlying is printed here, with the instrument rows, although its
            // field is declared among the quote counters.
            sb.AppendFormat("        Instrument By Underlying : {0} {1} {2}\n", PRO_iInstrumentByUnderlying.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iInstrumentByUnderlyingGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iInstrumentByUnderlyingBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("               Instrument Search : {0} {1} {2}\n", PRO_iInstrumentSearch.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iInstrumentSearchGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iInstrumentSearchBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                Limit Order Book : {0} {1} {2}\n", PRO_iLimitOrderBook.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLimitOrderBookGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLimitOrderBookBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                       Low Price : {0} {1} {2}\n", PRO_iLowPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Low Ask Price : {0} {1} {2}\n", PRO_iLowAskPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowAskPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowAskPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                 Low Price Limit : {0} {1} {2}\n", PRO_iLowPriceLimit.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowPriceLimitGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLowPriceLimitBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                     Market Mode : {0} {1} {2}\n", PRO_iMarketMode.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iMarketModeGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iMarketModeBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                       Mid Price : {0} {1} {2}\n", PRO_iMidPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iMidPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iMidPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Open Interest row, printed between Mid Price and Open Price.
            sb.AppendFormat("                   Open Interest : {0} {1} {2}\n", PRO_iOpenInterest.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenInterestGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenInterestBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                      Open Price : {0} {1} {2}\n", PRO_iOpenPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("               Opening Indicator : {0} {1} {2}\n", PRO_iOpeningIndicator.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpeningIndicatorGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpeningIndicatorBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Option List is followed directly by the Ping row: the empty source line after this
            // call adds no blank line to the output.
            sb.AppendFormat("                     Option List : {0} {1} {2}\n", PRO_iOptionList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOptionListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOptionListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));

            // Ping row. A count of 0 prints as nine spaces followed by 0, like any other zero in
            // this report.
            sb.AppendFormat("                            Ping : {0} {1} {2}\n", PRO_iPing.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPingGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPingBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Price Update : {0} {1} {2}\n", PRO_iPriceUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPriceUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPriceUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Projected Settlement Price. Its 26-character label carries 6 leading spaces so that
            // the colon lines up with the others.
            sb.AppendFormat("      Projected Settlement Price : {0} {1} {2}\n", PRO_iProjectedSettlementPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iProjectedSettlementPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iProjectedSettlementPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                        Ref Data : {0} {1} {2}\n", PRO_iRefData.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iRefDataGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iRefDataBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                Settlement Price : {0} {1} {2}\n", PRO_iSettlementPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSettlementPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSettlementPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                        Strategy : {0} {1} {2}\n", PRO_iStrategy.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStrategyGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStrategyBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Strategy List : {0} {1} {2}\n", PRO_iStrategyList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStrategyListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStrategyListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Trade Condition, Trade Print, Trade Replay and Trade Volume follow each other here
            // in the same order as their declarations.
            sb.AppendFormat("                 Trade Condition : {0} {1} {2}\n", PRO_iTradeCondition.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeConditionGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeConditionBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                     Trade Print : {0} {1} {2}\n", PRO_iTradePrint.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradePrintGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradePrintBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Trade Replay : {0} {1} {2}\n", PRO_iTradeReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Trade Volume : {0} {1} {2}\n", PRO_iTradeVolume.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeVolumeGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeVolumeBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Volume At Price closes the market data block. The AppendLine after it separates this
            // block from the Dbo rows.
            sb.AppendFormat("                 Volume At Price : {0} {1} {2}\n", PRO_iVolumeAtPrice.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iVolumeAtPriceGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iVolumeAtPriceBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // The PRO_iDbo triple appears under "Dbo Info", so the label and the field name
            // differ.
            sb.AppendFormat("                        Dbo Info : {0} {1} {2}\n", PRO_iDbo.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iDboGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iDboBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                Dbo Book Rebuild : {0} {1} {2}\n", PRO_iDboBookRebuild.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iDboBookRebuildGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iDboBookRebuildBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Two consecutive AppendLine calls leave a double gap before the account block, wider
            // than the single blank lines used elsewhere in display.
            sb.AppendLine();
            sb.AppendLine();
            // Start of the account and order replay block, which runs without a break down to User
            // List.
            sb.AppendFormat("                    Account List : {0} {1} {2}\n", PRO_iAccountList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAccountListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAccountListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  Account Update : {0} {1} {2}\n", PRO_iAccountUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAccountUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAccountUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Assigned User List row. The trailing space after the semicolon is outside the format
            // string and has no effect on the output.
            sb.AppendFormat("              Assigned User List : {0} {1} {2}\n", PRO_iAssignedUserList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAssignedUserListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAssignedUserListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10)); 
            sb.AppendFormat("                  Auto Liquidate : {0} {1} {2}\n", PRO_iAutoLiquidate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAutoLiquidateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAutoLiquidateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10)); 
            sb.AppendFormat("                  Easy To Borrow : {0} {1} {2}\n", PRO_iEasyToBorrow.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEasyToBorrowGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEasyToBorrowBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("             Easy To Borrow List : {0} {1} {2}\n", PRO_iEasyToBorrowList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEasyToBorrowListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEasyToBorrowListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Exchange List comes after Easy To Borrow List here, whereas displayRates prints it
            // before Easy To Borrow.
            sb.AppendFormat("                   Exchange List : {0} {1} {2}\n", PRO_iExchangeList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iExchangeListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iExchangeListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                Execution Replay : {0} {1} {2}\n", PRO_iExecutionReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iExecutionReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iExecutionReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                         Ib List : {0} {1} {2}\n", PRO_iIbList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iIbListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iIbListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("               Open Order Replay : {0} {1} {2}\n", PRO_iOpenOrderReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenOrderReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOpenOrderReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("             Order History Dates : {0} {1} {2}\n", PRO_iOrderHistoryDates.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOrderHistoryDatesGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOrderHistoryDatesBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Order Replay : {0} {1} {2}\n", PRO_iOrderReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOrderReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOrderReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                 Password Change : {0} {1} {2}\n", PRO_iPasswordChange.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPasswordChangeGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPasswordChangeBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // display prints Pnl Replay inside the account block, between Password Change and
            // Position Exit, while displayRates keeps it next to Pnl Update.
            sb.AppendFormat("                      Pnl Replay : {0} {1} {2}\n", PRO_iPnlReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPnlReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPnlReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Position Exit : {0} {1} {2}\n", PRO_iPositionExit.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPositionExitGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPositionExitBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("             Single Order Replay : {0} {1} {2}\n", PRO_iSingleOrderReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSingleOrderReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSingleOrderReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                     Trade Route : {0} {1} {2}\n", PRO_iTradeRoute.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeRouteGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeRouteBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                Trade Route List : {0} {1} {2}\n", PRO_iTradeRouteList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeRouteListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeRouteListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                            User : {0} {1} {2}\n", PRO_iUser.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // User List ends the account block. The following AppendLine sets User Defined Spread
            // Create apart.
            sb.AppendFormat("                       User List : {0} {1} {2}\n", PRO_iUserList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // User Defined Spread Create stands on its own between blank lines.
            sb.AppendFormat("      User Defined Spread Create : {0} {1} {2}\n", PRO_iUserDefinedSpreadCreate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserDefinedSpreadCreateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iUserDefinedSpreadCreateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Bracket Replay, Bracket Tier Modify and Bracket Update rows, set off by the blank
            // lines on each side.
            sb.AppendFormat("                  Bracket Replay : {0} {1} {2}\n", PRO_iBracketReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("             Bracket Tier Modify : {0} {1} {2}\n", PRO_iBracketTierModify.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketTierModifyGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketTierModifyBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  Bracket Update : {0} {1} {2}\n", PRO_iBracketUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBracketUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Pnl Update sits alone between blank lines in this report.
            sb.AppendFormat("                      Pnl Update : {0} {1} {2}\n", PRO_iPnlUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPnlUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iPnlUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Line Update also sits alone, just before the order report block.
            sb.AppendFormat("                     Line Update : {0} {1} {2}\n", PRO_iLineUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLineUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iLineUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // First of thirteen consecutive order report rows, printed without blank lines between
            // them.
            sb.AppendFormat("                     Bust Report : {0} {1} {2}\n", PRO_iBustReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBustReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iBustReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Cancel Report : {0} {1} {2}\n", PRO_iCancelReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iCancelReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iCancelReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                  Failure Report : {0} {1} {2}\n", PRO_iFailureReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iFailureReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iFailureReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                     Fill Report : {0} {1} {2}\n", PRO_iFillReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iFillReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iFillReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Modify Report : {0} {1} {2}\n", PRO_iModifyReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iModifyReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iModifyReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("            Not Cancelled Report : {0} {1} {2}\n", PRO_iNotCancelledReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iNotCancelledReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iNotCancelledReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("             Not Modified Report : {0} {1} {2}\n", PRO_iNotModifiedReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iNotModifiedReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iNotModifiedReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Reject Report : {0} {1} {2}\n", PRO_iRejectReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iRejectReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iRejectReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                   Status Report : {0} {1} {2}\n", PRO_iStatusReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStatusReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iStatusReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("            Trade Correct Report : {0} {1} {2}\n", PRO_iTradeCorrectReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeCorrectReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTradeCorrectReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Trigger Report is printed before Trigger Pulled Report, the reverse of their
            // declaration order.
            sb.AppendFormat("                  Trigger Report : {0} {1} {2}\n", PRO_iTriggerReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTriggerReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTriggerReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("           Trigger Pulled Report : {0} {1} {2}\n", PRO_iTriggerPulledReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTriggerPulledReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iTriggerPulledReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Other Report ends the order report block.
            sb.AppendFormat("                    Other Report : {0} {1} {2}\n", PRO_iOtherReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOtherReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iOtherReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Sod Update sits alone between blank lines.
            sb.AppendFormat("                      Sod Update : {0} {1} {2}\n", PRO_iSodUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSodUpdateGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iSodUpdateBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Quote Info, Quote Replay and Quote Report form the next block, printed in that
            // order.
            sb.AppendFormat("                      Quote Info : {0} {1} {2}\n", PRO_iQuoteInfo.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteInfoGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteInfoBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Quote Replay : {0} {1} {2}\n", PRO_iQuoteReplay.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteReplayGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteReplayBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendFormat("                    Quote Report : {0} {1} {2}\n", PRO_iQuoteReport.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteReportGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iQuoteReportBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            // Agreement List sits alone between blank lines.
            sb.AppendFormat("                  Agreement List : {0} {1} {2}\n", PRO_iAgreementList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAgreementListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iAgreementListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            sb.AppendLine();
            sb.AppendFormat("                Environment List : {0} {1} {2}\n", PRO_iEnvironmentList.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEnvironmentListGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEnvironmentListBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
            // Final row of display. No trailing blank line is appended, so whatever the caller
            // appends next begins right after this row's \n.
            sb.AppendFormat("                     Environment : {0} {1} {2}\n", PRO_iEnvironment.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEnvironmentGood.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10), PRO_iEnvironmentBad.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(10));
        }
        /// <summary>
        /// Appends a per-second rate table to the caller's builder, first the start-time row and
        /// the elapsed seconds, then rows matching display but with each count divided by the
        /// elapsed seconds. Values are shown with two decimals and padded to 12 characters rather
        /// than 10, to leave room for the decimal point. The counters are only read, so calling
        /// this method does not reset the window.
        /// </summary>
        public void displayRates(StringBuilder sb) {
            // Both strings come from OMgetFmtTime, imported statically from OMMisc and applied to
            // the same PRO_oDt with different second arguments. The start-time row prints the
            // value stored in sDate before the one stored in sTime.
            String sTime = OMgetFmtTime(PRO_oDt, 1);
            String sDate = OMgetFmtTime(PRO_oDt, 3);
            // DateTime.Now is read once here, and every rate below divides by this single span.
            // The rows therefore share one denominator even though building the text takes extra
            // time. If the clock was set back after reset, the span is negative and every nonzero
            // rate prints with a minus sign.
            TimeSpan diff = DateTime.Now - PRO_oDt;
            // TotalSeconds keeps fractional seconds: 2 minutes 5.25 seconds gives 125.25. Because
            // the counters are int and dif is double, each count / dif below is a floating-point
            // division, not an integer one, so 7 / 2.0 gives 3.5. If dif is exactly zero, a zero
            // count gives NaN and a positive count gives positive infinity. F2 prints these with
            // the invariant culture's symbols instead of throwing.
            double dif = diff.TotalSeconds;

            sb.AppendFormat("                 RCallback Rates : \n");
            sb.AppendFormat("                 rate start time : {0} {1}\n", sDate, sTime);
            // The elapsed seconds print with six decimals using the invariant culture, so 125.25
            // prints as 125.250000 and the decimal separator is a dot whatever the thread culture.
            sb.AppendFormat("              elapsed time (sec) : {0}\n", dif.ToString("F6", System.Globalization.CultureInfo.InvariantCulture));
            // Header for the 12-character rate columns. "total" gets seven leading spaces, "good"
            // eight and "bad" nine, so each header word ends at the right edge of its column.
            sb.AppendFormat("                                   {0} {1} {2}\n", "total".PadLeft(12), "good".PadLeft(12), "bad".PadLeft(12));
            // Worked row: with 500 total, 480 good and 20 bad over 125.25 seconds, the rates are
            // 3.992..., 3.832... and 0.1597..., which F2 rounds to 3.99, 3.83 and 0.16. Each is
            // then padded with eight spaces to 12 characters.
            sb.AppendFormat("                           Alert : {0} {1} {2}\n", (PRO_iAlert / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAlertGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAlertBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Aggregator rate row, computed the same way. A count of 0 gives 0.00 whenever dif is
            // nonzero.
            sb.AppendFormat("                      Aggregator : {0} {1} {2}\n", (PRO_iAggregator / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAggregatorGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAggregatorBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // UserProfile rate row, followed by the blank line that ends the standalone rows, as
            // in display.
            sb.AppendFormat("                     UserProfile : {0} {1} {2}\n", (PRO_iUserProfile / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserProfileGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserProfileBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();

            // id Au
            sb.AppendFormat("                       Ask Quote : {0} {1} {2}\n", (PRO_iAskQuote / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAskQuoteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAskQuoteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Aux Ref Data : {0} {1} {2}\n", (PRO_iAuxRefData / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAuxRefDataGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAuxRefDataBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Ba
            sb.AppendFormat("                       Bid Quote : {0} {1} {2}\n", (PRO_iBidQuote / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBidQuoteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBidQuoteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Best Ask Quote : {0} {1} {2}\n", (PRO_iBestAskQuote / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestAskQuoteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestAskQuoteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("              Best Bid Ask Quote : {0} {1} {2}\n", (PRO_iBestBidAskQuote / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestBidAskQuoteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestBidAskQuoteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Best Bid Quote : {0} {1} {2}\n", (PRO_iBestBidQuote / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestBidQuoteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBestBidQuoteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Cl
            sb.AppendFormat("                 Close Mid Price : {0} {1} {2}\n", (PRO_iCloseMidPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iCloseMidPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iCloseMidPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                     Close Price : {0} {1} {2}\n", (PRO_iClosePrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iClosePriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iClosePriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("               Closing Indicator : {0} {1} {2}\n", (PRO_iClosingIndicator / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iClosingIndicatorGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iClosingIndicatorBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("     Equity Option Strategy List : {0} {1} {2}\n", (PRO_iEquityOptionStrategyList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEquityOptionStrategyListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEquityOptionStrategyListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Hi
            sb.AppendFormat("                      High Price : {0} {1} {2}\n", (PRO_iHighPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  High Bid Price : {0} {1} {2}\n", (PRO_iHighBidPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighBidPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighBidPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                High Price Limit : {0} {1} {2}\n", (PRO_iHighPriceLimit / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighPriceLimitGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iHighPriceLimitBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Instrument By Underlying rate, printed after High Price Limit as in display.
            sb.AppendFormat("        Instrument By Underlying : {0} {1} {2}\n", (PRO_iInstrumentByUnderlying / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iInstrumentByUnderlyingGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iInstrumentByUnderlyingBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id In
            sb.AppendFormat("               Instrument Search : {0} {1} {2}\n", (PRO_iInstrumentSearch / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iInstrumentSearchGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iInstrumentSearchBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Li
            sb.AppendFormat("                Limit Order Book : {0} {1} {2}\n", (PRO_iLimitOrderBook / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLimitOrderBookGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLimitOrderBookBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Lo
            sb.AppendFormat("                       Low Price : {0} {1} {2}\n", (PRO_iLowPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Low Ask Price : {0} {1} {2}\n", (PRO_iLowAskPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowAskPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowAskPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                 Low Price Limit : {0} {1} {2}\n", (PRO_iLowPriceLimit / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowPriceLimitGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLowPriceLimitBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Ma
            sb.AppendFormat("                     Market Mode : {0} {1} {2}\n", (PRO_iMarketMode / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iMarketModeGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iMarketModeBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Mi
            sb.AppendFormat("                       Mid Price : {0} {1} {2}\n", (PRO_iMidPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iMidPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iMidPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Op
            sb.AppendFormat("                      Open Price : {0} {1} {2}\n", (PRO_iOpenPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpenPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpenPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("               Opening Indicator : {0} {1} {2}\n", (PRO_iOpeningIndicator / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpeningIndicatorGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpeningIndicatorBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                     Option List : {0} {1} {2}\n", (PRO_iOptionList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOptionListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOptionListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Pi
            sb.AppendFormat("                            Ping : {0} {1} {2}\n", (PRO_iPing / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPingGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPingBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Price Update rate. A very large count over a short span can exceed the 12-character
            // width: 2147483647 over 1.0 second prints as 2147483647.00, 13 characters, which
            // shifts the later columns right because PadLeft never truncates.
            sb.AppendFormat("                    Price Update : {0} {1} {2}\n", (PRO_iPriceUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPriceUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPriceUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("      Projected Settlement Price : {0} {1} {2}\n", (PRO_iProjectedSettlementPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iProjectedSettlementPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iProjectedSettlementPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Re
            sb.AppendFormat("                        Ref Data : {0} {1} {2}\n", (PRO_iRefData / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iRefDataGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iRefDataBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Se
            sb.AppendFormat("                Settlement Price : {0} {1} {2}\n", (PRO_iSettlementPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSettlementPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSettlementPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id St
            sb.AppendFormat("                        Strategy : {0} {1} {2}\n", (PRO_iStrategy / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStrategyGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStrategyBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Strategy List : {0} {1} {2}\n", (PRO_iStrategyList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStrategyListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStrategyListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // id Tr
            sb.AppendFormat("                 Trade Condition : {0} {1} {2}\n", (PRO_iTradeCondition / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeConditionGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeConditionBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                     Trade Print : {0} {1} {2}\n", (PRO_iTradePrint / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradePrintGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradePrintBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Trade Replay : {0} {1} {2}\n", (PRO_iTradeReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Trade Volume : {0} {1} {2}\n", (PRO_iTradeVolume / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeVolumeGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeVolumeBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Volume At Price closes the market data rates, and a blank line follows, as in
            // display.
            sb.AppendFormat("                 Volume At Price : {0} {1} {2}\n", (PRO_iVolumeAtPrice / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iVolumeAtPriceGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iVolumeAtPriceBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // PRO_iDbo rates are printed under "Dbo Info", matching display.
            sb.AppendFormat("                        Dbo Info : {0} {1} {2}\n", (PRO_iDbo / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iDboGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iDboBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                Dbo Book Rebuild : {0} {1} {2}\n", (PRO_iDboBookRebuild / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iDboBookRebuildGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iDboBookRebuildBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Double blank line before the account block, as in display.
            sb.AppendLine();
            sb.AppendLine();
            // Start of the account block in the rate report.
            sb.AppendFormat("                    Account List : {0} {1} {2}\n", (PRO_iAccountList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAccountListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAccountListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Account Update : {0} {1} {2}\n", (PRO_iAccountUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAccountUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAccountUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("              Assigned User List : {0} {1} {2}\n", (PRO_iAssignedUserList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAssignedUserListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAssignedUserListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Auto Liquidate : {0} {1} {2}\n", (PRO_iAutoLiquidate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAutoLiquidateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAutoLiquidateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Exchange List comes before Easy To Borrow in this report but after Easy To Borrow
            // List in display, so a row's position is not the same in the two reports.
            sb.AppendFormat("                   Exchange List : {0} {1} {2}\n", (PRO_iExchangeList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iExchangeListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iExchangeListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Easy To Borrow : {0} {1} {2}\n", (PRO_iEasyToBorrow / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEasyToBorrowGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEasyToBorrowBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("             Easy To Borrow List : {0} {1} {2}\n", (PRO_iEasyToBorrowList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEasyToBorrowListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEasyToBorrowListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                Execution Replay : {0} {1} {2}\n", (PRO_iExecutionReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iExecutionReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iExecutionReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                         Ib List : {0} {1} {2}\n", (PRO_iIbList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iIbListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iIbListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("               Open Order Replay : {0} {1} {2}\n", (PRO_iOpenOrderReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpenOrderReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOpenOrderReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("             Order History Dates : {0} {1} {2}\n", (PRO_iOrderHistoryDates / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOrderHistoryDatesGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOrderHistoryDatesBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Order Replay : {0} {1} {2}\n", (PRO_iOrderReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOrderReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOrderReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Password Change is followed directly by Position Exit here, because this report
            // moves Pnl Replay down next to Pnl Update.
            sb.AppendFormat("                 Password Change : {0} {1} {2}\n", (PRO_iPasswordChange / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPasswordChangeGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPasswordChangeBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Position Exit : {0} {1} {2}\n", (PRO_iPositionExit / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPositionExitGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPositionExitBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("             Single Order Replay : {0} {1} {2}\n", (PRO_iSingleOrderReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSingleOrderReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSingleOrderReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                     Trade Route : {0} {1} {2}\n", (PRO_iTradeRoute / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeRouteGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeRouteBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                Trade Route List : {0} {1} {2}\n", (PRO_iTradeRouteList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeRouteListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeRouteListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                            User : {0} {1} {2}\n", (PRO_iUser / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                       User List : {0} {1} {2}\n", (PRO_iUserList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Blank line after User List, then User Defined Spread Create alone, as in display.
            sb.AppendLine();
            sb.AppendFormat("      User Defined Spread Create : {0} {1} {2}\n", (PRO_iUserDefinedSpreadCreate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserDefinedSpreadCreateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iUserDefinedSpreadCreateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Bracket rate rows, in the same order and with the same surrounding blank lines as in
            // display.
            sb.AppendFormat("                  Bracket Replay : {0} {1} {2}\n", (PRO_iBracketReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("             Bracket Tier Modify : {0} {1} {2}\n", (PRO_iBracketTierModify / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketTierModifyGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketTierModifyBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Bracket Update : {0} {1} {2}\n", (PRO_iBracketUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBracketUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Pnl Replay and Pnl Update share one block between blank lines in this report,
            // whereas display separates them.
            sb.AppendFormat("                      Pnl Replay : {0} {1} {2}\n", (PRO_iPnlReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPnlReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPnlReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                      Pnl Update : {0} {1} {2}\n", (PRO_iPnlUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPnlUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iPnlUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Line Update rate, alone between blank lines.
            sb.AppendFormat("                     Line Update : {0} {1} {2}\n", (PRO_iLineUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLineUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iLineUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Start of the thirteen order report rate rows, printed in the same order as display.
            sb.AppendFormat("                     Bust Report : {0} {1} {2}\n", (PRO_iBustReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBustReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iBustReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Cancel Report : {0} {1} {2}\n", (PRO_iCancelReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iCancelReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iCancelReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Failure Report : {0} {1} {2}\n", (PRO_iFailureReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iFailureReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iFailureReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                     Fill Report : {0} {1} {2}\n", (PRO_iFillReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iFillReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iFillReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Modify Report : {0} {1} {2}\n", (PRO_iModifyReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iModifyReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iModifyReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("            Not Cancelled Report : {0} {1} {2}\n", (PRO_iNotCancelledReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iNotCancelledReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iNotCancelledReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("             Not Modified Report : {0} {1} {2}\n", (PRO_iNotModifiedReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iNotModifiedReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iNotModifiedReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Reject Report : {0} {1} {2}\n", (PRO_iRejectReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iRejectReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iRejectReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                   Status Report : {0} {1} {2}\n", (PRO_iStatusReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStatusReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iStatusReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("            Trade Correct Report : {0} {1} {2}\n", (PRO_iTradeCorrectReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeCorrectReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTradeCorrectReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                  Trigger Report : {0} {1} {2}\n", (PRO_iTriggerReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTriggerReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTriggerReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Trigger Pulled Report follows Trigger Report, the reverse of their declaration
            // order.
            sb.AppendFormat("           Trigger Pulled Report : {0} {1} {2}\n", (PRO_iTriggerPulledReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTriggerPulledReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iTriggerPulledReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Other Report : {0} {1} {2}\n", (PRO_iOtherReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOtherReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iOtherReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Sod Update rate, alone between blank lines.
            sb.AppendFormat("                      Sod Update : {0} {1} {2}\n", (PRO_iSodUpdate / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSodUpdateGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iSodUpdateBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Quote Info, Quote Replay and Quote Report rates, in the same order as display.
            sb.AppendFormat("                      Quote Info : {0} {1} {2}\n", (PRO_iQuoteInfo / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteInfoGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteInfoBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Quote Replay : {0} {1} {2}\n", (PRO_iQuoteReplay / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteReplayGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteReplayBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendFormat("                    Quote Report : {0} {1} {2}\n", (PRO_iQuoteReport / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteReportGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iQuoteReportBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            // Agreement List rate, alone between blank lines.
            sb.AppendFormat("                  Agreement List : {0} {1} {2}\n", (PRO_iAgreementList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAgreementListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iAgreementListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            sb.AppendLine();
            sb.AppendFormat("                Environment List : {0} {1} {2}\n", (PRO_iEnvironmentList / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEnvironmentListGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEnvironmentListBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
            // Final rate row. As in display, no trailing blank line is added.
            sb.AppendFormat("                     Environment : {0} {1} {2}\n", (PRO_iEnvironment / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEnvironmentGood / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12), (PRO_iEnvironmentBad / dif).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12));
        }
        /// <summary>
        /// Zeroes every counter it names, then restarts the rate window by stamping PRO_oDt. It
        /// prints and returns nothing. A caller that wants the figures for the window now ending
        /// must call display or displayRates before calling this. The constructor also calls it, so
        /// any change here changes the starting state of every new instance.
        /// </summary>
        public void reset() {
            // The standalone triples are cleared first. The order of the assignments has no effect
            // on the result, since every assignment here writes the constant 0.
            PRO_iAlert = 0;
            PRO_iAlertGood = 0;
            PRO_iAlertBad = 0;
            PRO_iAggregator = 0;
            PRO_iAggregatorGood = 0;
            PRO_iAggregatorBad = 0;
            PRO_iUserProfile = 0;
            PRO_iUserProfileGood = 0;
            PRO_iUserProfileBad = 0;
            // id Au
            PRO_iAskQuote = 0;
            PRO_iAskQuoteGood = 0;
            PRO_iAskQuoteBad = 0;
            PRO_iAuxRefData = 0;
            PRO_iAuxRefDataGood = 0;
            PRO_iAuxRefDataBad = 0;
            // id Ba
            PRO_iBestAskQuote = 0;
            PRO_iBestAskQuoteGood = 0;
            PRO_iBestAskQuoteBad = 0;
            PRO_iBestBidAskQuote = 0;
            PRO_iBestBidAskQuoteGood = 0;
            PRO_iBestBidAskQuoteBad = 0;
            PRO_iBestBidQuote = 0;
            PRO_iBestBidQuoteGood = 0;
            PRO_iBestBidQuoteBad = 0;
            PRO_iBidQuote = 0;
            PRO_iBidQuoteGood = 0;
            PRO_iBidQuoteBad = 0;
            // id Bi
            PRO_iBinaryContractList = 0;
            PRO_iBinaryContractListGood = 0;
            PRO_iBinaryContractListBad = 0;
            // id Cl
            PRO_iCloseMidPrice = 0;
            PRO_iCloseMidPriceGood = 0;
            PRO_iCloseMidPriceBad = 0;
            PRO_iClosePrice = 0;
            PRO_iClosePriceGood = 0;
            PRO_iClosePriceBad = 0;
            PRO_iClosingIndicator = 0;
            PRO_iClosingIndicatorGood = 0;
            PRO_iClosingIndicatorBad = 0;
            // id Eq
            PRO_iEquityOptionStrategyList = 0;
            PRO_iEquityOptionStrategyListGood = 0;
            PRO_iEquityOptionStrategyListBad = 0;
            // id Hi
            PRO_iHighPrice = 0;
            PRO_iHighPriceGood = 0;
            PRO_iHighPriceBad = 0;
            PRO_iHighBidPrice = 0;
            PRO_iHighBidPriceGood = 0;
            PRO_iHighBidPriceBad = 0;
            PRO_iHighPriceLimit = 0;
            PRO_iHighPriceLimitGood = 0;
            PRO_iHighPriceLimitBad = 0;
            // id In
            PRO_iInstrumentByUnderlying = 0;
            PRO_iInstrumentByUnderlyingGood = 0;
            PRO_iInstrumentByUnderlyingBad = 0;
            PRO_iInstrumentSearch = 0;
            PRO_iInstrumentSearchGood = 0;
            PRO_iInstrumentSearchBad = 0;
            // id Li
            PRO_iLimitOrderBook = 0;
            PRO_iLimitOrderBookGood = 0;
            PRO_iLimitOrderBookBad = 0;
            // id Lo
            PRO_iLowPrice = 0;
            PRO_iLowPriceGood = 0;
            PRO_iLowPriceBad = 0;
            PRO_iLowAskPrice = 0;
            PRO_iLowAskPriceGood = 0;
            PRO_iLowAskPriceBad = 0;
            PRO_iLowPriceLimit = 0;
            PRO_iLowPriceLimitGood = 0;
            PRO_iLowPriceLimitBad = 0;
            // id Ma
            PRO_iMarketMode = 0;
            PRO_iMarketModeGood = 0;
            PRO_iMarketModeBad = 0;
            // id Mi
            PRO_iMidPrice = 0;
            PRO_iMidPriceGood = 0;
            PRO_iMidPriceBad = 0;
            // id Op
            PRO_iOpenInterest = 0;
            PRO_iOpenInterestGood = 0;
            PRO_iOpenInterestBad = 0;
            PRO_iOpenPrice = 0;
            PRO_iOpenPriceGood = 0;
            PRO_iOpenPriceBad = 0;
            PRO_iOpeningIndicator = 0;
            PRO_iOpeningIndicatorGood = 0;
            PRO_iOpeningIndicatorBad = 0;
            PRO_iOptionList = 0;
            PRO_iOptionListGood = 0;
            PRO_iOptionListBad = 0;
            // id Pi
            PRO_iPing = 0;
            // PingBad is zeroed before PingGood here. Since both end at zero, swapping them
            // changes nothing.
            PRO_iPingBad = 0;
            PRO_iPingGood = 0;
            PRO_iPriceUpdate = 0;
            PRO_iPriceUpdateGood = 0;
            PRO_iPriceUpdateBad = 0;
            PRO_iProjectedSettlementPrice = 0;
            PRO_iProjectedSettlementPriceGood = 0;
            PRO_iProjectedSettlementPriceBad = 0;
            // id Re
            PRO_iRefData = 0;
            PRO_iRefDataGood = 0;
            PRO_iRefDataBad = 0;
            // id Se
            PRO_iSettlementPrice = 0;
            PRO_iSettlementPriceGood = 0;
            PRO_iSettlementPriceBad = 0;
            // id St
            PRO_iStrategy = 0;
            PRO_iStrategyGood = 0;
            PRO_iStrategyBad = 0;
            PRO_iStrategyList = 0;
            PRO_iStrategyListGood = 0;
            PRO_iStrategyListBad = 0;
            // id Tr
            PRO_iTradeCondition = 0;
            PRO_iTradeConditionGood = 0;
            PRO_iTradeConditionBad = 0;
            PRO_iTradePrint = 0;
            PRO_iTradePrintGood = 0;
            PRO_iTradePrintBad = 0;
            PRO_iTradeReplay = 0;
            PRO_iTradeReplayGood = 0;
            PRO_iTradeReplayBad = 0;
            PRO_iTradeVolume = 0;
            PRO_iTradeVolumeGood = 0;
            PRO_iTradeVolumeBad = 0;
            PRO_iVolumeAtPrice = 0;
            PRO_iVolumeAtPriceGood = 0;
            PRO_iVolumeAtPriceBad = 0;
            // other 'D' callbacks
            PRO_iDbo = 0;
            PRO_iDboGood = 0;
            PRO_iDboBad = 0;
            PRO_iDboBookRebuild = 0;
            PRO_iDboBookRebuildGood = 0;
            PRO_iDboBookRebuildBad = 0;
            // other 'S' callbacks
            PRO_iBar = 0;
            PRO_iBarGood = 0;
            PRO_iBarBad = 0;
            PRO_iBarReplay = 0;
            PRO_iBarReplayGood = 0;
            PRO_iBarReplayBad = 0;
            // second level hits
            PRO_iBracketReplay = 0;
            PRO_iBracketReplayGood = 0;
            PRO_iBracketReplayBad = 0;
            PRO_iBracketTierModify = 0;
            PRO_iBracketTierModifyGood = 0;
            PRO_iBracketTierModifyBad = 0;
            PRO_iBracketUpdate = 0;
            PRO_iBracketUpdateGood = 0;
            PRO_iBracketUpdateBad = 0;
            PRO_iAccountList = 0;
            PRO_iAccountListGood = 0;
            PRO_iAccountListBad = 0;
            // id Ac
            PRO_iAccountUpdate = 0;
            PRO_iAccountUpdateGood = 0;
            PRO_iAccountUpdateBad = 0;
            // id As
            PRO_iAssignedUserList = 0;
            PRO_iAssignedUserListGood = 0;
            PRO_iAssignedUserListBad = 0;
            PRO_iAutoLiquidate = 0;
            PRO_iAutoLiquidateGood = 0;
            PRO_iAutoLiquidateBad = 0;
            PRO_iExchangeList = 0;
            PRO_iExchangeListGood = 0;
            PRO_iExchangeListBad = 0;
            PRO_iEasyToBorrow = 0;
            PRO_iEasyToBorrowGood = 0;
            PRO_iEasyToBorrowBad = 0;
            // id Ea
            PRO_iEasyToBorrowList = 0;
            PRO_iEasyToBorrowListGood = 0;
            PRO_iEasyToBorrowListBad = 0;
            PRO_iExecutionReplay = 0;
            PRO_iExecutionReplayGood = 0;
            PRO_iExecutionReplayBad = 0;
            // id Ib
            PRO_iIbList = 0;
            PRO_iIbListGood = 0;
            PRO_iIbListBad = 0;
            // id Pa
            PRO_iPasswordChange = 0;
            PRO_iPasswordChangeGood = 0;
            PRO_iPasswordChangeBad = 0;
            PRO_iPositionExit = 0;
            PRO_iPositionExitGood = 0;
            PRO_iPositionExitBad = 0;
            PRO_iProductRmsList = 0;
            PRO_iProductRmsListGood = 0;
            PRO_iProductRmsListBad = 0;
            PRO_iLineUpdate = 0;
            PRO_iLineUpdateGood = 0;
            PRO_iLineUpdateBad = 0;
            PRO_iOpenOrderReplay = 0;
            PRO_iOpenOrderReplayGood = 0;
            PRO_iOpenOrderReplayBad = 0;
           PRO_iOrderHistoryDates = 0;
           PRO_iOrderHistoryDatesGood = 0;
           PRO_iOrderHistoryDatesBad = 0;
            PRO_iOrderReplay = 0;
            PRO_iOrderReplayGood = 0;
            PRO_iOrderReplayBad = 0;
            PRO_iPnlUpdate = 0;
            PRO_iPnlUpdateGood = 0;
            PRO_iPnlUpdateBad = 0;
            PRO_iPnlReplay = 0;
            PRO_iPnlReplayGood = 0;
            PRO_iPnlReplayBad = 0;
            // id Qu
            PRO_iQuoteInfo = 0;
            PRO_iQuoteInfoGood = 0;
            PRO_iQuoteInfoBad = 0;
            PRO_iQuoteReplay = 0;
            PRO_iQuoteReplayGood = 0;
            PRO_iQuoteReplayBad = 0;
            PRO_iQuoteReport = 0;
            PRO_iQuoteReportGood = 0;
            PRO_iQuoteReportBad = 0;
            PRO_iSingleOrderReplay = 0;
            PRO_iSingleOrderReplayGood = 0;
            PRO_iSingleOrderReplayBad = 0;
            PRO_iTradeRoute = 0;
            PRO_iTradeRouteGood = 0;
            PRO_iTradeRouteBad = 0;
            PRO_iTradeRouteList = 0;
            PRO_iTradeRouteListGood = 0;
            PRO_iTradeRouteListBad = 0;
            PRO_iUser = 0;
            PRO_iUserGood = 0;
            PRO_iUserBad = 0;
            PRO_iUserDefinedSpreadCreate = 0;
            PRO_iUserDefinedSpreadCreateGood = 0;
            PRO_iUserDefinedSpreadCreateBad = 0;
            PRO_iUserList = 0;
            PRO_iUserListGood = 0;
            PRO_iUserListBad = 0;
            // id Re
            PRO_iBustReport = 0;
            PRO_iBustReportGood = 0;
            PRO_iBustReportBad = 0;
            PRO_iCancelReport = 0;
            PRO_iCancelReportGood = 0;
            PRO_iCancelReportBad = 0;
            PRO_iFailureReport = 0;
            PRO_iFailureReportGood = 0;
            PRO_iFailureReportBad = 0;
            PRO_iFillReport = 0;
            PRO_iFillReportGood = 0;
            PRO_iFillReportBad = 0;
            PRO_iModifyReport = 0;
            PRO_iModifyReportGood = 0;
            PRO_iModifyReportBad = 0;
            PRO_iNotCancelledReport = 0;
            PRO_iNotCancelledReportGood = 0;
            PRO_iNotCancelledReportBad = 0;
            PRO_iNotModifiedReport = 0;
            PRO_iNotModifiedReportGood = 0;
            PRO_iNotModifiedReportBad = 0;
            PRO_iRejectReport = 0;
            PRO_iRejectReportGood = 0;
            PRO_iRejectReportBad = 0;
            PRO_iStatusReport = 0;
            PRO_iStatusReportGood = 0;
            PRO_iStatusReportBad = 0;
            PRO_iTradeCorrectReport = 0;
            PRO_iTradeCorrectReportGood = 0;
            PRO_iTradeCorrectReportBad = 0;
            PRO_iTriggerPulledReport = 0;
            PRO_iTriggerPulledReportGood = 0;
            PRO_iTriggerPulledReportBad = 0;
            PRO_iTriggerReport = 0;
            PRO_iTriggerReportGood = 0;
            PRO_iTriggerReportBad = 0;
            PRO_iOtherReport = 0;
            PRO_iOtherReportGood = 0;
            PRO_iOtherReportBad = 0;
            PRO_iSodUpdate = 0;
            PRO_iSodUpdateGood = 0;
            PRO_iSodUpdateBad = 0;
            PRO_iAgreementList = 0;
            PRO_iAgreementListGood = 0;
            // Agreement, environment list and environment counters are the last to be cleared
            // before the timestamp.
            PRO_iAgreementListBad = 0;            // wupd RCallbackMeters
            PRO_iEnvironmentList = 0;
            PRO_iEnvironmentListGood = 0;
            PRO_iEnvironmentListBad = 0;            // wupd RCallbackMeters
            PRO_iEnvironment = 0;
            PRO_iEnvironmentGood = 0;
            PRO_iEnvironmentBad = 0;            // wupd RCallbackMeters

            // Stamped last, once the counters already read zero. The rate window that displayRates
            // measures therefore starts when the reset finishes, and a later division by the
            // elapsed seconds covers only counts made after this point. With PRO_oDt set to now,
            // an immediate displayRates call divides by a span close to zero.
            PRO_oDt = DateTime.Now;
        }
    }
}
