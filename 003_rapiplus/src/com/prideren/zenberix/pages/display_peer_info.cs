/*
 * Reports connection details for connected socket devices held by the verse and appends them to
 * the reply. OMrunPage selects devices with the same single-filter rule as the other device pages
 * and keeps only I/O devices in the connected state. It passes these to dumpSpecifiedDeviceInfo,
 * which drops any I/O type other than socket client or server. All blocks share one StringBuilder
 * that is appended to oWriteMsg after the walk.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_peer_info : OMPage {
    
    public display_peer_info() {

      // The help text lists the four optional filters, each taking one data value. Only the first
      // non-empty one, in this order, is applied.
      OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
    }

    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang) {
  
      StringBuilder sbOut;
      OMNM oNM;
      OMDeviceInfo oDvInfo;
      IEnumerator iter;

      int iTagType;
      bool bContinue;
      bool bFound;
      bool bDone;
      bool bOptUpdates;
      String sValue;
      String sValueSpec;
	    
      iTagType = -1;
      bContinue = false;
      bFound = false;
      bDone = false;
      bOptUpdates = false;

      oDvInfo = null;
      iter = null;
      sValue = "";
      sValueSpec = null;
      
      sbOut = new StringBuilder(8192);
      oNM = new OMNM();
      
      // Any language other than English returns before anything is appended, so the reply gets no
      // text.
      if( sLang.CompareTo(OMConstants.OM_OMCL_LANG_ENGLISH) != 0 )
      {
	   return;
      }
      
      // The first non-empty value among name, aka, group and category becomes the filter. Only a
      // name filter sets bOptUpdates, which stops the walk after its first match.
      if( !bContinue ) 
      {
        sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG);
        if( sValue.Length != 0 ) 
        {
          iTagType = eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG;
          bOptUpdates = true;
          bContinue=true;
        }
      }
      
      if( !bContinue ) 
      {
        sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_AKA_TAG);
        if( sValue.Length != 0 ) 
        {
          iTagType = eOMbjNovNetControlTag.MNM_DEVICE_AKA_TAG;
          bOptUpdates = false;
	      bContinue=true;
         }
      }
      
      if( !bContinue ) 
      {
        sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_GROUP_NAME_TAG);
        if( sValue.Length != 0 ) 
        {
          iTagType = eOMbjNovNetControlTag.MNM_DEVICE_GROUP_NAME_TAG;
          bOptUpdates = false;
          bContinue=true;
        }
      }
      
      if( !bContinue ) 
      {
        sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_CATEGORY_TAG);
        if( sValue.Length != 0 ) 
        {
          iTagType = eOMbjNovNetControlTag.MNM_DEVICE_CATEGORY_TAG;
          bOptUpdates = false;
          bContinue=true;
        }
      }
      
      iter = oVerse.OMgetDeviceList().GetEnumerator();
      while( !bDone && iter.MoveNext() )
      {
        oDvInfo = ((OMDeviceInfo)iter.Current);
        if( bContinue ) 
        {
          switch (iTagType) 
	      {
	        case eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG:
                sValueSpec = oDvInfo.OMgetDeviceName(); 
                break;
	        case eOMbjNovNetControlTag.MNM_DEVICE_AKA_TAG:
                sValueSpec = oDvInfo.OMgetAka();
                break;
	        case eOMbjNovNetControlTag.MNM_DEVICE_GROUP_NAME_TAG:      
                sValueSpec = oDvInfo.OMgetGroupName();
                break;
	        case eOMbjNovNetControlTag.MNM_DEVICE_CATEGORY_TAG:
                sValueSpec = oDvInfo.OMgetCategory();
                break;
   	        default:
	            throw OMErrors.OMcreate(eOMbjNovErrorCodes.OM_INVALID_TAG,this,"display_peer_info");
	      }
	      // Only CompareTo returning 0 counts as a match. A null device field never matches,
	      // because String.CompareTo returns a positive value for null.
	      if( sValue.CompareTo(sValueSpec) == 0 ) 
	      {
	        bFound=true;
	      }
	      else 
	      {
	        bFound = false;
	      }
	    }
	    else
	    {
	      // With no filter, every device counts as found.
	      bFound=true;
	    }
	      
	    if( bFound ) 
	    {
	      // Only I/O devices in OM_CONNECTED state are dumped. A name match on any other device
	      // still ends the walk, because bDone is set regardless.
	      if( oDvInfo.OMgetType() == eOMbjNovDeviceType.OM_IO_DEVICE && oDvInfo.OMgetState() == eOMbjNovDeviceState.OM_CONNECTED) 
	      {
		    dumpSpecifiedDeviceInfo(oDvInfo,sbOut);
	      }
          if( bOptUpdates ) {
            bDone = true;
          }
        }
      }
      
      OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
  }
    
  /// <summary>
  /// Expects an I/O device info. The caller's type check is what keeps other device types away from
  /// the cast below.
  /// </summary>
  protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo,StringBuilder oData) 
  {
    OMIODeviceInfo oIoInfo = null;
    OMAddress oAddress = null;
    OMStreamMeters oStreamMeters = null;
    String sDeviceName = null; 
    int iIoType;
      
    oIoInfo = (OMIODeviceInfo)oDvInfo;

    iIoType = oIoInfo.OMgetIOType();
    // File devices and any other non-socket I/O type produce no lines at all.
    if( iIoType != eOMbjNovIOType.OM_SOCKET_CLIENT && iIoType != eOMbjNovIOType.OM_SOCKET_SERVER )
      return;

    oData.Append("Device Name : " + oIoInfo.OMgetDeviceName());
    sDeviceName = oIoInfo.OMgetAka();
    // The alias is shown in parentheses only when it is non-null and non-empty.
    if( sDeviceName != null && sDeviceName.Length != 0 ) 
    {
      oData.Append(" (" + sDeviceName + ")\n");
    }
    else
    {
      oData.Append("\n");
    }
    
    switch(iIoType)
    {
      case eOMbjNovIOType.OM_SOCKET_CLIENT:
        oData.Append("                   Io Type : socket client\n");
        break;

      case eOMbjNovIOType.OM_SOCKET_SERVER:
        oData.Append("                   Io Type : socket server\n");
        break;
    }
      
    // Both addresses come from the stream meters and print as host(address):port.
    oAddress = oIoInfo.OMgetStreamMeters().OMgetLocalAddress();
    oData.Append("             Local Address : " + oAddress.OMgetHost()+ "(" + oAddress.OMgetAddress() + "):" + 
     System.Convert.ToString(oAddress.OMgetPort()) + "\n");
    
    oAddress = oIoInfo.OMgetStreamMeters().OMgetPeerAddress();
    oData.Append("              Peer Address : " + oAddress.OMgetHost() + "(" + oAddress.OMgetAddress() + "):" +
     System.Convert.ToString(oAddress.OMgetPort()) + "\n"); 
    
    oStreamMeters = oIoInfo.OMgetStreamMeters();
    // Creation, last read and last write each print as a formatted time followed by a formatted
    // date, all taken from the same stream meters.
    oData.Append("              Connected at : " + oStreamMeters.OMgetFmtCreationTime() + " on " + oStreamMeters.OMgetFmtCreationDate() + "\n");
    oData.Append("                   Read at : " + oStreamMeters.OMgetFmtLastReadTime()   + " on " + oStreamMeters.OMgetFmtLastReadDate()   + "\n");
    oData.Append("                  Wrote at : " + oStreamMeters.OMgetFmtLastWriteTime()  + " on " + oStreamMeters.OMgetFmtLastWriteDate()  + "\n");    
    oData.Append("\n");
  }
 
  }
}
