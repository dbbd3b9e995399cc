/*
 * Reports the state, settings and counters of stream engines. If field 23001 is empty, it reports
 * every object-store entry whose key ends with ":ZenberixStreamEngine"; otherwise it reports only
 * the engine found from the request. display builds one text block per engine and appends it to
 * the reply.
 */
using System;
using System.Text;
using System.Collections;
using System.Diagnostics;

using com.prideren.zenberix.om;


namespace com.prideren.zenberix.ose
{
	
	internal class display_streamengine_info : ZenberixStreamEnginePage
	{
		
		public display_streamengine_info() : base()
		{
		}
		
		public override void  OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			
			String sStreamEngName = OMPage.getOptParam(oReadNM, 23001);
			
			if (OMPage.empty(sStreamEngName))
			{
				// No specific StreamEngine object name; display all
				// StreamEngine objects found in this verse ...
				IDictionaryEnumerator iterator = (IDictionaryEnumerator) oVerse.OMgetObjectStore().Values.GetEnumerator();
				while (iterator.MoveNext())
				{
					// An entry counts as an engine only by its key's suffix; only then is its
					// value cast and displayed.
					String sName = (string)iterator.Entry.Key;
					if (sName.EndsWith(":ZenberixStreamEngine"))
					{
						display(oWriteMsg, (ZenberixStreamEngine)iterator.Entry.Value);
					}
				}
			}
			else
			{
				// Display particular StreamEngine object
				display(oWriteMsg, getEngine(oVerse, oReadNM));
			}
			
		}
		
		private void  display(OMMessage oWriteMsg, ZenberixStreamEngine oEngine)
		{
			
			StringBuilder reportBuf = new StringBuilder();
			
			OMNM textNM = new OMNM();
			
			String sUState;
			// Neither started nor stopped reads as "initialized", started but not stopped as
			// "running", and stopped as "stopped" whether or not it started.
			if (!oEngine.started() && !oEngine.stopped())
			{
				sUState = "initialized";
			}
			else if (oEngine.started() && !oEngine.stopped())
			{
				sUState = "running";
			}
			else if (oEngine.stopped())
			{
				sUState = "stopped";
			}
			else
			{
				sUState = "unknown";
			}
			
			int conState = oEngine.getConnectionStatus();
			String sChState;
			// Connection codes: 1 is open, 3 is in recovery, 2 is closed, and any other value is
			// unknown.
			if (conState == 1)
			{
				sChState = "open";
			}
			else if (conState == 3)
			{
				sChState = "in recovery";
			}
			else if (conState == 2)
			{
				sChState = "closed";
			}
			else
			{
				sChState = "unknown";
			}
			
			reportBuf.Append("                   Name : " + oEngine.PRO_sName + "\n");
			reportBuf.Append("                 Device : " + oEngine.PRO_sDevice + "\n");
			reportBuf.Append("     StreamEngine State : " + sUState + "\n");
			reportBuf.Append("          Channel State : " + sChState + "\n");
			reportBuf.Append("            Environment : " + oEngine.PRO_sEnvKey + "\n");
			
			if (oEngine.PRO_bAutoResume)
			{
				reportBuf.Append("   Auto resume requests : yes\n");
			}
			else
			{
				reportBuf.Append("   Auto resume requests : no\n");
			}
			if (oEngine.inQuietMode())
			{
				reportBuf.Append("             Quiet Mode : enabled\n");
			}
			else
			{
				reportBuf.Append("             Quiet Mode : disabled\n");
			}
			// A null group prints the label with nothing after it.
			if (oEngine.PRO_sHotSpareGrp == null)
			{
				reportBuf.Append("        Hot Spare Group :\n");
			}
			else
			{
				reportBuf.Append("        Hot Spare Group : " + oEngine.PRO_sHotSpareGrp + "\n");
			}
			reportBuf.Append("\n");
			
			// Each counter is converted to text and passed through OMrightAdjust with width 12, so
			// the numbers share one column.
			String heading = Convert.ToString(oEngine.PRO_lWatchesAdded);
			reportBuf.Append("          Watches Added : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_lWatchesRemoved);
			reportBuf.Append("        Watches Removed : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			// The current watch and request counts come from the live collections' Count.
			heading = Convert.ToString(oEngine.PRO_oWatches.Count);
			reportBuf.Append("        Current Watches : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_iPolledWatchCount);
			reportBuf.Append("         Polled Watches : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			reportBuf.Append("\n");
			
			heading = Convert.ToString(oEngine.PRO_lRequestsAdded);
			reportBuf.Append("         Requests Added : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_lRequestsRemoved);
			reportBuf.Append("       Requests Removed : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_oOtherRqs.Count);
			reportBuf.Append("       Current Requests : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			reportBuf.Append("\n");
			
			heading = Convert.ToString(oEngine.PRO_lFiltersAdded);
			reportBuf.Append("          Filters Added : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_lFiltersRemoved);
			reportBuf.Append("        Filters Removed : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			// Current filters is derived as added minus removed; for example, 10 added and 4
			// removed show 6.
			heading = Convert.ToString(oEngine.PRO_lFiltersAdded - oEngine.PRO_lFiltersRemoved);
			reportBuf.Append("        Current Filters : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			reportBuf.Append("\n");
			
			heading = Convert.ToString(oEngine.PRO_lSvcsRegistered);
			reportBuf.Append("    Requests Registered : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			heading = Convert.ToString(oEngine.PRO_lSvcsUnregistered);
			reportBuf.Append("  Requests Unregistered : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			reportBuf.Append("\n");
			
			heading = Convert.ToString(oEngine.PRO_iTraceLevel);
			reportBuf.Append("            Trace level : " + OMMisc.OMrightAdjust(heading, 12) + "\n");
			
			// The whole block for this engine goes into the reply as one text entry.
			OMPage.appendText(oWriteMsg, textNM, reportBuf.ToString());
		}
	}
}
