/*
 * Three observers for callout events. One reports a watch request's timeout to its WatchInfo, one
 * reports a plain request's timeout to its RqCb, and one drives a watch's flash cycle by
 * rescheduling itself until messages stop arriving.
 */
using System;
using OMObserver = com.prideren.zenberix.om.Observer;
using OMObservable = com.prideren.zenberix.om.Observable;
using OMNM = com.prideren.zenberix.om.OMNM;
using OMRequest = com.prideren.zenberix.om.OMRequest;

namespace com.prideren.zenberix.ose
{
    using System;

	internal class TimeOutHandler : OMObserver
	{
        public TimeOutHandler()
        {
        }

		public void update(OMObservable oRq, System.Object oArg)
		{
			((WatchInfo) ((OMRequest)oRq).OMgetContext()).notifyTimeOut ();
		}
	}

	internal class RqTimeOutHandler : OMObserver
	{
        public RqTimeOutHandler()
        {
        }


        /// <summary>
        /// The callback gets a null message and a null context, and any OMException it throws is
        /// swallowed.
        /// </summary>
        public void update(OMObservable oRq, System.Object oArg)
        {
            OMRequest oReq = (OMRequest) oRq;
            RqCb rqCb = (RqCb) oArg;

            try
            {
                rqCb.notify (oReq, null, null);
            }
            catch (com.prideren.zenberix.om.OMException)
            {
            }
        }
	}

	internal class FlashHandler : OMObserver
	{
		private ZenberixStreamEngine PRI_oVE;

        public FlashHandler(ZenberixStreamEngine oVE)
        {
            PRI_oVE = oVE;
        }


        public void update(OMObservable oRq, System.Object oArg)
        {
            Flasher source = (Flasher) oRq;
            WatchInfo watch = (WatchInfo) oArg;
            // Converts the current ticks to milliseconds since the Unix epoch and subtracts the
            // last message time. With an interval of 500 and the last message 495 ms ago, 495 >
            // 490 ends flashing. With the last message 400 ms ago, the flasher is toggled and
            // scheduled again 500 ms out.
            if ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L - watch.PRO_lLastMsg > watch.PRO_lFlashInterval - 10)
            {
                watch.notifyFlashOff();
                return;
            }
            watch.PRO_oFlasher.change();

            try
            {
                PRI_oVE.PRO_oCallOut.OMinsert(watch.PRO_oFlasher, watch, false, watch.PRO_lFlashInterval);
            }
            catch (com.prideren.zenberix.om.OMException)
            {
            }
        }
	}
}
