using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The reset_io_meters view
	///</summary>
	internal class reset_io_meters : OMPage
	{
        ///Ennesimo tentativo di: reset_io_meters.<remarks>
        ///<remarks>Attende il nome del device, azzera tutti i meters pertinenti agli io devices.
        ///Se il nome non viene indicato, cio' viene fatto per tutti i devices.</remarks>

        public reset_io_meters() : base()
		{
			OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string iDeviceName = "";

			OMDeviceInfo deviceInfo = null;
			OMNM om;
			System.Collections.IEnumerator iterator = null;
			bool arg = false;


			if(oReadNM.OMgetFieldCount(OMTags.MNM_DEVICE_NAME) > 0) {
				iDeviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);
				if ((deviceInfo = oVerse.OMgetDeviceInState(iDeviceName, 
					OMVersePacket.STATE_CONNECTING_DEVICE,
					OMVersePacket.STATE_CONNECTED_DEVICE, false)) == null)
					throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR, this,
						"reset_io_meters");
				arg = true;
				if(deviceInfo.OMgetType() !=OMDevice.DEVICE_IO) throw OMErrors.OMcreate(OMErrors.BAD_PARAM_ERROR, this, "display_io_meters");
			}

			if(arg) resetSpecifiedDeviceMeters((OMIODeviceInfo)deviceInfo);
			else {
				iterator = oVerse.OMgetDeviceList().GetEnumerator();
				while( iterator.MoveNext() ) {
					deviceInfo = (OMDeviceInfo) iterator.Current;
					if(deviceInfo.OMgetType() == OMDevice.DEVICE_IO) resetSpecifiedDeviceMeters((OMIODeviceInfo)deviceInfo);
				}
			}

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"Io meters have been reset.\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
		///<summary>
		///@group internal
		///Reset stream meters for the specified io device.
		///@param OMIODeviceInfo oDvInfo - Device info.
		///</summary>
		protected internal virtual void resetSpecifiedDeviceMeters(OMIODeviceInfo oDvInfo)
		{
			try {
				oDvInfo.OMgetStreamMeters().OMreset();
			}
			catch(System.NullReferenceException) {
			}
		}
	}
}
