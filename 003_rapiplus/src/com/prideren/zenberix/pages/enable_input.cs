/*
 * Enables the named device by calling the verse method that fits its type. An IO device goes to
 * OMenableInput and a connector goes to OMenableConnector.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class enable_input : OMPage
    {
        public enable_input()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            string sDevName = OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME);
            // The device is looked up with the open and callback flags; a name that is not found
            // raises a device-not-found error before anything is enabled.
            OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(sDevName, OMDeviceInfo.OMopenFlag, OMDeviceInfo.OMcallbackFlag, false);
            if (null == dvInfo)
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_DEVICE_NOT_FOUND, this, "enable_input"));
            }
            switch (dvInfo.OMgetType())
            {
                case OMDeviceInfo.OMIO:
                    oVerse.OMenableInput(sDevName);
                    break;

                case OMDeviceInfo.OMCONNECTOR:
                    oVerse.OMenableConnector(sDevName);
                    break;

                default:
                    // Any other device type, such as a timer or queue, is rejected as an invalid
                    // argument.
                    throw (OMErrors.OMcreate(OMErrors.VIR_INVALID_ARGUMENT, this, "enable_input"));

            }
        }
    }
}
