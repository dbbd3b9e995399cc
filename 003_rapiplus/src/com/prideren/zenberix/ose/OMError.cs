using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose
{
	/// <summary> OMError - error codes of the watches (same numbering as OMErrors).</summary>
	public class OMError
	{
		public const int OM_ARG_ILLEGAL = OMErrors.OM_BADARGS;
		public const int OM_ARG_NULL = OMErrors.OM_NULLARGS;
		public const int OM_MUX_SET = OMErrors.OM_EXISTS;
	}
}
