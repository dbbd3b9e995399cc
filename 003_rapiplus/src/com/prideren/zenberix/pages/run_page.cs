/*
 * Handles a run request for a device by finding the device in the connecting or connected state
 * and reading the transaction name from the request. It then passes the request to the page
 * encoder from the device's callback, which fills the outgoing message.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The run_page view
	///</summary>
	internal class run_page : OMPage
	{
        ///Ennesimo tentativo di: run_page <Request>.<remarks>
        ///<remarks>Attende il nome della transazione da eseguire.</remarks>

        public run_page() : base()
		{
			OMsetHelp("MNM_REQUEST 1 data...\n");
		}

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
            string transName;

            OMDeviceInfo oMDeviceInfo;
            OMPageEnc encPage;
            OMStdCB cb;

            oMDeviceInfo = oVerse.OMgetDeviceInState(sDeviceName, OMVersePacket.STATE_CONNECTING_DEVICE, OMVersePacket.STATE_CONNECTED_DEVICE, false);

            if (oMDeviceInfo == null)
            {
                throw OMErrors.OMcreate(OMErrors.VIR_DEVICE_NOT_FOUND, this, "run_page");
            }

            transName = getParam(oReadNM, 0, 1);
            // The casts throw InvalidCastException unless the device info is an OMIODeviceInfo
            // whose callback is an OMStdCB.
            cb = (OMStdCB)((OMIODeviceInfo)oMDeviceInfo).OMgetCallback();

            // Without a callback, the method returns without writing anything to oWriteMsg.
            if (cb != null)
            {
                encPage = cb.OMgetPageEnc();
                encPage.OMrunPage(sDeviceName, transName, oReadNM, oWriteMsg, sLang);
            }
		}
	}
}
