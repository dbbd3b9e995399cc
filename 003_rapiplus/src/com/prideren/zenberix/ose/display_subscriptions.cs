/*
 * Has the engine named in the request write its subscription table into a buffer, and returns that
 * text as one reply entry.
 */
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	
	internal class display_subscriptions : ZenberixStreamEnginePage {
		
		public display_subscriptions () : base() {
		}
		
		public override void OMrunPage (ZENBERIXVerse oVerse , string sDeviceName , OMNM oReadNm , OMMessage oWriteMsg , string sLang) {
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNm);
			OMNM oTextNM = new OMNM();
			StringBuilder sDumpString = new StringBuilder();
			oStreamEngine.dumpSubscriptions(sDumpString);
			OMPage.appendText(oWriteMsg, oTextNM, sDumpString.ToString());
		}
	}
}
