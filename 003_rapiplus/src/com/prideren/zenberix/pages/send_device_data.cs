using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The send_device_data view
	///</summary>
	internal class send_device_data : OMPage
	{
        ///Ennesimo tentativo di: send_device_data <DevName> <data>.<remarks>
        ///<remarks>Attende il nome del device e la stringa dei dati e li invia.</remarks>

        public send_device_data() : base()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data MNM_TEXT 1 data\n");
		}
        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName;
			string message;


			deviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);

			message = getParam(oReadNM, OMTags.MNM_TEXT);

			// Looks the device up with the literal states 5 and 2. If that fails,
			// DEVICE_NOT_FOUND_ERROR is thrown and nothing is sent.
			if(oVerse.OMgetDeviceInState(deviceName,5,2,false)==null)
				throw OMErrors.OMcreate(OMErrors.DEVICE_NOT_FOUND_ERROR,this,"send_device_data");

			oVerse.OMsendMessage(deviceName,new OMMessage(OMMisc.OMtoBytes(message)));
		}
	}
}
