using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The remove_page_ref view
	///</summary>
	internal class remove_page_ref : OMPage
	{
        ///Ennesimo tentativo di: remove_page_ref <EncName>.<remarks>
        ///<remarks>Attende il nome dell'enciclopedia, il nome di una
        ///pagina ed un riferimento. Il riferimento e' della forma packageName:pageName
        ///e se necessario viene arricchito di informazioni riguardo al formato dell'
        ///output. Rimuovere la referenza della pagina dall'enciclopedia.</remarks>

        public remove_page_ref() : base()
		{
			OMsetHelp("MNM_ENC_NAME 1 data MNM_PAGE_ROUTINE_NAME 1 data MNM_LEX_REF 1 data [MNM_HELP_FMT 1 data] [MNM_IS_FULLY_QUALIFIED 1 {yes|no}]\n");
		}
		/// <summary>
		/// Removes a page reference from the named page encyclopedia. Only the encyclopedia name
		/// and the page name are read here. No reply text is appended.
		/// </summary>
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string e = "";
			string p = "";


			e = getParam(oReadNM, OMTags.MNM_ENC_NAME);
			p = getParam(oReadNM, OMTags.MNM_PAGE_NAME);

			oVerse.OMgetPageEnc(e).OMremovePageRef(p);
		}
	}
}
