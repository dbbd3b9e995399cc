/*
 * Forwards each message read from a device's stream, unchanged, to the broadcast list through
 * PRO_oVerse.
 */
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	internal class broadcast_stream_callback:OMStdStreamCB
	{
		public broadcast_stream_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, OMMessage oReadMsg, System.Object oContext)
		{
			PRO_oVerse.OMsendBroadcastMessage(oReadMsg);
		}
	}
}
