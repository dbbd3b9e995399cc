 /*
  * Lists service counters for registered devices and appends them as text to the outgoing message.
  * OMrunPage selects devices the same way display_device_info does. The first non-empty filter
  * among name, aka, group and category decides which device field is compared. A name filter stops
  * at the first match, and no filter prints every device. Each selected device goes to
  * dumpSpecifiedDeviceInfo, which adds its name, aka and two routine counts to a shared buffer
  * that is appended once after the walk.
  */
 using System;
 using System.Net.Sockets;
 using System.Text;
 using System.Collections;

 using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out metering information about specified devices.
    /// </summary>
    
    class display_device_meters : OMPage {
        /// <summary>
        /// Constructor ... sets the help information for this class.
        /// This include an explanation of optional inputs and outputs for it.
        /// </summary>
        public display_device_meters() {
            // Only the first parameter present, in this order, is used; the others are ignored.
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

            // Any other language returns with nothing appended.
            if (sLang.CompareTo("english")!=0)
                return;
            
            // Key 10000 is compared with device names and sets bOnlyOne, so at most one device
            // block is written for it.
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10000);
                if (sName.Length!=0) {
                    nKeyParam=10000;
                    bOnlyOne=true;
                    nameParam=true;
                }
            }
            
            // Keys 10002, 10609 and 10122 are tried only when no earlier key was non-empty. Each
            // of them lists every device that matches.
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10002);
                if (sName.Length!=0) {
                    nKeyParam=10002;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10609);
                if (sName.Length!=0) {
                    nKeyParam=10609;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            if (!nameParam) {
                sName=OMPage.getOptParam(oReadNM,10122);
                if (sName.Length!=0) {
                    nKeyParam=10122;
                    bOnlyOne=false;
                    nameParam=true;
                }
            }
            
            oIter=oVerse.OMgetDeviceList().GetEnumerator();
            // The loop ends either at the end of the list or when bPrint stays true after a name
            // match. bPrint is cleared after each print unless bOnlyOne is set.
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
                            throw OMErrors.OMcreate(
                                7,
                                this,
                                "display_device_meters");
                    }
                    
                    // A device whose compared field is null never matches, because
                    // String.CompareTo returns a positive value for null.
                    if (sName.CompareTo(sItem)==0)
                        bPrint=true;
                    else
                        bPrint=false;
                }
                else bPrint=true;
                
                if (bPrint==true) {
                    dumpSpecifiedDeviceInfo(oDvInfo,sData);
                    if (bOnlyOne==true) bPrint=true;
                    else bPrint=false;
                }
            }
            // The text is appended even when it is empty, for example when no device matched.
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        }

        /// <summary>
        /// Dump the meter information for a device.
        /// </summary>
        /// <param name="oDvInfo">the device.</param>
        /// <param name="oData">the string buffer.</param>
        protected internal virtual void
        dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData) {
            // Builds one block. It writes the name line, with the aka in parentheses only when the
            // aka is non-null and non-empty, then the service and unservice counts and a blank
            // separator line.
            OMDeviceMeters          oMeters=null;
            string                  sAka=null;
            int                     nSrvcCount=0;
            int                     nUnSrvcCount=0;
            
            // A device with no meters object still gets a block, with both counts printed as 0.
            if ((oMeters=oDvInfo.OMgetDeviceMeters()) != null) {
                nSrvcCount=(int)oMeters.OMgetSrvcCount();
                nUnSrvcCount=(int)oMeters.OMgetUnsrvcCount();
            }
            
            oData.Append(" Device name : "+oDvInfo.OMgetDeviceName());
            // For example, name "dev1" with aka "d1" gives " Device name : dev1 (d1)". With an
            // empty aka the line ends right after the name.
            if (((sAka=oDvInfo.OMgetAka()) != null) &&
                (sAka.Length!=0))
                oData.Append(" ("+sAka+")\n");
            else
                oData.Append("\n");
            oData.Append("                Service Routine : "+
                         nSrvcCount.ToString()+"\n");
            oData.Append("              Unservice Routine : "+
                         nUnSrvcCount.ToString()+"\n");
            oData.Append("\n");
        }
    }
}
