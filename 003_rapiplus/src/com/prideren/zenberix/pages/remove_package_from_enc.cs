using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The remove_package_from_enc view
	///</summary>
	internal class remove_package_from_enc : OMPage
	{
        ///Ennesimo tentativo di: remove_package_from_enc <EncName>.<remarks>
        ///<remarks>Attende il nome dell'enciclopedia e l'alias di un pacchetto e lo
        ///rimuove dall'enciclopedia.</remarks>

        public remove_package_from_enc() : base()
		{
			OMsetHelp("MNM_ENC_NAME 1 data MNM_PACKAGE 1 data\n");
		}
		/// <summary>
		/// Removes a package, given by its alias, from the named page encyclopedia. No reply text
		/// is appended when it succeeds.
		/// </summary>
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string e;
			string p;


			e = getParam(oReadNM, OMTags.MNM_ENC_NAME);
			p = getParam(oReadNM, OMTags.MNM_PACKAGE_ALIAS);

			oVerse.OMgetPageEnc(e).OMremovePackage(p);
		}
	}
}
