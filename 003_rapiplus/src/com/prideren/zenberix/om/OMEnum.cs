namespace com.prideren.zenberix.om
{
	/// <summary> OMEnum - time formats of OMMisc.OMgetFmtTime.</summary>
	internal class OMEnum
	{
		public const int TIME_FORMAT_1 = OMTags.FMT_DATE_Y_M_D;
		public const int TIME_FORMAT_3 = OMTags.FMT_TIME_H_M_S;
		public const int TIME_FORMAT_5 = OMTags.FMT_ZULU_Y_M_D;
		public const int TIME_FORMAT_6 = OMTags.FMT_ZULU_H_M_S;
		public const int TIME_FORMAT_7 = OMTags.FMT_ZULU_TIME_MILLIS;
		public const int TIME_FORMAT_9 = OMTags.FMT_TIME_ZULU_ASC_WITH_DATE;
	}
}
