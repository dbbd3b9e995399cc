namespace com.prideren.zenberix.om
{
	/// <summary> OMDefs - the OMStatus state of an active (opened) stream.</summary>
	internal class OMDefs
	{
		public const int OM_Active = OMStatus.DEVICE_OPEN;
	}
}
