/*
 * Opens a device by name, choosing the verse's open call by the device's type and, for IO devices,
 * by their IO type. The device is looked up with the open and callback flags. A name that is not
 * found raises a device-not-found error.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class open_device : OMPage
    {
        public open_device()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            string sDevName = "";
            OMDeviceInfo dvInfo = null;
            OMIODeviceInfo ioDvInfo = null;

            sDevName = OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME);

            if ((dvInfo = oVerse.OMgetDeviceInState(sDevName, OMDeviceInfo.OMopenFlag, OMDeviceInfo.OMcallbackFlag, false)) == null)
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_DEVICE_NOT_FOUND, this, "open_device"));
            }

            int devType = dvInfo.OMgetType();
            // Device types not listed in this switch, and IO types not listed in the inner one,
            // fall through with no action and no error.
            switch (devType)
            {

                case OMDeviceInfo.OMTIMER:
                    oVerse.OMopenTimer(sDevName);
                    break;

                case OMDeviceInfo.OMQUEUE:
                    oVerse.OMopenQueue(sDevName);
                    break;

                case OMDeviceInfo.OMEXTERNALIO:
                    oVerse.OMopenExt(sDevName);
                    break;

                case OMDeviceInfo.OMIO:
                    ioDvInfo = (OMIODeviceInfo)dvInfo;
                    switch (ioDvInfo.OMgetIOType())
                    {
                        case OMIODeviceInfo.OMCLIENT:
                            // The bool comparison gives 0 only when ioDvInfo is an
                            // OMSslDeviceInfo. SSL clients therefore go to OMopenSslClient and all
                            // other clients go to OMopenClient.
                            if (0 == (ioDvInfo is OMSslDeviceInfo).CompareTo(true))
                            {
                                oVerse.OMopenSslClient(sDevName);
                            }
                            else
                            {
                                oVerse.OMopenClient(sDevName);
                            }
                            break;

                        case OMIODeviceInfo.OMSERVER:
                            // Server devices are matched here, but no open call is made for them,
                            // so the request has no effect on a server.
                            break;

                        case OMIODeviceInfo.OMINPUTFILE:
                            oVerse.OMopenInputFile(sDevName);
                            break;

                        case OMIODeviceInfo.OMOUTPUTFILE:
                            oVerse.OMopenOutputFile(sDevName);
                            break;
                    }
                    break;

                case OMDeviceInfo.OMCONNECTOR:
                    oVerse.OMopenConnector(sDevName);
                    break;

            }
        }

    }

}
