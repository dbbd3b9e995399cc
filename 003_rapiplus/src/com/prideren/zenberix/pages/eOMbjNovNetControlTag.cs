using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	/// <summary> eOMbjNovNetControlTag - field ids the device display pages filter on.</summary>
	internal class eOMbjNovNetControlTag
	{
		public const int MNM_DEVICE_NAME_TAG = OMTags.MNM_DEVICE_NAME;
		public const int MNM_DEVICE_AKA_TAG = OMTags.MNM_DEVICE_AKA;
		public const int MNM_DEVICE_GROUP_NAME_TAG = OMRoutineNames.OM_GROUP_NAME;
		public const int MNM_DEVICE_CATEGORY_TAG = OMRoutineNames.OM_DEVICE_CATEGORY;
		public const int MNM_GENERIC_PARAMETER_TAG = OMTags.MNM_GENERIC_PARAMETER;
	}
}
