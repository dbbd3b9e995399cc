using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_dvi_iotypes - io device types (OMIODeviceInfo.OMgetIOType).</summary>
	internal class OM_K_dvi_iotypes
	{
		public const int CLIENT = OMIODeviceInfo.OMCLIENT;
		public const int SERVER = OMIODeviceInfo.OMSERVER;
		public const int PIPE = OMIODeviceInfo.OMINPUTFILE;
		public const int NULLPIPE = OMIODeviceInfo.OMOUTPUTFILE;
	}
}
