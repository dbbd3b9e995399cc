namespace com.prideren.zenberix.om
{
	/// <summary> OMnames - device type and states of an external device.</summary>
	internal class OMnames
	{
		public const int OM_USER_DEVICE = 5;
		public const int OM_DISCONNECTED = OMStatus.DEVICE_CLOSED;
		public const int OM_OPENING = OMStatus.DEVICE_OPEN_IN_PROGRESS;
		public const int OM_CONNECTED = OMStatus.DEVICE_OPEN;
		public const int OM_CLOSING = OMStatus.DEVICE_CLOSE_IN_PROGRESS;
	}
}
