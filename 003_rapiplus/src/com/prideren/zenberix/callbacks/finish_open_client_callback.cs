using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called after a client has opened to query its device info - which is useful if it is a connector.</summary>
	internal class finish_open_client_callback:OMStdOpenCloseCB
	{
		public finish_open_client_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			// Only queues the request; nothing here waits for or reads the reply.
			PRO_oVerse.OMqueueMessage(sDeviceName, OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse, sDeviceName));
		}
	}
}
