using System;
using System.Threading;

namespace com.prideren.zenberix.om
{
	/// <summary> OMDeviceInfo: the state the verse keeps for each of its devices.</summary>
	internal class OMDeviceInfo : OMPrimal
	{
		/* device types */
		public const int OMTIMER = 1;
		public const int OMIO = 2;
		public const int OMCONNECTOR = 3;
		public const int OMQUEUE = 4;
		public const int OMEXTERNALIO = 5;

		/* OMgetDeviceInState arguments */
		public const int OMopenFlag = 8;
		public const int OMcallbackFlag = 6;
		public const int OMqueueFlag = 4;
		public const int OMOpenedFlag = 5;

		protected internal string PRO_sDeviceName;
		protected internal string PRO_sPhysicalName;
		protected internal string PRO_sRelatedDevice;
		protected internal string PRO_sEnvKey;
		protected internal string PRO_sAka;
		protected internal string PRO_sCategory;
		protected internal string PRO_sGroupName;
		protected internal string PRO_sSalvager;
		protected internal int PRO_iType;
		protected internal int PRO_iState;
		protected internal int PRO_iOpenCount;
		protected internal int PRO_iCloseCount;
		protected internal int PRO_iHandler;
		protected internal bool PRO_bEnableRecovery;
		protected internal bool PRO_bRecoveryFlag;
		protected internal OMCallback PRO_oCallback;
		protected internal OMOpenCloseCallback PRO_oFinishOpen;
		protected internal OMOpenCloseCallback PRO_oStartClose;
		protected internal OMOpenCloseCallback PRO_oEndNotifier;
		protected internal object PRO_oContext;
		protected internal OMNotifier PRO_oController;
		protected internal OMStatus PRO_oStatus;
		protected internal OMDeviceMeters PRO_oDeviceMeters;

		private object PRI_oStateLock = new object();
		private bool PRI_bStateLocked;

		protected internal OMDeviceInfo(string sDeviceName, string sPhysicalName, string sRelatedDevice, string sEnvKey, int iType, OMCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, object oContext, OMNotifier oController)
		{
			if (sDeviceName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMDeviceInfo");
			}
			PRO_sDeviceName = sDeviceName;
			PRO_sPhysicalName = sPhysicalName;
			PRO_sRelatedDevice = sRelatedDevice;
			PRO_sEnvKey = sEnvKey;
			PRO_iType = iType;
			PRO_oCallback = oCallback;
			PRO_oFinishOpen = oFinishOpen;
			PRO_oStartClose = oStartClose;
			PRO_oContext = oContext;
			PRO_oController = oController;
			PRO_iState = OMStatus.DEVICE_CLOSED;
			PRO_bEnableRecovery = true;
		}

		/* identity */
		public virtual string OMgetDeviceName() { return PRO_sDeviceName; }
		public virtual string OMgetPhysicalName() { return PRO_sPhysicalName; }
		public virtual string OMgetRelatedDevice() { return PRO_sRelatedDevice; }
		public virtual void OMsetRelatedDevice(string sRelatedDevice) { PRO_sRelatedDevice = sRelatedDevice; }
		public virtual string OMgetEnvKey() { return PRO_sEnvKey; }
		public virtual string OMgetAka() { return PRO_sAka; }
		public virtual void OMsetAka(string sAka) { PRO_sAka = sAka; }
		public virtual string OMgetCategory() { return PRO_sCategory; }
		public virtual void OMsetCategory(string sCategory) { PRO_sCategory = sCategory; }
		public virtual string OMgetGroupName() { return PRO_sGroupName; }
		public virtual void OMsetGroupName(string sGroupName) { PRO_sGroupName = sGroupName; }
		public virtual string OMgetSalvager() { return PRO_sSalvager; }
		public virtual int OMgetType() { return PRO_iType; }

		/* callbacks */
		public virtual OMCallback OMgetCallback() { return PRO_oCallback; }
		public virtual OMOpenCloseCallback OMgetFinishOpen() { return PRO_oFinishOpen; }
		public virtual OMOpenCloseCallback OMgetStartClose() { return PRO_oStartClose; }
		public virtual OMOpenCloseCallback OMgetEndNotifier() { return PRO_oEndNotifier; }
		public virtual object OMgetContext() { return PRO_oContext; }
		public virtual OMNotifier OMgetController() { return PRO_oController; }

		/* state */
		public virtual int OMgetState()
		{
			lock (PRI_oStateLock)
			{
				return PRO_iState;
			}
		}

		public virtual void OMsetState(int iState)
		{
			lock (PRI_oStateLock)
			{
				PRO_iState = iState;
			}
		}

		/// <summary> Serializes the verse's state changes of this device (not reentrant, may be released by another thread).</summary>
		public virtual void OMlockState()
		{
			lock (PRI_oStateLock)
			{
				while (PRI_bStateLocked)
				{
					Monitor.Wait(PRI_oStateLock);
				}
				PRI_bStateLocked = true;
			}
		}

		public virtual void OMunlockState()
		{
			lock (PRI_oStateLock)
			{
				PRI_bStateLocked = false;
				Monitor.PulseAll(PRI_oStateLock);
			}
		}

		/* counters */
		public virtual int OMgetOpenCount() { return PRO_iOpenCount; }
		public virtual void OMincOpenCount() { lock (PRI_oStateLock) { PRO_iOpenCount++; } }
		public virtual int OMgetCloseCount() { return PRO_iCloseCount; }
		public virtual void OMincCloseCount() { lock (PRI_oStateLock) { PRO_iCloseCount++; } }

		/* recovery */
		public virtual bool OMgetEnableRecovery() { return PRO_bEnableRecovery; }
		public virtual void OMsetEnableRecovery() { PRO_bEnableRecovery = true; }
		public virtual void OMclearEnableRecovery() { PRO_bEnableRecovery = false; }
		public virtual bool OMgetRecoveryFlag() { return PRO_bRecoveryFlag; }
		public virtual void OMsetRecoveryFlag() { PRO_bRecoveryFlag = true; }
		public virtual void OMclearRecoveryFlag() { PRO_bRecoveryFlag = false; }

		/* handler thread */
		public virtual void OMsetHandler(int iHandler) { PRO_iHandler = iHandler; }
		public virtual bool OMisHandler() { return PRO_iHandler == Thread.CurrentThread.GetHashCode(); }

		/* device, status and meters */
		public virtual OMDevice OMgetDevice() { return null; }
		public virtual OMStatus OMgetStatus() { return PRO_oStatus; }
		public virtual void OMsetStatus(OMStatus oStatus) { PRO_oStatus = oStatus; }
		public virtual OMDeviceMeters OMgetDeviceMeters() { return PRO_oDeviceMeters; }
		public virtual void OMsetDeviceMeters(OMDeviceMeters oMeters) { PRO_oDeviceMeters = oMeters; }

		public virtual bool OMisDeviceEnabled()
		{
			OMStatus oStatus = OMgetStatus();
			return oStatus != null && oStatus.OMisEnabled();
		}

		public virtual void OMenableDevice()
		{
			checkDevice("OMenableDevice").OMenable();
		}

		public virtual void OMdisableDevice()
		{
			checkDevice("OMdisableDevice").OMdisable();
		}

		public virtual void OMcloseDevice()
		{
			checkDevice("OMcloseDevice").OMclose();
		}

		/// <summary> Forgets the device after it has gone away.</summary>
		public virtual void OMclear()
		{
			PRO_oStatus = null;
			PRO_oDeviceMeters = null;
		}

		protected internal virtual OMDevice checkDevice(string sMethod)
		{
			OMDevice oDevice = OMgetDevice();
			if (oDevice == null)
			{
				throw OMErrors.OMcreate(11, this, sMethod);
			}
			return oDevice;
		}

		public override string ToString()
		{
			return PRO_sDeviceName;
		}
	}
}
