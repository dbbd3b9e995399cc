/*
 * Reports the current process's memory figures, in bytes, as four labelled lines appended to the
 * reply message. Request parameters and language are not read.
 */
using System;
using System.Text;
using System.Diagnostics;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_memory_info : OMPage {

    public display_memory_info()
	{
	}
    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	{
      Process oProc;
      String sInt;
      long lLong;
      StringBuilder sbOut;
      OMNM oNM;
      
      oNM = new OMNM();
      sbOut = new StringBuilder();
      try {
        oProc = Process.GetCurrentProcess();
        // Passing false reads the managed-heap estimate without forcing a garbage collection
        // first.
        lLong = System.GC.GetTotalMemory(false);
        sInt = lLong.ToString();
        sbOut.Append("Total Allocated GC Memory : ");
        sbOut.Append(OMMisc.OMrightAdjust(sInt,12));
        sbOut.Append("\n");

        lLong = oProc.VirtualMemorySize64;
        sInt = lLong.ToString();
        sbOut.Append("      Virtual Memory Size : ");
        sbOut.Append(OMMisc.OMrightAdjust(sInt,12));
        sbOut.Append("\n");

        lLong = oProc.WorkingSet64;
        sInt = lLong.ToString();
        sbOut.Append("         Working Set Size : ");
        sbOut.Append(OMMisc.OMrightAdjust(sInt,12));
        sbOut.Append("\n");
        
        lLong = oProc.PeakWorkingSet64;
        sInt = lLong.ToString();
        sbOut.Append("    Peak Working Set Size : ");
        sbOut.Append(OMMisc.OMrightAdjust(sInt,12));
        sbOut.Append("\n");
          
      }
      catch(Exception e) 
      {
	    // Any failure while reading the figures is rethrown as an OM error carrying the exception
	    // text, and no text is appended to the reply.
	    throw OMErrors.OMcreate(eOMbjNovErrorCodes.OM_CLOSE_FAILED,this,"display_memory_info : " + e);       
      }
	  OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
    }   
  }

}
