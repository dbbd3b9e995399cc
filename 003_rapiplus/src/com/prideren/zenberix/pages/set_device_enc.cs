/*
 * Binds a named page encyclopaedia to a device. It checks that the device is connecting or
 * connected and that OMgetPageEncRef returns the encyclopaedia, then switches on device type:
 * standard, IO and callback devices get the encyclopaedia object on their OMStdCB, while connector
 * devices get only its name through OMStdCnnctrCB. Any other type raises BAD_PARAM_ERROR, and
 * English sessions receive a confirmation.
 */
using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_device_enc view
	///</summary>
	internal class set_device_enc : OMPage
	{
        ///Ennesimo tentativo di: set_device_enc <devicename> <encname>.<remarks>
        ///<remarks>Associa <encname> all'enciclopedia del device <devicename>. Se
        ///<devicename> e' un datasource, allora tale enciclipedia verra' utilizzata
        ///per trovare il tag della funzione di lettura del display in questione.</remarks>
		public set_device_enc() : base()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data MNM_ENC_NAME 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string encName = "";
			string iDeviceName = "";
			OMPageEnc enc = null;


			OMDeviceInfo deviceInfo = null;
			OMStdCnnctrCB cb;
			OMStdCB stdCB;
			OMNM om;


			encName = getParam(oReadNM, OMTags.MNM_ENC_NAME);
			iDeviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);

			if((deviceInfo = oVerse.OMgetDeviceInState(iDeviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE,
				false)) == null) {
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR,
					this, "set_device_enc");
			}

			// An unknown encyclopaedia name raises GENERAL_ERROR before any callback is touched.
			if((enc = oVerse.OMgetPageEncRef(encName)) == null) {
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR,
					this, "set_device_enc");
			}

			switch(deviceInfo.OMgetType()) {
				case OMDevice.DEVICE_STD:
				case OMDevice.DEVICE_IO:
				case OMDevice.DEVICE_CALLBACK:
					stdCB = (OMStdCB)deviceInfo.OMgetCallback();
					// Any encyclopaedia already attached is passed to OMputEncRef before the new
					// one replaces it.
					if(stdCB.OMgetPageEnc() != null)
						oVerse.OMputEncRef(stdCB.OMgetPageEnc());
					stdCB.OMsetPageEnc(enc);
					break;
				case OMDevice.DEVICE_CONNECTOR:
					cb = (OMStdCnnctrCB)deviceInfo.OMgetCallback();

					// Connectors take the encyclopaedia by name, so the object just obtained is
					// handed back to OMputEncRef.
					oVerse.OMputEncRef(enc);
					// The previous stream encyclopaedia is unset before the new name is set.
					cb.OMunsetStreamEnc();
					cb.OMsetStreamEnc(encName);
					break;
				default:
					throw OMErrors.OMcreate(OMErrors.BAD_PARAM_ERROR,
						this, "set_device_enc");
			}

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"Encyclopaedia " + encName + " has been referenced by device " + iDeviceName + ".\n");				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
