using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_synch_timeout view
	///</summary>
	internal class set_synch_timeout : OMPage
	{
        ///Ennesimo tentativo di: set_synch_timeout <millisec>.<remarks>
        ///<remarks>Gli passa come argomento <millisec> e fissa il valore come timeout per le
        ///sincronizzazioni.</remarks>

        public set_synch_timeout() : base()
		{
			OMsetHelp("MNM_TIME 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			long t;


			// long.Parse throws on text that is not numeric or out of range, before the range
			// check below runs.
			t = long.Parse(getParam(oReadNM, OMTags.MNM_TIMEOUT));

			// Zero is accepted, and only negative values are rejected. The value is in
			// milliseconds.
			if(t < 0) throw OMErrors.OMcreate(OMErrors.BAD_PARAM_ERROR, this, "set_synch_timeout");

			OMMisc.OMsetSynchTimeOut(t);
		}
	}
}
