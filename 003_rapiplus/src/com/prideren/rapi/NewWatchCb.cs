using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // market data watch callback: turns the images and updates of a subscription into the
    // user's quote callbacks (best bid/ask)
    internal class NewWatchCb : BaseWatchCb
    {
        public NewWatchCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            if (oNM == null || oContext == null)
            {
                return;
            }

            NewWatchCtx oCtx = (NewWatchCtx)oContext;

            if (iType == WatchCb.MSG_IMAGE)
            {
                int iRpCode;
                Utils.extractInt32(oNM, Fields.COMMON_USE_RESPONSE_STATUS, 0, 0, out iRpCode);
                if (iRpCode != 0)
                {
                    AlertInfo oInfo = new AlertInfo();
                    oInfo.Exchange = oCtx.getKeyData(Fields.EXCHANGE);
                    oInfo.Symbol = oCtx.getKeyData(Fields.SYMBOL);
                    oInfo.ConnectionId = PRO_oConn.ConnectionId;
                    oInfo.AlertType = AlertType.ServiceError;
                    oInfo.RpCode = iRpCode;
                    oInfo.Message = oCtx.buildErrorMsg(iRpCode);
                    PRO_oConn.invokeAlertCb(oInfo);

                    oCtx.undo(PRO_oEngine, oNM, iType);
                    return;
                }
            }
            else if (iType != WatchCb.MSG_UPDATE)
            {
                return;
            }

            SubSymCtx oSymCtx = oCtx.findSymCtx(oNM);
            if (oSymCtx == null)
            {
                string sExch = oNM.OMgetDataString(Fields.EXCHANGE, 0);
                string sSym = oNM.OMgetDataString(Fields.SYMBOL, 0);
                if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
                {
                    return;
                }
                oSymCtx = oCtx.addSymCtx(oNM);
                if (oSymCtx == null)
                {
                    return;
                }
                oSymCtx.Prd = PRO_oEngine.addPrd(sExch, sSym);
            }

            PriceRefData oPrd = oSymCtx.Prd;
            if (oPrd == null)
            {
                return;
            }
            if (oNM.OMgetFieldCount(FieldIds.MNM_FPRICE_TO_QPRICE) > 0)
            {
                lock (oPrd)
                {
                    oPrd.extract(oNM);
                }
            }

            if ((oCtx.Flags & SubscriptionFlags.Best) != SubscriptionFlags.None)
            {
                notifyBest(oNM, iType, oCtx, oSymCtx, oPrd);
            }
        }

        // a side is present when its price field has a value; both sides in one message give
        // BestBidAskQuote, one side gives BestBidQuote or BestAskQuote
        private void notifyBest(OMNM oNM, int iType, NewWatchCtx oCtx, SubSymCtx oSymCtx, PriceRefData oPrd)
        {
            BidInfo oBid = null;
            AskInfo oAsk = null;

            if (!string.IsNullOrEmpty(oNM.OMgetDataString(Fields.BEST_BID_PRICE, 0)))
            {
                oBid = new BidInfo(oNM, oPrd, true);
                oBid.Exchange = oPrd.Exchange;
                oBid.Symbol = oPrd.Symbol;
                oBid.Context = oCtx.Context;
                oBid.CallbackType = (iType == WatchCb.MSG_IMAGE || !oSymCtx.PRO_bRcvdBestBid) ?
                    CallbackType.Image : CallbackType.Update;
                oSymCtx.PRO_bRcvdBestBid = true;
            }

            if (!string.IsNullOrEmpty(oNM.OMgetDataString(Fields.BEST_ASK_PRICE, 0)))
            {
                oAsk = new AskInfo(oNM, oPrd, true);
                oAsk.Exchange = oPrd.Exchange;
                oAsk.Symbol = oPrd.Symbol;
                oAsk.Context = oCtx.Context;
                oAsk.CallbackType = (iType == WatchCb.MSG_IMAGE || !oSymCtx.PRO_bRcvdBestAsk) ?
                    CallbackType.Image : CallbackType.Update;
                oSymCtx.PRO_bRcvdBestAsk = true;
            }

            if (oBid != null && oAsk != null)
            {
                PRO_oEngine.invokeBestBidAskQuoteCb(oBid, oAsk);
            }
            else if (oBid != null)
            {
                PRO_oEngine.invokeBestBidQuoteCb(oBid);
            }
            else if (oAsk != null)
            {
                PRO_oEngine.invokeBestAskQuoteCb(oAsk);
            }
        }
    }
}
