namespace com.prideren.zenberix.pages
{
	/// <summary> OM_K_lang - languages of the page replies.</summary>
	internal class OM_K_lang
	{
		public const string ENGLISH = "english";
	}
}
