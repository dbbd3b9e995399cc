/*
 * Reports the state and the message and byte counts of the queue devices held by the verse, and
 * appends them to the reply. OMrunPage picks at most one filter, walks the device list, and hands
 * each matching queue device to dumpSpecifiedDeviceInfo. That method writes into a StringBuilder
 * shared across the walk. The buffer is appended to oWriteMsg once after the loop, and a
 * non-English language returns before anything is appended.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{

  internal class display_queue_info : OMPage {
    
    public display_queue_info() 
    {
      // The help text lists the four optional filters, each taking one data value. Only the first
      // non-empty one, in this order, is applied.
      OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
    }

    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang) {
  
      StringBuilder sbOut;
      OMNM oNM;
      String sValue;
      String sValueSpec;
      OMDeviceInfo oDvInfo;
      IEnumerator iter;
      int iTagType;
      bool bContinue;
      bool bFound;
      bool bDone;
      bool bOptUpdates;
	    
      sbOut = new StringBuilder(8192);
      oNM = new OMNM();
      
      iTagType = -1;
      bContinue = false;
      bFound = false;
      bDone = false;
      bOptUpdates = false;

      sValue = "";
      sValueSpec = null;
      oDvInfo = null;
      iter = null;
      if( sLang.CompareTo(OMConstants.OM_OMCL_LANG_ENGLISH) != 0 )
      {
	    return;
      }

      // Filters are tried in the order name, aka, group, category. Once one yields a non-empty
      // value, bContinue skips the rest.
      if( !bContinue ) 
      {
        sValue = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG);
	    if( sValue.Length != 0 ) 
        {
          iTagType = eOMbjNovNetControlTag.MNM_DEVICE_NAME_TAG;
	      // Only a name filter sets bOptUpdates, which stops the walk right after the first device
	      // whose name matches.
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
        if( bContinue) 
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
	            throw OMErrors.OMcreate(eOMbjNovErrorCodes.OM_INVALID_TAG,this,"display_queue_info");
	      }
	      // Only CompareTo returning 0 counts as a match. A null device field never matches, since
	      // String.CompareTo returns a positive value for null.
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
	      // Non-queue devices are skipped. A name match on one of them still ends the walk,
	      // because bDone is set regardless of type.
	      if( oDvInfo.OMgetType() == eOMbjNovDeviceType.OM_QUEUE_DEVICE)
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
    /// Writes the name line and an enabled/disabled state line. Counter lines follow only when the
    /// device has queue meters, and a blank line closes the block.
    /// </summary>
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo,StringBuilder oData) 
    {
      OMQueueMeters oQueueInfo = null;
      OMQueueDeviceInfo oQueueDevInfo = null;
      OMStatus oStatus = null;
      String sValue = null;
      
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName()+"\n");
      // This cast relies on the caller passing only OM_QUEUE_DEVICE entries.
      oQueueDevInfo = (OMQueueDeviceInfo)oDvInfo;
      
      oStatus = oQueueDevInfo.OMgetStatus();
      // A missing status object is reported as disabled, the same as a disabled status.
      if( oStatus != null) 
      {
        if( oStatus.OMisEnabled() ) 
        {
          oData.Append("                   State : enabled\n");
        }
        else
        {
          oData.Append("                   State : disabled\n");
        }
      }
      else
      {
        oData.Append("                   State : disabled\n");
      }

      oQueueInfo = oQueueDevInfo.OMgetQueueMeters();
      // Without meters, the block holds only the name and state lines.
      if( oQueueInfo != null) {
        oData.Append("   Total messages queued : ");
        sValue = System.Convert.ToString(oQueueInfo.OMgetQueued());
        oData.Append( OMMisc.OMrightAdjust(sValue,12));
        oData.Append("\n");
        oData.Append(" Total messages consumed : ");
        sValue = System.Convert.ToString(oQueueInfo.OMgetConsumed());
        oData.Append( OMMisc.OMrightAdjust(sValue,12));
        oData.Append("\n");
        oData.Append("       Messages in queue : ");
        // Messages in queue is derived as total queued minus total consumed. For example, 120
        // queued and 95 consumed shows 25.
        sValue = System.Convert.ToString(oQueueInfo.OMgetQueued() - oQueueInfo.OMgetConsumed());
        oData.Append( OMMisc.OMrightAdjust(sValue,12)); 
        // The double newline separates the message counts from the byte counts.
        oData.Append("\n\n");  
        
        oData.Append("      Total bytes queued : ");
        sValue = System.Convert.ToString(oQueueInfo.OMgetBytesQueued());
        oData.Append( OMMisc.OMrightAdjust(sValue,12));
        oData.Append("\n");
        
        oData.Append("    Total bytes consumed : ");
        sValue = System.Convert.ToString(oQueueInfo.OMgetBytesConsumed()); 
        oData.Append( OMMisc.OMrightAdjust(sValue,12));
        oData.Append("\n");
        
        oData.Append("          Bytes in queue : ");
        // Bytes in queue is derived the same way. For example, 4096 bytes queued and 1024 consumed
        // shows 3072.
        sValue = System.Convert.ToString(oQueueInfo.OMgetBytesQueued() - oQueueInfo.OMgetBytesConsumed());
        oData.Append( OMMisc.OMrightAdjust(sValue,12));
        oData.Append("\n");
      }
      
      oData.Append("\n");
    }
  }
}
