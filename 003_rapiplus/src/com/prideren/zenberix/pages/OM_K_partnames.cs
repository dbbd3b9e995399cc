using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_partnames - field ids of the parameters of the pages.</summary>
	internal class OM_K_partnames
	{
		public const int MNM_DEVICE_NAME = OMTags.MNM_DEVICE_NAME;
		public const int MNM_DEVICE_AKA = OMTags.MNM_DEVICE_AKA;
		public const int MNM_GROUP_NAME = OMRoutineNames.OM_GROUP_NAME;
		public const int MNM_DEVICE_CATEGORY = OMRoutineNames.OM_DEVICE_CATEGORY;
		public const int MNM_TM_EXEC_FREQUENCY = OMRoutineNames.OM_TM_EXEC_FREQUENCY;
		public const int MNM_GENERIC_PARAMETER = OMTags.MNM_GENERIC_PARAMETER;
		public const int MNM_CALLBACK_NAME = 10006;
		public const int MNM_REQUEST_KEY = 10007;
	}
}
