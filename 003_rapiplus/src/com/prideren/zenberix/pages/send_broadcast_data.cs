using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The send_broadcast_data view
	///</summary>
	internal class send_broadcast_data : OMPage
	{
        ///Ennesimo tentativo di: send_broadcast_data <data>.<remarks>
        ///<remarks>Attende la stringa dei dati e li invia tramite broadcast.</remarks>

        public send_broadcast_data() : base()
		{
			OMsetHelp("MNM_TEXT 1 data\n");
		}
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string message;


			message = getParam(oReadNM, OMTags.MNM_TEXT);

			// The text is turned into bytes and wrapped in a new message for the broadcast call.
			// The requester gets no reply text.
			oVerse.OMsendBroadcastMessage(new OMMessage(OMMisc.OMtoBytes(message)));
		}
	}
}
