/*
 * Builds a plain-text report of byte and read/write counters for the I/O devices held by the verse
 * and appends it to the reply message. OMrunPage uses the same single-filter selection as the
 * other device pages. It also reads a generic parameter that switches from current stream counters
 * to lifetime counters. Each selected device of I/O or connector type is written by
 * dumpSpecifiedDeviceInfo into one shared StringBuilder, which is appended to oWriteMsg after the
 * walk.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_io_meters : OMPage {
    
    public display_io_meters() {

      // Besides the four filters, a generic parameter equal to the lifetime option selects
      // lifetime counters instead of stream counters.
      OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data] [MNM_GENERIC_PARAMETER 1 <lifetime>]");
    }
    
    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	{
  
      int iTagType;
      int iDvType;
      bool bContinue;
      bool bFound;
      bool bDone;
      bool bOptUpdates;
      bool optLifeTime;
      String sValue;
      String sValueSpec;
      String sOpt;
      IEnumerator iter;
      OMDeviceInfo oDvInfo;
      StringBuilder sbOut;
      OMNM oNM;

      optLifeTime = false;
      sbOut = new StringBuilder(8192);
      oNM = new OMNM();
	    
      oDvInfo = null;
      iter = null;
      sValue = "";
      sValueSpec = null;
      sOpt = null;
      iDvType = 0;
      iTagType = -1;
      bContinue = false;
      bFound = false;
      bDone = false;
      bOptUpdates = false;
      if( sLang.CompareTo(OMConstants.OM_OMCL_LANG_ENGLISH) != 0 )
      {
	   return;
      }

      // Lifetime counters are turned on only by an exact match with OM_OMCL_LIFETIME_OPTION. An
      // empty or different value keeps stream counters.
      sOpt = getOptParam(oReadNM,eOMbjNovNetControlTag.MNM_GENERIC_PARAMETER_TAG);
      if( !empty(sOpt) && sOpt.CompareTo(OMConstants.OM_OMCL_LIFETIME_OPTION) == 0 ) 
      {
    	 optLifeTime = true;
      }
      
      // Filters are tried in the order name, aka, group, category, and the first non-empty value
      // wins. Only a name filter sets bOptUpdates, which stops the walk after the first device
      // whose name matches.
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
	            throw OMErrors.OMcreate(eOMbjNovErrorCodes.OM_INVALID_TAG,this,"display_io_meters");
	      }
	      // The device's field must compare equal to the requested value. A null field never does,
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
	      iDvType = oDvInfo.OMgetType();
	      if( iDvType == eOMbjNovDeviceType.OM_IO_DEVICE || iDvType == eOMbjNovDeviceType.OM_CONNECTOR_DEVICE) {
		    // The lifetime flag is passed through unchanged, so every device in one reply uses the
		    // same counter set.
		    dumpSpecifiedDeviceInfo(oDvInfo,sbOut,optLifeTime);
          }
          if( bOptUpdates ) {
            bDone = true;
          }
        }
      }

      OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
    }
    
    /// <summary>
    /// Writes a name line, then either "currently undefined" for a closed device or seven counter
    /// lines, then a blank line. Counters start at zero and are overwritten only when a meters
    /// object was obtained. A connector, or an I/O device of an unlisted type, therefore prints
    /// zeros.
    /// </summary>
    protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo,StringBuilder oData,bool bLifeTime) 
    {
      int iDvType;
      int iIoType;
      int iStatus;
      OMIODeviceInfo oIoInfo;
      OMStreamMeters oIoMeters;
      String sValue;
      String sDeviceName;
      long lBytesRecv;
      long lBytesSent;
      long lFlushes;
      long lLogicalReads;
      long lLogicalWrites;
      long lPhysicalReads;
      long lPhysicalWrites;
	  
      oIoInfo = null;
      oIoMeters = null;

      sValue = null;
      sDeviceName = null;
      lBytesRecv = 0;
      lBytesSent = 0;
      lFlushes = 0;
      lLogicalReads = 0;
      lLogicalWrites = 0;
      lPhysicalReads =0;
      lPhysicalWrites = 0;
      
      oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
      sValue = oDvInfo.OMgetAka();
      sDeviceName = sValue;
      // The alias is appended in parentheses only when it is non-null and non-empty.
      if( sValue != null && sDeviceName.Length != 0 ) 
      {
        oData.Append(" (" + sDeviceName + ")\n");
      }
      else
      {
        oData.Append("\n");
      }
      
      iDvType = oDvInfo.OMgetType();
      
      iStatus = oDvInfo.OMgetState();
      switch( iDvType )
      {
        case eOMbjNovDeviceType.OM_IO_DEVICE:
          oIoInfo = (OMIODeviceInfo)oDvInfo;
          iIoType = oIoInfo.OMgetIOType();
          
          // Only OM_CLOSED skips fetching meters, so a device in the closing state still reports
          // its counters.
          switch( iStatus )
          {
            case eOMbjNovDeviceState.OM_CLOSED:
              break;
            default:
			  switch( iIoType )
		      {
		        case eOMbjNovIOType.OM_SOCKET_CLIENT:
		        case eOMbjNovIOType.OM_SOCKET_SERVER:
		        case eOMbjNovIOType.OM_FILE_INPUT:
		        case eOMbjNovIOType.OM_FILE_OUTPUT:
		          // The choice between lifetime and stream meters is the only difference between
		          // the two modes. All four I/O types read their meters the same way.
		          if (bLifeTime) {
                    oIoMeters = oIoInfo.OMgetLifeTimeMeters();
                  }
                  else {
                    oIoMeters = oIoInfo.OMgetStreamMeters();
                  }
                  break;                
              }
            break;
          }   
          break;
        case eOMbjNovDeviceType.OM_CONNECTOR_DEVICE:
          break;
     }
      
     if( oIoMeters != null ) 
     {
       lBytesRecv = oIoMeters.OMgetBytesRecv();
       lLogicalReads = oIoMeters.OMgetLogicalReads();
       lPhysicalReads = oIoMeters.OMgetPhysicalReads();
       lBytesSent = oIoMeters.OMgetBytesSent();
       lLogicalWrites = oIoMeters.OMgetLogicalWrites();
       lPhysicalWrites = oIoMeters.OMgetPhysicalWrites();
     }
     // The closed state is checked again here so that a closed device prints no counter lines at
     // all.
     if( iStatus == eOMbjNovDeviceState.OM_CLOSED ) 
     {
       oData.Append("      currently undefined\n");
     }
     else
     {
       oData.Append("                Flushes :");
       sValue = System.Convert.ToString(lFlushes);
       // Each counter is converted to decimal text and passed to OMMisc.OMrightAdjust with width
       // 14 after its label.
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
				 
       oData.Append("             Bytes Read :");
       sValue = System.Convert.ToString(lBytesRecv);
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
			 
       oData.Append("          Logical Reads :");
       sValue = System.Convert.ToString(lLogicalReads);
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
			 
       oData.Append("         Physical Reads :");
       sValue = System.Convert.ToString(lPhysicalReads);
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
			 
       oData.Append("          Bytes Written :");
       sValue = System.Convert.ToString(lBytesSent);
       oData.Append( OMMisc.OMrightAdjust(sValue,14));
       oData.Append("\n");
			 
       oData.Append("         Logical Writes :");
       sValue = System.Convert.ToString(lLogicalWrites);
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
			 
       oData.Append("        Physical Writes :");
       sValue = System.Convert.ToString(lPhysicalWrites);
       oData.Append( OMMisc.OMrightAdjust(sValue,14)); 
       oData.Append("\n");
     }

     // A blank line separates device blocks.
     oData.Append("\n");
    }
  }
}
