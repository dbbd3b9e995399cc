namespace com.prideren.zenberix.om
{
	/// <summary> OMIODefs - directions and protocols of the io devices.</summary>
	internal class OMIODefs
	{
		public const int OM_INPUT = 1;
		public const int OM_OUTPUT = 2;
		public const int OM_DUPLEX = 3;
		public const int OM_TCP = 17;
		public const int OM_TUNNEL = 18;
	}
}
