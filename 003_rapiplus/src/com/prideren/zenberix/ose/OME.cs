using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose
{
	/// <summary> OME - error codes of the request infos (same numbering as OMErrors).</summary>
	public class OME
	{
		public const int OME_USER_INVALID_PARAMETER = OMErrors.OM_BADARGS;
		public const int OME_U_NULL_ARG = OMErrors.OM_NULLARGS;
	}
}
