namespace com.prideren.zenberix.om
{
	/// <summary> ZENBERIXMsgTags - field ids of the parameters of the channel and stream engine pages.</summary>
	internal class ZENBERIXMsgTags
	{
		public const int DEVICE_NAME = 10000;
		public const int ENC_NAME = 10013;
		public const int TEXT = 20008;
		public const int OMNECHANNEL_NAME = 23000;
		public const int GENERIC_PARAMETER = 24000;
		public const int INDEX_FIELD = 53005;
	}
}
