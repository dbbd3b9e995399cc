using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_enc_types - encyclopaedia types (OMEnc.OMgetType).</summary>
	internal class OM_K_enc_types
	{
		public const int CALLBACK = OMEnc.CALLBACK_TYPE;
	}
}
