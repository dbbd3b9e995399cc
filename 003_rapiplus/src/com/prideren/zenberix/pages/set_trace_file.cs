using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_trace_file view
	///</summary>
	internal class set_trace_file : OMPage
	{
        ///Ennesimo tentativo di: set_trace_file <file>.<remarks>
        ///<remarks>Attiva il tracing file passato come argomento</remarks>

        public set_trace_file() : base()
		{
			OMsetHelp("set_trace_file MNM_FILE_NAME 1 <file>");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// The file name is passed to OMsetTraceFile as given. This page does no check on the
			// path.
			OMMisc.OMsetTraceFile(getParam(oReadNM, OMTags.MNM_TRACE));
		}
	}
}
