/*
 * Removes a device by name. The verse's remove call is chosen by device type and, for IO devices,
 * by IO type: client, server, input file or output file.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class remove_device : OMPage
    {
        public remove_device()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            String sDevice = "";
            OMDeviceInfo dvInfo = null;

            sDevice = OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME);

            // A name the lookup does not find raises device-not-found before anything is removed.
            if ((dvInfo = oVerse.OMgetDeviceInState(sDevice, OMDeviceInfo.OMopenFlag, OMDeviceInfo.OMcallbackFlag, false)) == null)
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_DEVICE_NOT_FOUND, this, "remove_device"));
            }

            int devType = dvInfo.OMgetType();
            // Device types not listed here leave the device in place without error.
            switch (devType)
            {

                case OMDeviceInfo.OMTIMER:
                    oVerse.OMremoveTimer(sDevice);
                    break;

                case OMDeviceInfo.OMQUEUE:
                    oVerse.OMremoveQueue(sDevice);
                    break;

                case OMDeviceInfo.OMEXTERNALIO:
                    oVerse.OMremoveExt(sDevice);
                    break;

                case OMDeviceInfo.OMIO:
                    // Unlike open_device, this handles servers through OMremoveServer, and clients
                    // are removed through one call whether or not they use SSL.
                    switch (((OMIODeviceInfo)dvInfo).OMgetIOType())
                    {
                        case OMIODeviceInfo.OMCLIENT:
                            oVerse.OMremoveClient(sDevice);
                            break;

                        case OMIODeviceInfo.OMSERVER:
                            oVerse.OMremoveServer(sDevice);
                            break;

                        case OMIODeviceInfo.OMINPUTFILE:
                            oVerse.OMremoveInputFile(sDevice);
                            break;

                        case OMIODeviceInfo.OMOUTPUTFILE:
                            oVerse.OMremoveOutputFile(sDevice);
                            break;
                    }
                    break;

                case OMDeviceInfo.OMCONNECTOR:
                    oVerse.OMremoveConnector(sDevice);
                    break;
            }
        } 
    }
}
