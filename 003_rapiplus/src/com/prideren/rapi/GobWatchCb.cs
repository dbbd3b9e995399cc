using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // "get_order_book" watch callback: the book image (and a cleared book) become LimitOrderBook callbacks
    internal class GobWatchCb : BaseWatchCb
    {
        public GobWatchCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            if (oNM == null || oContext == null)
            {
                return;
            }

            GobWatchCtx oCtx = (GobWatchCtx)oContext;
            OrderBookInfo oInfo = new OrderBookInfo();

            if (iType == WatchCb.MSG_IMAGE)
            {
                oInfo.Context = oCtx.Context;
                oInfo.extract(oNM, oCtx.Prd);
                oInfo.CallbackType = CallbackType.Image;
            }
            else if (iType == WatchCb.MSG_UPDATE && OrderBookInfo.isMatch(oNM, iType))
            {
                oInfo.extract(oNM);
                oInfo.Context = oCtx.Context;
                oInfo.CallbackType = CallbackType.Update;
            }
            else
            {
                return;
            }

            PRO_oEngine.invokeLimitOrderBookCb(oInfo);
        }
    }
}
