/*
 * Queues the request's text on a named queue device.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class queue_data : OMPage
    {
        public queue_data()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data MNM_TEXT 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            string sDevName = OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME);
            string sQMsg = OMPage.getParam(oReadNM, OM_FIELD_ID.GENERIC_TEXT);
            // The device is looked up with the queue and opened flags; if it is not found, a
            // queue-device-not-found error is raised and nothing is queued.
            if (null == oVerse.OMgetDeviceInState(sDevName, OMDeviceInfo.OMqueueFlag, OMDeviceInfo.OMOpenedFlag, false))
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_QUEUEDEVICE_NOT_FOUND, this, "queue_data"));
            }

            // The text is turned into bytes by OMMisc.OMtoBytes and wrapped in a new OMMessage
            // before it is queued.
            oVerse.OMqueueMessage(sDevName, new OMMessage(OMMisc.OMtoBytes(sQMsg)));
        }
    }
}
