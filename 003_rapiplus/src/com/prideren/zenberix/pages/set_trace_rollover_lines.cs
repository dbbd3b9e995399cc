using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_trace_rollover_lines view
	///</summary>
	internal class set_trace_rollover_lines : OMPage
	{
        ///Ennesimo tentativo di: set_trace_rollover_lines <max lines per file>.<remarks>
        ///<remarks>Imposta il numero massimo di righe del trace file. Settare a 0 per disabilitare.</remarks>

        public set_trace_rollover_lines() : base()
		{
			OMsetHelp("MNM_GENERIC_PARAMETER 1 <max lines(0 for unlimited)>\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// Per the help text, 0 means unlimited. The value is forwarded without a range check
			// here.
			OMMisc.OMsetTraceMaxLines(getParamInt(oReadNM, OMTags.MNM_GENERIC_PARAMETER));
		}
	}
}
