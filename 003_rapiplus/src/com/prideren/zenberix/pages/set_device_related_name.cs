using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_device_related_name view
	///</summary>
	internal class set_device_related_name : OMPage
	{
        ///Ennesimo tentativo di: set_device_related_name <DevName> <RelatedName>.<remarks>
        ///<remarks>Attende il nome del device e il nome di un altro device e associa
        ///il secondo al primo.</remarks>

        public set_device_related_name() : base()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data MNM_DEVICE_RELATED_NAME 1 data\n");
		}
		/// <summary>
		/// Both names are required. Only the first device must be connecting or connected. The
		/// second name is stored as given, with no lookup.
		/// </summary>
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName;
			string deviceRelatedName;


			deviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);
			deviceRelatedName = getParam(oReadNM, OMTags.MNM_DEVICE_RELATED_NAME);

			OMDeviceInfo dvInfo = oVerse.OMgetDeviceInState(deviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE, false);

			if (dvInfo == null)
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR, this,
					"set_device_related_name");

			dvInfo.OMsetRelatedDevice(deviceRelatedName);
		}
	}
}
