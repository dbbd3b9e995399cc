 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out information about the pages in specified encyclopaedias.
    /// </summary>
    
    class display_enc_page_info : OMPage {
        /// <summary>
        /// Constructor ... sets the help information for this class.
        /// This include an explanation of optional inputs and outputs for it.
        /// </summary>
        public display_enc_page_info ()
        {
            // MNM_ENC_NAME is optional. Without it, every page encyclopaedia is listed.
            OMsetHelp ("[MNM_ENC_NAME 1 data]\n");
        }

        /// <summary>
        /// Run this page now.
        /// </summary>
        /// <param name="oVerse">the context of this running verse.</param>
        /// <param name="sDeviceName">the name of this device.</param>
        /// <param name="oReadNM">the returned message from a lookup by this page.</param>
        /// <param name="oWriteMsg">the returned message to be filled in by this page.</param>
        /// <param name="sLang">the language this page is to be written in.</param>
        public override void OMrunPage (ZENBERIXVerse oVerse, string sDeviceName, 
                                        OMNM oReadNM, OMMessage oWriteMsg, 
                                        string sLang)
        {
            StringBuilder           sData=new StringBuilder(8192);
            OMNM                    oMyWriteNM=new OMNM();
            string                  sEncName="";
            OMEnc                   oEnc=null;
            IEnumerator             oIter=null;
            bool                    bPrint=false;

            if (sLang.CompareTo("english")!=0)
                return;
                
            // A given name must resolve through OMgetEnc, or error 7 is thrown.
            if (oReadNM.OMgetFieldCount(10013) > 0) {
                sEncName=OMPage.getParam(oReadNM,10013);
                if ((oEnc=oVerse.OMgetEnc(sEncName)) == null) {
                    throw OMErrors.OMcreate(
                        7,
                        this,
                        "display_enc_page_info");
                }
                bPrint=true;
            }
            
            if (bPrint==true) {
                dumpSpecifiedEncInfo(oEnc,sData);
            }
            else {
                oIter=oVerse.OMgetEncList().GetEnumerator();
                while (oIter.MoveNext()) {
                    oEnc=(OMEnc)oIter.Current;
                    // Non-page encyclopaedias write nothing, but a blank line is still appended
                    // for each of them.
                    dumpSpecifiedEncInfo(oEnc,sData);
                    sData.Append("\n");
                }
            }
            
            // The text goes into field 20008 directly rather than through OMPage.appendText.
            oMyWriteNM.OMaddData(20008, sData.ToString());
            oWriteMsg.OMappendMsg(oMyWriteNM.OMwriteMsg());
        }

        /// <summary>
        /// Dump the encyclopaedia information.
        /// </summary>
        /// <param name="oEnc">the subject encyclopaedia.</param>
        /// <param name="oData">the string buffer.</param>
        protected internal virtual void
        dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData) {
            // Only type 2 encyclopaedias are listed. The cast below relies on every type 2 object
            // being an OMPageEnc.
            if (oEnc.OMgetType() != 2)
                return;

            OMPageEnc               oPgEnc=(OMPageEnc)oEnc;
            OMLexRefEntry           oEntry=null;
            string                  name;
            IEnumerator             oIter=null;
            
            oData.Append(" Encyclopaedia Name : "+
                         oPgEnc.OMgetName()+"\n");
            oData.Append("\n");
            
            if ((oIter=oPgEnc.OMgetPageList().GetEnumerator()) != null) {
                while (oIter.MoveNext()) {
                    name=(string)oIter.Current;
                    // A page whose reference lookup throws OMException is left out, and the
                    // listing goes on with the next page.
                    try {
                        oEntry=oPgEnc.OMgetPageRef(name);
                    } catch (OMException) {
                        continue;
                    }
                    // Each page gives four labelled lines followed by a blank line.
                    oData.Append("                   Page : "+
                                 oEntry.OMgetLexRef() +"\n");
                    oData.Append("       Permission Level : "+
                                 oEntry.OMgetPermissionLevel()+"\n");
                    oData.Append("           Page Routine : "+
                                 oEntry.OMgetPage()+"\n");
                    oData.Append("          Page Help Fmt : "+
                                 oEntry.OMgetHelp()+"\n");
                    oData.Append("\n");
                }
            }
            else {
                oData.Append(" No help specified for this encyclopaedia.\n");
            }

        }
    }
}
