/*
 * Passes the device name from the request's device-name field to the verse's OMenableExt; no reply
 * text is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class enable_external : OMPage
    {
        public enable_external()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMenableExt(OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME));
        }
    }
}
