/*
 * Page that does nothing and writes nothing into the reply.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class ok : OseStdPage {
		
		public ok() : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			// Just do page ok ...
		}
	}
}
