using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> OM_FIELD_ID - field ids of the parameters and replies of the pages.</summary>
	internal class OM_FIELD_ID
	{
		public const int DEVICE_NAME = OMTags.MNM_DEVICE_NAME;
		public const int DEVICE_AKA = OMTags.MNM_DEVICE_AKA;
		public const int DEVICE_CATEGORY = OMRoutineNames.OM_DEVICE_CATEGORY;
		public const int GROUP_NAME = OMRoutineNames.OM_GROUP_NAME;
		public const int ENC_NAME = OMRoutineNames.OM_ENC_NAME;
		public const int GENERIC_PARAMETER1 = OMRoutineNames.OM_GENERIC_PARAMETER;
		public const int GENERIC_TEXT = OMTags.MNM_TEXT;
	}
}
