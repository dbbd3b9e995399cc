namespace com.prideren.zenberix.omnechannel
{
	/// <summary> OMInterface - field ids of the parameters of the channel pages.</summary>
	internal class OMInterface
	{
		public const int MNM_TM_EXEC_FREQUENCY = 10012;
		public const int MNM_OMNECHANNEL_STRING = 20008;
		public const int MNM_OMNECHANNEL_NAME = 23000;
		public const int MNM_GENERIC_PARAMETER = 24000;
		public const int MNM_BUFFER_LOGICAL_MAX_LEN = 24000;
	}
}
