using com.prideren.zenberix.om;
namespace com.prideren.zenberix.pages{
internal class unset_device_related_name : OMPage
{
    /**
     * Constructor
     */
    public unset_device_related_name() 
    {
        OMsetHelp("MNM_DEVICE_NAME 1 data\n");
    }
	
    /**
     * Executes this page. If run correctly, the device is
     * unrelated.
     *
     * @param oVerse the area containing the current contexts
     * @param sCurDevice the current device name
     * @param oReadNM the NM being processed
     * @param oWriteMsg the response message
     * @param sLang the language of the action request
     */
    public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice,
                                   OMNM oReadNM, OMMessage oWriteMsg,
                                   string sLang)
        
    {
        string sDeviceName = OMPage.getParam(oReadNM, OMTags.MNM_DEVICE_NAME);
        // Only a device in the IN_WORLD / OUT_READY state is found here. A device that exists in
        // another state is reported as missing.
        OMDeviceInfo oDevice =
            oVerse.OMgetDeviceInState(sDeviceName,
                                      OMTags.IN_WORLD, OMTags.OUT_READY,
                                      false);

        // Make sure the device exists
        //
        if (oDevice == null) 
        {
            throw OMErrors.OMcreate(OMErrors.NOEXIST, this,
                                    "unset_device_related_name");
        } 
        else if (oDevice.OMgetRelatedDevice() == null) 
        {
            // Unsetting a device that has no related device is an error, not a silent no-op.
            throw OMErrors.OMcreate(8, this,
                                    "unset_device_related_name");
        } 
        else 
        {
            // Clearing the link is the whole effect; no reply text is written on success.
            oDevice.OMsetRelatedDevice(null);
        }
    }
}

}
