using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> eOMbjNovErrorCodes - error codes of the device display pages.</summary>
	internal class eOMbjNovErrorCodes
	{
		public const int OM_INVALID_TAG = OMErrors.OM_BADARGS;
		public const int OM_CLOSE_FAILED = OMErrors.OM_CLOSEFAIL;
	}
}
