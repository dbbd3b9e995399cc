/*
 * Writes the dump of each RqInfo in the engine's request info list into the reply, one text entry
 * per item, in list order.
 */
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;


namespace com.prideren.zenberix.ose {
	internal class display_request_key_info : ZenberixStreamEnginePage {
		
		public display_request_key_info() : base() {
		}
		
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			IList oRequestInfoList = oStreamEngine.getRqInfoList();
			
			for (int i = 0; i < oRequestInfoList.Count; i++) {
				RqInfo oRequestInfo = (RqInfo) oRequestInfoList[i];
				OMNM oTextNM = new OMNM();
				StringBuilder sTextBuf = new StringBuilder();
				oRequestInfo.OMdump(sTextBuf);
				OMPage.appendText(oWriteMsg, oTextNM, sTextBuf.ToString());
			}
		}
	}
}
