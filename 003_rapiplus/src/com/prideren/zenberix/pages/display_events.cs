 using System.Net.Sockets;
 using System.Text;

 using com.prideren.zenberix.om;
 
namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out scheduling information.
    /// </summary>
    
    class display_events : OMPage {
        /// <summary>
        /// Constructor.
        /// </summary>
        public display_events() {
        }
        
        /// <summary>
        /// Run this page now.
        /// </summary>
        /// <param name="oVerse">the context of this running verse.</param>
        /// <param name="sDeviceName">the name of this device.</param>
        /// <param name="oReadNM">the returned message from a lookup by this page.</param>
        /// <param name="oWriteMsg">the returned message to be filled in by this page.</param>
        /// <param name="sLang">the language this page is to be written in.</param>
        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang) {
            OMNM            oMyWriteNM=new OMNM();
            StringBuilder   sData=new StringBuilder();

            // This page has no English-only check and reads no request fields. The text is
            // whatever OMdisplayEvents writes into sData, appended even when empty.
            oVerse.OMdisplayEvents(sData);
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        }
        
    }
}
