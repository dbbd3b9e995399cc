/*
 * Writes a dump of each request in the engine's request list into the reply, one text entry per
 * request.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	
	internal class display_request_info : ZenberixStreamEnginePage {
		
		public display_request_info() : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			bool bDumpPrevious = false;
			string sDumpPrev = OMPage.getOptParam(oReadNM, 20001);
			// Field 20001 may be missing or exactly "all"; "all" passes true to each request's
			// dump, and any other value throws error 6.
			if (sDumpPrev != "") {
				if(sDumpPrev.CompareTo("all") == 0) {
					bDumpPrevious = true;
				}
				else {
					throw OMErrors.OMcreate(6, this, "display_request_info");
				}
			}

			IList oRequests = oStreamEngine.getRqList();
			
			for (int i = 0; i < oRequests.Count; i++) {
				OMRequest oRequest = (OMRequest) oRequests[i];
				// Each request gets a fresh OMNM and buffer, so each entry holds only that
				// request's text.
				OMNM oTextNM = new OMNM();
				StringBuilder  oTextBuf = new StringBuilder();
				oRequest.OMdump(bDumpPrevious, oTextBuf);
				OMPage.appendText(oWriteMsg, oTextNM, oTextBuf.ToString());
			}
		}
	}
}
