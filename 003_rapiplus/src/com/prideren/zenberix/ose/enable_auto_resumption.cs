/*
 * Turns on automatic request resumption for the engine named in the request, and writes nothing
 * into the reply.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class enable_auto_resumption : ZenberixStreamEnginePage {
		
		public enable_auto_resumption() : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			getEngine(oVerse, oReadNM).autoResumption(true);
		}
	}
}
