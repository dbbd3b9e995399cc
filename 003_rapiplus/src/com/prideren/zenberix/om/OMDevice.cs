using System;
using System.Threading;

namespace com.prideren.zenberix.om
{
    abstract class OMDevice : OMPrimal
    {
    public const int DEVICE_CALLBACK = 1, DEVICE_IO = 2, DEVICE_CONNECTOR = 3, DEVICE_STD = 4;
	/*
	* Class OMDevice
	*/

	/* CLASS VARIABLE DECLARATIONS */

		/* thread */
		protected internal System.Threading.Thread PRO_oThread;

		/* device name */
		protected internal System.String PRO_sDeviceName;

		/* callback */
		protected internal OMCallback PRO_oCallback;

		/* context */
		protected internal System.Object PRO_oContext;

		/* status */
		protected internal OMStatus PRO_oStatus;

		/* channel meters */
		protected internal OMDeviceMeters PRO_oMeters;

		/* controller */
		protected internal OMNotifier PRO_oController;

		/* channel info */
		protected internal OMDeviceInfo PRO_oDeviceInfo;

		/* flag */
		protected internal bool PRO_bOkToRun;

		/* flag */
		protected internal bool PRO_bEnabled;

		/* flag */
		protected internal bool PRO_bLockClose;

		/* enabler */
		protected internal OMRendezvous PRO_oEnabler;

		/* lock */
		protected internal OMRendezvous PRO_oLock;

		/* rendezvous for closing the channel */
		protected internal OMRendezvous PRO_oCoupDeGrace;

		/* exception */
		protected internal OMException PRO_oEx;

		/* one pass of the event loop */
		public abstract void OMrun();

	/* CONSTRUCTORS */

		protected internal OMDevice()
		{
			PRO_oEnabler = new OMRendezvous();
			PRO_oCoupDeGrace = new OMRendezvous();

			PRO_oStatus = new OMStatus();
			PRO_oMeters = new OMDeviceMeters();

			PRO_bOkToRun = false;
			PRO_bEnabled = false;
			PRO_bLockClose = true;
		}

		protected internal OMDevice(System.String sDeviceName, OMStatus oStatus, OMNotifier oController, OMDeviceInfo oDeviceInfo, OMRendezvous oLock, bool bLockClose)
		{
			setDeviceName(sDeviceName);
			setStatus(oStatus);
			setController(oController);
			setDeviceInfo(oDeviceInfo);
			PRO_oEnabler = new OMRendezvous();
			PRO_oCoupDeGrace = new OMRendezvous();
			PRO_oLock = oLock;
			PRO_oMeters = new OMDeviceMeters();
			PRO_bOkToRun = false;
			PRO_bEnabled = false;
			PRO_bLockClose = bLockClose;
		}

		protected internal OMDevice(System.String sDeviceName, OMCallback oCallback, System.Object oContext, OMNotifier oController, OMDeviceInfo oDeviceInfo, OMRendezvous oLock, bool bLockClose)
		{
			setDeviceName(sDeviceName);
			setCallback(oCallback);
			setContext(oContext);
			setController(oController);
			setDeviceInfo(oDeviceInfo);
			PRO_oEnabler = new OMRendezvous();
			PRO_oCoupDeGrace = new OMRendezvous();
			PRO_oLock = oLock;
			PRO_oMeters = new OMDeviceMeters();
			PRO_bOkToRun = false;
			PRO_bEnabled = false;
			PRO_bLockClose = bLockClose;
		}

		protected internal OMDevice(System.String sDeviceName, OMCallback oCallback, System.Object oContext, OMStatus oStatus, OMNotifier oController, OMDeviceInfo oDeviceInfo, OMRendezvous oLock, bool bLockClose)
		{
			setDeviceName(sDeviceName);
			setCallback(oCallback);
			setContext(oContext);
			setStatus(oStatus);
			setController(oController);
			setDeviceInfo(oDeviceInfo);
			PRO_oEnabler = new OMRendezvous();
			PRO_oCoupDeGrace = new OMRendezvous();
			PRO_oLock = oLock;
			PRO_oMeters = new OMDeviceMeters();
			PRO_bOkToRun = false;
			PRO_bEnabled = false;
			PRO_bLockClose = bLockClose;
		}

	/* PROTECTED INSTANCE METHODS */
		/* do nothing by default */
		protected virtual void  doOpen()
		{
		}

		/* do nothing by default */
		protected virtual void  doClose()
		{
		}

		/* do nothing by default */
		protected virtual void  doSignal()
		{
		}

	/* PROCESSING METHODS */

		/* run thread - for readers */
		public void Run()
		{
			/* ensure that only one thread is calling this method at any time */
			if (!PRO_oStatus.OMlock())
			{
				return ;
			}

			/* do not run if reader is in use or is being closed */
			int reader_status;
			reader_status = PRO_oStatus.OMgetState();

			/* indicate that okay to use OMrun routine and do other stuff */
			PRO_bOkToRun = true;

			if (reader_status == OMStatus.VALID_OPENING || reader_status == 4 || reader_status == 6 || reader_status == OMStatus.VALID_CLOSING || reader_status == OMStatus.VALID_OPENED)
			{
				PRO_oStatus.OMunlock();
				return ;
			}

			/* set handler */
			OMDeviceInfo info = OMgetDeviceInfo();
			if (info != null)
			{
				setHandler(info);
			}

			try
			{
				/* open, status*/
				try
				{
					PRO_oStatus.OMsetState(OMStatus.VALID_OPENING);
					doOpen();
					PRO_oStatus.OMsetState(OMStatus.VALID_OPENED);

					if (!PRO_oStatus.OMunlock())
					{
						PRO_oStatus.OMsetState(OMStatus.VALID_CLOSED);
						return ;
					}
				}
				catch (OMException e)
				{
					PRO_oStatus.OMsetState(OMStatus.VALID_CLOSED);
					PRO_oStatus.OMunlock();
					return ;
				}

				/* event loop */
				try
				{
					doSignal();
				}
				catch (OMException e)
				{
					PRO_oStatus.OMsetState(OMStatus.VALID_CLOSED);
					return ;
				}
				while (PRO_bOkToRun == true)
				{
					if (PRO_bEnabled == false)
					{
						PRO_oEnabler.OMsignalAndReset(1, false);
					}

					/* wait for responses from connector */
					OMrun();

					/* increment */
					if (PRO_bOkToRun == true)
					{
						PRO_oMeters.OMincSrvcCount();
					}
				}
			}
			catch (OMException e)
			{
				/* at this point, the connection has been cut off forcefully */
			}
			catch (System.SystemException rte)
			{
				OMMisc.OMlog(this + "(" + System.Threading.Thread.CurrentThread + ") RuntimeException : " + rte);
			}
			catch (System.Exception e)
			{
				OMMisc.OMlog(this + "(" + System.Threading.Thread.CurrentThread + ") Error : " + e);
			}

			/* remove device from global process group */
			OMMisc.OMremoveFromProcGroup(PRO_oThread);

			/* notify controller that channel has closed */
			info = OMgetDeviceInfo();
			OMNotifier controller = getController();
			bool reset = ((info != null) && checkHandler(info));

			if ((controller != null) & reset)
			{
				controller.OMpreNotify(OMgetDeviceName());
			}
			if (info != null)
			{
				if (reset)
				{
					/* set state to closed */
					try
					{
						info.OMsetState(OMStatus.VALID_CLOSED);
						PRO_oStatus.OMsetDisable();
					}
					catch (OMException e)
					{
					}
				}
			}
			if (PRO_bLockClose)
			{
				/* if number of us == number of them then signal everyone that channel is closed */
				PRO_oCoupDeGrace.OMsignal(0, 1, true);
			}
			if (PRO_bOkToRun == true)
			{
				/* this device was cut off without being closed */
				PRO_oMeters.OMincUnsrvcCount();

				if (reset && info.OMgetEnableRecovery())
				{
					info.OMsetRecoveryFlag();
				}

				if ((controller != null) & reset)
				{
					controller.OMpostNotify(OMgetDeviceName());
				}
			}
		}

		/* close device - for writers */
		public virtual void  OMclose()
		{
			int state = 8;

			/* ensure that only one thread is calling this method at any time */
			if (!PRO_oStatus.OMlock())
			{
				throw OMErrors.OMcreate(OMErrors.OM_LOCKERROR, this, "OMclose");
			}

			try
			{
				state = PRO_oStatus.OMgetState();

				/* cannot close if device is already closed */
				if (state == OMStatus.VALID_CLOSED)
				{
					/* error */
					throw OMErrors.OMcreate(OMErrors.OM_PROCESSERROR, this, "OMclose");
				}

				/* cannot close if device in any invalid state */
				if (state == OMStatus.VALID_CLOSING || state == OMStatus.VALID_OPENING || state == 4 ||
					state == 6)
				{
					throw OMErrors.OMcreate(OMErrors.OM_STATEINVALID, this, "OMclose");
				}

				/* set state to closing */
				PRO_oStatus.OMsetState(OMStatus.VALID_CLOSING);

				/* break out of the loop */
				PRO_bOkToRun = false;

				doClose();

				/* set state to closed - will be closed only AFTER thread has finished if reading device */
				PRO_oStatus.OMsetState(OMStatus.VALID_CLOSED);

				/* wait for reader to shut down before returning */
				if (PRO_bLockClose && Thread.CurrentThread.Equals(PRO_oThread) == false)
				{
					PRO_oCoupDeGrace.OMsignalTimed(1, -1, false, OMMisc.OMgetSynchTimeOut());
				}
			}
			catch (OMException e)
			{
				PRO_oStatus.OMsetState(state);
				throw OMErrors.OMappend(e, OMErrors.OM_CLOSEFAIL, this, "OMclose");
			}
			finally
			{
				PRO_oStatus.OMunlock();
			}
		}
	/* ACCESSOR METHODS */

		protected internal virtual void  setDeviceInfo(OMDeviceInfo oDeviceInfo)
		{
			PRO_oDeviceInfo = oDeviceInfo;
		}
		public virtual OMDeviceInfo OMgetDeviceInfo()
		{
			return PRO_oDeviceInfo;
		}

		protected internal virtual void  setController(OMNotifier oController)
		{
			PRO_oController = oController;
		}
		protected internal virtual OMNotifier getController()
		{
			return PRO_oController;
		}

		protected internal virtual void  setStatus(OMStatus oStatus)
		{
			if (oStatus == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLVALUE, this, "setStatus");
			}

			PRO_oStatus = oStatus;
		}
		public virtual OMStatus OMgetStatus()
		{
			return PRO_oStatus;
		}

		protected internal virtual void  setDeviceName(System.String sName)
		{
			if (sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLVALUE, this, "setDeviceName");
			}

			PRO_sDeviceName = sName;
		}
		public virtual System.String OMgetDeviceName()
		{
			return PRO_sDeviceName;
		}

		protected internal virtual void  setCallback(OMCallback oCallback)
		{
			if (oCallback == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLVALUE, this, "setCallback");
			}

			PRO_oCallback = oCallback;
		}
		public virtual OMCallback OMgetCallback()
		{
			return PRO_oCallback;
		}

		protected internal virtual void  setContext(System.Object oContext)
		{
			PRO_oContext = oContext;
		}
		public virtual System.Object OMgetContext()
		{
			return PRO_oContext;
		}

		public virtual void  OMenable()
		{
			/* ensure that only one thread is calling this method at any time */
			if (!PRO_oStatus.OMlock())
			{
				throw OMErrors.OMcreate(OMErrors.OM_LOCKERROR, this, "OMenable");
			}

			try
			{
				enable();
			}
			catch (OMException e)
			{
				throw e;
			}
			finally
			{
				if (!PRO_oStatus.OMunlock())
				{
					throw OMErrors.OMcreate(OMErrors.OM_LOCKERROR, this, "OMenable");
				}
			}
		}

		public virtual void  OMdisable()
		{
			/* ensure that only one thread is calling this method at any time */
			if (!PRO_oStatus.OMlock())
			{
				throw OMErrors.OMcreate(OMErrors.OM_LOCKERROR, this, "OMdisable");
			}

			try
			{
				disable();
			}
			catch (OMException e)
			{
				throw e;
			}
			finally
			{
				if (!PRO_oStatus.OMunlock())
				{
					throw OMErrors.OMcreate(OMErrors.OM_LOCKERROR, this, "OMdisable");
				}
			}
		}

		public virtual OMDeviceMeters OMgetDeviceMeters()
		{
			return PRO_oMeters;
		}

		protected internal virtual void  setDeviceMeters(OMDeviceMeters oMeters)
		{
			PRO_oMeters = oMeters;
		}

		public virtual void  OMresetDeviceMeters()
		{
			PRO_oMeters.OMreset();
		}

		protected internal virtual void  enable()
		{
			if (PRO_oStatus.OMisEnabled())
			{
				throw OMErrors.OMcreate(OMErrors.OM_PROCESSERROR, this, "enable");
			}

			PRO_oStatus.OMsetEnable();
			PRO_bEnabled = true;
			PRO_oEnabler.OMsignal(0, 1, true);
		}

		protected internal virtual void  enable_internal()
		{
			PRO_bEnabled = true;
			PRO_oEnabler.OMsignal(0, 1, true);
		}

		protected internal virtual void  disable()
		{
			if (!PRO_oStatus.OMisEnabled())
			{
				throw OMErrors.OMcreate(OMErrors.OM_PROCESSERROR, this, "disable");
			}

			PRO_oStatus.OMsetDisable();
			
			PRO_bEnabled = false;

		}

		protected internal virtual void  setHandler(OMDeviceInfo oDvInfo)
		{
			oDvInfo.OMsetHandler(Thread.CurrentThread.GetHashCode());
		}

		protected internal virtual bool checkHandler(OMDeviceInfo oDvInfo)
		{
			return oDvInfo.OMisHandler();
		}
	    public override System.String ToString()
		{
			return PRO_sDeviceName;
		}
	}
}
