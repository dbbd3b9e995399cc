/*
 * Detaches the encyclopaedia from a connecting or connected device. Standard, IO and callback
 * devices have any current page encyclopaedia passed to OMputEncRef and then set to null on their
 * OMStdCB; connectors have their stream encyclopaedia unset through OMStdCnnctrCB. Other device
 * types raise BAD_PARAM_ERROR, and English sessions get a confirmation.
 */
using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The unset_device_enc view
	///</summary>
	internal class unset_device_enc : OMPage
	{
        ///Ennesimo tentativo di: unset_device_enc <devicename>.<remarks>
        ///<remarks>Dissocia l'enciclopedia dal device il cui nome
        ///viene indicato.</remarks>

        public unset_device_enc() : base()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string iDeviceName = "";

			OMDeviceInfo deviceInfo = null;
			OMStdCB stdCB;

			OMNM om;


			iDeviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);

			// A device not found in either state raises GENERAL_ERROR before any callback is
			// touched.
			if((deviceInfo = oVerse.OMgetDeviceInState(iDeviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE,
				false)) == null) {
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR,
					this, "unset_device_enc");
			}

			switch(deviceInfo.OMgetType()) {
				case OMDevice.DEVICE_STD:
				case OMDevice.DEVICE_IO:
				case OMDevice.DEVICE_CALLBACK:
					stdCB = (OMStdCB)deviceInfo.OMgetCallback();
					// A device with no encyclopaedia skips OMputEncRef and still reaches
					// OMsetPageEnc(null), so it simply has null set again.
					if(stdCB.OMgetPageEnc() != null)
						oVerse.OMputEncRef(stdCB.OMgetPageEnc());
					stdCB.OMsetPageEnc(null);
					break;
				case OMDevice.DEVICE_CONNECTOR:
					((OMStdCnnctrCB)deviceInfo.OMgetCallback()).OMunsetStreamEnc();
					break;
				default:
					throw OMErrors.OMcreate(OMErrors.BAD_PARAM_ERROR,
						this, "unset_device_enc");
			}

			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"The encyclopaedia for " + iDeviceName + " has been unset.\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
