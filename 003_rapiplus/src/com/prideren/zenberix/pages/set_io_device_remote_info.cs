/*
 * Reads the count of tag 32767 fields from the request and discards it; no device state changes
 * and no reply is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_io_device_remote_info view
	///</summary>
	internal class set_io_device_remote_info : OMPage
	{
		public set_io_device_remote_info() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			oReadNM.OMgetFieldCount(32767);
		}
	}
}
