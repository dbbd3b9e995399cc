/*
 * Clears the aka of a connecting or connected device, falling back to the calling device when no
 * name is given, and appends a confirmation for English sessions.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The unset_device_aka view
	///</summary>
	internal class unset_device_aka : OMPage
	{
        ///Ennesimo tentativo di: unset_device_aka.<remarks>
        ///<remarks>Attende il nome del device e lo disassocia dall'aka.</remarks>

        public unset_device_aka() : base()
		{
			OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName = "";


			OMNM om;


			// An empty optional device name selects sCurDevice, so a caller can clear its own aka.
			deviceName = getOptParam(oReadNM, OMTags.MNM_DEVICE_NAME);
			if(deviceName.Length==0)
				deviceName = sCurDevice;

			OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(deviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE, false);

			// A device in neither state raises GENERAL_ERROR and its aka is left as it was.
			if (dvInfo == null)
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR, this,
					"unset_device_aka");

			dvInfo.OMsetAka(null);

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"The aka for " + deviceName + " has been unset.\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
