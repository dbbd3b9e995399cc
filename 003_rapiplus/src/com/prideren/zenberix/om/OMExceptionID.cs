namespace com.prideren.zenberix.om
{
	/// <summary> OMExceptionID - error codes of the IO devices (same numbering as OMErrors).</summary>
	public class OMExceptionID
	{
		public const int OM_Invalid_device_type = OMErrors.OM_BADARGS;
		public const int OM_Invalid_call_param = OMErrors.OM_NULLARGS;
		public const int OM_Invalid_operation = OMErrors.OM_LOCKERROR;
		public const int OM_Local_physical_device_not_exist = OMErrors.OM_NOEXIST;
		public const int OM_Suspended = 14;
		public const int OM_Unexpected_external_exception = OMErrors.OM_TYPE_UNEXPECTED;
	}
}
