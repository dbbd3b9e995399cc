/*
 * On each timer expiry, writes a snapshot of the process and of every device to the network log,
 * then a plain log line. OMcall runs eleven passes in a fixed order. Each pass after the first
 * walks the controller's device list and hands each device to a per-device method. That method
 * builds one OMNM record of numeric-keyed name/value fields and sends it with OMMisc.OMlogNet.
 * Most per-device methods return early for devices of the wrong type number, or not in state 5, so
 * a device gives records only in the passes that fit it. Every record begins with the controller's
 * unique name and the process category under keys 30003 and 10123. PRO_oVerse must be set before
 * the timer fires.
 */
using System;
using System.Collections;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The log_timer_callback class contains the log_timer_callback
	/// script, which demonstrates a few of the basic omNET logging
	/// capabilities.
	/// </summary>
	internal class log_timer_callback : OMStdTimerCB
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public log_timer_callback() 
		{
		}

		/// <summary>
		/// Method which gets called when a timer expires.
		/// </summary>
		/// <param name="sDeviceName"> Name of the associated timer
		///                device.</param>
		/// <param name="oContext"> Timer callback context object.</param>
		// BEGIN FUNCTION [public OMcall]
	    public override void OMcall(String sDeviceName, Object oContext) 
		{
			// The order of these calls fixes the order of records in the log: all info records for
			// every device come before any meter records. The device list is enumerated afresh in
			// each pass.
			logProcInfo();
			logDeviceInfo();
			logBufferInfo();
			logTimerInfo();
			logIOInfo();
			logQueueInfo();
			logExtInfo();
			logDvMeters();
			logIOMeters();
			logQueueMeters();
			logTimerMeters();
			OMMisc.OMlog("I'll be back...");
		}
		// END FUNCTION [public OMcall]

		/// <summary>
		/// Log NVPs that describe the executing process
		/// </summary>
		protected internal virtual void logProcInfo()
		{
			// One record for the process as a whole, not per device. The device and encoder counts
			// are logged as decimal strings, and the start time is formatted twice, with format
			// codes 3 and 1.
			OMNM oNVPs = new OMNM();
			
			oNVPs.OMaddData(30003, PRO_oVerse.OMgetUniqueName());
			oNVPs.OMaddData(10123, OMMisc.OMgetProcCategory());
			oNVPs.OMaddData(31201, Convert.ToString(PRO_oVerse.OMgetDeviceCount()));
			oNVPs.OMaddData(31202, Convert.ToString(PRO_oVerse.OMgetEncCount()));
			oNVPs.OMaddData(31204, OMMisc.OMgetFmtTime(PRO_oVerse.OMgetStartTime(), 3));
			oNVPs.OMaddData(31203, OMMisc.OMgetFmtTime(PRO_oVerse.OMgetStartTime(), 1));
			oNVPs.OMaddData(31802, "19.6.0.1");
			oNVPs.OMaddData(31200, "-1");
			
			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logDeviceInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            // This loop shape is repeated in every pass. The cast to OMDeviceInfo throws
            // InvalidCastException if a list element is of another type.
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedDeviceInfo(oDvInfo);
			}
		}

		protected internal virtual void logBufferInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedBufferInfo(oDvInfo);
			}
		}

		protected internal virtual void logTimerInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedTimerInfo(oDvInfo);
			}
		}

		protected internal virtual void logIOInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedIOInfo(oDvInfo);
			}
		}

		protected internal virtual void logQueueInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedQueueInfo(oDvInfo);
			}
		}

		protected internal virtual void logExtInfo()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedExtInfo(oDvInfo);
			}
		}

		protected internal virtual void logDvMeters()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedDvMeters(oDvInfo);
			}
		}

		protected internal virtual void logIOMeters()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedIOMeters(oDvInfo);
			}
		}

		protected internal virtual void logQueueMeters()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedQueueMeters(oDvInfo);
			}
		}

		protected internal virtual void logTimerMeters()
		{
			OMDeviceInfo oDvInfo = null;
			IEnumerator enumDvList = null;
			
            enumDvList = PRO_oVerse.OMgetDeviceList().GetEnumerator();
			while (enumDvList.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) enumDvList.Current;
				logSpecifiedTimerMeters(oDvInfo);
			}
		}

		/// <summary>
		/// Unlike most other per-device methods, this one logs every device whatever its type or
		/// state. The type name goes under key 10001 and the state name under 31301.
		/// </summary>
		protected internal virtual void logSpecifiedDeviceInfo(OMDeviceInfo oDvInfo)
		{
			OMNM oNVPs = new OMNM();
			
			String sDvType = null;
			String sDvState = null;
			
			OMStdCB oCallback = null;
			OMPageEnc oPageEnc = null;
			String sEncName = null;
			
			long lRecoverFreq = 0;
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			// Types 2 and 3 both log as "io", but only type 2 is cast to OMIODeviceInfo to read a
			// recovery frequency. Every other type leaves lRecoverFreq at 0.
			switch (oDvInfo.OMgetType())
			{
				case 1:
					sDvType = "timer";
					break;
					
				case 4:
					sDvType = "queue";
					break;
					
				case 2:
					sDvType = "io";
					lRecoverFreq = ((OMIODeviceInfo) oDvInfo).OMgetRecoverFrequency();
					break;
					
				case 3:
					sDvType = "io";
					break;
					
				case 5:
					sDvType = "external";
					break;
					
				default:
					sDvType = "unknown";
					break;
			}
			
			oNVPs.OMaddData(10001, 
			sDvType);
			
			// Only states 2, 3, 5 and 7 have names; any other value logs "unknown".
			switch (oDvInfo.OMgetState())
			{
				case 2:
					sDvState = "closed";
					break;
				
				case 3:
					sDvState = "open pending";
					break;
				
				case 5:
					sDvState = "open";
					break;
			
				case 7:
					sDvState = "close pending";
					break;
				
				default:
					sDvState = "unknown";
					break;
			}
			
			oNVPs.OMaddData(31301, 
			sDvState);
			
			// If the device has no callback, the callback has no page encoder, or the encoder has
			// no name, key 10013 is added as an empty field. This way key 10013 appears in the
			// record on every path. The cast requires the callback to derive from OMStdCB.
			oCallback = (OMStdCB) oDvInfo.OMgetCallback();
			if (oCallback != null)
			{
				oPageEnc = oCallback.OMgetPageEnc();
				if (oPageEnc != null)
				{
					sEncName = oPageEnc.OMgetName();
					if (sEncName != null)
					{
						oNVPs.OMaddData(10013,
						sEncName);
					}
					else
					{
						oNVPs.OMaddField(10013);
					}
				}
				else
				{
					oNVPs.OMaddField(10013);
				}
			}
			else
			{
				oNVPs.OMaddField(10013);
			}
			
			
			// Related device, physical name and aka follow the same rule: the value if non-null,
			// otherwise an empty field with the same key.
			if (oDvInfo.OMgetRelatedDevice() != null)
			{
				oNVPs.OMaddData(10003, 
				oDvInfo.OMgetRelatedDevice());
			}
			else
			{
				oNVPs.OMaddField(10003);
			}
			
			if (oDvInfo.OMgetPhysicalName() != null)
			{
				oNVPs.OMaddData(10039, 
				oDvInfo.OMgetPhysicalName());
			}
			else
			{
				oNVPs.OMaddField(10039);
			}
			
			if (oDvInfo.OMgetAka() != null)
			{
				oNVPs.OMaddData(10002, 
				oDvInfo.OMgetAka());
			}
			else
			{
				oNVPs.OMaddField(10002);
			}
			
			// The frequency is divided by 1000.0 and formatted to 6 places by OMfmtDbl. For
			// example, 2500 becomes 2.5 before formatting. Non-type-2 devices log 0 here.
			oNVPs.OMaddData(10004,
			OMMisc.OMfmtDbl(lRecoverFreq / 1000.0, 6));
			
			// Keys 10122, 31500 and 31501 are always added without data.
			oNVPs.OMaddField(10122);
			
			oNVPs.OMaddField(31500);
			oNVPs.OMaddField(31501);
			
			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedBufferInfo (OMDeviceInfo oDvInfo)
		{
			OMNM oNVPs = new OMNM();
			OMByteBuffer oInBuf = null;
			OMByteBuffer oOutBuf = null;
			
			// A buffer record is written only for a type 2 device in state 5 whose IO type is 1 or
			// 2. Every other device returns before anything is logged.
			if (oDvInfo.OMgetType() != 2)
			{
				return;
			}
			
			if (oDvInfo.OMgetState() != 5)
			{
				return;
			}
			
			OMIODeviceInfo oIODvInfo = (OMIODeviceInfo) oDvInfo;
			
			if (! ((oIODvInfo.OMgetIOType() == 1) ||
			(oIODvInfo.OMgetIOType() == 2)))
			{
				return;
			}
			
			// If either buffer fetch throws OMException, the device is skipped silently. Nothing
			// has been added to oNVPs yet at this point, so no partial record is sent.
			try
			{
				oInBuf = oIODvInfo.OMgetIODevice().OMgetInputBuffer();
				oOutBuf = oIODvInfo.OMgetIODevice().OMgetOutputBuffer();
			}
			catch (OMException)
			{
				return;
			}
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"io");
			
			// Current and physical lengths are logged for the input buffer (31210, 31212), then
			// for the output buffer (31211, 31213).
			oNVPs.OMaddData(31210, 
			Convert.ToString(oInBuf.OMgetCurLen()));
			
			oNVPs.OMaddData(31212, 
			Convert.ToString(oInBuf.OMgetPhysLen()));
			
			oNVPs.OMaddData(31211, 
			Convert.ToString(oOutBuf.OMgetCurLen()));
			
			oNVPs.OMaddData(31213, 
			Convert.ToString(oOutBuf.OMgetPhysLen()));

			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedTimerInfo(OMDeviceInfo oDvInfo)
		{
			OMNM oNVPs = new OMNM();
			
			long lFreq = 0;
			OMStatus oDvStatus = null;
			
			// Only type 1 devices give a timer record, and any state is accepted. A null status is
			// logged the same as a disabled one.
			if (oDvInfo.OMgetType() != 1)
			{
				return;
			}
			
			OMTimerDeviceInfo oTMInfo = (OMTimerDeviceInfo) oDvInfo;
			
			oDvStatus = oTMInfo.OMgetStatus();
			lFreq = oTMInfo.OMgetFrequency();
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"timer");
			
			if (oDvStatus != null)
			{
				if (oDvStatus.OMisEnabled())
				{
					oNVPs.OMaddData(31300, "enabled");
				}
				else
				{
					oNVPs.OMaddData(31300, "disabled");
				}
			}
			else
			{
				oNVPs.OMaddData(31300, "disabled");
			}
			
			// Same scaling as the recovery frequency: milliseconds divided by 1000.0 and formatted
			// to 6 places. For example, 500 becomes 0.5.
			oNVPs.OMaddData(10012,
			OMMisc.OMfmtDbl(lFreq / 1000.0, 6));


			OMMisc.OMlogNet(oNVPs);
		}
		
		protected internal virtual void logSpecifiedIOInfo(OMDeviceInfo oDvInfo)
		{
			OMIODeviceInfo oIODvInfo = null;
			OMConnectorInfo oCnInfo = null;
			
			OMStatus oInStatus = null;
			OMStatus oOutStatus = null;
			
			OMAddress oLocAddr = null;
			OMAddress oPeerAddr = null;
			
			OMNM oNVPs = new OMNM();
			
			String sEnInStatus = null;
			String sEnOutStatus = null;
			
			String sInRcvryStatus = null;
			String sOutRcvryStatus = null;
			
			String sLocAddr = null;
			String sPeerAddr = null;
			
			String sIOType = null;
			
			// Type and state are read once here and used by both the recovery step and the
			// address/status step below.
			int iDvType = oDvInfo.OMgetType();
			int iDvState = oDvInfo.OMgetState();
			
			// The recovery flags are set before the state is checked, so they are logged even for
			// devices that are not open. A connector has only one recovery flag, so its output
			// recovery always reads "disabled". Types other than 2 and 3 return without logging.
			if (iDvType == 2)
			{
				oIODvInfo = (OMIODeviceInfo) oDvInfo;
				
				if (oIODvInfo.OMgetInputRcvry())
				{
					sInRcvryStatus = "enabled";
				}
				else
				{
					sInRcvryStatus = "disabled";
				}
				
				if (oIODvInfo.OMgetOutputRcvry())
				{
					sOutRcvryStatus = "enabled";
				}
				else
				{
					sOutRcvryStatus = "disabled";
				}
			}
			else if (iDvType == 3)
			{
				oCnInfo = (OMConnectorInfo) oDvInfo;
				
				if (oCnInfo.OMgetEnableStateRcvry())
				{
					sInRcvryStatus = "enabled";
				}
				else
				{
					sInRcvryStatus = "disabled";
				}
				
				sOutRcvryStatus = "disabled";
			}
			else
			{
				return;
			}
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"io");
			
			// For a type 2 device not in state 5, the IO type is empty and no addresses or
			// statuses are read. Both addresses then log as empty strings and both statuses as
			// "disabled". Socket types 1 and 2 read both addresses and both statuses, type 3 only
			// the input status, and type 4 only the output status.
			if (iDvType == 2)
			{
				if (iDvState != 5)
				{
					sIOType = "";
				}
				else
				{
					switch (oIODvInfo.OMgetIOType())
					{
						case 1:
							sIOType = "socket client";
							oLocAddr = oIODvInfo.OMgetStreamMeters().OMgetLocalAddress();
							oPeerAddr = oIODvInfo.OMgetStreamMeters().OMgetPeerAddress();
							oInStatus = oIODvInfo.OMgetInputStatus();
							oOutStatus = oIODvInfo.OMgetOutputStatus();
							break;

						case 2:
							sIOType = "socket server";
							oLocAddr = oIODvInfo.OMgetStreamMeters().OMgetLocalAddress();
							oPeerAddr = oIODvInfo.OMgetStreamMeters().OMgetPeerAddress();
							oInStatus = oIODvInfo.OMgetInputStatus();
							oOutStatus = oIODvInfo.OMgetOutputStatus();
							break;
					
						case 3:
							sIOType = "input file";
							oInStatus = oIODvInfo.OMgetInputStatus();
							break;

						case 4:
							sIOType = "output file";
							oOutStatus = oIODvInfo.OMgetOutputStatus();
							break;
					}
				}
			}
			else if (iDvType == 3)
			{
				// For a connector, the local address and status are read in any state; only the
				// type label depends on state 5. A connector never has a peer address or an output
				// status here. Its device meters must be OMConnectorMeters or the cast throws.
				if (iDvState != 5)
				{
					sIOType = "";
				}
				else
				{
					sIOType = "socket connector";
				}

				oLocAddr = ((OMConnectorMeters) oCnInfo.OMgetDeviceMeters()).OMgetLocalAddress();
				oInStatus = oCnInfo.OMgetStatus();
			}
			
			// An address is formatted as host(address):port. For example, host h, address a and
			// port 80 give "h(a):80". A missing address logs as an empty string.
			if (oLocAddr != null)
			{
				sLocAddr = oLocAddr.OMgetHost() + "(" + oLocAddr.OMgetAddress()
				+ "):" + oLocAddr.OMgetPort();
			}
			else
			{
				sLocAddr = "";
			}

			if (oPeerAddr != null)
			{
				sPeerAddr = oPeerAddr.OMgetHost() + "(" + oPeerAddr.OMgetAddress()
				+ "):" + oPeerAddr.OMgetPort();
			}
			else
			{
				sPeerAddr = "";
			}

			// A null status and a status that is not enabled both log as "disabled", so the log
			// cannot tell them apart.
			if (oInStatus != null)
			{
				if (oInStatus.OMisEnabled())
				{
					sEnInStatus = "enabled";
				}
				else
				{
					sEnInStatus = "disabled";
				}
			}
			else
			{
				sEnInStatus = "disabled";
			}
			
			if (oOutStatus != null)
			{
				if (oOutStatus.OMisEnabled())
				{
					sEnOutStatus = "enabled";
				}
				else
				{
					sEnOutStatus = "disabled";
				}
			}
			else
			{
				sEnOutStatus = "disabled";
			}
			
			oNVPs.OMaddData(31400,
			sIOType);
			
			oNVPs.OMaddData(31401, 
			sEnInStatus);
			
			oNVPs.OMaddData(31402, 
			sEnOutStatus);

			oNVPs.OMaddData(31403,
			sInRcvryStatus);
			
			oNVPs.OMaddData(31404,
			sOutRcvryStatus);
			
			// Keys 10044 and 10009 are always added without data, between the recovery and address
			// fields.
			oNVPs.OMaddField(10044);
			
			oNVPs.OMaddField(10009);
			
			oNVPs.OMaddData(31406, 
			sLocAddr);
			
			oNVPs.OMaddData(31405,
			sPeerAddr);

			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedQueueInfo(OMDeviceInfo oDvInfo)
		{
			OMNM oNVPs = new OMNM();
			OMStatus oDvStatus = null;
			
			// Only type 4 devices give a queue record, in any state. The enabled state goes under
			// key 31302, and a null status counts as disabled.
			if (oDvInfo.OMgetType() != 4)
			{
				return;
			}
			
			OMQueueDeviceInfo oQuDvInfo = (OMQueueDeviceInfo) oDvInfo;
			
			oDvStatus = oQuDvInfo.OMgetStatus();
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"queue");
			
			if (oDvStatus != null)
			{
				if (oDvStatus.OMisEnabled())
				{
					oNVPs.OMaddData(31302, "enabled");
				}
				else
				{
					oNVPs.OMaddData(31302, "disabled");
				}
			}
			else
			{
				oNVPs.OMaddData(31302, "disabled");
			}
			
			OMMisc.OMlogNet(oNVPs);
		}
		
		protected internal virtual void logSpecifiedExtInfo(OMDeviceInfo oDvInfo)
		{
			OMNM oNVPs = new OMNM();
			OMStatus oDvStatus = null;
			
			// Only type 5 devices give an external record, in any state. The enabled state goes
			// under key 31303, and a null status counts as disabled.
			if (oDvInfo.OMgetType() != 5)
			{
				return;
			}
			
			OMExtDeviceInfo oExtDvInfo = (OMExtDeviceInfo) oDvInfo;
			
			oDvStatus = oExtDvInfo.OMgetStatus();
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"external");
			
			if (oDvStatus != null)
			{
				if (oDvStatus.OMisEnabled())
				{
					oNVPs.OMaddData(31303, "enabled");
				}
				else
				{
					oNVPs.OMaddData(31303, "disabled");
				}
			}
			else
			{
				oNVPs.OMaddData(31303, "disabled");
			}
			
			OMMisc.OMlogNet(oNVPs);
		}

		/// <summary>
		/// Logs service and unserviced counts for every device. If the meters are null, keys 31600
		/// and 31601 are added empty instead. Type 3 is labelled "connector" here but "io" in
		/// logSpecifiedDeviceInfo.
		/// </summary>
		protected internal virtual void logSpecifiedDvMeters(OMDeviceInfo oDvInfo)
		{
			OMDeviceMeters oMeters = null;
			OMNM oNVPs = new OMNM();
			
			String sDvType = null;
			bool bNoIONVP = false;
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			switch (oDvInfo.OMgetType())
			{
				case 1:
					sDvType = "timer";
					break;
					
				case 4:
					sDvType = "queue";
					break;
					
				case 2:
					sDvType = "io";
					bNoIONVP = true;
					break;
					
				case 3:
					sDvType = "connector";
					bNoIONVP = true;
					break;
					
				case 5:
					sDvType = "external";
					break;
					
				default:
					sDvType = "unknown";
					break;
			}
			
			oNVPs.OMaddData(10001, 
			sDvType);
			
			
			if ((oMeters = oDvInfo.OMgetDeviceMeters()) != null)
			{
				oNVPs.OMaddData(31600,
				Convert.ToString(oMeters.OMgetSrvcCount()));
				oNVPs.OMaddData(31601,
				Convert.ToString(oMeters.OMgetUnsrvcCount()));
			}
			else
			{
				oNVPs.OMaddField(31600);
				oNVPs.OMaddField(31601);
			}
			
			// Types 2 and 3 also get empty fields 31602 and 31603, which other types never carry.
			if (bNoIONVP)
			{
				oNVPs.OMaddField(31602);
				oNVPs.OMaddField(31603);
			}
			
			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedIOMeters(OMDeviceInfo oDvInfo)
		{
			OMIODeviceInfo oIODvInfo = null;
			OMStreamMeters oMeters = null;
			OMNM oNVPs = new OMNM();
			
			bool bNoBytesSent = false;
			
			int iDvType = oDvInfo.OMgetType();
			
			// Only open (state 5) type 2 devices give a stream-meter record. All other types
			// return, whatever their state.
			if (oDvInfo.OMgetState() != 5)
			{
				return;
			}
			
			if (iDvType == 2)
			{
				oIODvInfo = (OMIODeviceInfo) oDvInfo;

				switch (oIODvInfo.OMgetIOType())
				{
					case 1:
					case 2:
						oMeters = oIODvInfo.OMgetStreamMeters();
						bNoBytesSent = true;
						break;
					
					case 3:
						oMeters = oIODvInfo.OMgetStreamMeters();
						break;

					case 4:
						oMeters = oIODvInfo.OMgetStreamMeters();
						break;
				}
			}
			else
			{
				return;
			}
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"io");
			
			// Socket IO types 1 and 2 get key 31700 set to "0"; file types 3 and 4 omit it. Key
			// 31707 is always "0".
			if (bNoBytesSent)
			{
				oNVPs.OMaddData(31700,
				Convert.ToString(0));
			}

			oNVPs.OMaddData(31701,
			Convert.ToString(oMeters.OMgetBytesRecv()));
			
			oNVPs.OMaddData(31702,
			Convert.ToString(oMeters.OMgetLogicalReads()));
			
			oNVPs.OMaddData(31703,
			Convert.ToString(oMeters.OMgetPhysicalReads()));
			
			oNVPs.OMaddData(31704,
			Convert.ToString(oMeters.OMgetBytesSent()));
			
			oNVPs.OMaddData(31707,
			Convert.ToString(0));
			
			oNVPs.OMaddData(31705,
			Convert.ToString(oMeters.OMgetLogicalWrites()));
			
			oNVPs.OMaddData(31706,
			Convert.ToString(oMeters.OMgetPhysicalWrites()));
			
			// The meter reset time is formatted three times, with codes 7, 6 and 5, under keys
			// 31222, 31224 and 31223. The queue and timer meter records use the same three keys.
			oNVPs.OMaddData(31222,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			7));
			
			oNVPs.OMaddData(31224,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			6));
			
			oNVPs.OMaddData(31223,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			5));
			
			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedQueueMeters(OMDeviceInfo oDvInfo)
		{
			OMQueueMeters oMeters = null;
			OMNM oNVPs = new OMNM();
			
			// Only open (state 5) type 4 devices give a queue-meter record. Bytes queued reuse key
			// 31701, the same key that holds bytes received in the stream-meter record.
			if (oDvInfo.OMgetType() != 4)
			{
				return;
			}
			
			if (oDvInfo.OMgetState() != 5)
			{
				return;
			}
			
			oMeters = ((OMQueueDeviceInfo) oDvInfo).OMgetQueueMeters();
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"queue");
			
			oNVPs.OMaddData(60120,
			Convert.ToString(oMeters.OMgetConsumed()));
			
			oNVPs.OMaddData(60121,
			Convert.ToString(oMeters.OMgetBytesConsumed()));
			
			oNVPs.OMaddData(60100,
			Convert.ToString(oMeters.OMgetQueued()));
			
			oNVPs.OMaddData(31701,
			Convert.ToString(oMeters.OMgetBytesQueued()));
			
			oNVPs.OMaddData(31222,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			7));
			
			oNVPs.OMaddData(31224,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			6));

			oNVPs.OMaddData(31223,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			5));
			
			OMMisc.OMlogNet(oNVPs);
		}

		protected internal virtual void logSpecifiedTimerMeters(OMDeviceInfo oDvInfo)
		{
			OMDeviceMeters oMeters = null;
			OMNM oNVPs = new OMNM();
			
			// Only open (state 5) type 1 devices give a timer-meter record. The service count goes
			// under 31604, not the 31600 used in the general device-meter record.
			if (oDvInfo.OMgetType() != 1)
			{
				return;
			}
			
			if (oDvInfo.OMgetState() != 5)
			{
				return;
			}
			
			oMeters = ((OMTimerDeviceInfo) oDvInfo).OMgetDeviceMeters();
			
			oNVPs.OMaddData(30003, 
			PRO_oVerse.OMgetUniqueName());
			
			oNVPs.OMaddData(10123, 
			OMMisc.OMgetProcCategory());
			
			oNVPs.OMaddData(10000, 
			oDvInfo.OMgetDeviceName());
			
			oNVPs.OMaddData(10001, 
			"timer");
			
			oNVPs.OMaddData(31604,
			Convert.ToString(oMeters.OMgetSrvcCount()));
			
			oNVPs.OMaddData(31222,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			7));
			
			oNVPs.OMaddData(31224,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			6));

			oNVPs.OMaddData(31223,
			OMMisc.OMgetFmtTime(oMeters.OMgetResetTime(),
			5));
			
			OMMisc.OMlogNet(oNVPs);
		}
	}
}
