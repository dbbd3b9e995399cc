namespace com.prideren.zenberix.om
{
	/// <summary> OMRoutineNames - field ids of the parameters of the runtime's admin pages.</summary>
	public class OMRoutineNames
	{
		public const int OM_DEVICE_NAME = 10000;
		public const int OM_DEVICE_TYPE = 10001;
		public const int OM_DEVICE_RELATED_NAME = 10003;
		public const int OM_CLIENT_SLEEP_TIMEOUT = 10004;
		public const int OM_DEVICE_OPEN_ROUTINE_NAME = 10005;
		public const int OM_DEV_OPEN_ROUTINE = OM_DEVICE_OPEN_ROUTINE_NAME;
		public const int OM_TM_EXEC_FREQUENCY = 10012;
		public const int OM_ENC_NAME = 10013;
		public const int OM_PAGE_ROUTINE_NAME = 10014;
		public const int OM_LEX_REF = 10015;
		public const int OM_HELP_FMT = 10016;
		public const int OM_IS_FULLY_QUALIFIED = 10017;
		public const int OM_TBL_NAME = 10018;
		public const int OM_PACKAGE = 10019;
		public const int OM_DEVICE_CATEGORY = 10122;
		public const int OM_GROUP_NAME = 10609;
		public const int OM_MYMESSAGE = 20008;
		public const int OM_GENERIC_PARAMETER = 24000;
	}
}
