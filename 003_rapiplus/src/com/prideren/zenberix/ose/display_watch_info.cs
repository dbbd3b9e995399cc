/*
 * Dumps the engine's watches into the reply, one text entry each, with a heading that shows the
 * list position and hash code.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	
	internal class display_watch_info : ZenberixStreamEnginePage {
		
		public display_watch_info () : base() {
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data [MNM_REPORT_TYPE 1 all] [MNM_INDEX_FIELD 1 data]\n");
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			bool bDumpPrevious = false;
			string sDumpPrev = OMPage.getOptParam(oReadNM, 20001);
			// Field 20001 may be missing or exactly "all"; any other value throws error 6.
			if (sDumpPrev != "") {
				if (sDumpPrev.CompareTo("all") == 0) {
					bDumpPrevious = true;
				}
				else {
					throw OMErrors.OMcreate(6, this, "display_watch_info");
				}
			}
			
			int index = 0;
			string paramIndex = OMPage.getOptParam(oReadNM, 53005);
			// Field 53005, when present, is parsed as an integer; non-numeric text makes
			// Convert.ToInt32 throw.
			if (paramIndex != "") index = Convert.ToInt32(paramIndex);
			IList oWatches;
			if (paramIndex != "") {
				WatchInfo oWatch = (WatchInfo) (oStreamEngine.getWatchList()[index]);
				oWatches = new ArrayList();
				oWatches.Add(oWatch);
			}
			else oWatches = oStreamEngine.getWatchList();
			
			// When one watch is selected, the one-element list makes i zero, so the heading reads
			// "Watch #0" whatever index was asked for.
			for (int i = 0; i < oWatches.Count; i++) {
				WatchInfo watch = (WatchInfo) oWatches[i];
				OMNM oTextNM = new OMNM();
				StringBuilder oTextBuf = new StringBuilder();
				
				oTextBuf.Append("Watch #" + i.ToString() + " (" + watch.GetHashCode().ToString() + ")\n\n");
				watch.dump(oTextBuf, bDumpPrevious);
				OMPage.appendText(oWriteMsg, oTextNM, oTextBuf.ToString());
			}
		}
	}
}
