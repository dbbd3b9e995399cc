/*
 * Closes the current log, installs a fresh OMLogger, and for English sessions appends a text reply
 * saying the log was reopened.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The reopen_log view
	///</summary>
	internal class reopen_log : OMPage
	{
		public reopen_log() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMNM om;

			OMMisc.OMcloseLog();
			OMMisc.OMsetLogger(new OMLogger());

			// Only an exact "english" language gets the reply; any other language leaves oWriteMsg
			// untouched.
			if(sLang.CompareTo("english")==0) {
				om = new OMNM();
				om.OMaddData(OMTags.MNM_TEXT,"The log has been reopened.\n");
				oWriteMsg.OMappendMsg( om.OMwriteMsg() );
			}
		}
	}
}
