/*
 * Enables output on the device named in the request's device-name field, through the verse; no
 * reply text is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class enable_output : OMPage
    {
        public enable_output()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMenableOutput(OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME));
        }
    }
}
