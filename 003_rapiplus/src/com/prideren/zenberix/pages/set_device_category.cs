/*
 * Sets the category of a connecting or connected device, defaulting to the calling device when no
 * name is given, and for English sessions appends a confirmation text.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_device_category view
	///</summary>
	internal class set_device_category : OMPage
	{
        ///Ennesimo tentativo di: set_device_category.<remarks>
        ///<remarks>Attende il nome del device e ne imposta la categoria.</remarks>

        public set_device_category() : base()
		{
			OMsetHelp("[MNM_DEVICE_NAME 1 data] MNM_DEVICE_CATEGORY 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName = "";
			string deviceAka = "";


			OMNM om;


			// Any field with tag 32767 in the request makes the page return with no change and no
			// reply.
			if(oReadNM.OMgetFieldCount(32767) > 0)
				return;
			deviceName = getOptParam(oReadNM, OMTags.MNM_DEVICE_NAME);
			if(deviceName.Length==0)
				deviceName = sCurDevice;

			// The category value is read with the OMRoutineNames.OM_DEVICE_CATEGORY tag and held
			// in deviceAka.
			deviceAka = getParam(oReadNM, OMRoutineNames.OM_DEVICE_CATEGORY);

			OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(deviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE, false);

			// A device not found in either state raises GENERAL_ERROR, so the category is only set
			// on a device that was found.
			if (dvInfo == null)
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR, this,
					"set_device_category");

			dvInfo.OMsetCategory(deviceAka);

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"The aka for " + deviceName + " has been set to " + deviceAka + ".\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
