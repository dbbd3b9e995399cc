using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_dvi_types - device types (OMDeviceInfo.OMgetType).</summary>
	internal class OM_K_dvi_types
	{
		public const int TIMER = OMDeviceInfo.OMTIMER;
		public const int IO = OMDeviceInfo.OMIO;
		public const int CONNECTOR = OMDeviceInfo.OMCONNECTOR;
		public const int QUEUE = OMDeviceInfo.OMQUEUE;
		public const int EXTERNAL = OMDeviceInfo.OMEXTERNALIO;
	}
}
