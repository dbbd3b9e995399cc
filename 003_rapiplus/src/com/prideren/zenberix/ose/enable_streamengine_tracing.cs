/*
 * Reads an integer from field 24000 with getParamInt and passes it to the engine's enableTracing;
 * the info page shows this value as the trace level.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class enable_streamengine_tracing : ZenberixStreamEnginePage {
		
		public enable_streamengine_tracing() : base() {
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_GENERIC_PARAMETER 1 data + \n");
		}
		
		public override void OMrunPage (ZENBERIXVerse oVerse , string sDeviceName , OMNM oReadNM , OMMessage oWriteMsg , string sLang) {
			
			ZenberixStreamEngine oStreamEngine = getEngine(oVerse, oReadNM);
			
			int iTraceLevel = OMPage.getParamInt(oReadNM, 24000);
			
			oStreamEngine.enableTracing(iTraceLevel);
		}
	}
}
