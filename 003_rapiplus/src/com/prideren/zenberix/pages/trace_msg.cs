using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The trace_msg view
	///</summary>
	internal class trace_msg : OMPage
	{
        ///Ennesimo tentativo di: trace_msg <text>.<remarks>
        ///<remarks>Permette di forzare la scrittura nella traceline
        ///dell'eventuale file di trace configurato. Si passi come
        ///unico argomento la stringa da scrivervi.</remarks>

        public trace_msg() : base()
		{
			OMsetHelp("MNM_TEXT 1 <msg>\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// The text is required and is forwarded to OMMisc.OMtrace unchanged. No reply is
			// written back.
			OMMisc.OMtrace(getParam(oReadNM, OMTags.MNM_TEXT));
		}
	}
}
