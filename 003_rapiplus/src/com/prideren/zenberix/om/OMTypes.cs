namespace com.prideren.zenberix.om
{
	/// <summary> OMTypes - access types of an OMStore.</summary>
	internal class OMTypes
	{
		public const int READ = 1;
		public const int WRITE = 2;
		public const int READ_WRITE = 3;
	}
}
