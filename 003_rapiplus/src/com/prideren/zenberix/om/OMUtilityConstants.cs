namespace com.prideren.zenberix.om
{
	/// <summary> OMUtilityConstants - device types and states as the verse keeps them, and the field ids
	/// of the request/response messages of the standard callbacks.</summary>
	internal class OMUtilityConstants
	{
		// device types (OMDeviceInfo.OMgetType)
		public const int OM_DEV_TIMER_TYPE = 1;
		public const int OM_DEV_IO_TYPE = 2;
		public const int OM_DEV_CNXNR_TYPE = 3;
		public const int OM_DEV_QUEUE_TYPE = 4;

		// io device types (OMIODeviceInfo.OMgetIOType)
		public const int OM_DEV_IO_CLIENT_TYPE = 1;
		public const int OM_DEV_IO_SERVER_TYPE = 2;
		public const int OM_DEV_IO_IN_FILE_TYPE = 3;
		public const int OM_DEV_IO_OUT_FILE_TYPE = 4;

		// device states (OMDeviceInfo.OMgetState)
		public const int OM_DEV_UNINIT_STATE = 2;
		public const int OM_DEV_OPENING_STATE = 3;
		public const int OM_DEV_OPENING_STATE_NET = 4;
		public const int OM_DEV_OPEN_STATE = 5;
		public const int OM_DEV_CLOSING_STATE_NET = 6;
		public const int OM_DEV_CLOSING_STATE = 7;

		// field ids
		public const int OM_TM_DEVICENAME = 10000;
		public const int OM_TM_TEXT_DATA = 20008;
		public const int OM_TM_DEST_NAME = 23000;
		public const int OM_TM_NODE_INFO = 32746;
		public const int OM_TM_EXEC_EST = 32752;
		public const int OM_TM_EXEC_TIME = 32753;
		public const int OM_TM_TEXT_TYPE = 32765;
		public const int OM_TM_ERROR_CODE = 32766;
	}
}
