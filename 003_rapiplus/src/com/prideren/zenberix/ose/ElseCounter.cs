/*
 * Counts messages and bytes for one watch. It always keeps a running total, and it also keeps a
 * separate total for each distinct key when any of the watch's subscription fields holds no data.
 * inc is called once per message: it builds a key from that message's values for the subscribed
 * fields and adds to the key's ElseMeter and to the overall one. messages, bytes and the rate
 * methods read these counts, and rates divide by the seconds since the last reset. reset clears
 * every count and restarts the rate clock. ToString renders a text report.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class ElseCounter : OMPrimal {
		
		/// <summary>
		/// Its subscription fields set both the layout of every key and whether per-key counting is
		/// on; they are read again on each key build and report.
		/// </summary>
		internal WatchInfo PRO_oWatch;
		
		/* For totals. */
		internal ElseMeter PRO_oMeter;
		
		/* For individual counting. */
		internal IDictionary PRO_oCounters;
		
		/* When we were allocated. */
		internal DateTime PRO_oStartTime;
		/// <summary>
		/// Set at construction and again by reset, which leaves PRO_oStartTime alone; rates and the
		/// report's "Reset" line are measured from this time.
		/// </summary>
		internal DateTime PRO_oResetTime;
		
		protected internal ElseCounter(WatchInfo oWatch) {
			
			this.PRO_oWatch = oWatch;
			
			PRO_oStartTime = DateTime.Now;
			PRO_oResetTime = DateTime.Now;
			
			// Determine if this is an individual or aggregate counter.
			
			foreach (OMField oSub in PRO_oWatch.getSubscriptions()) {
				// One field with no data is enough to turn on per-key counting; if every field
				// carries data, PRO_oCounters stays null and only the totals are kept.
				if (oSub.OMgetCurLen() == 0) {
					PRO_oCounters = new Hashtable();
					break;
				}
			}
			
			/* Create the totals. */
			
			PRO_oMeter = new ElseMeter();
		}
		
		/// <summary>
		/// Each call counts one message and adds OMgetCurMsgLen() bytes to the total and, when
		/// per-key counting is on, to the meter for this message's key.
		/// </summary>
		public void inc(OMNM oNm) {
			
			// Increment the individual counter, if any ...
			
			if (PRO_oCounters != null) {
				String oKey = this.getKey(oNm);
				ElseMeter oMeter;
				// The Hashtable indexer gives null for a key it lacks, so a meter is created and
				// stored the first time a key appears.
				if ((oMeter = ((ElseMeter) (PRO_oCounters[oKey]))) == null) {
					oMeter = new ElseMeter();
					PRO_oCounters[oKey] = oMeter;
				}
				oMeter.PRO_lMsgs += 1L;
				oMeter.PRO_lBytes += oNm.OMgetCurMsgLen();
			}

			// Increment the aggregate counter ...

			PRO_oMeter.PRO_lMsgs += 1L;
			PRO_oMeter.PRO_lBytes += oNm.OMgetCurMsgLen();
		}
		
		public long messages() {
			return PRO_oMeter.PRO_lMsgs;
		}
		
		/// <summary>
		/// Returns -1 when per-key counting is on but no message has produced this key yet; when it
		/// is off, the keys are ignored and the total is returned.
		/// </summary>
		public long messages(String[] asKeys) {
			
			long lVal = -1L;
			
			if (PRO_oCounters != null) {
				// Builds the same form that inc builds from a message: subscribed fields 10 and 20
				// with keys {"A","B"} give "10=A 20=B ", trailing space included.
				String oKey = this.getKey(asKeys);
				ElseMeter oCntr = (ElseMeter) (PRO_oCounters[oKey]);
				if (oCntr != null) {
					lVal = oCntr.PRO_lMsgs;
				}
			}
			else {
				lVal = PRO_oMeter.PRO_lMsgs;
			}
			
			return lVal;
		}
		
		public long bytes() {
			return PRO_oMeter.PRO_lBytes;
		}
		
		/// <summary>
		/// Same lookup as messages(String[]), but it returns the byte count, with -1 for a key that
		/// has not been seen.
		/// </summary>
		public long bytes(String[] asKeys) {
			
			long lVal = -1;
			
			if (PRO_oCounters != null) {
				String oKey = this.getKey(asKeys);
				ElseMeter oCntr = (ElseMeter) (PRO_oCounters[oKey]);
				if (oCntr != null) {
					lVal = oCntr.PRO_lBytes;
				}
			}
			else {
				lVal = PRO_oMeter.PRO_lBytes;
			}
			
			return lVal;
		}
		
		public double msgRate() {
			return this.rate(PRO_oMeter.PRO_lMsgs);
		}
		
		/// <summary>
		/// A key that has not been seen passes -1 to rate, so the result is -1 divided by the
		/// elapsed seconds.
		/// </summary>
		public double msgRate(String[] asKeys) {
			return this.rate(this.messages(asKeys));
		}
		
		public double byteRate() {
			return this.rate(PRO_oMeter.PRO_lBytes);
		}
		
		public double byteRate(String[] asKeys) {
			return this.rate(this.bytes(asKeys));
		}
		
		/// <summary>
		/// Keeps the current mode: if per-key counting was on, it gets an empty table and stays on.
		/// The start time is left unchanged.
		/// </summary>
		public void  reset() {
			PRO_oResetTime = DateTime.Now;
			PRO_oMeter = new ElseMeter();   // create new totals counter
			
			if (PRO_oCounters != null) {
				// Create new individual counters...
				PRO_oCounters = new Hashtable();
			}
		}
		
		public override String ToString() {
			
			StringBuilder oReport = new StringBuilder();
			
			StringBuilder oKeyBuf = new StringBuilder();
			
			DateTime oCurDate = DateTime.Now;
			
			/* Construct our key. */
			
			OMField[] aoFields = PRO_oWatch.getSubscriptions();
			
			// Renders each subscribed field as id<data>, joined by dots; fields 10 holding "A" and
			// 20 holding nothing give "10<A>.20<>".
			for (int i = 0; i < aoFields.Length; i++) {
				oKeyBuf.Append(aoFields[i].OMgetFieldId());
				oKeyBuf.Append("<");
				if (aoFields[i].OMgetCurLen() > 0) {
					oKeyBuf.Append(aoFields[i].OMgetDataString());
				}
				oKeyBuf.Append(">");
				if (i < aoFields.Length - 1) {
					oKeyBuf.Append(".");
				}
			}
			
			String sKey = oKeyBuf.ToString();
			
			/* Determine the amount of time we've been running. */
			
			TimeSpan oRunningTime = oCurDate.Subtract(PRO_oStartTime);
			TimeSpan oTimeSinceReset = oCurDate.Subtract(PRO_oResetTime);
			
			oReport.Append("     Key : " + sKey + "\n");
			
			// Counts whole seconds from 1970-01-01 using the local DateTime's ticks, at 10,000,000
			// ticks per second. The millisecond part follows after a dot as three digits.
			long lSeconds = (PRO_oStartTime.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000000;
			long lMillis = PRO_oStartTime.Millisecond;
			oReport.Append(" Started : " + lSeconds);
			oReport.Append(".");
			oReport.Append(lMillis.ToString("000"));
			oReport.Append(" (");
			// Whole elapsed seconds, truncated, followed by the millisecond component of the
			// interval.
			oReport.Append((long) oRunningTime.TotalSeconds);
			oReport.Append(".");
			oReport.Append(oRunningTime.Milliseconds.ToString("000"));
			oReport.Append(" seconds ago)\n");
			
			lSeconds = (PRO_oResetTime.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000000;
			lMillis = PRO_oResetTime.Millisecond;
			oReport.Append("   Reset : " + lSeconds);
			oReport.Append(".");
			oReport.Append(lMillis.ToString("000"));
			oReport.Append(" (");
			oReport.Append((long) oTimeSinceReset.TotalSeconds);
			oReport.Append(".");
			oReport.Append(oTimeSinceReset.Milliseconds.ToString("000"));
			oReport.Append(" seconds ago)\n");
			
			oReport.Append("\n");
			
			double dSeconds = oTimeSinceReset.TotalSeconds;
			
			// Here a zero interval counts as one second, so the rates print as the raw counts;
			// rate() returns 0 in that case.
			if (dSeconds == 0) dSeconds = 1;  // prevent division by zero
			
			double dMsgRate;
			double dByteRate;
			
			// Without per-key counters only the totals are printed, in 12-wide columns with rates
			// to three decimals.
			if (PRO_oCounters == null) {
				// Report totals ...
				dMsgRate = PRO_oMeter.PRO_lMsgs / dSeconds;
				dByteRate = PRO_oMeter.PRO_lBytes / dSeconds;
				oReport.Append("Messages : " + String.Format("{0,12}", PRO_oMeter.PRO_lMsgs) + " "); // 12 => 999,999,999 msgs
				oReport.Append("(" + String.Format("{0,12:0.000}", dMsgRate) + " per sec)\n");
				oReport.Append("   Bytes : " + String.Format("{0,12}", PRO_oMeter.PRO_lBytes) + " "); // 12 => 999,999,999 bytes
				oReport.Append("(" + String.Format("{0,12:0.000}", dByteRate) + " per sec)\n");
			}
			else {
				// Report individual counters followed by totals ...
				
				ArrayList oKeyList = new ArrayList(PRO_oCounters.Keys);
				oReport.Append("    Messages       Messages          Bytes          Bytes         Key\n");
				oReport.Append("                 per second                    per second\n");
				oReport.Append("\n");
				
				for (int i = 0; i < oKeyList.Count; i++) {
					sKey = (string) oKeyList[i];
					
					ElseMeter oCntr = (ElseMeter) PRO_oCounters[sKey];
					// A long divided by a double gives a fractional rate, e.g. 5 messages over 2.0
					// seconds is 2.500.
					dMsgRate = oCntr.PRO_lMsgs / dSeconds;
					dByteRate = oCntr.PRO_lBytes / dSeconds;
					oReport.Append(String.Format("{0,12}   {1,12:0.000}   {2,12}   {3,12:0.000}    ",
						oCntr.PRO_lMsgs,
						dMsgRate,
						oCntr.PRO_lBytes,
						dByteRate));
					oReport.Append(sKey);
					oReport.Append("\n");
				}
				
				// Now totals...
				
				dMsgRate = PRO_oMeter.PRO_lMsgs / dSeconds;
				// The totals row follows after a blank line, uses the same column format as the
				// per-key rows and is labelled "Total".
				dByteRate = PRO_oMeter.PRO_lBytes / dSeconds;
				
				oReport.Append("\n");
				oReport.Append(String.Format("{0,12}   {1,12:0.000}   {2,12}   {3,12:0.000}    ",
					PRO_oMeter.PRO_lMsgs,
					dMsgRate,
					PRO_oMeter.PRO_lBytes,
					dByteRate));
				oReport.Append("Total");
				oReport.Append("\n");
			}
			
			return oReport.ToString();
		}
		
		/*
		* Return the rate provided the amount of time since the last
		* time we were reset.
		*/
		private double rate(long lVal) {
			// Takes the current time on every call, so two calls made at different moments measure
			// different intervals.
			DateTime oCurDate = DateTime.Now;
			TimeSpan oTimeSinceReset = oCurDate.Subtract(PRO_oResetTime);
			double dSeconds = oTimeSinceReset.TotalSeconds;
			
			if (dSeconds == 0) // prevent division by zero
				return 0;
			
			return (lVal / dSeconds);
		}
		
		/*
		* Extract the field values from an NM and build the key from them.
		*/
		private String getKey(OMNM oNm) {
			
			// Reads value index 0 of each subscribed field from the message, in subscription
			// order, and writes "id=value " for each.
			StringBuilder oKeyBuf = new StringBuilder();
			
			OMField[] asFields = PRO_oWatch.getSubscriptions();
			
			for (int i = 0; i < asFields.Length; i++) {
				int iFieldId = asFields[i].OMgetFieldId();
				string sData = oNm.OMgetDataString(iFieldId, 0);
				oKeyBuf.Append(iFieldId + "=" + sData + " ");
			}
			
			return oKeyBuf.ToString();
		}
		
		/*
		* Format our keys buffer based upon subscriptions and provided keys.
		*/
		private String getKey(String[] sKeys) {
			
			StringBuilder oKeyBuf = new StringBuilder();
			
			OMField[] aoFields = PRO_oWatch.getSubscriptions();
			
			// The caller must supply exactly one key per subscription, in subscription order; a
			// count mismatch throws error 6.
			if (aoFields.Length != sKeys.Length) {
				throw OMErrors.OMcreate(6, this, "getKey");
			}
			
			for (int i = 0; i < sKeys.Length; i++) {
				int iFieldId = aoFields[i].OMgetFieldId();
				String sData = sKeys[i];
				oKeyBuf.Append(iFieldId + "=" + sData + " ");
			}
			
			return oKeyBuf.ToString();
		}
	}
}
