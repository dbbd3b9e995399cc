using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_trace_rollover_bytes view
	///</summary>
	internal class set_trace_rollover_bytes : OMPage
	{
        ///Ennesimo tentativo di: set_trace_rollover_bytes <max bytes per file>.<remarks>
        ///<remarks>Imposta la dimensione massima del trace file. Il massimo di bytes
        ///contenuto nel tracefile. Settare a 0 per disabilitare.</remarks>

        public set_trace_rollover_bytes() : base()
		{
			OMsetHelp("MNM_GENERIC_PARAMETER 1 <max bytes(0 for unlimited)>\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// Per the help text, 0 means unlimited. The value is passed on without a range check
			// here.
			OMMisc.OMsetTraceMaxBytes(getParamInt(oReadNM, OMTags.MNM_GENERIC_PARAMETER));
		}
	}
}
