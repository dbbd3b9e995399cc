/*
 * Sets the quiet-mode flag on the engine given by the parameterless getEngine, then notifies the
 * engine's command callback with code 1, if a callback is set.
 */
using System;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class enable_quiet_mode : OseStdPage {
		
		public enable_quiet_mode() : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			
			ZenberixStreamEngine oEngine = getEngine();
			
			oEngine.PRO_bQuietMode = true;
			
			if (oEngine.PRO_oCmdCb != null) {
				// Any exception from the callback is swallowed, so the flag stays set and the page
				// still completes.
				try {
					// Notify callback about channel state change.
					oEngine.PRO_oCmdCb.notify(1, null);
				}
				catch (Exception) {}
			}
		}
	}
}
