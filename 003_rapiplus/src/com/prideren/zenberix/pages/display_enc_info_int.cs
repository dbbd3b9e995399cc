 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;
 
namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out information about specified encyclopaedias.
    /// </summary>
    
    class display_enc_info_int : OMPage {
        /// <summary>
        /// Constructor.
        /// </summary>
        public display_enc_info_int() {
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
            StringBuilder           sData=new StringBuilder(8192);
            OMNM                    oMyWriteNM=new OMNM();
            string                  sEncName="";
            OMEnc                   oEnc=null;
            IEnumerator             oIter=null;
            bool                    bPrint=false;
            
            // Non-English requests return with nothing appended.
            if (sLang.CompareTo("english")!=0)
                return;
            
            // With field 10013 present, only that encyclopaedia is shown, and an unknown name
            // throws error 7. Without it, every encyclopaedia is listed.
            if (oReadNM.OMgetFieldCount(10013) > 0) {
                sEncName=OMPage.getParam(oReadNM,10013);
                if ((oEnc=oVerse.OMgetEnc(sEncName)) == null) {
                    throw OMErrors.OMcreate(
                        7,
                        this,
                        "display_enc_info_int");
                }
                bPrint=true;
            }

            if (bPrint==true) {
                dumpSpecifiedEncInfo(oEnc,sData);
            }
            else {
                // In list mode each entry gets an extra blank line. A single named entry does not.
                oIter=oVerse.OMgetEncList().GetEnumerator();
                while (oIter.MoveNext()) {
                    oEnc=(OMEnc)oIter.Current;
                    dumpSpecifiedEncInfo(oEnc,sData);
                    sData.Append("\n");
                }
            }
            
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        }

        /// <summary>
        /// Dump information about the encyclopaedias.
        /// </summary>
        /// <param name="oEnc">the encyclopaedia.</param>
        /// <param name="oData">the buffer.</param>
        protected internal virtual void
        dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData) {
            oData.Append("Encyclopaedia : "+oEnc.OMgetName()+"\n");
            oData.Append("  Subscribers : "+
                         oEnc.OMgetRefCount().ToString()+"\n");
            // Type 2 prints as page and type 1 as callback. Other types print no Type line.
            if (oEnc.OMgetType()==2) {
                oData.Append("Type          : page\n");
            }
            else if (oEnc.OMgetType()==1) {
                oData.Append("Type          : callback\n");
            }
            oData.Append("Cacheable     : "+
                         oEnc.OMgetCacheable().ToString()+"\n");
            // The cache size line ends with a blank line. Each name from OMgetPackageList then
            // follows on its own line.
            oData.Append("Cache size    : "+
                         oEnc.OMgetCacheSize().ToString()+"\n\n");
            foreach (string parent_enc in oEnc.OMgetPackageList())
                oData.Append(parent_enc+"\n");
        }
    }
}
