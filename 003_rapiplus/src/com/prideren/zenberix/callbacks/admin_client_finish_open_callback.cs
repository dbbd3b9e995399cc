using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called after open of a device that registers itself with the administrator.  Queries
	/// the administrator for device information and loads the admin server with its
	/// new stream information.
	/// </summary>
	internal class admin_client_finish_open_callback:OMStdOpenCloseCB
	{
		/// <summary> Finish Open function called when a device registers with the
		/// administrtor.  This finish open callback queries the administrator
		/// to get information about the device.  It also checks to determine where
		/// this device will be added to the administrator broadcast list.
		/// </summary>
		public admin_client_finish_open_callback()
		{
		}
		
		/// <summary>
		/// Queues the device-info request first. Then, only if aliases exist, it queues one
		/// combined message with a "register" NM per alias. With no aliases, nothing more is sent.
		/// </summary>
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			OMNM oNm = new OMNM();
			OMMessage oMsg = new OMMessage();
			System.Collections.IEnumerator iEnum = PRO_oVerse.OMgetAliases().GetEnumerator();
			
			// Query the administrator for this device's information
			PRO_oVerse.OMqueueMessage(sDeviceName, OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse, sDeviceName));
			
			// Passes all aliases for this device back to the administrator.  If any exist,
			// registers them with the administrator
			if (PRO_oVerse.OMgetAliases().Count > 0)
			{
				while (iEnum.MoveNext())
				{
					// A fresh NM per alias, so each appended record holds only its own two fields.
					oNm = new OMNM();
					System.String s = (System.String) iEnum.Current;
					
					oNm.OMaddData(0, "register");
					oNm.OMaddData(0, s);
					oMsg.OMappendMsg(oNm.OMwriteMsg());
				}
				
				// Send off all registered aliases to lock down administrator
				PRO_oVerse.OMqueueMessage(sDeviceName, oMsg);
			}
		}
	}
}
