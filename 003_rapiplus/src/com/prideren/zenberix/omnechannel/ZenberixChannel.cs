/*
 * Wraps a list of physical devices behind one named channel and keeps exactly one of them, the
 * current transport, open at a time through the ZENBERIXVerse controller. The constructor
 * registers callbacks, admin pages, a metrics timer, an optional service queue and the first
 * device. openChannel then calls open to start the device at PRO_iCurDv, and on a connect failure
 * it leaves the channel in recovery rather than throwing. Sends, timers, posted events and
 * heartbeats all go through the verse under lock(this), while openChannel, closeChannel and clean
 * also take the re-entrant getLock/putLock pair. clean or the finalizer runs uninit to undo
 * everything the constructor set up.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using com.prideren.zenberix.om;
using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.omnechannel
{
	/// <summary>
	/// Channel state is spread over these fields: PRO_sCurTransport is non-null only while a
	/// transport is open, and PRO_bInRecovery marks a failed open that is waiting to be retried.
	/// Most public members take lock(this), so they see a consistent view of both.
	/// </summary>
	internal class ZenberixChannel : OMPrimal
	{
		/// <summary>The channel status is <see cref="OPEN"/> if the channel is open for business.</summary>
		public const int OPEN = 1;
		/// <summary>The channel status is <see cref="CLOSED"/> if the channel is closed.</summary>
		public const int CLOSED = 2;
		/// <summary>The channel status is <see cref="IN_RECOVERY"/> if the channel has failed and is actively 
		/// trying to get back up.</summary>
		public const int IN_RECOVERY = 3;
		/// <summary>When <see cref="enableThrottling(long)"/> is enabled, the channel throttles the data 
		/// flow to the queued dispatcher, so that its memory usage is kept below the threshold that you 
		/// provided to <see cref="enableThrottling(long)"/>.</summary>
		public const int THROTTLED_FLOW_CONTROL = 1;
		/// <summary>After <see cref="disableThrottling()"/>, the queued dispatcher has no maximum
		/// queue size.</summary>
		public const int NO_FLOW_CONTROL = 2;
		/// <summary>Convenience value to assign to water mark values to indicate unset.</summary>
		public const int WATER_MARK_UNSET = -1;
		/// <summary>
		/// Passed to OMMisc.OMappendVersion at the end of initZenberixChannel.
		/// </summary>
		public const String OMNECHANNEL_VERSION = "19.6.0.0";
		protected internal ZENBERIXVerse PRO_oVerse;
		protected internal IList PRO_oPhysDvList;
		protected internal OMStdNmCB PRO_oNmCB;
		protected internal OMStdOpenCloseCB PRO_oFnshOpnCB;
		protected internal OMStdOpenCloseCB PRO_oStrtClsCB;
		protected internal OMConnectionListener PRO_oConnectionListener;
		protected internal HeartbeatListener PRO_oHeartBeatListener;
		protected internal EndOfRecordCB PRO_oEndOfRcdCB;
		/// <summary>
		/// Name of the recovery timer, built as transport + ":recover" when open falls into
		/// recovery. extinguishRcvryTimer clears it back to null.
		/// </summary>
		protected internal String PRO_sRecoveryTimer;
		/// <summary>
		/// Channel name. Every derived name starts with it: transports, timers, events, the queue,
		/// disk stores and the registry key.
		/// </summary>
		protected internal String PRO_sChannel;
		protected internal String PRO_sQueue;
		/// <summary>
		/// Non-null exactly while a transport is open. getStatus, sendMsg and the meter getters
		/// test it to decide whether the channel is usable.
		/// </summary>
		protected internal String PRO_sCurTransport;
		protected internal String PRO_sCurPhysDv;
		protected internal String PRO_sMetricsTimer;
		protected internal String PRO_sHeartBeatTimer;
		protected internal String PRO_sInputClone;
		protected internal String PRO_sOutputClone;
		protected internal String PRO_sHeartBeatRq;
		protected internal String PRO_sProxyAddr;
		protected internal String PRO_sCertFile;
		protected internal String PRO_sCertName;
		protected internal Object PRO_oContext;
		/// <summary>
		/// Index into PRO_oPhysDvList of the device that open will try. disableAndStopClient resets
		/// it to 0, and removeDevice shifts it down so that it keeps pointing at the same entry.
		/// </summary>
		protected internal int PRO_iCurDv;
		/// <summary>
		/// Set by notifyCaller only while a connection listener runs, to one of the EV_ values.
		/// openChannel and closeChannel read it to reject calls made from inside a listener.
		/// </summary>
		protected internal int PRO_iWhere;
		protected internal bool PRO_bInRecovery;
		protected internal bool PRO_bBroadcast;
		protected internal bool PRO_bQueued;
		protected internal bool PRO_bCleaned;
		protected internal bool PRO_bSecure;
		protected internal bool PRO_bHeartBeat;
		protected internal bool PRO_bHeartbeatSent;
		/// <summary>
		/// Set by closeChannel while the channel is in recovery, and cleared by open at its start.
		/// </summary>
		protected internal bool PRO_bExtinguish;
		protected internal OMByteBuffer PRO_oOpenBuffer;
		protected internal OMByteBuffer PRO_oCloseBuffer;
		protected internal IList PRO_oOpenMsgList;
		protected internal IList PRO_oCloseMsgList;
		protected internal IDictionary PRO_oTimerMap;
		protected internal IDictionary PRO_oEventMap;
		/// <summary>
		/// Reset by resetMeters. PRO_oLifeTimeMeters receives the same increments but is never
		/// reset here, so it keeps totals since construction.
		/// </summary>
		protected internal ZenberixChannelMeters PRO_oMeters;
		protected internal ZenberixChannelMeters PRO_oLifeTimeMeters;
		protected internal long PRO_lChOpenCount;
		protected internal long PRO_lChCloseCount;
		protected internal long PRO_lTpOpenCount;
		protected internal long PRO_lTpCloseCount;
		protected internal long PRO_lTpBreakCount;
		protected internal long PRO_lTimersAdded;
		protected internal long PRO_lTimersRemoved;
		protected internal long PRO_lEventsPosted;
		protected internal long PRO_lEventsCancelled;
		protected internal long PRO_lHeartBeatInterval;
		protected internal DateTime PRO_oLastMsgRcpt;
		protected internal DateTime PRO_oLastMsgSent;
		protected internal DateTime PRO_oStartDate;
		protected internal String PRO_sEnc;
		protected internal UserEventObserver PRO_oEventObserver;
		protected internal OMQueueMeters PRO_oQueueMeters;
		/// <summary>
		/// Checked first by moreToProcess, which reports more work whenever this flag is set,
		/// regardless of the queue.
		/// </summary>
		protected internal bool PRO_bMore;
		protected internal bool PRO_bTraceMeters;
		/// <summary>
		/// PRO_iLock, PRO_oLockTh and PRO_oLockObj form the re-entrant ownership lock used by
		/// getLock/putLock. PRO_iLock is the hold count and PRO_oLockTh is the owning thread.
		/// </summary>
		protected internal int PRO_iLock;
		protected internal Thread PRO_oLockTh;
		protected internal Object PRO_oLockObj;
		protected internal int PRO_iRecoverAttempts;
		protected internal int PRO_iRecoverTrace;
		/// <summary>
		/// PRO_iRecoverTrace out of every PRO_iRecoverTraceBatch recovery attempts keep trace
		/// settings on. Both zero means no filtering.
		/// </summary>
		protected internal int PRO_iRecoverTraceBatch;
		protected internal long PRO_lTraceRqNum;
		protected internal bool PRO_bHiMarkBytes;
		protected internal bool PRO_bHiMarkMsgs;
		protected internal int PRO_iEncoding;
		/// <summary>
		/// Set by queueToDisk and cleared by fillQueue once the disk store has been fully drained
		/// back into the queue.
		/// </summary>
		protected internal bool PRO_bRedirect;
		protected internal long PRO_lMemThreshold;
		/// <summary>
		/// Initialised to the same value as PRO_lMemThreshold. fillQueue stops re-enqueuing once
		/// this many bytes have been moved back.
		/// </summary>
		protected internal long PRO_lDiskThreshold;
		protected internal long PRO_lRecNum;
		protected internal long PRO_lDataQueueNum;
		protected internal OMMsgStore PRO_oMsgStore;
		protected internal Object PRO_oMsgStoreLock;
		protected internal bool PRO_bSuspended;
		protected internal ZenberixChannelMeters PRO_oOpenMeters;
		protected internal ZenberixChannelMeters PRO_oCloseMeters;
		/// <summary>
		/// Count of time-offset measurements and the sum of their offsets in seconds. timeOffset
		/// divides the sum by the count.
		/// </summary>
		protected internal int PRO_iTimeOffSets;
		protected internal double PRO_dTotalOffSet;
		/// <summary>
		/// Both values are in milliseconds, as dump shows by dividing by 1000. setInitRecoverFreq
		/// also pushes its value to existing devices.
		/// </summary>
		protected internal long PRO_lRecoverFreq = 2000L;
		protected internal long PRO_lInitRecoverFreq = 100L;
		protected internal String PRO_sEnvKey = "system";
		protected internal long PRO_lHiMarkMsgs = WATER_MARK_UNSET;
		protected internal long PRO_lHiMarkBytes = WATER_MARK_UNSET;
		protected internal long PRO_lLoMarkMsgs = WATER_MARK_UNSET;
		protected internal long PRO_lLoMarkBytes = WATER_MARK_UNSET;
		protected internal int PRO_iFlowControl = NO_FLOW_CONTROL;
		private readonly String DEF_CERT_NAME = "certs.example";
		private readonly String PACKAGE_PREFIX = "com.prideren.zenberix";
		private readonly String HEARTBEAT = "are_you_there";
		private readonly String METRICS_TIMER_CB = "omnechannel_metrics_timer_callback";
		private readonly String USER_TIMER_CB = "omnechannel_user_timer_callback";
		private readonly String HEARTBEAT_TIMER_CB = "omnechannel_heartbeat_timer_callback";
		private readonly long METRICS_TIMER_FREQ = 60000L;
		private readonly long HEARTBEAT_INTERVAL = 10000L;
		/// <summary>
		/// Passed as a frequency argument to OMaddClient and OMaddSslClient for every device.
		/// </summary>
		private readonly long BLINK = 1L;
		private readonly int EV_OPEN = 1;
		private readonly int EV_CLOSE = 2;
		/// <summary>
		/// Divisor that turns the heartbeat interval into the timer period used by enableHeartbeat.
		/// </summary>
		protected internal const int HEARTBEAT_INTERVAL_SEGMENTS = 2;
		/// <summary>
		/// Values stored in PRO_iWhere by notifyCaller. EV_ELSEWHERE means no listener is running.
		/// </summary>
		protected internal const int EV_ELSEWHERE = 0;
		protected internal const int EV_IN_RECOVERY = 1;
		protected internal const int EV_IN_START_CLOSE = 2;
		protected internal const int EV_IN_FINISH_OPEN = 3;
		/// <summary>
		/// Meters of the device behind the current transport. Like the three members below, it
		/// raises error 11 when the channel is not open.
		/// </summary>
		public virtual OMDeviceMeters DeviceMeters
		{
			get
			{
				lock (this)
				{
					if (PRO_sCurTransport == null)
						throw OMErrors.OMcreate(11, this, "getDeviceMeters");
					return PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false).OMgetDeviceMeters();
				}
			}
		}
		public virtual OMStreamMeters StreamMeters
		{
			get
			{
				lock (this)
				{
					if (PRO_sCurTransport == null)
						throw OMErrors.OMcreate(11, this, "getStreamMeters");
					return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetStreamMeters();
				}
			}
		}
		public virtual int getPendingOutput()
		{
			lock (this)
			{
				if (PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "getPendingOutput");
				return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetIODevice().OMgetOutputBuffer().OMgetCurLen();
			}
		}
		public virtual int getPendingInput()
		{
			lock (this)
			{
				if (PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "getPendingInput");
				return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetIODevice().OMgetInputBuffer().OMgetCurLen();
			}
		}
		/// <summary>
		/// Stops reading from the current transport but keeps the channel open. Calling it twice
		/// raises error 8, and disableAndStopClient clears the flag when the channel closes.
		/// </summary>
		public virtual void suspendInput()
		{
			lock (this)
			{
				if (PRO_bSuspended)
					throw OMErrors.OMcreate(8, this, "suspendInput");
				if (PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "suspendInput");
				// disableInput swallows errors 8, 7 and 11, so the flag is set even when the
				// device was already idle.
				disableInput();
				PRO_bSuspended = true;
			}
		}
		public virtual void resumeInput()
		{
			lock (this)
			{
				if (!PRO_bSuspended)
					throw OMErrors.OMcreate(8, this, "resumeInput");
				if (PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "resumeInput");
				enableInput();
				PRO_bSuspended = false;
			}
		}
		/// <summary>
		/// Requires a queued channel and a positive byte limit. Only PRO_lMemThreshold changes, and
		/// the disk threshold keeps its construction value.
		/// </summary>
		public virtual void enableThrottling(long lLim)
		{
			lock (this)
			{
				if (!PRO_bQueued)
					throw OMErrors.OMcreate(11, this, "enableThrottling");
				if (lLim <= 0)
					throw OMErrors.OMcreate(6, this, "enableThrottling");
				PRO_iFlowControl = THROTTLED_FLOW_CONTROL;
				PRO_lMemThreshold = lLim;
			}
		}
		public virtual void disableThrottling()
		{
			lock (this)
			{
				if (PRO_iFlowControl == NO_FLOW_CONTROL)
					throw OMErrors.OMcreate(8, this, "disableThrottling");
				PRO_iFlowControl = NO_FLOW_CONTROL;
				PRO_lMemThreshold = 0;
			}
		}
		/// <summary>
		/// Checking the transport first means a channel that is open wins over the recovery flag.
		/// open sets both fields while it holds lock(this), so this lock keeps callers from seeing
		/// its intermediate state.
		/// </summary>
		public virtual int getStatus()
		{
			lock (this)
			{
				if (PRO_sCurTransport != null)
					return (OPEN);
				if (PRO_bInRecovery)
					return (IN_RECOVERY);
				return (CLOSED);
			}
		}
		public virtual String getCurTransport()
		{
			lock (this)
			{
				return (PRO_sCurTransport);
			}
		}
		public virtual IList getDeviceList()
		{
			lock (this)
			{
				// Returns a copy, so callers can iterate while addDevice or removeDevice change
				// the list.
				return new ArrayList(PRO_oPhysDvList);
			}
		}
		public virtual void setEndOfRecordCB(EndOfRecordCB oCb)
		{
			PRO_oEndOfRcdCB = oCb;
		}
		public virtual void setConnectionListener(OMConnectionListener oListener)
		{
			PRO_oConnectionListener = oListener;
		}
		public virtual void setHeartbeatListener(HeartbeatListener oListener)
		{
			PRO_oHeartBeatListener = oListener;
		}
		public void setHeartbeatRq(String sRq)
		{
			if (sRq == null || sRq.Length == 0)
				throw OMErrors.OMcreate(11, this, "setHeartbeatRq");
			PRO_sHeartBeatRq = sRq;
		}
		/// <summary>
		/// Only stored here, without lock(this). setInitRecoverFreq below also updates existing
		/// devices.
		/// </summary>
		public virtual void setRecoverFreq(long lFreq)
		{
			if (lFreq <= 0)
				throw OMErrors.OMcreate(6, this, "setRecoverFreq");
			PRO_lRecoverFreq = lFreq;
		}
		/// <summary>
		/// Applies the new frequency to each channel transport that the verse lookup finds, then
		/// stores it for later use. Transports whose lookup returns null are skipped.
		/// </summary>
		public virtual void setInitRecoverFreq(long lFreq)
		{
			lock (this)
			{
				if (lFreq <= 0)
					throw OMErrors.OMcreate(6, this, "setInitRecoverFreq");
				for (int i = 0; i < PRO_oPhysDvList.Count; i++)
				{
					String sTransport = getTransport(i);
					OMDeviceInfo oDv;
					if ((oDv = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 6, false)) != null)
						((OMIODeviceInfo)oDv).OMsetRecoverFrequency(lFreq);
				}
				PRO_lInitRecoverFreq = lFreq;
			}
		}
		/// <summary>
		/// Any failure during initialisation is handed to uninit, which tears down whatever was
		/// registered and then rethrows the same exception, so a half-built channel never escapes
		/// the constructor.
		/// </summary>
		protected internal ZenberixChannel(String sChannel, String sDevice, String sProxyAddr, OMStdNmCB oNmCB, String sNmCB, OMStdOpenCloseCB oFnshOpnCB, String sFnshOpnCB, OMStdOpenCloseCB oStrtClsCB, String sStrtClsCB, bool bQueued, bool bSecure, String sCertFile, String sCertName, String sEnvKey, int iFlowControl, int iEncoding, long lThreshold, ZENBERIXVerse oVerse, Object oContext)
		{
			try
			{
				initZenberixChannel(sChannel, sDevice, sProxyAddr, oNmCB, sNmCB, oFnshOpnCB, sFnshOpnCB, oStrtClsCB, sStrtClsCB, bQueued, bSecure, sCertFile, sCertName, sEnvKey, iFlowControl, iEncoding, lThreshold, oVerse, oContext);
			}
			catch (Exception oEx)
			{
				uninit(oEx);
			}
		}
		/// <summary>
		/// Rejects calls made from inside a connection listener: PRO_iWhere is non-zero only while
		/// notifyCaller runs one. The ownership lock is then taken before lock(this), in the same
		/// order as in closeChannel and clean.
		/// </summary>
		public virtual void openChannel()
		{
			if (PRO_iWhere == 2)
				throw OMErrors.OMcreate(9, this, "openChannel");
			if (PRO_iWhere == 3)
				throw OMErrors.OMcreate(10, this, "openChannel");
			if (PRO_iWhere == 1)
				throw OMErrors.OMcreate(10, this, "openChannel");
			getLock(true);
			try
			{
				lock (this)
				{
					if (PRO_sCurTransport != null)
						throw OMErrors.OMcreate(8, this, "openChannel");
					if (PRO_bInRecovery)
						throw OMErrors.OMcreate(10, this, "openChannel");
					// A queued channel needs its service queue opened and enabled before the
					// transport delivers input. A direct channel gets empty meters, so
					// moreToProcess reports zero pending bytes.
					if (PRO_bQueued)
					{
						PRO_oVerse.OMopenQueue(PRO_sQueue);
						PRO_oVerse.OMenableQueue(PRO_sQueue);
						PRO_oQueueMeters = getQueueMeters();
					}
					else
						PRO_oQueueMeters = new OMQueueMeters();
					try
					{
						// open(true) does not throw on an ordinary connect failure. It leaves the
						// channel in recovery, so this call can succeed while getStatus returns
						// IN_RECOVERY.
						open(true);
					}
					catch (OMException oException)
					{
						// Undoes the queue setup in reverse order so that a failed open leaves no
						// enabled queue behind.
						if (PRO_bQueued)
						{
							PRO_oQueueMeters = new OMQueueMeters();
							PRO_oVerse.OMdisableQueue(PRO_sQueue);
							PRO_oVerse.OMcloseQueue(PRO_sQueue);
						}
						throw oException;
					}
					// Both timestamps start at open time, so dump's "seconds ago" figures never
					// measure from an earlier session. The open count is incremented even when
					// open only reached recovery.
					PRO_oLastMsgRcpt = DateTime.Now;
					PRO_oLastMsgSent = DateTime.Now;
					PRO_lChOpenCount = PRO_lChOpenCount + 1;
				}
			}
			catch (OMException oException)
			{
				throw OMErrors.OMappend(oException, 1009, this, "openChannel");
			}
			finally
			{
				putLock();
			}
		}
		/// <summary>
		/// A listener running in start-close or finish-open state cannot close the channel, but one
		/// in recovery state can. In recovery there is no open transport, so only the recovery
		/// timer and the queue are shut down.
		/// </summary>
		public virtual void closeChannel()
		{
			if (PRO_iWhere == 2)
				throw OMErrors.OMcreate(10, this, "closeChannel");
			if (PRO_iWhere == 3)
				throw OMErrors.OMcreate(9, this, "closeChannel");
			getLock(true);
			try
			{
				lock (this)
				{
					if (PRO_bInRecovery)
					{
						// Set before the timer is removed. extinguishRcvryTimer also clears
						// PRO_bInRecovery, so getStatus then reports CLOSED.
						PRO_bExtinguish = true;
						extinguishRcvryTimer(PRO_sRecoveryTimer);
						if (PRO_bQueued)
							disableAndStopQueue();
					}
					else if (PRO_sCurTransport == null)
						throw OMErrors.OMcreate(8, this, "closeChannel");
					else
						disableAndStopClient();
				}
			}
			catch (OMException oException)
			{
				throw OMErrors.OMappend(oException, 1009, this, "closeChannel");
			}
			finally
			{
				putLock();
			}
		}
		/// <summary>
		/// Sends each message step of oNm in turn: first to the current transport, then to all
		/// broadcast targets if broadcast is on, then to the output clone. Failures on the clone
		/// are ignored, so a missing clone device cannot stop the primary send.
		/// </summary>
		public virtual void sendMsg(OMNM oNm)
		{
			lock (this)
			{
				if (oNm == null || PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "sendMsg");
				for (bool b = oNm.OMfirst();b;b = oNm.OMnext())
				{
					OMMessage oMsg = oNm.OMwriteMsg();
					long lMsgLen = oMsg.OMgetMsgLen();
					PRO_oVerse.OMsendMessage(PRO_sCurTransport, oMsg);
					if (PRO_bBroadcast)
						PRO_oVerse.OMsendBroadcastMessage(oMsg);
					if (PRO_sOutputClone != null)
					{
						try
						{
							PRO_oVerse.OMsendMessage(PRO_sOutputClone, oMsg);
						}
						catch (OMException) {}
					}
					// Each message updates both the resettable and the lifetime meters. The
					// largest-size checks keep a running maximum, for example sizes 120, 80 and
					// 300 leave 300.
					if (lMsgLen > PRO_oMeters.getLargestMsgSent())
						PRO_oMeters.setLargestMsgSent(lMsgLen);
					if (lMsgLen > PRO_oLifeTimeMeters.getLargestMsgSent())
						PRO_oLifeTimeMeters.setLargestMsgSent(lMsgLen);
					// Classification: a message with field 32767 counts via incRpsSent. Otherwise,
					// when field 0 is present, it counts via incRqsSent if its first data item is
					// non-null and via incImplicitRqsSent if not. Anything else counts via
					// incElseSent, and also incEmptySent when it has no fields at all.
					if (oNm.OMgetFieldCount(32767) > 0)
					{
						PRO_oMeters.incRpsSent();
						PRO_oLifeTimeMeters.incRpsSent();
					}
					else if (oNm.OMgetFieldCount(0) > 0)
					{
						if (oNm.OMgetDataItem(0, 0) != null)
						{
							PRO_oMeters.incRqsSent();
							PRO_oLifeTimeMeters.incRqsSent();
						}
						else
						{
							PRO_oMeters.incImplicitRqsSent();
							PRO_oLifeTimeMeters.incImplicitRqsSent();
						}
					}
					else
					{
						PRO_oMeters.incElseSent();
						PRO_oLifeTimeMeters.incElseSent();
						if (oNm.OMgetNumberOfFields() == 0)
						{
							PRO_oMeters.incEmptySent();
							PRO_oLifeTimeMeters.incEmptySent();
						}
					}
					PRO_oMeters.incMsgsSent();
					PRO_oMeters.OMincBytesSent(lMsgLen);
					PRO_oMeters.OMincLogicalWrites();
					PRO_oLifeTimeMeters.incMsgsSent();
					PRO_oLifeTimeMeters.OMincBytesSent(lMsgLen);
					PRO_oLifeTimeMeters.OMincLogicalWrites();
					if (lMsgLen > PRO_oMeters.OMgetLargestLogicalSent())
						PRO_oMeters.OMsetLargestLogicalSent(lMsgLen);
					if (lMsgLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
						PRO_oLifeTimeMeters.OMsetLargestLogicalSent(lMsgLen);
				}
				PRO_oLastMsgSent = DateTime.Now;
			}
		}
		/// <summary>
		/// Sends a prebuilt message the same way as sendMsg, to the transport, broadcast and clone,
		/// but updates only the byte and logical-write meters.
		/// </summary>
		public virtual void sendRawMsg(OMMessage oMsg)
		{
			lock (this)
			{
				if (oMsg == null || PRO_sCurTransport == null)
					throw OMErrors.OMcreate(11, this, "sendRawMsg");
				PRO_oVerse.OMsendMessage(PRO_sCurTransport, oMsg);
				if (PRO_bBroadcast)
					PRO_oVerse.OMsendBroadcastMessage(oMsg);
				if (PRO_sOutputClone != null)
				{
					try
					{
						PRO_oVerse.OMsendMessage(PRO_sOutputClone, oMsg);
					}
					catch (OMException) {}
				}
				long lMsgLen = oMsg.OMgetMsgLen();
				// raw messages are not decoded, so they are not counted as messages
				PRO_oMeters.OMincLogicalWrites();
				PRO_oMeters.OMincBytesSent(lMsgLen);
				PRO_oLifeTimeMeters.OMincLogicalWrites();
				PRO_oLifeTimeMeters.OMincBytesSent(lMsgLen);
				if (lMsgLen > PRO_oMeters.OMgetLargestLogicalSent())
					PRO_oMeters.OMsetLargestLogicalSent(lMsgLen);
				if (lMsgLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
					PRO_oLifeTimeMeters.OMsetLargestLogicalSent(lMsgLen);
				PRO_oLastMsgSent = DateTime.Now;
			}
		}
		/// <summary>
		/// Puts a message straight onto the channel's own service queue without using any
		/// transport, so it exists only for queued channels and raises error 6 otherwise.
		/// </summary>
		public void sendSelf(com.prideren.zenberix.om.OMMessage oMsg)
		{
			lock (this)
			{
				if (!PRO_bQueued)
					throw OMErrors.OMcreate(6, this, "sendSelf");
				if (oMsg == null)
					throw OMErrors.OMcreate(11, this, "sendSelf");
				PRO_oVerse.OMaddToQueue(PRO_sQueue, oMsg);
			}
		}
		/// <summary>
		/// Device names must be unique; a duplicate raises error 8. The name is appended before the
		/// verse call so that getTransport(iIndex) can build the transport name, and it is removed
		/// again if the client cannot be added.
		/// </summary>
		public virtual void addDevice(String sDevice)
		{
			lock (this)
			{
				if (sDevice == null)
					throw OMErrors.OMcreate(11, this, "addDevice");
				for (int i = 0;i < PRO_oPhysDvList.Count;i++)
				{
					if (((String)PRO_oPhysDvList[i]).CompareTo(sDevice) == 0)
						throw OMErrors.OMcreate(8, this, "addDevice");
				}
				PRO_oPhysDvList.Add(sDevice);
				int iIndex = PRO_oPhysDvList.Count - 1;
				String sCallback;
				// A queued channel routes transport input through the queue callback, and a direct
				// channel uses the stream callback directly.
				if (PRO_bQueued)
					sCallback = "omnechannel_queue_callback";
				else
					sCallback = "omnechannel_stream_callback";
				try
				{
					if (PRO_bSecure)
					{
						PRO_oVerse.OMaddSslClient(getTransport(iIndex), sDevice, PRO_sProxyAddr, null, PRO_sCertFile, PRO_sCertName, "pages_encyclopaedia", "callbacks_encyclopaedia", sCallback, "omnechannel_finish_open_callback", "omnechannel_start_close_callback", null, "omnechannel_salvager_callback", PRO_sEnvKey, BLINK, this, PRO_iEncoding);
					}
					else
					{
						PRO_oVerse.OMaddClient(getTransport(iIndex), sDevice, PRO_sProxyAddr, (String)null, "pages_encyclopaedia", "callbacks_encyclopaedia", sCallback, "omnechannel_finish_open_callback", "omnechannel_start_close_callback", (String)null, "omnechannel_salvager_callback", PRO_sEnvKey, BLINK, this, PRO_iEncoding);
					}
				}
				catch (OMException oException)
				{
					PRO_oPhysDvList.RemoveAt(iIndex);
					throw OMErrors.OMappend(oException, 1009, this, "addDevice");
				}
			}
		}
		/// <summary>
		/// The current device cannot be removed (error 9), and an unknown name raises error 7.
		/// </summary>
		public virtual void removeDevice(String sDevice)
		{
			lock (this)
			{
				bool bIndex = false;
				if (sDevice == null)
					throw OMErrors.OMcreate(11, this, "removeDevice");
				if (PRO_sCurPhysDv != null && PRO_sCurPhysDv.CompareTo(sDevice) == 0)
					throw OMErrors.OMcreate(9, this, "removeDevice");
				int i;
				for (i = 0;i < PRO_oPhysDvList.Count;i++)
				{
					if (((String)PRO_oPhysDvList[i]).CompareTo(sDevice) == 0)
					{
						bIndex = true;
						break;
					}
				}
				if (!bIndex)
					throw OMErrors.OMcreate(7, this, "removeDevice");
				try
				{
					PRO_oVerse.OMremoveClient(getTransport(i));
				}
				catch (OMException oException)
				{
					throw OMErrors.OMappend(oException, 1009, this, "open");
				}
				finally
				{
					PRO_oPhysDvList.RemoveAt(i);
					if (PRO_iCurDv > i)
						PRO_iCurDv--;
				}
			}
		}
		/// <summary>
		/// Timer names come from a counter that is never reused, for example "ch:timer_0" and then
		/// "ch:timer_1". The counter advances even when registration fails. The timer is added and
		/// opened but not enabled; startTimer enables it.
		/// </summary>
		public virtual String addTimer(OMTimerCallback oCallback, long lFreq, Object oContext)
		{
			lock (this)
			{
				if (oCallback == null)
					throw OMErrors.OMcreate(11, this, "addTimer");
				if (lFreq <= 0)
					throw OMErrors.OMcreate(6, this, "addTimer");
				String sTimer = PRO_sChannel + ":timer_" + Convert.ToString(PRO_lTimersAdded);
				PRO_lTimersAdded++;
				// The map entry is made before the verse sees the timer and is taken out again on
				// failure, so the map holds only registered timers.
				PRO_oTimerMap[sTimer] = new TimerPair(oCallback, oContext);
				try
				{
					PRO_oVerse.OMaddTimer(sTimer, null, lFreq, "callbacks_encyclopaedia", USER_TIMER_CB, null, null, this);
					PRO_oVerse.OMopenTimer(sTimer);
				}
				catch (OMException oException)
				{
					PRO_oTimerMap.Remove(sTimer);
					throw OMErrors.OMappend(oException, 1009, this, "addTimer");
				}
				return (sTimer);
			}
		}
		public virtual void startTimer(String sTimer)
		{
			lock (this)
			{
				if (sTimer == null)
					throw OMErrors.OMcreate(11, this, "startTimer");
				if (!PRO_oTimerMap.Contains(sTimer))
					throw OMErrors.OMcreate(7, this, "startTimer");
				try
				{
					PRO_oVerse.OMenableTimer(sTimer);
				}
				catch (OMException oException)
				{
					// Error 8 from the verse is re-raised as this channel's error 8 instead of
					// being wrapped, so callers can test the code directly. stopTimer does the
					// same.
					if (oException.OMgetLastError() == 8)
						throw OMErrors.OMcreate(8, this, "startTimer");
					throw OMErrors.OMappend(oException, 1009, this, "startTimer");
				}
			}
		}
		public virtual void setTimerFreq(String sTimer, long lFreq)
		{
			lock (this)
			{
				if (sTimer == null)
					throw OMErrors.OMcreate(11, this, "setTimerFreq");
				if (!PRO_oTimerMap.Contains(sTimer))
					throw OMErrors.OMcreate(7, this, "setTimerFreq");
				if (lFreq <= 0)
					throw OMErrors.OMcreate(6, this, "setTimerFreq");
				try
				{
					PRO_oVerse.OMsetTimerFreq(sTimer, lFreq);
				}
				catch (OMException oException)
				{
					throw OMErrors.OMappend(oException, 1009, this, "setTimerFreq");
				}
			}
		}
		public virtual void stopTimer(String sTimer)
		{
			lock (this)
			{
				if (sTimer == null)
					throw OMErrors.OMcreate(11, this, "stopTimer");
				if (!PRO_oTimerMap.Contains(sTimer))
					throw OMErrors.OMcreate(7, this, "stopTimer");
				try
				{
					PRO_oVerse.OMdisableTimer(sTimer);
				}
				catch (OMException oException)
				{
					if (oException.OMgetLastError() == 8)
						throw OMErrors.OMcreate(8, this, "stopTimer");
					throw OMErrors.OMappend(oException, 1009, this, "stopTimer");
				}
			}
		}
		/// <summary>
		/// extinguishTimer tolerates a timer already gone from the verse, so the map entry is still
		/// removed and counted.
		/// </summary>
		public virtual void removeTimer(String sTimer)
		{
			lock (this)
			{
				if (!PRO_oTimerMap.Contains(sTimer))
					throw OMErrors.OMcreate(7, this, "removeTimer");
				extinguishTimer(sTimer);
				PRO_oTimerMap.Remove(sTimer);
				PRO_lTimersRemoved = PRO_lTimersRemoved + 1;
			}
		}
		public virtual String postEvent(OMTimerCallback oCallback, long lDelay, Object oContext)
		{
			return (postEvent(oCallback, lDelay, false, oContext));
		}
		/// <summary>
		/// Event names follow the timer pattern, for example "ch:event_0". A delay of zero is
		/// allowed; only negative delays raise error 6. The event is given the event map and the
		/// shared observer, and its map entry is removed again if the verse rejects it.
		/// </summary>
		public virtual String postEvent(OMTimerCallback oCallback, long lDelay, bool bAsync, Object oContext)
		{
			lock (this)
			{
				if (oCallback == null)
					throw OMErrors.OMcreate(11, this, "postEvent");
				if (lDelay < 0)
					throw OMErrors.OMcreate(6, this, "postEvent");
				String sEventRef = PRO_sChannel + ":event_" + Convert.ToString(PRO_lEventsPosted);
				PRO_lEventsPosted++;
				UserEvent oEvent = new UserEvent(sEventRef, oCallback, oContext, PRO_oEventMap);
				oEvent.addObserver(PRO_oEventObserver);
				PRO_oEventMap[sEventRef] = oEvent;
				try
				{
					PRO_oVerse.OMinsertEvent(oEvent, oContext, bAsync, lDelay);
				}
				catch (OMException oException)
				{
					PRO_oEventMap.Remove(sEventRef);
					throw OMErrors.OMappend(oException, 1009, this, "postEvent");
				}
				return (sEventRef);
			}
		}
		/// <summary>
		/// Only events still present in PRO_oEventMap can be cancelled; an unknown name raises
		/// error 7.
		/// </summary>
		public virtual void cancelEvent(String sEvent)
		{
			lock (this)
			{
				UserEvent oEvent;
				if ((oEvent = (UserEvent) PRO_oEventMap[sEvent]) == null)
					throw OMErrors.OMcreate(7, this, "cancelEvent");
				PRO_oVerse.OMdeleteEvent(oEvent);
				PRO_oEventMap.Remove(sEvent);
				PRO_lEventsCancelled = PRO_lEventsCancelled + 1;
			}
		}
		/// <summary>
		/// Passes the drop request for the service queue straight to the verse, and raises error 11
		/// on a channel built without a queue.
		/// </summary>
		public virtual void dropQueue()
		{
			lock (this)
			{
				if (!PRO_bQueued)
					throw OMErrors.OMcreate(11, this, "dropQueue");
				PRO_oVerse.OMdropQueue(PRO_sQueue);
			}
		}
		/// <summary>
		/// Toggles the flag read by sendMsg and sendRawMsg. Enabling or disabling twice raises
		/// error 8.
		/// </summary>
		public virtual void enableBroadcast()
		{
			if (PRO_bBroadcast)
				throw OMErrors.OMcreate(8, this, "enableBroadcast");
			PRO_bBroadcast = true;
		}
		public virtual void disableBroadcast()
		{
			if (!PRO_bBroadcast)
				throw OMErrors.OMcreate(8, this, "disableBroadcast");
			PRO_bBroadcast = false;
		}
		public virtual ZenberixChannelMeters getMeters()
		{
			return PRO_oMeters;
		}
		public virtual ZenberixChannelMeters getLifeTimeMeters()
		{
			return PRO_oLifeTimeMeters;
		}
		/// <summary>
		/// Only the resettable meters are cleared; the lifetime meters keep their totals.
		/// </summary>
		public virtual void resetMeters()
		{
			PRO_oMeters.reset();
		}
		/// <summary>
		/// An open message is stored for later opens and, if the channel is already open, sent at
		/// once through addInitMsg.
		/// </summary>
		public virtual void addOpenMsg(OMNM oNm)
		{
			lock (this)
			{
				if (oNm == null)
					throw OMErrors.OMcreate(11, this, "addOpenMsg");
				addInitMsg(oNm, EV_OPEN);
			}
		}
		public virtual void addCloseMsg(OMNM oNm)
		{
			lock (this)
			{
				if (oNm == null)
					throw OMErrors.OMcreate(11, this, "addCloseMsg");
				addInitMsg(oNm, EV_CLOSE);
			}
		}
		/// <summary>
		/// Reads every message from the file and adds each step of it as an open message. The
		/// stream is closed in the finally block even when reading fails. lock(this) is re-entrant,
		/// so the nested addOpenMsg calls do not block.
		/// </summary>
		public virtual void addOpenMsgFile(String sFile)
		{
			lock (this)
			{
				if (sFile == null || sFile.Length == 0)
					throw OMErrors.OMcreate(11, this, "addOpenMsgFile");
				OMFileStream oStream = new OMFileStream(1, sFile, "input_file");
				try
				{
					OMMessage oMsg;
					while ((oMsg = oStream.OMgetMessage()) != null)
					{
						OMNM oNm = new OMNM(oMsg);
						for (bool b = oNm.OMfirst();b;b = oNm.OMnext())
							addOpenMsg(oNm);
					}
				}
				catch (OMException oException)
				{
					throw OMErrors.OMappend(oException, 1009, this, "addOpenMsgFile");
				}
				finally
				{
					oStream.OMcloseStream();
				}
			}
		}
		public virtual void addCloseMsgFile(String sFile)
		{
			lock (this)
			{
				if (sFile == null || sFile.Length == 0)
					throw OMErrors.OMcreate(11, this, "addCloseMsgFile");
				OMFileStream oStream = new OMFileStream(1, sFile, "input_file");
				try
				{
					OMMessage oMsg;
					while ((oMsg = oStream.OMgetMessage()) != null)
					{
						OMNM oNm = new OMNM(oMsg);
						for (bool b = oNm.OMfirst();b;b = oNm.OMnext())
							addCloseMsg(oNm);
					}
				}
				catch (OMException oException)
				{
					throw OMErrors.OMappend(oException, 1009, this, "addCloseMsgFile");
				}
				finally
				{
					oStream.OMcloseStream();
				}
			}
		}
		public virtual IList getOpenMsgList()
		{
			lock (this)
			{
				return new ArrayList(PRO_oOpenMsgList);
			}
		}
		public virtual IList getCloseMsgList()
		{
			lock (this)
			{
				return new ArrayList(PRO_oCloseMsgList);
			}
		}
		/// <summary>
		/// Clears the list, the concatenated byte buffer and the open meters together, so the three
		/// stay in step.
		/// </summary>
		public virtual void clearOpenMsgs()
		{
			lock (this)
			{
				PRO_oOpenMsgList.Clear();
				PRO_oOpenBuffer.OMreset();
				PRO_oOpenMeters.reset();
			}
		}
		public virtual void clearCloseMsgs()
		{
			lock (this)
			{
				PRO_oCloseMsgList.Clear();
				PRO_oCloseBuffer.OMreset();
				PRO_oCloseMeters.reset();
			}
		}
		/// <summary>
		/// The input clone name is only stored here; an empty name raises error 6. The output clone
		/// is used by sendMsg and sendRawMsg.
		/// </summary>
		public virtual void setInputClone(String sClone)
		{
			lock (this)
			{
				if (sClone == null || sClone.Length == 0)
					throw OMErrors.OMcreate(6, this, "setInputClone");
				PRO_sInputClone = sClone;
			}
		}
		public virtual void setOutputClone(String sClone)
		{
			lock (this)
			{
				if (sClone == null || sClone.Length == 0)
					throw OMErrors.OMcreate(6, this, "setOutputClone");
				PRO_sOutputClone = sClone;
			}
		}
		public virtual void unsetInputClone()
		{
			lock (this)
			{
				PRO_sInputClone = null;
			}
		}
		public virtual void unsetOutputClone()
		{
			lock (this)
			{
				PRO_sOutputClone = null;
			}
		}
		public virtual void enableHeartbeat()
		{
			enableHeartbeat(HEARTBEAT_INTERVAL);
		}
		/// <summary>
		/// The heartbeat timer fires twice per interval. For example, 10000 ms gives a 5000 ms
		/// timer, and 1 ms gives 0, which is raised to 1. The enabled flag and interval are stored
		/// only after the timer is added, opened and enabled.
		/// </summary>
		public virtual void enableHeartbeat(long lInterval)
		{
			long lCheckInterval = 0;
			lock (this)
			{
				if (lInterval <= 0)
					throw OMErrors.OMcreate(6, this, "enableHeartbeat");
				if (PRO_bHeartBeat)
					throw OMErrors.OMcreate(8, this, "enableHeartbeat");
				lCheckInterval = lInterval / HEARTBEAT_INTERVAL_SEGMENTS;
				if (lCheckInterval == 0)
					lCheckInterval = 1;
				try
				{
					PRO_oVerse.OMaddTimer(PRO_sHeartBeatTimer, null, lCheckInterval, "callbacks_encyclopaedia", HEARTBEAT_TIMER_CB, null, null, this);
					PRO_oVerse.OMopenTimer(PRO_sHeartBeatTimer);
					PRO_oVerse.OMenableTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oException)
				{
					OMException oToThrow = OMErrors.OMappend(oException, 1009, this, "enableHeartbeat");
					throw oToThrow;
				}
				PRO_bHeartBeat = true;
				PRO_lHeartBeatInterval = lInterval;
			}
		}
		/// <summary>
		/// Disables, closes and removes the heartbeat timer in that order. Each step ignores the
		/// listed "already gone" errors, so a timer left half set up can still be torn down.
		/// </summary>
		public virtual void disableHeartbeat()
		{
			lock (this)
			{
				if (!PRO_bHeartBeat)
					throw OMErrors.OMcreate(8, this, "enableHeartbeat");
				try
				{
					PRO_oVerse.OMdisableTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oException)
				{
					int iError = oException.OMgetLastError();
					// NOTE Error 8 == Device not in requisite state
					// 7 == No such device
					// 11 == Null Argument
					if (iError != 8 && iError != 7 && iError != 11)
						throw OMErrors.OMappend(oException, 1009, this, "disableHeartbeat");
				}
				try
				{
					PRO_oVerse.OMcloseTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oException)
				{
					int iError = oException.OMgetLastError();
					// NOTE Error 8 == Device not in requisite state
					// 7 == No such device
					if (iError != 8 && iError != 7)
						throw OMErrors.OMappend(oException, 1009, this, "disableHeartbeat");
				}
				try
				{
					PRO_oVerse.OMremoveTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oException)
				{
					// NOTE Error 7 == No such device
					if (oException.OMgetLastError() != 7)
						throw OMErrors.OMappend(oException, 1009, this, "disableHeartbeat");
				}
				PRO_bHeartBeat = false;
			}
		}
		public virtual bool isBroadcastEnabled()
		{
			lock (this)
			{
				return (PRO_bBroadcast);
			}
		}
		public void enableTracingMeters()
		{
			if (PRO_bTraceMeters)
				throw OMErrors.OMcreate(8, this, "enableTracingMeters");
			PRO_bTraceMeters = true;
		}
		public void disableTracingMeters()
		{
			if (!PRO_bTraceMeters)
				throw OMErrors.OMcreate(8, this, "disableTracingMeters");
			PRO_bTraceMeters = false;
		}
		public virtual bool isHeartbeatEnabled()
		{
			lock (this)
			{
				return (PRO_bHeartBeat);
			}
		}
		/// <summary>
		/// Pending work is either the PRO_bMore flag or queued bytes not yet consumed. For example,
		/// 500 bytes queued and 500 consumed gives 0, so the result is false unless the flag is
		/// set.
		/// </summary>
		public bool moreToProcess()
		{
			if (PRO_bMore)
				return (true);
			if (PRO_oQueueMeters.OMgetBytesQueued() - PRO_oQueueMeters.OMgetBytesConsumed() > 0)
				return (true);
			return (false);
		}
		public virtual String getEnc()
		{
			lock (this)
			{
				return (PRO_sEnc);
			}
		}
		/// <summary>
		/// The encyclopaedia can be set only once (error 8 otherwise). The name is stored only
		/// after the callback has accepted the resolved reference.
		/// </summary>
		public virtual void setEnc(String sEnc)
		{
			lock (this)
			{
				if (PRO_sEnc != null)
					throw OMErrors.OMcreate(8, this, "setEnc");
				if (sEnc == null || sEnc.Length == 0)
					throw OMErrors.OMcreate(11, this, "setEnc");
				try
				{
					PRO_oNmCB.OMsetPageEnc(PRO_oVerse.OMgetPageEncRef(sEnc));
				}
				catch (OMException oException)
				{
					throw OMErrors.OMappend(oException, 1009, this, "setEnc");
				}
				PRO_sEnc = sEnc;
			}
		}
		/// <summary>
		/// Hands the reference back to the verse and detaches it from the callback before clearing
		/// the name, which is the reverse of setEnc.
		/// </summary>
		public virtual void unsetEnc()
		{
			lock (this)
			{
				if (PRO_sEnc == null)
					throw OMErrors.OMcreate(8, this, "unsetEnc");
				PRO_oVerse.OMputEncRef((OMEnc)PRO_oNmCB.OMgetPageEnc());
				PRO_oNmCB.OMsetPageEnc(null);
				PRO_sEnc = null;
			}
		}
		public virtual void setContext(Object oContext)
		{
			lock (this)
			{
				PRO_oContext = oContext;
			}
		}
		public virtual Object getContext()
		{
			lock (this)
			{
				return PRO_oContext;
			}
		}
		public virtual String getName()
		{
			lock (this)
			{
				return PRO_sChannel;
			}
		}
		public void setCertName(String sName)
		{
			PRO_sCertName = sName;
		}
		public String getCertName()
		{
			return PRO_sCertName;
		}
		public void addAdminPage(String sPage)
		{
			lock (this)
			{
				PRO_oVerse.OMgetPageEnc("pages_encyclopaedia").OMaddPageRef(sPage);
			}
		}
		/// <summary>
		/// Removes the page reference and then adds a two-argument reference, keeping the original
		/// name and pointing it at the new page.
		/// </summary>
		public void replaceAdminPage(String sOrigPage, String sNewPage)
		{
			lock (this)
			{
				OMPageEnc oEnc = PRO_oVerse.OMgetPageEnc("pages_encyclopaedia");
				oEnc.OMremovePageRef(sOrigPage);
				oEnc.OMaddPageRef(sOrigPage, sNewPage);
			}
		}
		public virtual void dump()
		{
			lock (this)
			{
				StringBuilder oBuf = new StringBuilder();
				dump(oBuf);
				Console.Out.WriteLine(oBuf.ToString());
			}
		}
		/// <summary>
		/// Appends a human-readable status report. Times in milliseconds are printed as seconds by
		/// dividing by 1000, so 2500 becomes 2.5.
		/// </summary>
		public virtual void dump(StringBuilder oBuf)
		{
			lock (this)
			{
				oBuf.Append("           Channel name : " + PRO_sChannel + "\n");
				if (PRO_sCurTransport != null)
					oBuf.Append("                  State : open\n");
				else if (PRO_bInRecovery)
					oBuf.Append("                  State : in recovery (" + PRO_iRecoverAttempts + " recovery " + (PRO_iRecoverAttempts == 1?"attempt":"attempts") + " so far)\n");
				else
					oBuf.Append("                  State : closed\n");
				if (PRO_bBroadcast)
					oBuf.Append("         Send broadcast : enabled\n");
				else
					oBuf.Append("         Send broadcast : disabled\n");
				if (PRO_bQueued)
				{
					oBuf.Append("          Queue enabled : yes\n");
					oBuf.Append("             Queue name : " + PRO_sQueue + "\n");
					if (PRO_iFlowControl == THROTTLED_FLOW_CONTROL)
					{
						oBuf.Append("              Throttled : yes\n");
						oBuf.Append("        Queue threshold : " + PRO_lMemThreshold + " bytes\n");
					}
					else
						oBuf.Append("              Throttled : no\n");
				}
				else
					oBuf.Append("          Queue enabled : no\n");
				if (PRO_bSuspended)
					oBuf.Append("        Input suspended : yes\n");
				else
					oBuf.Append("        Input suspended : no\n");
				oBuf.Append("      Heartbeat request : " + PRO_sHeartBeatRq + "\n");
				if (PRO_bHeartBeat)
				{
					oBuf.Append("      Heartbeat enabled : yes\n");
					oBuf.Append("     Heartbeat interval : " + PRO_lHeartBeatInterval / 1000f + " seconds\n");
					DateTime oNow = DateTime.Now;
					TimeSpan ts = oNow.Subtract(PRO_oLastMsgRcpt);
					long ms = (long) ts.TotalMilliseconds;
					oBuf.Append("  Last message received : " + ms / 1000f + " seconds ago\n");
					ts = oNow.Subtract(PRO_oLastMsgSent);
					ms = (long) ts.TotalMilliseconds;
					oBuf.Append("      Last message sent : " + ms / 1000f + " seconds ago\n");
				}
				else
					oBuf.Append("      Heartbeat enabled : no\n");
				oBuf.Append("            Environment : " + PRO_sEnvKey + "\n");
				// The offset line appears only when at least one measurement exists; otherwise it
				// prints n/a.
				if (timeOffsets() > 0)
					oBuf.Append(String.Format("Time offset from server : {0:0.000} seconds ({1} {2})\n", timeOffset(), timeOffsets(), (timeOffsets() == 1?"measurement":"measurements")));
				else
					oBuf.Append("Time offset from server : n/a\n");
				if (PRO_bSecure)
				{
					oBuf.Append("            Secure mode : enabled\n");
					oBuf.Append("       Certificate file : " + PRO_sCertFile + "\n");
					oBuf.Append("       Certificate name : " + PRO_sCertName + "\n");
				}
				else
					oBuf.Append("            Secure mode : disabled\n");
				if (PRO_bTraceMeters)
					oBuf.Append("         Tracing meters : enabled\n");
				else
					oBuf.Append("         Tracing meters : disabled\n");
				if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0)
					oBuf.Append("        Trace filtering : disabled\n");
				else
					oBuf.Append("        Trace filtering : " + PRO_iRecoverTrace + " of every " + PRO_iRecoverTraceBatch + "\n");
				if (PRO_iEncoding == 1)
					oBuf.Append("               Encoding : none\n");
				else if (PRO_iEncoding == 2)
					oBuf.Append("               Encoding : compressed (deflate)\n");
				else if (PRO_iEncoding == 3)
					oBuf.Append("               Encoding : compressed (loc/deflate)\n");
				else
					oBuf.Append("               Encoding : unknown\n");
                oBuf.Append("\n");
				oBuf.Append("          Open messages : " + PRO_oOpenMsgList.Count + " (" + PRO_oOpenBuffer.OMgetCurLen() + " bytes)\n");
				oBuf.Append("         Close messages : " + PRO_oCloseMsgList.Count + " (" + PRO_oCloseBuffer.OMgetCurLen() + " bytes)\n");
				if (PRO_sInputClone != null)
					oBuf.Append("     Input clone device : " + PRO_sInputClone + "\n");
				else
					oBuf.Append("     Input clone device : \n");
				if (PRO_sOutputClone != null)
					oBuf.Append("    Output clone device : " + PRO_sOutputClone + "\n");
				else
					oBuf.Append("    Output clone device : \n");
				if (PRO_sProxyAddr != null)
					oBuf.Append("           Proxy device : " + PRO_sProxyAddr + "\n");
				else
					oBuf.Append("           Proxy device :\n");
				oBuf.Append("           Recover freq : " + PRO_lRecoverFreq / 1000f + " seconds\n");
				oBuf.Append("      Init recover freq : " + PRO_lInitRecoverFreq / 1000f + " seconds\n");
				if (PRO_sRecoveryTimer != null)
					oBuf.Append("         Recovery timer : " + PRO_sRecoveryTimer + "\n\n");
				oBuf.Append("\n");
				oBuf.Append("         Event listener : " + PRO_oConnectionListener + "\n");
				oBuf.Append("     Heartbeat listener : " + PRO_oHeartBeatListener + "\n");
				oBuf.Append("\n");
				oBuf.Append("        Stream callback : " + PRO_oNmCB + "\n");
				oBuf.Append("   Finish open callback : " + PRO_oFnshOpnCB + "\n");
				oBuf.Append("   Start close callback : " + PRO_oStrtClsCB + "\n");
				oBuf.Append("    End of rcd callback : " + PRO_oEndOfRcdCB + "\n");
				oBuf.Append("\n");
				oBuf.Append("High water mark (bytes) : " + (PRO_lHiMarkBytes == -1?"n/a":String.Format("{0} bytes", PRO_lHiMarkBytes)) + "\n");
				oBuf.Append(" Low water mark (bytes) : " + (PRO_lLoMarkBytes == -1?"n/a":String.Format("{0} bytes", PRO_lLoMarkBytes)) + "\n");
				oBuf.Append(" High water mark (msgs) : " + (PRO_lHiMarkMsgs == -1?"n/a":String.Format("{0} msgs", PRO_lHiMarkMsgs)) + "\n");
				oBuf.Append("  Low water mark (msgs) : " + (PRO_lLoMarkMsgs == -1?"n/a":String.Format("{0} msgs", PRO_lLoMarkMsgs)) + "\n");
				oBuf.Append("\n");
				oBuf.Append("   Channel encyclopedia : " + PRO_sEnc);
				oBuf.Append("\n");
				oBuf.Append("\n     Channel transports : " + PRO_oPhysDvList.Count + "\n\n");
				for (int i = 0;i < PRO_oPhysDvList.Count;i++)
				{
					String sDv = (String)PRO_oPhysDvList[i];
					oBuf.Append(sDv);
					// NOTE: no extra locking needed, since this scope already holds the lock
					if (PRO_sCurPhysDv != null && PRO_sCurPhysDv.CompareTo(sDv) == 0)
					{
						// Peer-address lookup errors are ignored, so the report is still produced
						// for a device that is half open.
						try
						{
							OMIODeviceInfo oDv = (OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false);
							if (oDv != null)
							{
								OMAddress oAddr = oDv.OMgetStreamMeters().OMgetPeerAddress();
								if (oAddr != null)
									oBuf.Append(" : [" + oAddr.OMgetHost() + "(" + oAddr.OMgetAddress() + "):" + oAddr.OMgetPort() + "]");
							}
						}
						catch (OMException) {}
						oBuf.Append(" <= current");
					}
					oBuf.Append("\n");
				}
				oBuf.Append("\n");
				oBuf.Append("         Channel open count : " + PRO_lChOpenCount + "\n");
				oBuf.Append("        Channel close count : " + PRO_lChCloseCount + "\n");
				oBuf.Append("\n");
				oBuf.Append("       Transport open count : " + PRO_lTpOpenCount + "\n");
				oBuf.Append("      Transport close count : " + PRO_lTpCloseCount + "\n");
				oBuf.Append(" Transport disconnect count : " + PRO_lTpBreakCount + "\n");
				oBuf.Append("\n");
				oBuf.Append("               Timers added : " + PRO_lTimersAdded + "\n");
				oBuf.Append("             Timers removed : " + PRO_lTimersRemoved + "\n");
				oBuf.Append("\n");
				oBuf.Append("              Events posted : " + PRO_lEventsPosted + "\n");
				oBuf.Append("           Events cancelled : " + PRO_lEventsCancelled);
				oBuf.Append("\n");
			}
		}
		public bool cleaned()
		{
			lock (this)
			{
				return (PRO_bCleaned);
			}
		}
		/// <summary>
		/// The count must not be negative and must not exceed the batch. (2, 10) is accepted and
		/// (3, 2) raises error 6. Setting both to 0 turns filtering off.
		/// </summary>
		public void setRecoveryTrace(int iCount, int iBatch)
		{
			if (iCount < 0 || iBatch < iCount)
				throw OMErrors.OMcreate(6, this, "setRecoveryTrace");
			PRO_iRecoverTrace = iCount;
			PRO_iRecoverTraceBatch = iBatch;
		}
		public void clearRecoveryTrace()
		{
			PRO_iRecoverTrace = 0;
			PRO_iRecoverTraceBatch = 0;
		}
		/// <summary>
		/// Runs once: PRO_bCleaned makes later calls, including the finalizer's, return at once.
		/// Both paths release the ownership lock taken at the top.
		/// </summary>
		public virtual void clean()
		{
			getLock(true);
			lock (this)
			{
				if (PRO_bCleaned)
				{
					putLock();
					return;
				}
				PRO_bCleaned = true;
				try
				{
					uninit(null);
				}
				catch (Exception oToThrow)
				{
					Exception oToLoose = oToThrow;
					throw oToLoose;
				}
				finally
				{
					putLock();
				}
			}
		}
		protected internal ZENBERIXVerse getZenberixVerse()
		{
			return PRO_oVerse;
		}
		/// <summary>
		/// Teardown runs in reverse dependency order: heartbeat, user timers, events, the open
		/// transport, every device, the queue, the metrics timer, the encyclopaedia and finally the
		/// registry entry. When oToThrow is given, teardown errors are swallowed and oToThrow is
		/// rethrown at the end. Otherwise a teardown error becomes error 1.
		/// </summary>
		protected internal void uninit(Exception oToThrow)
		{
			try
			{
				if (isHeartbeatEnabled())
					disableHeartbeat();
				removeTimers();
				try
				{
					cancelEvents();
				}
				catch (OMException oEx1)
				{
					if (oEx1.OMgetLastError() != 11 && oEx1.OMgetLastError() != 7)
						throw oEx1;
				}
				try
				{
					closeChannel();
				}
				catch (Exception) {}
				// Iterates over a copy because removeDevice removes entries from PRO_oPhysDvList.
				IList oListCopy = new ArrayList(PRO_oPhysDvList);
				for (int i = 0;i < oListCopy.Count;i++)
				{
					try
					{
						removeDevice((String)oListCopy[i]);
					}
					catch (Exception) {}
				}
				if (PRO_bQueued)
				{
					try
					{
						PRO_oVerse.OMremoveQueue(PRO_sQueue);
					}
					catch (Exception) {}
				}
				try
				{
					PRO_oVerse.OMdisableTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {}
				try
				{
					PRO_oVerse.OMcloseTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {}
				try
				{
					PRO_oVerse.OMremoveTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {}
				// Still set only if disableHeartbeat above failed, so this second pass removes the
				// heartbeat timer while ignoring every error.
				if (PRO_bHeartBeat)
				{
					try
					{
						PRO_oVerse.OMdisableTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception) {}
					try
					{
						PRO_oVerse.OMcloseTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception) {}
					try
					{
						PRO_oVerse.OMremoveTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception) {}
				}
				try
				{
					unsetEnc();
				}
				catch (Exception) {}
				try
				{
					PRO_oVerse.OMremoveObject(PRO_sChannel + ":ZenberixChannel");
				}
				catch (Exception) {}
			}
			catch (Exception)
			{
				if (oToThrow == null)
					throw OMErrors.OMcreate(1, this, "clean");
			}
			if (oToThrow != null)
				throw oToThrow;
		}
		public static String statusDesc(int iStatus)
		{
			if (iStatus == OPEN)
				return ("open");
			if (iStatus == CLOSED)
				return ("closed");
			if (iStatus == IN_RECOVERY)
				return ("in recovery");
			return ("unknown");
		}
		public String getEnvKey()
		{
			return (PRO_sEnvKey);
		}
		public void setEnvKey(String sEnvKey)
		{
			PRO_sEnvKey = sEnvKey;
		}
		public void setHiBytes(long lBytes)
		{
			PRO_lHiMarkBytes = lBytes;
		}
		public void setLoBytes(long lBytes)
		{
			PRO_lLoMarkBytes = lBytes;
		}
		public void setHiMsgs(long lMsgs)
		{
			PRO_lHiMarkMsgs = lMsgs;
		}
		public void setLoMsgs(long lMsgs)
		{
			PRO_lLoMarkMsgs = lMsgs;
		}
		/// <summary>
		/// Reports the status through getStatus, so it takes lock(this). An unexpected status
		/// leaves the text "null".
		/// </summary>
		public override String ToString()
		{
			StringBuilder oBuf = new StringBuilder();
			int iStatus = getStatus();
			String sStatus = null;
			switch (iStatus)
			{
			case OPEN:
				sStatus = "open";
				break;
			case CLOSED:
				sStatus = "closed";
				break;
			case IN_RECOVERY:
				sStatus = "in recovery";
				break;
			}
			oBuf.Append("ZenberixChannel[" + PRO_sChannel + "] started on " + OMMisc.OMgetFmtTime(PRO_oStartDate, 3) + " " + OMMisc.OMgetFmtTime(PRO_oStartDate, 1) + " <" + sStatus + ">");
			return (oBuf.ToString());
		}
		/// <summary>
		/// Re-entrant ownership lock kept apart from lock(this). A free lock is claimed with a
		/// count of 1, and the owning thread may take it again, raising the count. When bWait is
		/// true another thread polls every 100 ms until the count drops to 0; when false it returns
		/// false at once.
		/// </summary>
		protected internal bool getLock(bool bWait)
		{
			while (true)
			{
				if (Monitor.TryEnter(PRO_oLockObj))
				{
					if (PRO_iLock == 0)
					{
						PRO_iLock++;
						PRO_oLockTh = Thread.CurrentThread;
						Monitor.Exit(PRO_oLockObj);
						return (true);
					}
					// NOTE this case can happen during execution of a callback, i.e.
					// from the single dispatching thread AND the current owner is also
					// the current dispatching thread
					if (PRO_oLockTh.Equals(Thread.CurrentThread))
					{
						PRO_iLock++;
						Monitor.Exit(PRO_oLockObj);
						return (true);
					}
					// NOTE we could not get the lock, because it is held by another thread
					Monitor.Exit(PRO_oLockObj);
				}
				if (!bWait)
					break;
				OMMisc.OMpause(100L);
			}
			return (false);
		}
		/// <summary>
		/// Each successful getLock must be matched by one call here; the owner is cleared when the
		/// count reaches 0.
		/// </summary>
		protected internal void putLock()
		{
			lock (PRO_oLockObj)
			{
				PRO_iLock--;
				if (PRO_iLock == 0)
					PRO_oLockTh = null;
			}
		}
		/// <summary>
		/// Copies the keys first because removeTimer changes PRO_oTimerMap. Error 8 from stopTimer
		/// is ignored so that timers that were never started can still be removed.
		/// </summary>
		protected internal void removeTimers()
		{
			IList oTimers = new ArrayList();
			IEnumerator oIter = PRO_oTimerMap.Keys.GetEnumerator();
			while (oIter.MoveNext())
				oTimers.Add(oIter.Current);
			for (int i = 0,j = oTimers.Count;i < j;i++)
			{
				String sTimer = (String)oTimers[i];
				try
				{
					stopTimer(sTimer);
				}
				catch (OMException oEx)
				{
					if (oEx.OMgetLastError() != 8)
						throw oEx;
				}
				removeTimer(sTimer);
			}
		}
		/// <summary>
		/// Works on a copy of the keys because cancelEvent removes entries while the loop runs.
		/// </summary>
		protected internal void cancelEvents()
		{
			IList oEvents = new ArrayList();
			IEnumerator oIter = PRO_oEventMap.Keys.GetEnumerator();
			while (oIter.MoveNext())
				oEvents.Add(oIter.Current);
			for (int i = 0,j = oEvents.Count;i < j;i++)
				cancelEvent((String)oEvents[i]);
		}
		/// <summary>
		/// Validates the arguments, then holds the verse lock while it checks that no object named
		/// channel + ":ZenberixChannel" exists, so two channels with one name cannot both pass the
		/// check. Encoding must be 1 or 2, and throttling needs a positive threshold.
		/// </summary>
		protected internal virtual void initZenberixChannel(String sChannel, String sDevice, String sProxyAddr, OMStdNmCB oNmCB, String sNmCB, OMStdOpenCloseCB oFnshOpnCB, String sFnshOpnCB, OMStdOpenCloseCB oStrtClsCB, String sStrtClsCB, bool bQueued, bool bSecure, String sCertFile, String sCertName, String sEnvKey, int iFlowControl, int iEncoding, long lThreshold, ZENBERIXVerse oVerse, Object oContext)
		{
			OMEnc oCbEnc = null;
			OMPageEnc oPageEnc = null;
			lock (this)
			{
				if (sChannel == null || oVerse == null || (sNmCB == null && oNmCB == null))
					throw OMErrors.OMcreate(11, this, "initZenberixChannel");
				if (iFlowControl == THROTTLED_FLOW_CONTROL && lThreshold <= 0)
					throw OMErrors.OMcreate(6, this, "initZenberixChannel");
				if (iEncoding != 1 && iEncoding != 2)
					throw OMErrors.OMcreate(6, this, "initZenberixChannel");
				lock (oVerse)
				{
					String sObjectRef = sChannel + ":ZenberixChannel";
					if (oVerse.OMfetchObject(sObjectRef) != null)
						throw OMErrors.OMcreate(8, this, "initZenberixChannel");
					PRO_sEnvKey = sEnvKey;
					PRO_sChannel = sChannel;
					PRO_oPhysDvList = new ArrayList();
					PRO_oTimerMap = new Hashtable();
					PRO_oEventMap = new Hashtable();
					PRO_oVerse = oVerse;
					PRO_oContext = oContext;
					PRO_sCurTransport = null;
					PRO_sCurPhysDv = null;
					PRO_bInRecovery = false;
					PRO_bBroadcast = false;
					PRO_bCleaned = false;
					PRO_iFlowControl = iFlowControl;
					PRO_lMemThreshold = lThreshold;
					PRO_lDiskThreshold = lThreshold;
					PRO_bSecure = bSecure;
					PRO_iEncoding = iEncoding;
					PRO_sCertFile = sCertFile;
					PRO_sCertName = sCertName;
					PRO_sProxyAddr = sProxyAddr;
					PRO_sRecoveryTimer = null;
					PRO_oOpenBuffer = new OMByteBuffer();
					PRO_oCloseBuffer = new OMByteBuffer();
					PRO_oOpenMsgList = new ArrayList();
					PRO_oCloseMsgList = new ArrayList();
					PRO_oMeters = new ZenberixChannelMeters();
					PRO_oLifeTimeMeters = new ZenberixChannelMeters();
					PRO_oOpenMeters = new ZenberixChannelMeters();
					PRO_oCloseMeters = new ZenberixChannelMeters();
					PRO_oStartDate = DateTime.Now;
					PRO_sHeartBeatRq = HEARTBEAT;
					PRO_oEventObserver = new UserEventObserver();
					PRO_oMsgStore = null;
					PRO_oLockObj = new Object();
					PRO_oMsgStoreLock = new Object();
					PRO_oQueueMeters = new OMQueueMeters();
					try
					{
						// The package is added to both encyclopaedias, ignoring error 8, so
						// several channels can share one verse.
						oPageEnc = PRO_oVerse.OMgetPageEnc("pages_encyclopaedia");
						oPageEnc.OMaddPackage(PACKAGE_PREFIX + ".omnechannel");
					}
					catch (OMException oException)
					{
						if (oException.OMgetLastError() != 8)
							throw oException;
					}
					try
					{
						oCbEnc = PRO_oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");
						oCbEnc.OMaddPackage(PACKAGE_PREFIX + ".omnechannel");
					}
					catch (OMException oException)
					{
						if (oException.OMgetLastError() != 8)
							throw oException;
					}
					if (oNmCB != null)
					{
						PRO_oNmCB = oNmCB;
						PRO_oNmCB.OMsetController(PRO_oVerse);
					}
					else
					{
						// Without a callback object, the named callback is created from the
						// callback encyclopaedia and must report type 4. The open/close callbacks
						// below must report type 5.
						try
						{
							PRO_oNmCB = (OMStdNmCB) createCB("callbacks_encyclopaedia", sNmCB, 4);
						}
						catch (OMException oException)
						{
							throw OMErrors.OMappend(oException, 1004, this, "ZenberixChannel");
						}
					}
					// Only callbacks of type ZenberixChannelRqRpCB get a reference to this
					// channel; any other type causes an InvalidCastException that is ignored.
					try
					{
						((ZenberixChannelRqRpCB) PRO_oNmCB).setChannel(this);
					}
					catch (InvalidCastException) {}
					if (oFnshOpnCB != null)
					{
						PRO_oFnshOpnCB = oFnshOpnCB;
					}
					else if (sFnshOpnCB != null)
					{
						try
						{
							PRO_oFnshOpnCB = (OMStdOpenCloseCB) createCB("callbacks_encyclopaedia", sFnshOpnCB, 5);
						}
						catch (OMException oException)
						{
							throw OMErrors.OMappend(oException, 1004, this, "ZenberixChannel");
						}
					}
					if (oStrtClsCB != null)
					{
						PRO_oStrtClsCB = oStrtClsCB;
					}
					else if (sStrtClsCB != null)
					{
						try
						{
							PRO_oStrtClsCB = (OMStdOpenCloseCB) createCB("callbacks_encyclopaedia", sStrtClsCB, 5);
						}
						catch (OMException oException)
						{
							throw OMErrors.OMappend(oException, 1004, this, "ZenberixChannel");
						}
					}
					addCallbacks(oCbEnc);
					addPages(oPageEnc);
					PRO_sMetricsTimer = PRO_sChannel + ":metrics_log_timer";
					PRO_sHeartBeatTimer = PRO_sChannel + ":heartbeat_timer";
					// The metrics timer fires every 60000 ms. The registry entry is stored last,
					// so a lookup by name finds the channel only after its timer, queue and first
					// device are in place.
					try
					{
						PRO_oVerse.OMaddTimer(PRO_sMetricsTimer, null, METRICS_TIMER_FREQ, "callbacks_encyclopaedia", METRICS_TIMER_CB, null, null, this);
						PRO_oVerse.OMopenTimer(PRO_sMetricsTimer);
						PRO_oVerse.OMenableTimer(PRO_sMetricsTimer);
						if (bQueued)
						{
							PRO_bQueued = true;
							PRO_sQueue = PRO_sChannel + ":service_queue";
							PRO_oVerse.OMaddQueue(PRO_sQueue, null, "callbacks_encyclopaedia", "omnechannel_stream_callback", null, null, this);
						}
						else
						{
							PRO_sQueue = null;
							PRO_bQueued = false;
						}
						if (sDevice != null && sDevice.Length != 0)
							addDevice(sDevice);
						PRO_oVerse.OMstoreObject(sObjectRef, this);
					}
					catch (OMException oException)
					{
						throw OMErrors.OMappend(oException, 1004, this, "ZenberixChannel");
					}
					OMMisc.OMappendVersion("ZenberixChannel", OMNECHANNEL_VERSION);
				}
			}
		}
		/// <summary>
		/// Tries to open the transport for device PRO_iCurDv. Open, input enable and output enable
		/// each tolerate error 8. On any other error the current transport is cleared. With
		/// bRecover, a device in state 2 gets a recovery timer name, its recovery flag and a
		/// notify, and the method returns with PRO_bInRecovery still true; without bRecover it
		/// throws.
		/// </summary>
		protected internal virtual void open(bool bRecover)
		{
			lock (this)
			{
				String sTransport = getTransport(PRO_iCurDv), sDevice = getPhysicalDevice(PRO_iCurDv);
				// Marked as in recovery until every step succeeds, so an early return leaves
				// getStatus at IN_RECOVERY.
				PRO_bInRecovery = true;
				PRO_bExtinguish = false;
				PRO_sCurTransport = sTransport;
				PRO_sCurPhysDv = sDevice;
				OMDeviceInfo oDv;
				try
				{
					// Trace filtering applies only to the open call; the finally block restores
					// the environment whether or not the open works.
					setTraceEnv();
					if (PRO_bSecure)
						PRO_oVerse.OMopenSslClient(sTransport);
					else
						PRO_oVerse.OMopenClient(sTransport);
				}
				catch (OMException oException)
				{
					if (oException.OMgetLastError() != 8)
					{
						PRO_sCurTransport = null;
						PRO_sCurPhysDv = null;
						if (bRecover)
						{
							oDv = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							if (oDv == null)
								throw OMErrors.OMcreate(11, this, "open");
							updateTimeOffSet(((OMIODeviceInfo)oDv).OMtimeOffsets(), ((OMIODeviceInfo)oDv).OMtimeOffset());
							if (oDv.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oDv.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							return;
						}
						else
							throw OMErrors.OMappend(oException, 1009, this, "open");
					}
				}
				finally
				{
					unsetTraceEnv();
				}
				try
				{
					PRO_oVerse.OMenableInput(sTransport);
				}
				catch (OMException oException)
				{
					if (oException.OMgetLastError() != 8)
					{
						PRO_sCurTransport = null;
						PRO_sCurPhysDv = null;
						if (bRecover)
						{
							oDv = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							if (oDv == null)
								throw OMErrors.OMcreate(11, this, "open");
							if (oDv.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oDv.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							return;
						}
						else
							throw OMErrors.OMappend(oException, 1009, this, "open");
					}
				}
				try
				{
					PRO_oVerse.OMenableOutput(sTransport);
				}
				catch (OMException oException)
				{
					if (oException.OMgetLastError() != 8)
					{
						PRO_sCurTransport = null;
						PRO_sCurPhysDv = null;
						if (bRecover)
						{
							oDv = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							if (oDv == null)
								throw OMErrors.OMcreate(11, this, "open");
							if (oDv.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oDv.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							return;
						}
						else
							throw OMErrors.OMappend(oException, 1009, this, "open");
					}
				}
				// On success the device's accumulated time-offset samples are folded into the
				// channel's averages and the recovery flag is cleared.
				oDv = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
				if (oDv == null)
					throw OMErrors.OMcreate(11, this, "open");
				updateTimeOffSet(((OMIODeviceInfo)oDv).OMtimeOffsets(), ((OMIODeviceInfo)oDv).OMtimeOffset());
				PRO_sCurTransport = sTransport;
				PRO_sCurPhysDv = sDevice;
				PRO_bInRecovery = false;
			}
		}
		/// <summary>
		/// Needs at least two values in field 32752 and one each in 50100 and 50101; otherwise no
		/// measurement is taken.
		/// </summary>
		protected internal void updateTimeOffSet(OMNM oNm)
		{
			if (oNm.OMgetFieldCount(32752) < 2)
				return;
			if (oNm.OMgetFieldCount(50100) == 0)
				return;
			if (oNm.OMgetFieldCount(50101) == 0)
				return;
			String sRqSecs, sRqUsecs, sSecs, sUsecs;
			sRqSecs = oNm.OMgetDataString(32752, 0);
			sRqUsecs = oNm.OMgetDataString(32752, 1);
			sSecs = oNm.OMgetDataString(50100, 0);
			sUsecs = oNm.OMgetDataString(50101, 0);
			long lSecs = Convert.ToInt64(sSecs);
			long lUsecs = Convert.ToInt64(sUsecs);
			long lRqSecs = Convert.ToInt64(sRqSecs);
			long lRqUsecs = Convert.ToInt64(sRqUsecs);
			DateTime oDateObj = DateTime.Now;
			DateTime oUniveralDateObj = oDateObj.ToUniversalTime();
			// millis counts milliseconds in UTC from the fixed tick constant. For millis 12345,
			// lPresentSecs is 12 and lPresentUsecs is 345000.
			long millis = (oUniveralDateObj.Ticks - 621355968000000000) / 10000;
			long lPresentSecs = millis / 1000;
			long lPresentUsecs = millis % 1000 * 1000;
			// dud is now minus the 50100/50101 time, and dudish is half of now minus the 32752
			// time, less dud. For example, with now 100.0, 32752 time 98.0 and 50100/50101 time
			// 99.5, dud is 0.5, half the gap is 1.0, and 0.5 is added.
			double dud = lPresentSecs - lSecs + (lPresentUsecs - lUsecs) / 1e6;
			double dudish = (lPresentSecs - lRqSecs + (lPresentUsecs - lRqUsecs) / 1e6) / 2d - dud;
			PRO_dTotalOffSet += dudish;
			PRO_iTimeOffSets++;
		}
		/// <summary>
		/// Returns true only when the first value of field 32767 matches PRO_sHeartBeatRq exactly.
		/// Only then is a time-offset measurement taken.
		/// </summary>
		protected internal bool procHeartBeat(OMNM oNm)
		{
			if (oNm.OMgetFieldCount(32767) == 0)
				return (false);
			String sHeartBeat = oNm.OMgetDataString(32767, 0);
			if (sHeartBeat == null || PRO_sHeartBeatRq == null)
				return (false);
			if (sHeartBeat.CompareTo(PRO_sHeartBeatRq) != 0)
				return (false);
			updateTimeOffSet(oNm);
			return (true);
		}
		/// <summary>
		/// Adds a batch as its count and its mean times its count, so timeOffset stays a weighted
		/// mean. For example, 2 samples summing 0.4 plus 3 samples averaging 0.2 give 5 samples
		/// summing 1.0, a mean of 0.2.
		/// </summary>
		protected void updateTimeOffSet(int iCount, double dOffSet)
		{
			PRO_iTimeOffSets += iCount;
			PRO_dTotalOffSet += dOffSet * iCount;
		}
		public int timeOffsets()
		{
			return (PRO_iTimeOffSets);
		}
		public double timeOffset()
		{
			if (PRO_iTimeOffSets > 0)
				return (PRO_dTotalOffSet / PRO_iTimeOffSets);
			return (0.0);
		}
		/// <summary>
		/// With no filter, every attempt is traced. With count 2 and batch 10, attempts whose
		/// remainder mod 10 is 0, 1 or 2 return true and the rest return false.
		/// </summary>
		protected internal bool inRecoverTrace()
		{
			if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0)
				return (true);
			if (PRO_iRecoverAttempts % PRO_iRecoverTraceBatch <= PRO_iRecoverTrace)
				return (true);
			return (false);
		}
		/// <summary>
		/// With count 2 and batch 10, attempts whose remainder is 0 or 1 restore the trace
		/// variables; other attempts mark them disabled until unsetTraceEnv restores them.
		/// </summary>
		protected internal void setTraceEnv()
		{
			if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0)
				return;
			if (PRO_iRecoverAttempts % PRO_iRecoverTraceBatch < PRO_iRecoverTrace)
			{
				resetTraceEnv("MML_TRACE_BLACK_LISTING");
				resetTraceEnv("MML_TRACE_RESOLVER");
				resetTraceEnv("MML_TRACE_HOSTNAME");
				resetTraceEnv("MML_TRACE_DNS");
				resetTraceEnv("MML_TRACE_CERT_VALIDATION");
				resetTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
				resetTraceEnv("MML_TRACE_CHANNEL_EVENT");
			}
			else
			{
				clearTraceEnv("MML_TRACE_BLACK_LISTING");
				clearTraceEnv("MML_TRACE_RESOLVER");
				clearTraceEnv("MML_TRACE_HOSTNAME");
				clearTraceEnv("MML_TRACE_DNS");
				clearTraceEnv("MML_TRACE_CERT_VALIDATION");
				clearTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
				clearTraceEnv("MML_TRACE_CHANNEL_EVENT");
			}
		}
		protected void unsetTraceEnv()
		{
			resetTraceEnv("MML_TRACE_BLACK_LISTING");
			resetTraceEnv("MML_TRACE_RESOLVER");
			resetTraceEnv("MML_TRACE_HOSTNAME");
			resetTraceEnv("MML_TRACE_DNS");
			resetTraceEnv("MML_TRACE_CERT_VALIDATION");
			resetTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
			resetTraceEnv("MML_TRACE_CHANNEL_EVENT");
		}
		/// <summary>
		/// Turns "yes_disabled" back into "yes" and "no_disabled" back into "no". A missing
		/// variable or any other value is left as it is.
		/// </summary>
		protected void resetTraceEnv(String sEnv)
		{
			String sValue = OMMisc.OMgetEnv(PRO_sEnvKey, sEnv);
			if (sValue == null)
				return;
			if (sValue.CompareTo("yes_disabled") == 0)
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "yes");
			else if (sValue.CompareTo("no_disabled") == 0)
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "no");
		}
		/// <summary>
		/// Turns "yes" into "yes_disabled" and "no" into "no_disabled", so resetTraceEnv can
		/// restore exactly the earlier value.
		/// </summary>
		protected void clearTraceEnv(String sEnv)
		{
			String sValue = OMMisc.OMgetEnv(PRO_sEnvKey, sEnv);
			if (sValue == null)
				return;
			if (sValue.CompareTo("yes") == 0)
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "yes_disabled");
			else if (sValue.CompareTo("no") == 0)
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "no_disabled");
		}
		/// <summary>
		/// For channel "ch" and device "dev", the transport name is "ch=&gt;dev". An out-of-range
		/// index becomes error 11 instead of a runtime exception.
		/// </summary>
		protected internal virtual String getTransport(int iIndex)
		{
			try
			{
				return (PRO_sChannel + "=>" + (String)PRO_oPhysDvList[iIndex]);
			}
			catch (IndexOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getTransport");
			}
			catch (ArgumentOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getTransport");
			}
		}
		protected internal virtual String getPhysicalDevice(int iIndex)
		{
			try
			{
				return ((String)PRO_oPhysDvList[iIndex]);
			}
			catch (IndexOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getPhysicalDevice");
			}
			catch (ArgumentOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getPhysicalDevice");
			}
		}
		/// <summary>
		/// Fetches the named callback object and rejects it with error 6 unless its type matches
		/// iType, then attaches the verse as its controller.
		/// </summary>
		protected internal virtual OMStdCB createCB(String sEnc, String sCallback, int iType)
		{
			OMStdCB oCb = (OMStdCB)PRO_oVerse.OMgetCallbackEnc(sEnc).OMgetObject(sCallback);
			if (oCb.OMgetType() != iType)
				throw OMErrors.OMcreate(6, this, "createCallback");
			oCb.OMsetController(PRO_oVerse);
			return (oCb);
		}
		/// <summary>
		/// Clears the recovery state before removing the timer, so the channel counts as closed
		/// even if removal throws.
		/// </summary>
		protected internal virtual void extinguishRcvryTimer(String sTimer)
		{
			PRO_sRecoveryTimer = null;
			PRO_bInRecovery = false;
			extinguishTimer(sTimer);
		}
		/// <summary>
		/// A timer the verse no longer knows is skipped. Otherwise disable, close and remove each
		/// ignore the listed error codes, so repeated teardown does not fail.
		/// </summary>
		protected internal virtual void extinguishTimer(String sTimer)
		{
			if (PRO_oVerse.OMgetDeviceInState(sTimer, 8, 1, false) == null)
				return;
			try
			{
				PRO_oVerse.OMdisableTimer(sTimer);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null Argument
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
			try
			{
				PRO_oVerse.OMcloseTimer(sTimer);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 9 == Device is active
				if (iError != 8 && iError != 7 && iError != 9 && iError != 11)
					throw oException;
			}
			try
			{
				PRO_oVerse.OMremoveTimer(sTimer);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 7 == No such device
				// 11 == Null Argument
				// 9 == Device is active
				if (iError != 7 && iError != 11 && iError != 9)
					throw oException;
			}
		}
		protected internal virtual void disableAndStopQueue()
		{
			try
			{
				PRO_oVerse.OMdisableQueue(PRO_sQueue);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
			try
			{
				PRO_oVerse.OMcloseQueue(PRO_sQueue);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
		}
		/// <summary>
		/// Stops output before input and then closes the client. The finally block always resets
		/// the current transport, device index and suspension, shuts down the queue and counts the
		/// close, even if a step threw.
		/// </summary>
		protected internal virtual void disableAndStopClient()
		{
			try
			{
				PRO_oVerse.OMdisableOutput(PRO_sCurTransport);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
			try
			{
				PRO_oVerse.OMdisableInput(PRO_sCurTransport);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
			try
			{
				PRO_oVerse.OMcloseClient(PRO_sCurTransport);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
			finally
			{
				PRO_sCurTransport = null;
				PRO_sCurPhysDv = null;
				PRO_iCurDv = 0;
				PRO_bSuspended = false;
				if (PRO_bQueued)
					disableAndStopQueue();
				PRO_lChCloseCount = PRO_lChCloseCount + 1;
			}
		}
		protected internal virtual void disableInput()
		{
			try
			{
				PRO_oVerse.OMdisableInput(PRO_sCurTransport);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
		}
		protected internal virtual void enableInput()
		{
			try
			{
				PRO_oVerse.OMenableInput(PRO_sCurTransport);
			}
			catch (OMException oException)
			{
				int iError = oException.OMgetLastError();
				// NOTE Error 8 == Device not in requisite state
				// 7 == No such device
				// 11 == Null device
				if (iError != 8 && iError != 7 && iError != 11)
					throw oException;
			}
		}
		/// <summary>
		/// Deletes the disk store if there is one and always clears the reference, so the next
		/// queueToDisk starts a fresh store.
		/// </summary>
		protected internal void deleteStore()
		{
			if (PRO_oMsgStore != null)
				PRO_oMsgStore.OMdelete();
			PRO_oMsgStore = null;
		}
		/// <summary>
		/// Registers every callback name the channel refers to, including the timer callbacks used
		/// by addTimer, enableHeartbeat and the metrics timer.
		/// </summary>
		protected internal virtual void addCallbacks(OMEnc oCallbackEnc)
		{
			addIfAbsent(oCallbackEnc, "omnechannel_finish_open_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_queue_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_salvager_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_start_close_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_stream_callback");
			addIfAbsent(oCallbackEnc, METRICS_TIMER_CB);
			addIfAbsent(oCallbackEnc, HEARTBEAT_TIMER_CB);
			addIfAbsent(oCallbackEnc, USER_TIMER_CB);
			addIfAbsent(oCallbackEnc, "ZenberixChannelRqRpCB");
		}
		protected internal virtual void addPages(OMEnc oPageEnc)
		{
			addIfAbsent(oPageEnc, "display_channel_info");
			addIfAbsent(oPageEnc, "display_channel_meters");
			addIfAbsent(oPageEnc, "display_channel_rates");
			addIfAbsent(oPageEnc, "reset_channel_meters");
			addIfAbsent(oPageEnc, "display_open_messages");
			addIfAbsent(oPageEnc, "display_close_messages");
			addIfAbsent(oPageEnc, "open_channel");
			addIfAbsent(oPageEnc, "close_channel");
			addIfAbsent(oPageEnc, "add_channel_transport");
			addIfAbsent(oPageEnc, "remove_channel_transport");
			addIfAbsent(oPageEnc, "change_channel_recover_frequency");
			addIfAbsent(oPageEnc, "change_channel_init_recover_frequency");
			addIfAbsent(oPageEnc, "enable_channel_throttling");
			addIfAbsent(oPageEnc, "disable_channel_throttling");
			addIfAbsent(oPageEnc, "suspend_channel_input");
			addIfAbsent(oPageEnc, "resume_channel_input");
			addIfAbsent(oPageEnc, "clear_open_messages");
			addIfAbsent(oPageEnc, "clear_close_messages");
			addIfAbsent(oPageEnc, "enable_channel_broadcast");
			addIfAbsent(oPageEnc, "disable_channel_broadcast");
			addIfAbsent(oPageEnc, "set_input_clone");
			addIfAbsent(oPageEnc, "set_output_clone");
			addIfAbsent(oPageEnc, "unset_input_clone");
			addIfAbsent(oPageEnc, "unset_output_clone");
			addIfAbsent(oPageEnc, "send_channel_data");
			addIfAbsent(oPageEnc, "enable_channel_heartbeat");
			addIfAbsent(oPageEnc, "disable_channel_heartbeat");
			addIfAbsent(oPageEnc, "set_heartbeat_request");
			addIfAbsent(oPageEnc, "set_channel_enc");
			addIfAbsent(oPageEnc, "unset_channel_enc");
			addIfAbsent(oPageEnc, "send_self_data");
			addIfAbsent(oPageEnc, "enable_tracing_channel_meters");
			addIfAbsent(oPageEnc, "disable_tracing_channel_meters");
			addIfAbsent(oPageEnc, "set_channel_recovery_trace");
			addIfAbsent(oPageEnc, "clear_channel_recovery_trace");
			addIfAbsent(oPageEnc, "set_channel_env_key");
			addIfAbsent(oPageEnc, "set_channel_high_watermark_bytes");
			addIfAbsent(oPageEnc, "set_channel_low_watermark_bytes");
			addIfAbsent(oPageEnc, "set_channel_high_watermark_msgs");
			addIfAbsent(oPageEnc, "set_channel_low_watermark_msgs");
		}
		/// <summary>
		/// Only error 8 from OMaddPageRef is swallowed; any other error propagates to the caller.
		/// </summary>
		protected internal void addIfAbsent(OMEnc oEnc, String sLexRef)
		{
			try
			{
				oEnc.OMaddPageRef(sLexRef);
			}
			catch (OMException oException)
			{
				if (oException.OMgetLastError() != 8)
					throw oException;
			}
		}
		/// <summary>
		/// Measures the written message into the open or close meters, keeps it in the matching
		/// list and appends its bytes to the matching buffer. Open messages are also sent straight
		/// away when the channel is open, with send failures ignored.
		/// </summary>
		protected internal virtual void addInitMsg(OMNM oNm, int iWhen)
		{
			OMByteBuffer oBuf = new OMByteBuffer();
			OMMessage oMsg = oNm.OMwriteMsg();
			if (iWhen == EV_OPEN)
				measure(oMsg, PRO_oOpenMeters);
			else
				measure(oMsg, PRO_oCloseMeters);
			oBuf.OMappend(oMsg.OMgetBuffer());
			if (iWhen == EV_OPEN)
			{
				PRO_oOpenMsgList.Add(oMsg);
				PRO_oOpenBuffer.OMappend(oBuf);
				if (PRO_sCurTransport != null)
				{
					try
					{
						sendMsg(new OMNM(oMsg));
					}
					catch (OMException) {}
				}
			}
			else if (iWhen == EV_CLOSE)
			{
				PRO_oCloseMsgList.Add(oMsg);
				PRO_oCloseBuffer.OMappend(oBuf);
			}
		}
		/// <summary>
		/// Applies the same field-based classification as sendMsg to each step of the message, but
		/// updates only the one meters object passed in.
		/// </summary>
		protected internal void measure(OMMessage oMsg, ZenberixChannelMeters oMeters)
		{
			OMNM oNm = new OMNM(oMsg);
			for (bool b = oNm.OMfirst();b;b = oNm.OMnext())
			{
				long lLen = oNm.OMgetCurMsgLen();
				if (lLen > oMeters.getLargestMsgSent())
					oMeters.setLargestMsgSent(lLen);
				if (oNm.OMgetFieldCount(32767) > 0)
				{
					oMeters.incRpsSent();
				}
				else if (oNm.OMgetFieldCount(0) > 0)
				{
					if (oNm.OMgetDataItem(0, 0) != null)
						oMeters.incRqsSent();
					else
						oMeters.incImplicitRqsSent();
				}
				else
				{
					oMeters.incElseSent();
					if (oNm.OMgetNumberOfFields() == 0)
						oMeters.incEmptySent();
				}
				oMeters.incMsgsSent();
				oMeters.OMincBytesSent(lLen);
			}
		}
		/// <summary>
		/// PRO_iWhere holds iWhere only while the listener runs, which blocks openChannel and
		/// closeChannel inside it. Listener exceptions are swallowed, and the finally block resets
		/// the value to EV_ELSEWHERE.
		/// </summary>
		protected internal void notifyCaller(String sDevice, int iWhere, int iEvent)
		{
			if (PRO_oConnectionListener == null)
				return;
			PRO_iWhere = iWhere;
			try
			{
				PRO_oConnectionListener.statusChange(new OMConnectionEvent(sDevice, iEvent));
			}
			catch (Exception) {}
			finally
			{
				PRO_iWhere = 0;
			}
		}
		protected internal OMQueueMeters getQueueMeters()
		{
			if (PRO_sQueue == null)
				throw OMErrors.OMcreate(11, this, "getQueueMeters");
			return ((OMQueueDeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sQueue, 8, 4, false)).OMgetQueueMeters();
		}
		/// <summary>
		/// The disk store is created on first use with a name like "ch_data_queue_0". Records are
		/// numbered from PRO_lRecNum, and the redirect flag is set so fillQueue knows there is data
		/// to move back.
		/// </summary>
		protected internal void queueToDisk(OMMessage oMsg)
		{
			if (PRO_oMsgStore == null)
			{
				PRO_oMsgStore = new OMMsgStore(PRO_sChannel + "_data_queue_" + Convert.ToString(PRO_lDataQueueNum++));
			}
			PRO_oMsgStore.OMputRec(PRO_lRecNum, oMsg.OMgetBuffer());
			PRO_lRecNum++;
			PRO_bRedirect = true;
		}
		/// <summary>
		/// Moves stored records back onto the queue until the bytes moved reach PRO_lDiskThreshold,
		/// then copies any remainder into a new store numbered from 0. For example, with threshold
		/// 1000 and four 400-byte records, the third brings the total to 1200 and stops the loop;
		/// the fourth becomes record 0 of the new store.
		/// </summary>
		protected internal void fillQueue()
		{
			OMMsgStore oTStore = null;
			if (!PRO_bRedirect || PRO_oMsgStore == null)
				return;
			long lCount = PRO_oMsgStore.OMgetMeters().OMgetStores();
			long lReenqueued = 0, lMemUsed = 0;
			OMMsgStoreEntry oRec;
			oRec = PRO_oMsgStore.OMgetFirstRec();
			while (oRec != null)
			{
				OMMessage oMsg = new OMMessage(oRec.OMgetBuf(), true);
				lMemUsed += oMsg.OMgetMsgLen();
				PRO_oVerse.OMaddToQueue(PRO_sQueue, oMsg);
				lReenqueued++;
				if (lMemUsed >= PRO_lDiskThreshold)
					break;
				oRec = PRO_oMsgStore.OMgetNextRec();
			}
			PRO_lRecNum = 0;
			if (lReenqueued < lCount)
			{
				oTStore = new OMMsgStore(PRO_sChannel + "_data_queue_" + Convert.ToString(PRO_lDataQueueNum++));
				while ((oRec = PRO_oMsgStore.OMgetNextRec()) != null)
				{
					oTStore.OMputRec(PRO_lRecNum, oRec.OMgetBuf());
					PRO_lRecNum++;
				}
				PRO_oMsgStore.OMdelete();
				PRO_oMsgStore = oTStore;
			}
			else
			{
				PRO_oMsgStore.OMreset();
				PRO_bRedirect = false;
			}
		}
	~ZenberixChannel()
	{
		Finalizer();
	}
	
	/// <summary>
	/// Runs clean from the finalizer and ignores every exception, since a finalizer cannot report
	/// them. PRO_bCleaned makes this a no-op after an explicit clean.
	/// </summary>
	protected internal virtual void Finalizer()
	{
		try
		{
			clean();
		}
		catch (System.Exception )
		{
		}
	}
	}
}
