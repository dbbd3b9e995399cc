using System;
using com.prideren.zenberix.om;
using System.Threading;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The shutdown view
	///</summary>

	internal class shutdown : com.prideren.zenberix.om.OMPage
	{
		public shutdown() : base() 
		{
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMNM om = null;


			om = new OMNM();
			om.OMaddData(OMTags.MNM_TEXT, "So long, then....\n");
			oWriteMsg.OMappendMsg(om.OMwriteMsg());

			om = new OMNM();
			om.OMaddData(32767, "shutdown");
			om.OMaddField(32766);
			oWriteMsg.OMappendMsg(om.OMwriteMsg());

			// send the shutdown message to the requesting device
			try {
				// The reply is sent directly because the verse is about to stop. A send failure is
				// ignored so that shutdown still goes ahead.
				oVerse.OMsendMessage(sDeviceName, oWriteMsg);
			}
			catch(Exception) {
			}
			Atropos atropos = new Atropos(oVerse);

			// Shutdown runs on its own thread so that this page can return first.
			Thread shutdownThread = new Thread(new ThreadStart(atropos.Snipper));
			shutdownThread.Start();
		}
	}

	/// <summary>
	/// Stops the held verse from a background thread.
	/// </summary>
	internal class Atropos {

		private ZENBERIXVerse PRI_oVerse;

		internal Atropos(ZENBERIXVerse oVerse) {
			PRI_oVerse = oVerse;
		}

		public void Snipper() {
			try {

				// make sure reply is sent back prior to shutting down
				OMMisc.OMpause(1000);
        
				PRI_oVerse.OMshutdown();
			}
			catch (OMException) {
			}
		}
	}
}
