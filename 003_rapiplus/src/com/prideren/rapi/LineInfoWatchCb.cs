/*
 * Turns an order line update into a callback, and sometimes sends a synthetic failure report
 * first. A message with no TR_TAG_LOCUSID_NBR field whose line status is complete, modify failed
 * or cancel failed first produces an OrderFailureReport for the failure report callback. The line
 * is then extracted into a LineInfo and passed to the line update callback. If extraction fails
 * with NULL_DATA, the price reference data for the line's one or two exchange/symbol pairs is
 * looked up. Any entries still lacking a response are queued in a PriceRefDataRqCtx, together with
 * an OrderTreeElseCtx holding the original notification arguments.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using System;
using System.Collections.Generic;
namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles notification of line updates.</newpara></summary>
    internal class LineInfoWatchCb : BaseWatchCb
    {
        public LineInfoWatchCb(BaseConn oConn) : base(oConn) { }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            OrderFailureReport orderFailureReport = null;
            String sLineState = null;

            // The status check runs only when the message has no locus id field. A message that
            // carries one goes straight to the line extraction below.
            if (oNM.OMgetFieldCount(Constants.TR_TAG_LOCUSID_NBR) <= 0)
            {
                sLineState = oNM.OMgetDataString(Constants.TR_TAG_LINE_STATUS, 0);
                // A missing or empty status ends processing here, so no line update callback is
                // raised for such a message.
                if (String.IsNullOrEmpty(sLineState))
                    return;

                // Example: with the status equal to LINE_STATUS_MODIFY_FAILED, a synthetic report
                // is built from this same message and sent before the LineInfo for it.
                if (sLineState == Constants.LINE_STATUS_COMPLETE ||
                        sLineState == Constants.LINE_STATUS_MODIFY_FAILED ||
                        sLineState == Constants.LINE_STATUS_CANCEL_FAILED)
                {
                    // An OMException from building or sending the report is caught here, so the
                    // line update below still runs.
                    try
                    {
                        orderFailureReport = new OrderFailureReport();
                        orderFailureReport.extractSynthetic(PRO_oEngine, oNM, iType);
                        PRO_oEngine.invokeFailureReportCb(orderFailureReport);
                        orderFailureReport = null;
                    }
                    catch (OMException e)
                    {
                        e.OMgetFirstError();
                    }
                }
            }

            LineInfo lineInfo = new LineInfo();
            try
            {
                // A NULL_DATA error here means reference data needed to decode the line is not yet
                // present, which leads to the lookup in the catch block.
                lineInfo.extract(PRO_oEngine, oNM, iType);
            }
            catch (OMException e)
            {

                // Only NULL_DATA starts the reference data lookup. Any other error code leaves
                // through the rethrow with its original stack.
                if (e.OMgetFirstError() == Errors.NULL_DATA)
                {
                    PriceRefData oPrd1 = null;
                    PriceRefData oPrd2 = null;
                    Dictionary<String, PriceRefData> hashTable = new Dictionary<String, PriceRefData>();

                    // Get the exchange and product code for this line.
                    String sExch = oNM.OMgetDataString(Constants.TR_TAG_EXCHANGE, 0);
                    String sSym = oNM.OMgetDataString(Constants.TR_TAG_SYMBOL, 0);

                    // Look for the first product code.
                    if (!String.IsNullOrEmpty(sExch) && !String.IsNullOrEmpty(sSym))
                    {
                        // addPrd returns an entry for the pair. Only entries whose request state
                        // is not yet RpRcvd go into the map, keyed by PRO_sKey.
                        oPrd1 = PRO_oEngine.addPrd(sExch, sSym);
                        if (oPrd1.PRO_eRqState != RqState.RpRcvd)
                            hashTable.Add(oPrd1.PRO_sKey, oPrd1);
                    }

                    // Look for the second product code. This is typically associated with spread orders.
                    String sExch2 = oNM.OMgetDataString(Constants.TR_TAG_EXCHANGE_2, 0);
                    String sSym2 = oNM.OMgetDataString(Constants.TR_TAG_SYMBOL_2, 0);
                    if (!String.IsNullOrEmpty(sExch2) && !String.IsNullOrEmpty(sSym2))
                    {
                        // Make sure we haven't recorded this product already (above)
                        if (!sExch.Equals(sExch2) || !sSym.Equals(sSym2))
                        {
                            oPrd2 = PRO_oEngine.addPrd(sExch2, sSym2);
                            if (oPrd2.PRO_eRqState != RqState.RpRcvd)
                                hashTable.Add(oPrd2.PRO_sKey, oPrd2);
                        }
                    }

                    // If we need any PRDs, create a rq context and enqueue it.
                    if (hashTable.Count > 0)
                    {
                        // The context keeps this callback object and every argument of the current
                        // notification, so they are still available once the reference data
                        // request completes.
                        OrderTreeElseCtx orderTreeElseCtx = new OrderTreeElseCtx(this, oNM, iType, oWatch, oContext);

                        // Create the request context.
                        PriceRefDataRqCtx priceRefDataRqCtx = new PriceRefDataRqCtx(orderTreeElseCtx, hashTable);

                        // Enqueue it.
                        PRO_oEngine.priceRefData(priceRefDataRqCtx);
                    }
                    // Both cases return here. When the map is empty, no request is queued and no
                    // line update callback is raised for this message.
                    return;           // listener is invoked after rp is received
                }
                else throw;
            }

            // Reached only when extract succeeded without an exception.
            PRO_oEngine.invokeLineUpdateCb(lineInfo);
        }   // End of protected method notify.
    }   // End of class LineInfoWatchCb
}
