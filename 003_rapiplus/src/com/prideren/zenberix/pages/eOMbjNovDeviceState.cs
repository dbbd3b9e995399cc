using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> eOMbjNovDeviceState - device states (OMDeviceInfo.OMgetState).</summary>
	internal class eOMbjNovDeviceState
	{
		public const int OM_CLOSED = OMStatus.DEVICE_CLOSED;
		public const int OM_CONNECTED = OMStatus.DEVICE_OPEN;
		public const int OM_CLOSING = OMStatus.DEVICE_CLOSE_IN_PROGRESS;
	}
}
