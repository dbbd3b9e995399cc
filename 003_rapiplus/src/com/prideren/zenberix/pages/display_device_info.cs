 /*
  * Builds a plain-text report of registered devices and appends it to the outgoing message.
  * OMrunPage picks at most one filter from the request, checking four keys in a fixed order, then
  * walks the verse's device list and hands each matching device to dumpSpecifiedDeviceInfo. That
  * method writes one labelled block per device into a shared StringBuilder. The whole buffer is
  * appended with a single appendText call after the walk ends. A device-name filter stops at the
  * first match, while the other filters, or no filter at all, print every device that qualifies.
  */
 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;
 using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out information about specified devices.
    /// </summary>
    
    class display_device_info : OMPage {
        /// <summary>
        /// Constructor ... sets the help information for this class.
        /// This include an explanation of optional inputs and outputs for it.
        /// </summary>
        public display_device_info() {
            // The help string lists four optional parameters, but OMrunPage uses only the first
            // one that is present and non-empty, in the order name, aka, group, category.
            OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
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
            string                  sName="";
            string                  sItem=null;
            OMDeviceInfo            oDvInfo;
            IEnumerator             oIter=null;
            int                     nKeyParam=(-1);
            bool                    nameParam=false;
            bool                    bPrint=false;
            bool                    bOnlyOne=false;
            
            // Any language other than exactly "english" returns before anything is appended to
            // oWriteMsg, so the caller gets no text at all.
            if (sLang.CompareTo("english")!=0)
                return;
            
            // nameParam is always false here; the test keeps all four filter blocks the same
            // shape. Key 10000 is compared with device names, and it is the only key that sets
            // bOnlyOne, so a name selects at most one device.
            if (!nameParam) {
                // An empty result counts as the parameter being absent, so an empty name falls
                // through to the next key.
                sName=OMPage.getOptParam(oReadNM,10000);
                if (sName.Length!=0) {
                    nKeyParam=10000;
                    bOnlyOne=true;
                    nameParam=true;
                }
            }
            
            // Reached only when no name was given. Key 10002 is compared with each device's aka,
            // and every device with that aka is printed.
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10002);
                if (sName.Length!=0) {
                    nKeyParam=10002;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            // Key 10609 is compared with group names, so every device in the group is listed.
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10609);
                if (sName.Length!=0) {
                    nKeyParam=10609;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            // Key 10122 is compared with categories. If none of the four keys is present,
            // nameParam stays false and every device is printed.
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10122);
                if (sName.Length!=0) {
                    nKeyParam=10122;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            oIter=oVerse.OMgetDeviceList().GetEnumerator();
            // bPrint doubles as the stop flag, because the loop runs only while it is false. After
            // a match it is cleared again unless bOnlyOne is set. For example, a name filter that
            // matches two devices prints only the first one in list order.
            while ((bPrint==false) && oIter.MoveNext()) {
                oDvInfo=(OMDeviceInfo)oIter.Current;
                if (nameParam) {
                    switch (nKeyParam) {
                        case 10000 :
                            sItem=oDvInfo.OMgetDeviceName();
                            break;
                        case 10002 :
                            sItem=oDvInfo.OMgetAka();
                            break;
                        case 10609 :
                            sItem=oDvInfo.OMgetGroupName();
                            break;
                        case 10122 :
                            sItem=oDvInfo.OMgetCategory();
                            break;
                        default :
                            // Reached only if nKeyParam holds a value other than the four set
                            // above, which the earlier steps never do.
                            throw OMErrors.OMcreate(
                                7,
                                this,
                                "display_device_info");
                    }
                    
                    // String.CompareTo returns a positive value when sItem is null, so a device
                    // with no aka, group or category never matches that filter.
                    if (sName.CompareTo(sItem)==0)
                        bPrint=true;
                    else
                        bPrint=false;
                }
                else bPrint=true;
                
                if (bPrint==true) {
                    // Blocks for all matched devices accumulate in the same sData buffer, in
                    // device-list order.
                    dumpSpecifiedDeviceInfo(oDvInfo,sData);
                    if (bOnlyOne==true) bPrint=true;
                    else bPrint=false;
                }
            }
            // oMyWriteNM is passed in new and empty; only sData carries the report.
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        }

        /// <summary>
        /// Dump the device information.
        /// </summary>
        /// <param name="oDvInfo">the device.</param>
        /// <param name="oData">the string buffer.</param>
        protected internal virtual void
        dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData) {
            // Writes one device block in this order: name and aka, then type and state, then the
            // fields that depend on the type, and finally environment, category and group,
            // followed by a blank line. Any null string from the device is printed as empty.
            int                     iType=0;
            long                    lFreq=0;
            OMStdCB                 oStdCB=null;
            OMPageEnc               oPageEnc=null;
            string                  sPageEnc=null;
            string                  sRelatedDev=null;
            string                  sPhyDev=null;
            string                  sAka=null;
            string                  sGroup=null;
            string                  sCategory=null;
            
            oData.Append(" Device name : "+oDvInfo.OMgetDeviceName()+"\n");
            if ((sAka=oDvInfo.OMgetAka())==null) sAka="";
            oData.Append("                   Aka : "+sAka+"\n");
            
            // The related and physical names are fetched up front because every known type branch
            // below prints them.
            if ((sRelatedDev=oDvInfo.OMgetRelatedDevice ())==null)
                sRelatedDev="";
            if ((sPhyDev=oDvInfo.OMgetPhysicalName ())==null)
                sPhyDev="";
            
            if ((sGroup=oDvInfo.OMgetGroupName ())==null) sGroup="";
            if ((sCategory=oDvInfo.OMgetCategory ())==null) sCategory="";
            
            // iType is read once and used by both the label switch and the detail switch. A type
            // outside 1 to 5 gets no Type line and no detail lines, but the trailing common lines
            // still print.
            iType=oDvInfo.OMgetType();
            switch (iType) {
                case 1 :
                    oData.Append("                  Type : timer\n");
                    break;
                case 4 :
                    oData.Append("                  Type : queue\n");
                    break;
                case 5 :
                    oData.Append("                  Type : external\n");
                    break;
                case 2 :
                case 3 :
                    oData.Append("                  Type : io\n");
                    break;
            }
            
            // States 3 and 4 share one label, as do 6 and 7. Any other state value writes no State
            // line.
            switch (oDvInfo.OMgetState()) {
                case 2 :
                    oData.Append("                 State : closed\n");
                    break;
                case 3 :
                case 4 :
                    oData.Append("                 State : open pending\n");
                    break;
                case 5 :
                    oData.Append("                 State : open\n");
                    break;
                case 6 :
                case 7 :
                    oData.Append("                 State : close pending\n");
                    break;
            }
            
            // Each case casts oDvInfo to the subclass that belongs to its type code. The type
            // value must therefore agree with the object's real class, or the cast throws
            // InvalidCastException.
            switch (iType) {
                case 4 :
                    oStdCB=(OMStdCB)((OMQueueDeviceInfo)oDvInfo).OMgetCallback();
                    // The Encyclopaedia line appears only when the device has a callback. A
                    // callback without a page encyclopaedia prints the label with an empty value.
                    if (oStdCB!=null) {
                        oPageEnc=oStdCB.OMgetPageEnc();
                        if (oPageEnc != null)
                            sPageEnc=oPageEnc.OMgetName();
                        else
                            sPageEnc="";
                        oData.Append("         Encyclopaedia : "+sPageEnc+"\n");
                    }
                    oData.Append("        Related Device : "+
                                 sRelatedDev+"\n");
                    oData.Append("       Physical Device : "+
                                 sPhyDev+"\n");
                break;
                case 1 :
                    oStdCB=(OMStdCB)((OMTimerDeviceInfo)oDvInfo).
                           OMgetCallback();
                    if (oStdCB!=null) {
                        oPageEnc=oStdCB.OMgetPageEnc();
                        if (oPageEnc != null)
                            sPageEnc=oPageEnc.OMgetName();
                        else
                            sPageEnc="";
                        oData.Append("         Encyclopaedia : "+sPageEnc+"\n");
                    }
                    oData.Append("        Related Device : "+
                                 sRelatedDev+"\n");
                    oData.Append("       Physical Device : "+
                                 sPhyDev+"\n");
                    // Timer devices get a fixed zero here, so their block has the same set of
                    // lines as io devices.
                    oData.Append("     Recover Frequency : 0.000000\n");
                    break;
                case 2 :
                    OMIODeviceInfo oIODvInfo=(OMIODeviceInfo)oDvInfo;
                    oStdCB=(OMStdCB)(oIODvInfo.OMgetCallback());
                    // The frequency is read whether or not a callback exists, so type 2 always
                    // prints a Recover Frequency line.
                    lFreq=oIODvInfo.OMgetRecoverFrequency();
                    if (oStdCB!=null) {
                        oPageEnc=oStdCB.OMgetPageEnc();
                        if (oPageEnc != null)
                            sPageEnc=oPageEnc.OMgetName();
                        else
                            sPageEnc="";
                        oData.Append("         Encyclopaedia : "+sPageEnc+"\n");
                    }
                    oData.Append("        Related Device : "+
                                 sRelatedDev+"\n");
                    oData.Append("       Physical Device : "+
                                 sPhyDev+"\n");
                    // lFreq is divided by 1000.0 before formatting. A stored value of 2500 is
                    // passed to OMfmtDbl as 2.5, with 6 as the precision argument.
                    oData.Append("     Recover Frequency : "+
                                 OMMisc.OMfmtDbl(lFreq/1000.0,6)+"\n");
                break;
                case 3 :
                    // Type 3 takes its Encyclopaedia value from the connector callback's stream
                    // encyclopaedia rather than from a page encyclopaedia. The line is always
                    // written here, and it is empty when that value is null.
                    OMStdCnnctrCB oConnectorCB=
                               (OMStdCnnctrCB)((OMConnectorInfo)oDvInfo).
                               OMgetCallback();
                    if ((sPageEnc=oConnectorCB.OMgetStreamEnc()) == null) {
                        sPageEnc="";
                    }
                    oData.Append("         Encyclopaedia : "+sPageEnc+"\n");
                    oData.Append("        Related Device : "+
                                 sRelatedDev+"\n");
                    oData.Append("       Physical Device : "+
                                 sPhyDev+"\n");
                    oData.Append("     Recover Frequency : 0.000000\n");
                    break;
                // External devices print only the related and physical names.
                case 5 :
                    oData.Append("        Related Device : "+
                                 sRelatedDev+"\n");
                    oData.Append("       Physical Device : "+
                                 sPhyDev+"\n");
                    break;
            }
            
            // The remaining lines print for every device whatever its type. The final blank line
            // separates consecutive device blocks.
            oData.Append("           Environment : "+
                         oDvInfo.OMgetEnvKey()+"\n");
            oData.Append("              Category : "+
                         sCategory+"\n");
            oData.Append("            Group Name : "+
                         sGroup+"\n");
            oData.Append("\n");
        }
    }

}
