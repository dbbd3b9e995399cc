/*
 * Appends a fixed set of labelled lines describing the running process, its logging and its
 * trace-file settings to the reply message. Request parameters and language are not read.
 */
using System;
using System.Text;
using System.Diagnostics;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_process_info : OMPage {

    public display_process_info()
	{
	}
    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	{
      OMNM oNM = new OMNM();
      StringBuilder sbOut = new StringBuilder();
      Process oProc;
	  
      // Get this process instance
      oProc = Process.GetCurrentProcess();
      
      sbOut.Append("    Process Name : " + OMMisc.OMgetProcName() + "\n");
      sbOut.Append("     Unique Name : " + oVerse.OMgetUniqueName() + "\n");
	  sbOut.Append("        Category : " + OMMisc.OMgetProcCategory() + "\n");
	  sbOut.Append("    Machine Name : " + OMMisc.OMgetHostName() + "\n");
	  // Start date and start time are two formattings of the same verse start time.
	  sbOut.Append("      Start Date : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(),OMConstants.OM_FT_DATE) + "\n");
	  sbOut.Append("      Start Time : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(),OMConstants.OM_FT_LONG_TIME) + "\n");
      sbOut.Append("      Process ID : " + oProc.Id.ToString() + "\n");
      // Booleans print through bool.ToString, so these lines read True or False.
      sbOut.Append("  Reaper Enabled : " + oVerse.OMgetRecoverableFlag().ToString() + "\n");
	  sbOut.Append(" Logging Enabled : " + oVerse.OMloggingEnabled().ToString() + "\n");
      sbOut.Append("\n");
      sbOut.Append("            Trace file : " + OMMisc.OMtraceFile() + "\n");
      // A limit of zero is shown as unlimited, and any other value prints as its number. For
      // example, 0 prints unlimited while 5000 prints 5000.
      sbOut.Append("       Trace max lines : " + (OMMisc.OMtraceMaxLines() == 0 ? "unlimited" : System.Convert.ToString(OMMisc.OMtraceMaxLines())) + "\n");
      sbOut.Append("       Trace max bytes : " + (OMMisc.OMtraceMaxBytes() == 0 ? "unlimited" : System.Convert.ToString(OMMisc.OMtraceMaxBytes())) + "\n");
      sbOut.Append("   Trace lines written : " + OMMisc.OMtraceLines().ToString() + "\n");
      sbOut.Append("   Trace bytes written : " + OMMisc.OMtraceBytes().ToString() + "\n");
      sbOut.Append("       Trace rollovers : " + OMMisc.OMtraceRollOvers().ToString() + "\n"); 
      sbOut.Append("         Log is traced : " + OMMisc.OMisLogTraced().ToString() + "\n");      
      OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
    }   
  }

}
