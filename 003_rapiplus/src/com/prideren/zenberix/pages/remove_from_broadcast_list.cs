using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	///<remarks>Ennesimo tentativo di: remove_from_broadcast_list <DevName>.<remarks>
	///<remarks>Attende il nome del device e rimuove il device dalla broadcast list.<remarks>
	internal class remove_from_broadcast_list : OMPage
	{
		public remove_from_broadcast_list() : base()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data\n");
		}
		/// <summary>
		/// Removes the named device from the verse broadcast list. The device name is required, and
		/// no reply text is written back.
		/// </summary>
		public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			oVerse.OMremoveFromBroadcastList(getParam(oReadNM, OMTags.MNM_DEVICE_NAME));
		}
	}
}
