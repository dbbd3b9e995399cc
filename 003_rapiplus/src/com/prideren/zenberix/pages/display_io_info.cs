/*
 * Builds a plain-text status report for the I/O and connector devices held by the verse and
 * appends it to the reply message. OMrunPage reads at most one filter from the request and walks
 * the verse device list. For each matching device of I/O or connector type, it calls
 * dumpSpecifiedDeviceInfo, which writes a fixed block of labelled lines into one StringBuilder
 * shared across the walk. The buffer is appended to oWriteMsg once, after the loop, so a request
 * that matches no device still appends an empty text when the language check passes.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
	internal class display_io_info : OMPage 
	{
	  public display_io_info() 
	  {
	    // The help text lists the four optional filters OMrunPage accepts, each taking one data
	    // value. Only the first non-empty one, in this order, is applied.
	    OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
	  }
	  
	  public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	  {
	    int iTagType;
	    int iDvType;
	    bool bContinue;
	    bool bFound;
	    bool bDone;
	    bool bOptUpdates;
	    String sValue;
	    String sValueSpec;
	    IEnumerator iter;
	    OMDeviceInfo oDvInfo;
	    StringBuilder sbOut;
	    OMNM oNM;

	    // One buffer collects every device block. The 8192 is only the starting capacity and the
	    // builder grows past it as needed.
	    sbOut = new StringBuilder(8192);
	    oNM = new OMNM();
	    
	    oDvInfo = null;
	    iter = null;
	    sValue = "";
	    sValueSpec = null;
	    iDvType = 0;
	    // The value -1 means no filter has been chosen yet. It is only read when bContinue is
	    // true, and by then one of the four tags has replaced it.
	    iTagType = -1;
	    bContinue = false;
	    bFound = false;
	    bDone = false;
	    bOptUpdates = false;
	    // The language must compare equal to the English constant. Any other value returns before
	    // anything is appended, so the reply gets no text at all.
	    if( sLang.CompareTo(OMConstants.OM_OMCL_LANG_ENGLISH) != 0 )
	    {
	      return;
	    }

	    // The four checks run in the order name, aka, group, category. Once one yields a non-empty
	    // value, bContinue skips the rest. For example, a request carrying both an aka and a
	    // category filters by aka alone.
	    if( !bContinue ) 
	    {
	      sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG);
	      if( sValue.Length != 0 ) 
	      {
	        iTagType = eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG;
	        // Only the device-name filter sets bOptUpdates. This ends the walk right after the
	        // first device whose name matches, so later devices with the same name are not
	        // reported.
	        bOptUpdates = true;
	        bContinue = true;
	      }
	    }
	    
	    if( !bContinue ) 
	    {
	      sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_AKA_TAG);
	      if( sValue.Length != 0 ) 
	      {
	        iTagType = eOMbjNovNetControlTag.MNM_DEVICE_AKA_TAG;
	        bOptUpdates = false;
	        bContinue = true;
	      }
	    }
	    
	    if( !bContinue ) 
	    {
	      sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_GROUP_NAME_TAG);
	      if( sValue.Length != 0 ) 
	      {
	        iTagType = eOMbjNovNetControlTag.MNM_DEVICE_GROUP_NAME_TAG;
	        bOptUpdates = false;
	        bContinue = true;
	      }
	    }
	    
	    if( !bContinue ) 
	    {
	      sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_CATEGORY_TAG);
	      if( sValue.Length != 0 ) 
	      {
	        iTagType = eOMbjNovNetControlTag.MNM_DEVICE_CATEGORY_TAG;
	        bOptUpdates = false;
	        bContinue = true;
	      }
	    }
	    
	    // Devices are tested in list order. The loop ends at the end of the list or, with a name
	    // filter, right after the first match.
	    iter = oVerse.OMgetDeviceList().GetEnumerator();
	    while( !bDone && iter.MoveNext() )
	    {
	      oDvInfo = ((OMDeviceInfo)iter.Current);

	      /* check if the device should be filtered or not */
	      if(bContinue)  
	      {
		    // Picks the device field that belongs to the chosen filter tag so it can be compared
		    // with the requested value.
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
	             throw OMErrors.OMcreate(eOMbjNovErrorCodes.OM_INVALID_TAG,this,"display_io_info");
	        }
	        // A device matches only when CompareTo returns 0. String.CompareTo returns a positive
	        // value for a null argument, so a device whose chosen field is null never matches.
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
		    iDvType = oDvInfo.OMgetType();
            // Devices of other types are skipped silently. They still end a name-filtered walk,
            // because bDone is set below regardless of type.
            if( iDvType == eOMbjNovDeviceType.OM_IO_DEVICE || iDvType == eOMbjNovDeviceType.OM_CONNECTOR_DEVICE) {
		      dumpSpecifiedDeviceInfo(oDvInfo,sbOut);
            }
            if( bOptUpdates ) {
              bDone = true;
            }
          }

	    }

        // A fresh OMNM is passed along with the collected text, so the reply receives one text
        // block covering all reported devices.
        OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
    }
    
    /// <summary>
    /// Writes one block per device: a name line, then Io Type, local and peer address, input and
    /// output state, both recovery states, two fixed n/a lines and Wrap On Send, then a blank line.
    /// Values left null print as empty text, since C# string concatenation treats null as empty.
    /// </summary>
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo,StringBuilder oData)
    {
      int iDvType;
      int iIoType;
      int iStatus;
      OMConnectorInfo oCnInfo;
      OMIODeviceInfo oIoInfo;
      OMStatus oInputStatus;
      OMStatus oOutputStatus;
      OMAddress oLocalAddr;
      OMAddress oPeerAddr;
	  
      String sInputStatus;
      String sOutputStatus;
      String sRecoveryInputStatus;
      String sRecoveryOutputStatus;
      String sValue;
      String sIoName;
      String sWrapOnSend;
      String sDeviceName;
      
      oCnInfo = null;
      oIoInfo = null;
      oInputStatus = null;
      oOutputStatus = null;
      oLocalAddr = null;
      oPeerAddr = null;
      
      sInputStatus = null;
      sOutputStatus = null;
      sRecoveryInputStatus = null;
      sRecoveryOutputStatus = null;
      sValue = null;
      sIoName = null;
      // Wrap On Send stays n/a unless the device is an open socket client, socket server or output
      // file.
      sWrapOnSend = "n/a";
      sDeviceName = null;
      
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
      sValue = oDvInfo.OMgetAka();
      sDeviceName = sValue;
      // The alias is shown in parentheses only when it is non-null and non-empty. For example,
      // name dev1 with alias feed prints "Device name : dev1 (feed)".
      if( sValue != null && sDeviceName.Length != 0 ) 
      {
        oData.Append(" (" + sDeviceName + ")\n");
      }
      else
      {
        oData.Append("\n");
      }
      
      iDvType = oDvInfo.OMgetType();
      
      // The state is read once. It decides below whether addresses and statuses are fetched at
      // all.
      iStatus = oDvInfo.OMgetState();
      switch( iDvType )
      {
        case eOMbjNovDeviceType.OM_IO_DEVICE:
          // This cast relies on OM_IO_DEVICE entries being OMIODeviceInfo instances.
          oIoInfo = (OMIODeviceInfo)oDvInfo;
          iIoType = oIoInfo.OMgetIOType();
          // Recovery flags are read before the state check, so even a closed device reports its
          // actual recovery settings.
          if( oIoInfo.OMgetInputRcvry() ) 
          {
            sRecoveryInputStatus = "enabled";
          }
          else
          {
            sRecoveryInputStatus = "disabled";
          }
          if( oIoInfo.OMgetOutputRcvry() ) 
          {
            sRecoveryOutputStatus = "enabled";
          }
          else
          {
            sRecoveryOutputStatus = "disabled";
          }
       
          switch( iStatus )
          {
            // A closed or closing device gets an empty Io Type and no addresses or statuses. Its
            // block shows blank address lines and both input and output states as disabled.
            case eOMbjNovDeviceState.OM_CLOSED:
            case eOMbjNovDeviceState.OM_CLOSING:
              sIoName = "";
              break;
            default:
        	  // Each I/O type fetches only what applies to it. Sockets get both addresses and both
        	  // statuses, an input file gets only the input status, and an output file gets only
        	  // the output status. An unlisted type leaves the Io Type, addresses and statuses
        	  // null.
        	  switch( iIoType )
		      {
		        case eOMbjNovIOType.OM_SOCKET_CLIENT:
                  sIoName = "socket client";
                  oLocalAddr = oIoInfo.OMgetStreamMeters().OMgetLocalAddress();
                  oPeerAddr = oIoInfo.OMgetStreamMeters().OMgetPeerAddress();
                  oInputStatus = oIoInfo.OMgetInputStatus();
                  oOutputStatus = oIoInfo.OMgetOutputStatus();
                  if( oIoInfo.OMgetIODevice().OMwrapOnSend() )
                  {
            	    sWrapOnSend = "yes";
                  }
                  else
                  {
                    sWrapOnSend = "no";
                  }
                  break;
		        case eOMbjNovIOType.OM_SOCKET_SERVER:
                  sIoName = "socket server";
                  oLocalAddr = oIoInfo.OMgetStreamMeters().OMgetLocalAddress();
                  oPeerAddr = oIoInfo.OMgetStreamMeters().OMgetPeerAddress();
                  oInputStatus = oIoInfo.OMgetInputStatus();
                  oOutputStatus = oIoInfo.OMgetOutputStatus();
                  if( oIoInfo.OMgetIODevice().OMwrapOnSend() )
                  {
            	    sWrapOnSend = "yes";
                  }
                  else
                  {
                    sWrapOnSend = "no";
                  }
                  break;
		        case eOMbjNovIOType.OM_FILE_INPUT:
                  sIoName = "input file";
                  oInputStatus = oIoInfo.OMgetInputStatus();
                  break;
		        case eOMbjNovIOType.OM_FILE_OUTPUT:
                  sIoName = "output file";
                  oOutputStatus = oIoInfo.OMgetOutputStatus();
                  if( oIoInfo.OMgetIODevice().OMwrapOnSend() )
                  {
            	    sWrapOnSend = "yes";
                  }
                  else
                  {
                    sWrapOnSend = "no";
                  }
                  break;
	          }
	          break;
         }
         
         break;
        case eOMbjNovDeviceType.OM_CONNECTOR_DEVICE:
          oCnInfo = (OMConnectorInfo)oDvInfo;
          // Connector input recovery mirrors the enable-state recovery flag. Connectors have no
          // output recovery flag here, so that line always reads disabled.
          if( oCnInfo.OMgetEnableStateRcvry() ) 
          {
            sRecoveryInputStatus = "enabled";
          }
          else
          {
            sRecoveryInputStatus = "disabled";
          }
          sRecoveryOutputStatus = "disabled";
          switch( iStatus )
          {
            case eOMbjNovDeviceState.OM_CLOSED:
            case eOMbjNovDeviceState.OM_CLOSING:
              sIoName = "";
              break;
            default:
              sIoName = "socket connector";
              // An open connector reports only a local address, taken from its device meters cast
              // to OMConnectorMeters, and its single status as the input state. The peer address
              // and output state stay blank and disabled.
              oLocalAddr = ((OMConnectorMeters)oCnInfo.OMgetDeviceMeters()).OMgetLocalAddress();
              oInputStatus = oCnInfo.OMgetStatus();
              break;
          }
          break;
      }
      
      oData.Append("               Io Type : " + sIoName +"\n");
      if( oLocalAddr != null ) 
      {
        oData.Append("         Local Address : " + oLocalAddr.OMgetHost()+ "(" + oLocalAddr.OMgetAddress() + "):" + 
         System.Convert.ToString(oLocalAddr.OMgetPort()) + "\n");
      }
      else
      {
        oData.Append("         Local Address :\n");
      }

      if( oPeerAddr != null ) 
      {
        oData.Append("          Peer Address : " + oPeerAddr.OMgetHost() + "(" + oPeerAddr.OMgetAddress() + "):" + 
          System.Convert.ToString(oPeerAddr.OMgetPort()) + "\n");
      }
      else
      {
        oData.Append("          Peer Address :\n");
      }
      
      // A missing status object is reported the same way as a disabled one.
      if( oInputStatus!=null )
      {
        if( oInputStatus.OMisEnabled() )  
        {
          sInputStatus = "enabled";
        }
        else
        {
          sInputStatus = "disabled";
        }
      }
      else 
      {
          sInputStatus = "disabled";
      }
      
      if( oOutputStatus!=null )
      {
        if( oOutputStatus.OMisEnabled() ) 
        {
          sOutputStatus = "enabled";
        }
        else
        {
          sOutputStatus = "disabled";
        }
      }
      else
      {
          sOutputStatus = "disabled";
      }
      
      oData.Append("           Input State : " + sInputStatus + "\n");
      oData.Append("          Output State : " + sOutputStatus + "\n");
      oData.Append("  Recovery Input State : " + sRecoveryInputStatus + "\n");
      oData.Append(" Recovery Output State : " + sRecoveryOutputStatus +"\n");
      // These two lines are constant for every device.
      oData.Append("         Blocking Mode : n/a\n");
      oData.Append("     Execution Quantum : n/a\n");
      oData.Append("          Wrap On Send : " + sWrapOnSend + "\n");
      oData.Append("\n");
    }
  }
}
