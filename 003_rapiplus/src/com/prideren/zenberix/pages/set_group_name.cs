/*
 * Sets the group name of a connecting or connected device, taking the value from the
 * MNM_DEVICE_AKA field and defaulting to the calling device when no name is given; English
 * sessions get a text reply.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_group_name view
	///</summary>
	internal class set_group_name : OMPage
	{
		public set_group_name() : base()
		{
			OMsetHelp("[MNM_DEVICE_NAME 1 data] MNM_DEVICE_AKA 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName = "";
			string deviceAka = "";


			OMNM om;


			// An empty optional name means the request targets sCurDevice.
			deviceName = getOptParam(oReadNM, OMTags.MNM_DEVICE_NAME);
			if(deviceName.Length==0)
				deviceName = sCurDevice;

			deviceAka = getParam(oReadNM, OMTags.MNM_DEVICE_AKA);

			OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(deviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE, false);

			// If no device is found in either state, GENERAL_ERROR is thrown and the group name
			// stays unchanged.
			if (dvInfo == null)
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR, this,
					"set_group_name");

			dvInfo.OMsetGroupName(deviceAka);

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"The aka for " + deviceName + " has been set to " + deviceAka + ".\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
