using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Sends a message to the device telling it
	/// to shut down.
	/// </summary>
	internal class finish_open_fail_callback:OMStdOpenCloseCB
	{
		public finish_open_fail_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			// Send a message to the client telling it to shut down
			byte[] asTest = new byte[]{(byte) ('X'), (byte) ('X'), (byte) ('0'), (byte) ('0')};
			// A fixed four-byte buffer is sent as raw message content. The one-second pauses
			// before and after the send keep the finish-open busy for at least two seconds.
			OMByteBuffer oDeathSentence = new OMByteBuffer(asTest);
			
			System.Console.WriteLine(sDeviceName + " entering finish open");
			
			OMMisc.OMpause(1000);
			PRO_oVerse.OMsendMessage(sDeviceName, new OMMessage(oDeathSentence));
			OMMisc.OMpause(1000);
			
			System.Console.WriteLine(sDeviceName + " exiting finish open");
		}
		}
}
