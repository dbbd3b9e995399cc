using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
    /// <summary> Called when an NM is received.  This listener dumps out
	/// all of the fields read in from the parsed NM.
	/// </summary>
	internal class dump_nm_callback:OMStdNmCB
	{
		public dump_nm_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, OMNM oReadNm, System.Object oContext)
		{
			// Only dumps the NM; nothing is sent back or forwarded.
			oReadNm.OMdump();
		}
	}
}
