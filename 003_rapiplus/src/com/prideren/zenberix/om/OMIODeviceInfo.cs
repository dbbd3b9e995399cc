using System;
using System.Threading;

namespace com.prideren.zenberix.om
{
	/// <summary> OMIODeviceInfo: the verse's state of a client, server or file device.</summary>
	internal class OMIODeviceInfo : OMDeviceInfo
	{
		/* IO types */
		public const int OMCLIENT = 1;
		public const int OMSERVER = 2;
		public const int OMINPUTFILE = 3;
		public const int OMOUTPUTFILE = 4;

		/* states (the values of OMStatus) */
		public const int OM_Pending = OMStatus.DEVICE_CLOSED;
		public const int OM_Logging_in = OMStatus.DEVICE_OPEN_IN_PROGRESS;
		public const int OM_Initializing = OMStatus.DEVICE_FINISH_OPEN_IN_PROGRESS;
		public const int OM_Active = OMStatus.DEVICE_OPEN;
		public const int OM_Suspending = OMStatus.DEVICE_START_CLOSE_IN_PROGRESS;
		public const int OM_Closing = OMStatus.DEVICE_CLOSE_IN_PROGRESS;

		protected internal string PRO_sProxyAddr;
		protected internal string PRO_sRecoverDevice;
		protected internal bool PRO_bBroadcast;
		protected internal int PRO_iIOType;
		protected internal long PRO_lRecoverFrequency;
		protected internal ThreadPriority PRO_iPriority;
		protected internal int PRO_iProtocol;
		protected internal int PRO_iEncoding;
		protected internal bool PRO_bInputRcvry;
		protected internal bool PRO_bOutputRcvry;
		protected internal int PRO_iInputHandler;
		protected internal int PRO_iOutputHandler;
		protected internal OMIODevice PRO_oIODevice;
		protected internal OMStatus PRO_oInputStatus;
		protected internal OMStatus PRO_oOutputStatus;
		protected internal OMStreamMeters PRO_oStreamMeters;
		protected internal OMStreamMeters PRO_oLifeTimeMeters;
		protected internal OMByteBuffer PRO_oOutputBuffer;
		/* clock differences reported by the resolver */
		protected internal int PRO_iTimeOffSets;
		protected internal double PRO_dTimeOffSet;

		protected internal OMIODeviceInfo(string sDeviceName, string sPhysicalName, string sProxyAddr, string sRelatedDevice, bool bBroadcast, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, OMOpenCloseCallback oEndNotifier, string sSalvager, string sEnvKey, object oContext, int iIOType, long lRecoverFrequency, string sRecoverDevice, ZENBERIXVerse oController, ThreadPriority iPriority, int iProtocol, int iEncoding)
			: base(sDeviceName, sPhysicalName, sRelatedDevice, sEnvKey, OMIO, oCallback, oFinishOpen, oStartClose, oContext, oController)
		{
			PRO_sProxyAddr = sProxyAddr;
			PRO_bBroadcast = bBroadcast;
			PRO_oEndNotifier = oEndNotifier;
			PRO_sSalvager = sSalvager;
			PRO_iIOType = iIOType;
			PRO_lRecoverFrequency = lRecoverFrequency;
			PRO_sRecoverDevice = sRecoverDevice;
			PRO_iPriority = iPriority;
			PRO_iProtocol = iProtocol;
			PRO_iEncoding = iEncoding;
		}

		public virtual int OMgetIOType() { return PRO_iIOType; }
		public virtual string OMgetProxy() { return PRO_sProxyAddr; }
		public virtual ThreadPriority OMgetPriority() { return PRO_iPriority; }
		public virtual int OMgetProtocol() { return PRO_iProtocol; }
		public virtual int OMgetEncoding() { return PRO_iEncoding; }
		public virtual long OMgetRecoverFrequency() { return PRO_lRecoverFrequency; }
		public virtual void OMsetRecoverFrequency(long lFrequency) { PRO_lRecoverFrequency = lFrequency; }
		public virtual string OMgetRecoverDevice() { return PRO_sRecoverDevice; }
		public virtual void OMsetRecoverDevice(string sDevice) { PRO_sRecoverDevice = sDevice; }
		public virtual int OMtimeOffsets() { return PRO_iTimeOffSets; }
		public virtual double OMtimeOffset() { return PRO_dTimeOffSet; }

		/* broadcasting */
		public virtual bool OMgetBroadcastFlag() { return PRO_bBroadcast; }
		public virtual void OMsetBroadcastFlag() { PRO_bBroadcast = true; }
		public virtual void OMclearBroadcastFlag() { PRO_bBroadcast = false; }

		/* recovery of the input/output enabling after a reopen */
		public virtual bool OMgetInputRcvry() { return PRO_bInputRcvry; }
		public virtual void OMsetInputRcvry(bool bRcvry) { PRO_bInputRcvry = bRcvry; }
		public virtual bool OMgetOutputRcvry() { return PRO_bOutputRcvry; }
		public virtual void OMsetOutputRcvry(bool bRcvry) { PRO_bOutputRcvry = bRcvry; }

		/* handler threads */
		public virtual void OMsetInputHandler(int iHandler) { PRO_iInputHandler = iHandler; }
		public virtual bool OMisInputHandler() { return PRO_iInputHandler == Thread.CurrentThread.GetHashCode(); }
		public virtual void OMsetOutputHandler(int iHandler) { PRO_iOutputHandler = iHandler; }
		public virtual bool OMisOutputHandler() { return PRO_iOutputHandler == Thread.CurrentThread.GetHashCode(); }

		/* device, status, meters and buffers */
		public virtual OMIODevice OMgetIODevice() { return checkIODevice("OMgetIODevice"); }
		public virtual void OMsetDevice(OMIODevice oDevice) { PRO_oIODevice = oDevice; }
		public virtual OMStatus OMgetInputStatus() { return PRO_oInputStatus; }
		public virtual void OMsetInputStatus(OMStatus oStatus) { PRO_oInputStatus = oStatus; }
		public virtual OMStatus OMgetOutputStatus() { return PRO_oOutputStatus; }
		public virtual void OMsetOutputStatus(OMStatus oStatus) { PRO_oOutputStatus = oStatus; }
		public virtual OMStreamMeters OMgetStreamMeters() { return PRO_oStreamMeters; }
		public virtual void OMsetStreamMeters(OMStreamMeters oMeters) { PRO_oStreamMeters = oMeters; }
		public virtual OMStreamMeters OMgetLifeTimeMeters() { return PRO_oLifeTimeMeters; }
		public virtual void OMsetLifeTimeMeters(OMStreamMeters oMeters) { PRO_oLifeTimeMeters = oMeters; }
		public virtual void OMsetOutputBuffer(OMByteBuffer oBuffer) { PRO_oOutputBuffer = oBuffer; }

		public virtual bool OMisInputEnabled()
		{
			OMStatus oStatus = PRO_oInputStatus;
			return oStatus != null && oStatus.OMisEnabled();
		}

		public virtual bool OMisOutputEnabled()
		{
			OMStatus oStatus = PRO_oOutputStatus;
			return oStatus != null && oStatus.OMisEnabled();
		}

		public virtual void OMenableInput() { checkIODevice("OMenableInput").OMenableInput(); }
		public virtual void OMdisableInput() { checkIODevice("OMdisableInput").OMdisableInput(); }
		public virtual void OMenableOutput() { checkIODevice("OMenableOutput").OMenableOutput(); }
		public virtual void OMdisableOutput() { checkIODevice("OMdisableOutput").OMdisableOutput(); }

		public override bool OMisDeviceEnabled()
		{
			return OMisInputEnabled() || OMisOutputEnabled();
		}

		public override void OMcloseDevice()
		{
			checkIODevice("OMcloseDevice").OMcloseIO(this, OMgetStartClose(), OMgetContext());
		}

		public override void OMclear()
		{
			PRO_oIODevice = null;
			PRO_oInputStatus = null;
			PRO_oOutputStatus = null;
			PRO_oStreamMeters = null;
			PRO_oLifeTimeMeters = null;
			PRO_oOutputBuffer = null;
			base.OMclear();
		}

		protected internal virtual OMIODevice checkIODevice(string sMethod)
		{
			OMIODevice oDevice = PRO_oIODevice;
			if (oDevice == null)
			{
				throw OMErrors.OMcreate(11, this, sMethod);
			}
			return oDevice;
		}
	}
}
