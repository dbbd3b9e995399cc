/*
 * Flips the recovery flag of a named connecting or connected device and replies with text saying
 * whether it was set or cleared, whatever the language.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The toggle_recovery view
	///</summary>
	internal class toggle_recovery : OMPage
	{
		public toggle_recovery() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string deviceName="";

			OMDeviceInfo deviceInfo = null;
			OMNM om = new OMNM();
			
			
				// get the params from the req NM message
			deviceName = getParam(oReadNM, OMTags.MNM_DEVICE_NAME);

			// The last argument is true here, and the matching OMunlockState call on the returned
			// device sits in the finally block below.
			if ((deviceInfo = oVerse.OMgetDeviceInState(deviceName, 
				OMVersePacket.STATE_CONNECTING_DEVICE,
				OMVersePacket.STATE_CONNECTED_DEVICE,
				true)) == null) {
				throw OMErrors.OMcreate(OMErrors.GENERAL_ERROR,
					this, "toggle_recovery");
			}
			
			try {
				if(!deviceInfo.OMgetEnableRecovery()) {
					deviceInfo.OMsetEnableRecovery();
					om.OMaddData(OMTags.MNM_TEXT,"Recovery flag has been set.\n");
				}
				else {
					deviceInfo.OMclearEnableRecovery();
					om.OMaddData(OMTags.MNM_TEXT,"Recovery flag has been cleared.\n");
				}
			}
			catch(OMException e) {
				throw e;
			}
			finally{
				// Runs whether the toggle succeeds or throws, so the device state is unlocked on
				// both paths before the reply is appended.
				deviceInfo.OMunlockState();
			}
						
			oWriteMsg.OMappendMsg( om.OMwriteMsg() );
		}
	}
}
