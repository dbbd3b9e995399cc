/*
 * Drops the queue of the device named in the request's device-name field by handing that name to
 * the verse; no reply text is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class drop_queue : OMPage
    {
        public drop_queue()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMdropQueue(OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME));
        } // OMrunPage
    }
} 
