namespace com.prideren.zenberix.om
{
	/// <summary> OMConstants - names and values the admin pages and the rapi layer compare against.</summary>
	internal class OMConstants
	{
		public const string DEV_TYPE_TIMER = OMTags.TIMER_STRING;
		public const string DEV_TYPE_QUEUE = OMTags.QUEUE_STRING;
		public const string DEV_TYPE_EXTERNAL = OMTags.EXT_STRING;
		public const string DEV_TYPE_CONNECTOR = OMTags.CONNECTOR_STRING;
		public const string DEV_TYPE_BROADCAST_CONNECTOR = OMTags.BROADCAST_CONNECTOR_STRING;
		public const string DEV_TYPE_IO = OMTags.IO_STRING;
		public const string LANG_ENGLISH = OMTags.DEFAULT_LANGUAGE;
		public const string OM_OMCL_LANG_ENGLISH = OMTags.DEFAULT_LANGUAGE;
		public const string OM_OMCL_LIFETIME_OPTION = "lifetime";
		public const int OM_FT_DATE = OMTags.FMT_DATE_Y_M_D;
		public const int OM_FT_LONG_TIME = OMTags.FMT_TIME_H_M_S;
		public const int OM_LE_SUCCESS = 0;
		public const int OM_RP_NORMAL = 0;
	}
}
