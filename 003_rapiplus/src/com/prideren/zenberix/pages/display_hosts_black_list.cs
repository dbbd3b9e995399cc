 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;
 
namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out hosts black list.
    /// </summary>
    
    class display_hosts_black_list : OMPage {
        /// <summary>
        /// Constructor.
        /// </summary>
        public display_hosts_black_list() {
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
            StringBuilder   oData=new StringBuilder(8192);
            OMNM            oMyWriteNM=new OMNM();
            // The list is fetched before the language check, so it is read even for requests that
            // return nothing.
            IList           hostsBlackList=OMMisc.OMgetHostsBlackList();

            if (sLang.CompareTo("english")!=0)
                return;

            oData.Append("\t\t\t<Hosts Black List>\n");

            // Every entry must be an OMBlackHost. The count is taken once, before the loop.
            for (int inx=0,inxLmt=hostsBlackList.Count; inx < inxLmt; inx++) {
                OMBlackHost blackHost=(OMBlackHost)hostsBlackList[inx];
                // Millisecond times are split into whole seconds and leftover microseconds. For
                // example, 1234567 ms gives 1234 seconds and 567000 microseconds, so the
                // microsecond part is always a multiple of 1000.
                long sec=blackHost.OMgetAddMillis() / 1000L;
                long usec=(blackHost.OMgetAddMillis() % 1000L) * 1000L;
                long lastSec=blackHost.OMgetLastMillis() / 1000L;
                long lastUsec=(blackHost.OMgetLastMillis() % 1000L) * 1000L;

                oData.Append(
                    "\n        Name of host : " + blackHost.OMgetHost() + "\n" +
                    "  First time (ssboe) : " + sec + "\n" +
                    "  First time (usecs) : " + usec + "\n" +
                    " Most recent (ssboe) : " + lastSec + "\n" +
                    " Most recent (usecs) : " + lastUsec + "\n" +
                    "          Encounters : " + blackHost.OMgetEncounters() + "\n");
            }
            
            OMPage.appendText(oWriteMsg, oMyWriteNM, oData.ToString ());
        }
        
    }
}
