using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.pages{

internal class unset_group_name : OMPage
{
    /**
     * Constructor
     */
    public unset_group_name() 
    {
        OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
    }

    /**
     * Executes the page to unset the group name for a device. If no name
     * is provided, the default is the current device.
     *
     * @param oVerse the area containing the current contexts
     * @param sCurDevice the current device
     * @param oReadNM the action message being processed
     * @param oWriteMsg the reply message to be sent to the user
     * @param sLang the language used in the request
     */
    public override void OMrunPage(ZENBERIXVerse oVerse, String sCurDevice,
                                   OMNM oReadNM, OMMessage oWriteMsg,
                                   string sLang)
        
    {
        string sDeviceName = "";
        OMNM oBuildMsg = null;

        sDeviceName = OMPage.getOptParam(oReadNM, OMTags.MNM_DEVICE_NAME);

        // An empty device name falls back to the device the request came from.
        if (sDeviceName.Length == 0) 
        {
            sDeviceName = sCurDevice;
        }
        OMDeviceInfo oDevice = null;
        // The device must be in the IN_WORLD / OUT_READY state. In any other state it is reported
        // as missing.
        oDevice = oVerse.OMgetDeviceInState(sDeviceName, 
                                            OMTags.IN_WORLD, OMTags.OUT_READY,
                                            false);

        // Make sure the device is there
        if (oDevice == null) 
        {
            throw OMErrors.OMcreate(OMErrors.NOEXIST, this, 
                                    "unset_group_name");
        } 
        else 
        {
            // The group name is cleared for every language; only the confirmation below depends on
            // the language.
            oDevice.OMsetGroupName(null);

            // Only English requests get a confirmation line in the reply.
            if (sLang.CompareTo("english") == 0) 
            {
                oBuildMsg = new OMNM();
                oBuildMsg.OMaddData(OMTags.MSG_TYPE_DATA,
                                    "The group name for " + sDeviceName
                                    + " has been unset.\n");
                oWriteMsg.OMappendMsg(oBuildMsg.OMwriteMsg());
            }
        }
    }
}

}
