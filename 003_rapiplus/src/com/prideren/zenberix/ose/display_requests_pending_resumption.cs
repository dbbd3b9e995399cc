/*
 * Lists the requests returned by getSuspRqs, each prefixed with its position in that list.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	
	internal class display_requests_pending_resumption : ZenberixStreamEnginePage {
		
		public display_requests_pending_resumption () : base() {
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data [MNM_REPORT_TYPE 1 all] [MNM_INDEX_FIELD 1 data]\n");
		}
		
		public override void OMrunPage (ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			bool bDumpPrevious = false;
			string sDumpPrev = OMPage.getOptParam(oReadNM, 20001);
			// Field 20001 may be missing or exactly "all"; any other value throws error 6.
			if (sDumpPrev != "") {
				if (sDumpPrev.CompareTo("all") == 0) {
					bDumpPrevious = true;
				}
				else {
					throw OMErrors.OMcreate(6, this, "display_requests_pending_resumption");
				}
			}
			IList oSuspRqList = oStreamEngine.getSuspRqs();
			for (int i = 0; i < oSuspRqList.Count; i++) {
				OMRequest oRequest = (OMRequest) oSuspRqList[i];
				OMNM oTextNM = new OMNM();
				StringBuilder oTextBuf = new StringBuilder();
				// The position is right-adjusted to width 8 and followed by ": " before the dump.
				oTextBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(i), 8));
				oTextBuf.Append(": ");
				oRequest.OMdump(bDumpPrevious, oTextBuf);
				// addLine is applied to the entry before its text is appended.
				OMPage.addLine(oTextNM);
				OMPage.appendText(oWriteMsg, oTextNM, oTextBuf.ToString());
			}
		}
	}
}
