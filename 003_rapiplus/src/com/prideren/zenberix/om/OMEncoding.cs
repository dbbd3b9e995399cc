namespace com.prideren.zenberix.om
{
	/// <summary> OMEncoding - stream encodings a server stream accepts (OMStream NO_, DFL_, LOC_DFL_ENCODING).</summary>
	internal class OMEncoding
	{
		public const int OM_ENCODE_XML = OMStream.NO_ENCODING;
		public const int OM_ENCODE_ZL = OMStream.DFL_ENCODING;
		public const int OM_ENCODE_ZLC = OMStream.LOC_DFL_ENCODING;
	}
}
