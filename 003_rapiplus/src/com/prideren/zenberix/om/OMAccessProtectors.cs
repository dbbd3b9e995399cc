namespace com.prideren.zenberix.om
{
	/// <summary> OMAccessProtectors - the need and change of the OMRendezvous signal that ends a device open
	/// (the opener waits for 1).</summary>
	internal class OMAccessProtectors
	{
		public const int OM_METHOD_SUCCEED = 0;
		public const int OM_ALREADY_SIGNALED = 1;
	}
}
