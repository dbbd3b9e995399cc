/*
 * Lists the requests queued on a device's request-handling callback as English text. The device is
 * looked up by name through OMgetDeviceInState with the open and callback flags, and its callback
 * is cast to request_handler_callback. The callback's request list is then walked from the first
 * item, each entry printed with a running index and its own dump. The whole text is appended to
 * the reply at once.
 */
using System.Text;
using com.prideren.zenberix.callbacks;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class display_requests : OMPage
    {
        public display_requests()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder(8192);

            OMNM oNM = new OMNM();
            string sCurReqName = "";
            string sDevName = null;
            OMCallback oCallback = null;
            OMRequest oRequest = null;
            request_handler_callback deviceCallback = null;
            OMList rqList = null;
            int i = 0;

            // Only English output is produced; any other language returns with nothing written to
            // the reply.
            if (0 != sLang.CompareTo("english"))
            {
                return;
            }

            sDevName = OMPage.getParam(oReadNM, 10000);
            OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(sDevName, OMDeviceInfo.OMopenFlag, OMDeviceInfo.OMcallbackFlag, false);
            if (null == dvInfo)
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_DEVICE_NOT_FOUND, this, "display_requests"));
            }

            // A device with no callback gets nothing appended to the reply at all.
            if ((oCallback = dvInfo.OMgetCallback()) != null)
            {
                try
                {
                    // A callback of another type lands in the catch, which records a note;
                    // deviceCallback stays null, so the check below sends that note and returns.
                    deviceCallback = (request_handler_callback)oCallback;
                }
                catch (System.InvalidCastException)
                {
                    oData.Append("The device " + sDevName + " does not have a service routine that handles request queueing.\n");
                }

                // A request_handler_callback with no request list also returns here, with empty
                // text.
                if ((null == deviceCallback) || (null == (rqList = deviceCallback.OMgetRqList())))
                {
                    OMPage.appendText(oWriteMsg, oNM, oData.ToString());
                    return;
                }

                oRequest = (OMRequest)rqList.OMgetFirstItem();

                while (null != oRequest)
                {
                    // Consecutive entries with the same request name get increasing indexes. Names
                    // A, A, B, A print as (0), (1), (0), (0), since the counter resets whenever
                    // the name differs from the one just before.
                    if (0 == oRequest.OMgetRequest().CompareTo(sCurReqName))
                    {
                        // request is the same as the previous one.
                        ++i;
                    }
                    else
                    {
                        sCurReqName = oRequest.OMgetRequest();
                        i = 0;
                    }
                    oData.Append("       Request : " + oRequest.OMgetRequest() + " (" + i + ")\n");
                    oRequest.OMdump(true, oData);
                    oData.Append("\n");
                    oRequest = (OMRequest)rqList.OMgetNextItem();
                }
                OMPage.appendText(oWriteMsg, oNM, oData.ToString());
            }
        } 
    } 
} 
