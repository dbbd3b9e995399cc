/*
 * Enables the single watch at the list position given in field 53005.
 */
using System;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class enable_watch : ZenberixStreamEnginePage {
		
		public enable_watch () : base() {
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data + \n");
		}
		
		public override void OMrunPage (ZENBERIXVerse oVerse , string sDeviceName , OMNM oReadNM , OMMessage oWriteMsg , string sLang) {
			
			ZenberixStreamEngine oStreamEngine = this.getEngine(oVerse, oReadNM);
			int index = OMPage.getParamInt(oReadNM, 53005);
			
			IList oWatches = oStreamEngine.getWatchList();
			// The index must be between 0 and Count-1; with 3 watches, an index of 3 or -1 throws
			// error 6 and no watch is changed.
			if (index < 0 || index >= oWatches.Count) {
				throw OMErrors.OMcreate(6, this, "enable_watch");
			}
			oStreamEngine.enableWatch((WatchInfo) oWatches[index]);
		}
	}
}
