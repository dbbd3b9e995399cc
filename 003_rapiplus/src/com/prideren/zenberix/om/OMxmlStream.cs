namespace com.prideren.zenberix.om
{
	/// <summary> OMxmlStream - directions of a packet stream.</summary>
	internal class OMxmlStream
	{
		public const int OM_ENCODER = 1;
		public const int OM_DECODER = 2;
		public const int OM_ENCODER_DECODER = 3;
	}
}
