using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> eOMbjNovDeviceType - device types (OMDeviceInfo.OMgetType).</summary>
	internal class eOMbjNovDeviceType
	{
		public const int OM_IO_DEVICE = OMDeviceInfo.OMIO;
		public const int OM_CONNECTOR_DEVICE = OMDeviceInfo.OMCONNECTOR;
		public const int OM_QUEUE_DEVICE = OMDeviceInfo.OMQUEUE;
	}
}
