using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
    /// <summary> Called when a message is read. This application dumps out the read message
    /// (its name) and all of its NMs (dumping out their fields).
    /// </summary>
	internal class dump_stream_callback:OMStdStreamCB
	{
		public dump_stream_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, OMMessage oReadMsg, System.Object oContext)
		{
			// Walks every NM in the message. If OMfirst returns false, an empty message dumps
			// nothing.
			OMNM oNm = new OMNM(oReadMsg);
			bool bOk = oNm.OMfirst();
			while (bOk)
			{
				oNm.OMdump();
				bOk = oNm.OMnext();
			}
		}
	}
}
