/*
 * Flips the verse-wide logging switch: if OMloggingEnabled reports logging on it is disabled,
 * otherwise enabled; the request is not read and no reply is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The toggle_logging view
	///</summary>
	internal class toggle_logging : OMPage
	{
		public toggle_logging() : base()
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
            if (oVerse.OMloggingEnabled()) 
            {
               oVerse.OMdisableLogging();
            }
            else
            {
                oVerse.OMenableLogging();
            }
			
		}
	}
}
