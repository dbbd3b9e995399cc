/*
 * Builds one table of the engine's watches, one row per watch in list order: position, polled or
 * async mode, whether the watch is activated, then its image, update, merged, pending, fired and
 * ignored counts.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class display_watch_meters : ZenberixStreamEnginePage {
		
		public display_watch_meters () : base() {
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data");
		}
		
		public override void OMrunPage (ZENBERIXVerse oVerse , string sDeviceName , OMNM oReadNM , OMMessage oWriteMsg , string sLang) {
			
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			IList oWatches = oStreamEngine.getWatchList();
			
			OMNM oTextNM = new OMNM();
			StringBuilder oBuf = new StringBuilder();
			
			oBuf.Append("\n");
			// The header labels line up with the widths used below.
			oBuf.Append("Watch #    Mode    Active   Images       Updates        Merged       Pending         Fired       Ignored");
			oBuf.Append("\n");
			oBuf.Append("\n");
			
			for (int i = 0; i < oWatches.Count; i++) {
				WatchInfo oWatch = (WatchInfo) oWatches[i];
				
				// The position is right-adjusted to width 7. The mode and active texts are fixed
				// 8-character strings.
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(i), 7));
				
				if (oWatch.PRO_bPolled) {
					oBuf.Append("  polled");
				}
				else {
					oBuf.Append("   async");
				}
				
				if (oWatch.isActivated()) {
					oBuf.Append("     yes");
				}
				else {
					oBuf.Append("      no");
				}
				
				// Images take width 11; the later counters take width 12, each with a two-space
				// gap.
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lImages), 11));
				oBuf.Append("  ");
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lUpdates), 12));
				oBuf.Append("  ");
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lMergedUpdates), 12));
				oBuf.Append("  ");
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lCurMerged), 12));
				oBuf.Append("  ");
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lCallbackFired), 12));
				oBuf.Append("  ");
				oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(oWatch.PRO_lIgnored), 12));
				oBuf.Append("  ");
				oBuf.Append("\n");
			}
			
			// The whole table goes into the reply as one text entry.
			OMPage.appendText(oWriteMsg, oTextNM, oBuf.ToString());
		}
	}
}
