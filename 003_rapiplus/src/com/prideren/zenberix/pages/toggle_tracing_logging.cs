/*
 * Flips log tracing through OMMisc: when OMisLogTraced is true tracing is disabled, otherwise
 * enabled; the request and language are not read and nothing is replied.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The toggle_tracing_logging view
	///</summary>
	internal class toggle_tracing_logging : OMPage
	{
		public toggle_tracing_logging() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
            if (OMMisc.OMisLogTraced()) 
            {
               OMMisc.OMdisableTracingLog();
            }
            else
            {
                OMMisc.OMenableTracingLog();
            }
			
		}
	}
}
