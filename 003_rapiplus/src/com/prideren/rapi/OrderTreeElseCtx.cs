/*
 * Holds everything needed to repeat a watch notification: the callback, a copy of the message, the
 * type, the watch and the user context. redo calls notify again with these values.
 */
using OMException = com.prideren.zenberix.om.OMException;
using OMNM = com.prideren.zenberix.om.OMNM;
using com.prideren.zenberix.ose;
using System;

namespace com.prideren.rapi
{
    internal class OrderTreeElseCtx : BaseRqCtx
    {
        protected internal WatchCb PRO_oWatchCb;
        protected internal OMNM PRO_oNM;
        protected internal int PRO_iType;
        protected internal WatchInfo PRO_oWatch;
        protected internal Object PRO_oContext;

        protected internal OrderTreeElseCtx(WatchCb oWatchCb, OMNM oNM, int iType, WatchInfo oWatch, Object oContext)
        {
            PRO_oWatchCb = oWatchCb;
            // The stored message comes from OMcopy, not the caller's instance, so redo works on
            // its own copy of the message.
            PRO_oNM = oNM.OMcopy();
            PRO_iType = iType;
            PRO_oWatch = oWatch;
            PRO_oContext = oContext;
        }

        protected internal override void redo()
        {
            try
            {
                PRO_oWatchCb.notify(PRO_oNM, PRO_iType, PRO_oWatch, PRO_oContext);
            }
            catch (OMException oException)
            {
                // An OMException raised by the repeated notify stops here and is not rethrown.
                // Exceptions of other types still propagate.
                oException.OMgetLastError();
            }
        }
    }
}
