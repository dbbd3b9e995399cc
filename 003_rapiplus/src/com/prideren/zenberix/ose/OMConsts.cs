namespace com.prideren.zenberix.ose
{
	/// <summary> OMConsts - field ids the stream engine's watches use.</summary>
	public class OMConsts
	{
		public const int OM_RQTYPE_FID = 0;
		public const int OM_MAX_FIELD_ID = 65534;
	}
}
