using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_unique_name view
	///</summary>
	internal class set_unique_name : OMPage
	{
        ///Ennesimo tentativo di: set_unique_name.<remarks>
        ///<remarks>Associa l'unique name dell'host locale.</remarks>

        public set_unique_name() : base()
		{
			OMsetHelp("MNM_UNIQUE_NAME 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string uName = "";


			// The name is optional. It is passed straight on, with no fallback when the field is
			// missing.
			uName = getOptParam(oReadNM, OMTags.MNM_UNIQUE_NAME);

			oVerse.OMsetUniqueName(uName);
		}
	}
}
