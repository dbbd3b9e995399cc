using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OMVersePacket - the (state, type) pair the pages pass to OMgetDeviceInState: any state, any type.</summary>
	internal class OMVersePacket
	{
		public const int STATE_CONNECTING_DEVICE = OMDeviceInfo.OMopenFlag;
		public const int STATE_CONNECTED_DEVICE = OMDeviceInfo.OMcallbackFlag;
	}
}
