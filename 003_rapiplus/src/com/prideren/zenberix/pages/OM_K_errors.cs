using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_errors - error codes of the pages.</summary>
	internal class OM_K_errors
	{
		public const int OM_E_CLOSED_TIMER = OMErrors.OM_STATEINVALID;
	}
}
