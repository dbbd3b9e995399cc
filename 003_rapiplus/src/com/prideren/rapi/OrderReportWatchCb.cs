/*
 * Turns each order-report notification from a watch into a typed report and hands it to the
 * matching engine callback. A message that carries either position-indicator field is treated as a
 * quote report. Any other message is routed by its report-type string to a report class, whose
 * extract fills it from the message before the engine callback runs. If extraction throws a
 * field-not-present OMException, the method registers the message's instruments through addPrd.
 * When any of them lacks a received price-reference response, it passes the engine's priceRefData
 * a PriceRefDataRqCtx wrapping an OrderTreeElseCtx, whose redo calls notify again on a copy of the
 * message.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using System;
using System.Collections.Generic;

namespace com.prideren.rapi
{
    internal class OrderReportWatchCb : BaseWatchCb
    {
        public OrderReportWatchCb(BaseConn oConn) : base(oConn) { }

        /// <summary>
        /// iType and the message are handed unchanged to every extract call, and to
        /// OrderTreeElseCtx when the notification is deferred.
        /// </summary>
        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, Object oContext)
        {
            int iOrdiFieldCount = 0;
            // Both position-indicator variants are counted. A message with either one present is
            // handled as a quote report and never reaches the report-type dispatch below.
            int iOrdiFieldCount2 = oNM.OMgetFieldCount((int)ReportField.POSITION_INDICATOR);
            iOrdiFieldCount = oNM.OMgetFieldCount((int)ReportField.POSITION_INDICATOR_2);

            if (iOrdiFieldCount > 0 || iOrdiFieldCount2 > 0)
            {
                QuoteReport oRpt = new QuoteReport();

                try
                {
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeQuoteCb(oRpt);
                }
                catch (OMException oException)
                {
                    // Only a field-not-present error is handled here. Any other OMException is
                    // rethrown with throw; so its stack trace is kept.
                    if (oException.OMgetFirstError() != OMErrors.OM_ERR_FIELD_NOT_PRESENT)
                        throw;

                    Dictionary<String, PriceRefData> oDict = new Dictionary<String, PriceRefData>();
                    // The quote path reads the exchange from TRDNG_EXCH_ID, while the report path
                    // below reads EXCH_ID.
                    String sExchId = oNM.OMgetDataString((int)ReportField.TRDNG_EXCH_ID, 0);
                    String sSymCode = oNM.OMgetDataString((int)Field.SYMBOL_CODE, 0);
                    PriceRefData oPrd;
                    PriceRefDataRqCtx oIdCtx;

                    // Both strings must be non-empty. Otherwise nothing is requested, the
                    // dictionary stays empty, and the quote is dropped without a callback.
                    if (!String.IsNullOrEmpty(sExchId) && !String.IsNullOrEmpty(sSymCode))
                    {
                        oPrd = PRO_oEngine.addPrd(sExchId, sSymCode);

                        // An instrument whose request state is already RpRcvd is left out. If that
                        // leaves the dictionary empty, no request is sent and the quote is neither
                        // delivered nor retried.
                        if (oPrd.PRO_eRqState != RqState.RpRcvd)
                            oDict.Add(oPrd.PRO_sKey, oPrd);
                    }

                    if (oDict.Count > 0)
                    {
                        // The OrderTreeElseCtx captures this callback together with the message,
                        // type, watch and user context, so that its redo can call notify again
                        // with the same arguments.
                        oIdCtx = new PriceRefDataRqCtx(new OrderTreeElseCtx(this, oNM, iType, oWatch, oContext), oDict);
                        PRO_oEngine.priceRefData(oIdCtx);
                    }
                }

                // Returning here keeps a quote message out of the report-type dispatch, whether it
                // was delivered, deferred or dropped.
                return;
            }

            // A missing or empty report type ends the notification without any callback.
            String sTypeOfReport = oNM.OMgetDataString((int)ReportField.REPORT_TYPE, 0);
            if (String.IsNullOrEmpty(sTypeOfReport))
                return;

            try
            {
                // String == in C# compares values, so each branch matches on the text of the
                // report type, not on the reference.
                if (Constants.REPORT_TYPE_STATUS == sTypeOfReport)
                {
                    OrderStatusReport oRpt = new OrderStatusReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeStatusReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_CANCEL == sTypeOfReport)
                {
                    OrderCancelReport oRpt = new OrderCancelReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeCancelReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_FILL == sTypeOfReport)
                {
                    OrderFillReport oRpt = new OrderFillReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeFillReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_MODIFY == sTypeOfReport)
                {
                    OrderModifyReport oRpt = new OrderModifyReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeModifyReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_REJECT == sTypeOfReport)
                {
                    OrderRejectReport oRpt = new OrderRejectReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeRejectReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_NOT_CNCLLD == sTypeOfReport)
                {
                    OrderNotCancelledReport oRpt = new OrderNotCancelledReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeNotCancelledReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_NOT_MODIFIED == sTypeOfReport)
                {
                    OrderNotModifiedReport oRpt = new OrderNotModifiedReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeNotModifiedReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_TRIGGER == sTypeOfReport)
                {
                    OrderTriggerReport oRpt = new OrderTriggerReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeTriggerReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_TRIGGER_PULLED == sTypeOfReport)
                {
                    OrderTriggerPulledReport oRpt = new OrderTriggerPulledReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeTriggerPulledReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_BUST == sTypeOfReport)
                {
                    OrderBustReport oRpt = new OrderBustReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeBustReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_TRADE_CORRECT == sTypeOfReport)
                {
                    OrderTradeCorrectReport oRpt = new OrderTradeCorrectReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeTradeCorrectReportCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_SOD == sTypeOfReport || Constants.REPORT_TYPE_SOD_MODIFY == sTypeOfReport)
                {
                    SodReport oRpt = new SodReport();
                    oRpt.extract(PRO_oEngine, oNM);
                    PRO_oEngine.invokeSodUpdateCb(oRpt);
                }
                else if (Constants.REPORT_TYPE_COMMISSION == sTypeOfReport)
                {
                    // Presently nothing to do
                }
                else
                {
                    // Any report type not matched above, other than commission, falls back to a
                    // generic OrderReport sent to invokeOtherReportCb.
                    OrderReport oRpt = new OrderReport();
                    oRpt.extract(PRO_oEngine, oNM, iType);
                    PRO_oEngine.invokeOtherReportCb(oRpt);
                }
            }
            catch (OMException oException)
            {
                if (oException.OMgetFirstError() != OMErrors.OM_ERR_FIELD_NOT_PRESENT)
                    throw;

                // This fallback can request up to two instruments in one go: the order's own, from
                // EXCH_ID and SYMBOL_CODE, and a price-reference instrument.
                PriceRefData oPrd = null;
                PriceRefData oPrd2 = null;
                Dictionary<String, PriceRefData> oDict = new Dictionary<String, PriceRefData>();
                String sExchId = oNM.OMgetDataString((int)Field.EXCH_ID, 0);
                String sSymCode = oNM.OMgetDataString((int)Field.SYMBOL_CODE, 0);

                if (!String.IsNullOrEmpty(sExchId) && !String.IsNullOrEmpty(sSymCode))
                {
                    oPrd = PRO_oEngine.addPrd(sExchId, sSymCode);

                    if (oPrd.PRO_eRqState != RqState.RpRcvd)
                        oDict.Add(oPrd.PRO_sKey, oPrd);
                }

                String sPriceRefExchId = oNM.OMgetDataString((int)ReportField.PRICE_REF_EXCH_ID, 0);
                String sPriceRefSymCode = oNM.OMgetDataString((int)ReportField.PRICE_REF_SYMBOL_CODE, 0);

                if (!String.IsNullOrEmpty(sPriceRefExchId) && !String.IsNullOrEmpty(sPriceRefSymCode))
                {
                    // A second addPrd is skipped when the price-reference exchange and symbol
                    // equal the order's own pair. Otherwise both instruments can go into the same
                    // request.
                    if (!sExchId.Equals(sPriceRefExchId) || !sSymCode.Equals(sPriceRefSymCode))
                    {
                        oPrd2 = PRO_oEngine.addPrd(sPriceRefExchId, sPriceRefSymCode);

                        if (oPrd2.PRO_eRqState != RqState.RpRcvd)
                            oDict.Add(oPrd2.PRO_sKey, oPrd2);
                    }
                }

                // Example: the order instrument is already RpRcvd and the price-reference one is
                // not. The count is then 1, so one request covering only the price-reference
                // instrument is sent.
                if (oDict.Count > 0)
                {
                    PriceRefDataRqCtx oIdCtx = new PriceRefDataRqCtx(new OrderTreeElseCtx(this, oNM, iType, oWatch, oContext), oDict);
                    PRO_oEngine.priceRefData(oIdCtx);
                }

                return;
            }
        }
    }
}
