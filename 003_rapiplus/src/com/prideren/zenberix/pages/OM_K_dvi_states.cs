using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_dvi_states - device states (OMDeviceInfo.OMgetState); DEVICE_INIT = any state.</summary>
	internal class OM_K_dvi_states
	{
		public const int CLOSED = OMStatus.DEVICE_CLOSED;
		public const int DEVICE_INIT = OMStatus.DEVICE_STATE_ANY;
	}
}
