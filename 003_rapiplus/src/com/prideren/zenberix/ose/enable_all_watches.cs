/*
 * Calls enable() on every watch in the engine's watch list, in list order, and writes nothing into
 * the reply.
 */
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class enable_all_watches : ZenberixStreamEnginePage {
		
		public enable_all_watches () : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			
			ZenberixStreamEngine oStreamEngine = this.getEngine(oVerse, oReadNM);
			
			IList oWatches = oStreamEngine.getWatchList();
			for (int i = 0; i < oWatches.Count; i++) {
				WatchInfo oWatch = (WatchInfo) oWatches[i];
				oWatch.enable();
			}
		}
	}
}
