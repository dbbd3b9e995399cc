 /*
  * Reports per-page success and failure counters, either for one encyclopaedia or for all of them,
  * as fixed-width text appended to the outgoing message. OMrunPage looks up the encyclopaedia
  * named in the request, or walks the verse's whole list, and calls dumpSpecifiedEncMeters for
  * each into one shared buffer. That method merges two counter tables keyed by page name. Pages
  * from the success table are written first, then pages found only in the failure table. One
  * special failure entry is reported separately, in the header, as the unknown-page count.
  */
 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This will print out the statistics for the encyclopaedias.
    /// </summary>
    
    class display_enc_page_meters : OMPage {
        /// <summary>
        /// Constructor ... sets the help information for this class.
        /// This include an explanation of optional inputs and outputs for it.
        /// </summary>
        public display_enc_page_meters ()
        {
            // Only one optional parameter is read.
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

            // Any language other than "english" returns with nothing appended.
            if (sLang.CompareTo("english")!=0)
                return;
                
            // Whether a name was given is decided by the field count of key 10013, not by whether
            // its value is empty.
            if (oReadNM.OMgetFieldCount(10013) > 0) {
                sEncName=OMPage.getParam(oReadNM,10013);
                // A name that resolves to no encyclopaedia throws an error instead of producing an
                // empty report.
                if ((oEnc=oVerse.OMgetEnc(sEncName)) == null) {
                    throw OMErrors.OMcreate(
                        7,
                        this,
                        "display_enc_page_meters");
                }
                bPrint=true;
            }
            
            if (bPrint==true) {
                dumpSpecifiedEncMeters(oEnc,sData);
            }
            else {
                // Without a name, every encyclopaedia is dumped and followed by an extra blank
                // line. The blank line is added even when the success table is null and the dump
                // writes nothing.
                oIter=oVerse.OMgetEncList().GetEnumerator();
                while (oIter.MoveNext()) {
                    oEnc=(OMEnc)oIter.Current;
                    dumpSpecifiedEncMeters(oEnc,sData);
                    sData.Append("\n");
                }
            }
            
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        
        }

        /// <summary>
        /// Dump the meter information for a page.
        /// </summary>
        /// <param name="oEnc">the encyclopaedia.</param>
        /// <param name="oData">the string buffer.</param>
        protected internal virtual void
        dumpSpecifiedEncMeters(OMEnc oEnc, StringBuilder oData) {
            int nSuccessCount=0;
            int nFailCount=0;
            int nUnknownCount=0;
            IDictionary oSuccessMeters=oEnc.OMgetSuccessMeters();
            IDictionary oFailureMeters=oEnc.OMgetFailureMeters();
            // Records the pages already written from the success table, so that the failure pass
            // can skip them.
            IDictionary oPrinted=Hashtable.Synchronized(new Hashtable());

            // Without a success table nothing is written, not even the header, whatever the
            // failure table holds.
            if (oSuccessMeters==null) {
                return;
            }

            // The "no_known_object" failure entry is shown once in the header as the unknown-page
            // count and is kept out of the per-page rows.
            if (oFailureMeters.Contains("no_known_object")) {
                nUnknownCount=(int)oFailureMeters["no_known_object"];
            }
            else {
                nUnknownCount=0;
            }

            oData.Append(" Encyclopaedia : "+oEnc.OMgetName()+
                         "          Unknown Pages : ");
            
            oData.Append(nUnknownCount.ToString()+"\n");
            // Column header. Each row right-aligns the success count to 16 characters and the fail
            // count to 11, then adds six spaces and the page name.
            oData.Append("\n         Success       Fail            Page\n");

            IEnumerator         oIter=oSuccessMeters.Keys.GetEnumerator();
            string              sPage=null;
            string              sItem=null;
            int                 nTmp;

            while (oIter.MoveNext()) {
                    sPage=(string)oIter.Current;
                nSuccessCount=(int)oSuccessMeters[sPage];
                // A page with successes but no failure entry shows 0 failures.
                if (oFailureMeters.Contains(sPage)) {
                    nFailCount=(int)oFailureMeters[sPage];
                }
                else {
                    nFailCount=0;
                }
                
                sItem=Convert.ToString(nSuccessCount);
                // Pads with 16 minus the text length in spaces; a count of 42 gets 14 spaces. A
                // number of 16 or more digits gets no padding.
                for (nTmp=16;nTmp > sItem.Length;nTmp--) {
                    oData.Append(" ");
                }
                oData.Append(sItem);
                
                sItem=Convert.ToString(nFailCount);
                for (nTmp=11;nTmp > sItem.Length;nTmp--) {
                    oData.Append(" ");
                }
                oData.Append(sItem);
                
                oData.Append("      "+sPage+"\n");
                // The value stored here does not matter; later code checks only whether the key is
                // present.
                oPrinted[sPage]=sPage;
            }

            // The second pass covers pages that only failed. Pages written in the first pass and
            // the unknown-page entry are skipped, so each page appears once.
            oIter=oFailureMeters.Keys.GetEnumerator();
            while (oIter.MoveNext()) {
                sPage=(string)oIter.Current;
                if ((sPage.CompareTo("no_known_object") != 0) &&
                    (oPrinted.Contains(sPage)==false)) {
                    nFailCount=(int)oFailureMeters[sPage];
                    // The success count falls back to 0 for a page missing from the success table.
                    if (oSuccessMeters.Contains(sPage)) {
                        nSuccessCount=(int)oSuccessMeters[sPage];
                    }
                    else {
                        nSuccessCount=0;
                    }
                
                    sItem=Convert.ToString(nSuccessCount);
                    for (nTmp=16;nTmp > sItem.Length;nTmp--) {
                        oData.Append(" ");
                    }
                    oData.Append(sItem);
                
                    sItem=Convert.ToString(nFailCount);
                    for (nTmp=11;nTmp > sItem.Length;nTmp--) {
                        oData.Append(" ");
                    }
                    oData.Append(sItem);
                
                    oData.Append("      "+sPage+"\n");
                }
            }
        }
    }
}
