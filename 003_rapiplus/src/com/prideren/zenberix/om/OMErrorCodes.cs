namespace com.prideren.zenberix.om
{
	/// <summary> OMErrorCodes - error codes of the subscriptions (same numbering as OMErrors).</summary>
	public class OMErrorCodes
	{
		public const int OM_NOT_FOUND = OMErrors.OM_NOEXIST;
		public const int OM_DUPLICATE = OMErrors.OM_EXISTS;
		public const int OM_NULL = OMErrors.OM_NULLARGS;
		public const int OM_INTERNAL = OMErrors.CRITICAL_FAILURE;
	}
}
