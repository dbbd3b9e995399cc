using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> eOMbjNovIOType - io device types (OMIODeviceInfo.OMgetIOType).</summary>
	internal class eOMbjNovIOType
	{
		public const int OM_SOCKET_CLIENT = OMIODeviceInfo.OMCLIENT;
		public const int OM_SOCKET_SERVER = OMIODeviceInfo.OMSERVER;
		public const int OM_FILE_INPUT = OMIODeviceInfo.OMINPUTFILE;
		public const int OM_FILE_OUTPUT = OMIODeviceInfo.OMOUTPUTFILE;
	}
}
