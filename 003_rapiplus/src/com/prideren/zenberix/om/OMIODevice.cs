using System;

namespace com.prideren.zenberix.om
{
	
	/// <summary>
	/// Wraps an input device, an output device, or both, as picked by the type given at
	/// construction, and runs them through a shared open and close lifecycle. OMopenIO attaches
	/// meters and signals the rendezvous, runs the finish-open callback and marks the info Active.
	/// OMcloseIO runs the start-close callback and moves the info to Pending before the devices are
	/// closed. The remaining methods check the type and the device before delegating to it.
	/// </summary>
	internal class OMIODevice:OMPrimal, OMNotifier
	{
		
		/// <summary>
		/// Set only through setInputDevice and setOutputDevice, and set back to null by
		/// closeDevice, so a closed object needs its devices again before it can reopen.
		/// </summary>
		protected internal OMInputDevice PRO_oInputDevice;
		protected internal OMOutputDevice PRO_oOutputDevice;
		/// <summary>
		/// Each status object exists only for a direction the type includes, so for an OUTPUT
		/// device the input status stays null.
		/// </summary>
		protected internal OMStatus PRO_oInputStatus;
		protected internal OMStatus PRO_oOutputStatus;
		protected internal OMStreamCallback PRO_oCallback;
		protected internal OMNotifier PRO_oController;
		/// <summary>
		/// A new instance is made on each open and is shared by both devices in duplex mode.
		/// </summary>
		protected internal OMDeviceMeters PRO_oDeviceMeters;
		/// <summary>
		/// In duplex mode the stream and lifetime meters come from the output device, because
		/// OMopenIO sets them from it after setting them from the input device.
		/// </summary>
		protected internal OMStreamMeters PRO_oStreamMeters;
		protected internal OMStreamMeters PRO_oLifeTimeMeters;
		protected internal System.Object PRO_oContext;
		protected internal System.String PRO_sIOName;
		protected internal System.String PRO_sPhysicalName;
		/// <summary>
		/// Fixed by the constructor; every later method branches on it.
		/// </summary>
		protected internal int PRO_iType;
		// 31B8112 New variable bCloseFlag to take care of Suspend
		protected internal bool PRO_bCloseFlag;
		/// <summary>
		/// Becomes true once waitForDevices has signalled the rendezvous; in this class only the
		/// constructor sets it back to false.
		/// </summary>
		protected internal bool PRO_bDvsUp;
		
		/// <summary> constructor with controller object
		/// 
		/// </summary>
		/// <param name="iType">DUPLEX / INPUT / OUTPUT</param>
		/// <param name="sName">Logical name of the device free style</param>
		/// <param name="sPhysicalName">Physical name of the device host, port of remote device, or port of local device</param>
		/// <param name="oCallback">device callback for input device</param>
		/// <param name="oController">notifier for pre and post notification</param>
		/// <param name="oContext">context for pre and post notification and device callback</param>
		protected internal OMIODevice(int iType, System.String sName, System.String sPhysicalName, OMStreamCallback oCallback, OMNotifier oController, System.Object oContext)
		{
			// The names are checked before any field is assigned, so a null name leaves nothing
			// set.
			if (sName == null || sPhysicalName == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "OMIODevice");
			}
			
			PRO_oCallback = oCallback;
			PRO_oController = oController;
			PRO_oContext = oContext;
			PRO_sIOName = sName;
			PRO_sPhysicalName = sPhysicalName;
			PRO_bCloseFlag = false;
			PRO_bDvsUp = false;
			
			// The type decides which status objects are created: INPUT gives one input status,
			// OUTPUT one output status and DUPLEX both; any other value throws after the shared
			// fields are already assigned.
			if (iType == OMIODefs.OM_INPUT)
			{
				PRO_iType = iType;
				PRO_oInputStatus = new OMStatus();
			}
			else if (iType == OMIODefs.OM_OUTPUT)
			{
				PRO_iType = iType;
				PRO_oOutputStatus = new OMStatus();
			}
			else if (iType == OMIODefs.OM_DUPLEX)
			{
				PRO_iType = iType;
				PRO_oInputStatus = new OMStatus();
				PRO_oOutputStatus = new OMStatus();
			}
			else
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMIODevice");
			}
		}
		
		/// <summary>
		/// Only forwards to the controller; with no controller the call does nothing.
		/// </summary>
		public virtual void  OMpreNotify(System.String sDeviceName)
		{
			if (PRO_oController != null)
			{
				PRO_oController.OMpreNotify(sDeviceName);
			}
		}
		
		/// <summary>
		/// Closes the wrapped devices before passing the notification on. A failure with
		/// OM_Suspended is dropped silently, other OMExceptions are logged and SystemExceptions are
		/// ignored. A failed input close therefore never stops the output close or the forwarding.
		/// </summary>
		public virtual void  OMpostNotify(System.String sDeviceName)
		{
			if (PRO_iType == OMIODefs.OM_INPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				if (PRO_oInputDevice != null)
				{
					try
					{
						PRO_oInputDevice.OMclose();
					}
					catch (OMException e)
					{
						if (e.OMgetFirstError() != OMExceptionID.OM_Suspended)
						{
							OMMisc.OMlog(this + " : " + e);
						}
					}
					catch (System.SystemException)
					{
					}
				}
			}
			if (PRO_iType == OMIODefs.OM_OUTPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				if (PRO_oOutputDevice != null)
				{
					try
					{
						PRO_oOutputDevice.OMclose();
					}
					catch (OMException e)
					{
						if (e.OMgetFirstError() != OMExceptionID.OM_Suspended)
						{
							OMMisc.OMlog(this + " : " + e);
						}
					}
					catch (System.SystemException)
					{
					}
				}
			}
			if (PRO_oController != null)
			{
				PRO_oController.OMpostNotify(sDeviceName);
			}
		}
		
		/// <summary> close the stream in a safe way, serialized calls from the API calls
		/// close the device and disable it, then the stream -
		/// need concurrency control with closer(suspend, drop, shutdown, etc) thread.
		/// </summary>
		/// <param name="oStartClose">validating/start close callback
		/// </param>
		protected internal virtual void  OMcloseIO(OMIODeviceInfo oDeviceInfo, OMOpenCloseCallback oStartClose, System.Object oContext)
		{
			// These hold a failure of the start-close callback, so the device close still runs and
			// the failure is rethrown afterwards.
			bool b = false;
			OMException temp = null;
			// lock all IO threads
			lock (this) {
				// The flag is raised before the checks below, so it stays set even when one of
				// them throws.
				PRO_bCloseFlag = true;
			}

			// Closing requires every direction of this device to be disabled already; callers must
			// disable the input and output first.
			if (PRO_iType == OMIODefs.OM_INPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				if (PRO_oInputStatus.OMisEnabled() == true)
				{
					throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_operation, this, "OMcloseIO");
				}
			}
			if (PRO_iType == OMIODefs.OM_OUTPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				if (PRO_oOutputStatus.OMisEnabled() == true)
				{
					throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_operation, this, "OMcloseIO");
				}
			}
			
			// prepare the close..
			if (PRO_iType == OMIODefs.OM_DUPLEX)
			{
				// In duplex mode the output is enabled while the start-close callback runs and is
				// disabled again inside the try block below.
				PRO_oOutputDevice.OMenable();
			}
			// The info moves to Suspending only when a callback is supplied.
			if (oStartClose != null)
			{
				if (oDeviceInfo != null)
				{
					oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Suspending);
				}
				try
				{
					oStartClose.OMcall(PRO_sIOName, oContext);
				}
				catch (OMException oErr)
				{
					b = true;
					temp = oErr;
				}
				catch (System.Exception e)
				{
					b = true;
					// Exceptions that are not OMExceptions are wrapped so the caller always
					// receives an OMException.
					temp = OMErrors.OMcreate(OMExceptionID.OM_Unexpected_external_exception, this, "Exception : " + e);
				}
			}
			
			try
			{
                // The release hook runs first, so a subclass can act before the devices are
                // disabled or closed.
                triggerRelease();
                if (PRO_iType == OMIODefs.OM_DUPLEX)
                {
                    PRO_oOutputDevice.OMdisable();
                }
                if (oDeviceInfo != null)
                {
                    oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Closing);
                }

                // The info goes to Pending, counts the close and drops its device and meters
                // before closeDevice closes anything, so it no longer points at the device even if
                // closing fails.
                if (oDeviceInfo != null)
                {
                    oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Pending);
                    oDeviceInfo.OMincCloseCount();
                    oDeviceInfo.OMsetDevice(null);
                    oDeviceInfo.OMsetDeviceMeters(null);
                    oDeviceInfo.OMsetStreamMeters(null);
                    oDeviceInfo.OMsetLifeTimeMeters(null);
                }
                closeDevice();
            }
            catch (OMException e)
            {
                // A callback failure takes precedence over a failure of the close itself.
                if (b)
                {
                    throw temp;
                }
                throw e;
            }
            finally
            {
                // Also rethrows a callback failure when the close succeeded. For example, if the
                // callback throws E and closeDevice returns normally, E leaves the method from
                // this block.
                if (b)
                {
                    throw temp;
                }
            }

        }
		
		protected internal virtual void  OMopenIO(OMIODeviceInfo oDeviceInfo, OMOpenCloseCallback oFinishOpen, OMRendezvous oLock, System.Object oContext)
		{
			// The rendezvous is required because waitForDevices signals it unconditionally.
			if (oLock == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "openIO");
			}
			// Each direction the type includes must already have its device set; otherwise nothing
			// is changed and the open throws.
			if (PRO_iType == OMIODefs.OM_INPUT)
			{
				if (PRO_oInputDevice == null)
				{
					throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "openIO");
				}
			}
			else if (PRO_iType == OMIODefs.OM_OUTPUT)
			{
				if (PRO_oOutputDevice == null)
				{
					throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "openIO");
				}
			}
			else if (PRO_iType == OMIODefs.OM_DUPLEX)
			{
				if (PRO_oInputDevice == null || PRO_oOutputDevice == null)
				{
					throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "openIO");
				}
			}
			else
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "openIO");
			}
			
			PRO_oDeviceMeters = new OMDeviceMeters();
			// unset closeflag
			// 31B8112 New variable bCloseFlag to take care of Suspend
			lock (this) {
				// Clearing the flag before the devices are set up lets code reading getCloseFlag
				// treat the device as open again.
				PRO_bCloseFlag = false;
			}
			if (PRO_iType == OMIODefs.OM_INPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				PRO_oInputDevice.setDeviceMeters(PRO_oDeviceMeters);
				// For duplex both branches run, and the output branch runs second and overwrites
				// these meters.
				setStreamMeters(PRO_oInputDevice.OMgetStreamMeters());
				setLifeTimeMeters(PRO_oInputDevice.OMgetLifeTimeMeters());
			}
			if (PRO_iType == OMIODefs.OM_OUTPUT || PRO_iType == OMIODefs.OM_DUPLEX)
			{
				PRO_oOutputDevice.setDeviceMeters(PRO_oDeviceMeters);
				setStreamMeters(PRO_oOutputDevice.OMgetStreamMeters());
				setLifeTimeMeters(PRO_oOutputDevice.OMgetLifeTimeMeters());
			}
			
			// The meters are published on the info before the state reaches Logging_in.
			if (oDeviceInfo != null)
			{
				oDeviceInfo.OMsetDeviceMeters(PRO_oDeviceMeters);
				oDeviceInfo.OMsetStreamMeters(PRO_oStreamMeters);
				oDeviceInfo.OMsetLifeTimeMeters(PRO_oLifeTimeMeters);
				oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Logging_in);
			}
			// Signals the rendezvous once per direction, so 2 for duplex and 1 otherwise.
			waitForDevices(PRO_iType, oLock);
			if (oDeviceInfo != null)
			{
				oDeviceInfo.OMsetDevice(this);
			}
			if (oDeviceInfo != null)
			{
				oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Initializing);
			}
			
			if (oFinishOpen != null)
			{
				// Both duplex directions are enabled only for the length of the callback, and the
				// finally block disables them again while ignoring errors.
				if (PRO_iType == OMIODefs.OM_DUPLEX)
				{
					PRO_oInputDevice.OMenable();
					PRO_oOutputDevice.OMenable();
				}
				try
				{
					oFinishOpen.OMcall(PRO_sIOName, oContext);
				}
				catch (OMException e)
				{
					throw e;
				}
				catch (System.Exception e)
				{
					// Non-OM exceptions from the callback are wrapped, matching the close path.
					throw OMErrors.OMcreate(OMExceptionID.OM_Unexpected_external_exception, this, "Exception : " + e);
				}
				finally
				{
					if (PRO_iType == OMIODefs.OM_DUPLEX)
					{
						try
						{
							PRO_oInputDevice.OMdisable();
						}
						catch (OMException)
						{
						}
						try
						{
							PRO_oOutputDevice.OMdisable();
						}
						catch (OMException)
						{
						}
					}
				}
			}
			if (oDeviceInfo != null)
			{
				// If anything moved the info out of Initializing while the callback ran, the open
				// fails with code 1001 instead of going on to Active.
				if (oDeviceInfo.OMgetState() != OMIODeviceInfo.OM_Initializing)
				{
					throw OMErrors.OMcreate(1001, this, "openIO");
				}
			}
			if (oDeviceInfo != null)
			{
				// A direction flagged for recovery is re-enabled, and the flag is cleared either
				// way, so it applies to one open only.
				if (PRO_iType == OMIODefs.OM_INPUT)
				{
					if (oDeviceInfo.OMgetInputRcvry())
					{
						PRO_oInputDevice.OMenable();
					}
					oDeviceInfo.OMsetInputRcvry(false);
				}
				else if (PRO_iType == OMIODefs.OM_OUTPUT)
				{
					if (oDeviceInfo.OMgetOutputRcvry())
					{
						PRO_oOutputDevice.OMenable();
					}
					oDeviceInfo.OMsetOutputRcvry(false);
				}
				else if (PRO_iType == OMIODefs.OM_DUPLEX)
				{
					if (oDeviceInfo.OMgetInputRcvry())
					{
						PRO_oInputDevice.OMenable();
					}
					oDeviceInfo.OMsetInputRcvry(false);
					if (oDeviceInfo.OMgetOutputRcvry())
					{
						PRO_oOutputDevice.OMenable();
					}
					oDeviceInfo.OMsetOutputRcvry(false);
				}
			}
			if (oDeviceInfo != null)
			{
				// Only an open that reaches this point counts and is marked Active.
				oDeviceInfo.OMsetDevice(this);
				oDeviceInfo.OMincOpenCount();
				oDeviceInfo.OMsetState(OMIODeviceInfo.OM_Active);
			}
		}
		
		protected internal virtual void  setInputDevice(OMInputDevice oInput)
		{
			// The type is checked before the argument, so a wrong-type call throws the type error
			// even when it is given null.
			if (PRO_iType != OMIODefs.OM_INPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "setInputDevice");
			}
			if (oInput == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "setInputDevice");
			}
			PRO_oInputDevice = oInput;
		}
		
		protected internal virtual void  setOutputDevice(OMOutputDevice oOutput)
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "setOutputDevice");
			}
			if (oOutput == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "setOutputDevice");
			}
			PRO_oOutputDevice = oOutput;
		}
		
		/// <summary>
		/// The four enable and disable methods share one pattern: check that the type includes the
		/// direction, check that the device is set, then delegate to the device.
		/// </summary>
		public virtual void  OMdisableInput()
		{
			if (PRO_iType != OMIODefs.OM_INPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMdisableInput");
			}
			checkDevice(PRO_oInputDevice, "OMdisableInput");
			PRO_oInputDevice.OMdisable();
		}
		
		public virtual void  OMdisableOutput()
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMdisableOutput");
			}
			checkDevice(PRO_oOutputDevice, "OMdisableOutput");
			PRO_oOutputDevice.OMdisable();
		}
		
		public virtual void  OMenableInput()
		{
			if (PRO_iType != OMIODefs.OM_INPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMenableInput");
			}
			checkDevice(PRO_oInputDevice, "OMenableInput");
			PRO_oInputDevice.OMenable();
		}
		
		public virtual void  OMenableOutput()
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMenableOutput");
			}
			checkDevice(PRO_oOutputDevice, "OMenableOutput");
			PRO_oOutputDevice.OMenable();
		}
		
		public virtual void  OMsendMessage(OMMessage oMsg)
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMsendMessage");
			}
			if (oMsg == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "OMsendMessage");
			}
			checkDevice(PRO_oOutputDevice, "OMsendMessage");
			// Sending also requires the output status to be Active; this and every earlier failure
			// uses Invalid_call_param, except a wrong type.
			if (PRO_oOutputStatus.OMgetState() != OMDefs.OM_Active)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "OMsendMessage");
			}
			PRO_oOutputDevice.OMsendMessage(oMsg);
		}
		
		/// <summary>
		/// Same checks as OMsendMessage; only the delegated call is different.
		/// </summary>
		public virtual void  OMqueueMessage(OMMessage oMsg)
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMqueueMessage");
			}
			if (oMsg == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "OMqueueMessage");
			}
			checkDevice(PRO_oOutputDevice, "OMqueueMessage");
			if (PRO_oOutputStatus.OMgetState() != OMDefs.OM_Active)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, "OMqueueMessage");
			}
			PRO_oOutputDevice.OMqueueMessage(oMsg);
		}
		
		/// <summary>
		/// These getters return null until OMopenIO has run.
		/// </summary>
		public virtual OMDeviceMeters OMgetDeviceMeters()
		{
			return PRO_oDeviceMeters;
		}
		
		public virtual OMStreamMeters OMgetStreamMeters()
		{
			return PRO_oStreamMeters;
		}
		
		public virtual OMStreamMeters OMgetLifeTimeMeters()
		{
			return PRO_oLifeTimeMeters;
		}
		
		/// <summary>
		/// Needs a prior OMopenIO, since the stream meters are assigned only there.
		/// </summary>
		public virtual void  OMresetStreamMeters()
		{
			PRO_oStreamMeters.OMreset();
		}
		
		/// <summary>
		/// Both status getters throw for a direction the type leaves out, rather than return its
		/// null status.
		/// </summary>
		public virtual OMStatus OMgetInputStatus()
		{
			if (PRO_iType != OMIODefs.OM_INPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMgetInputStatus");
			}
			return PRO_oInputStatus;
		}
		
		public virtual OMStatus OMgetOutputStatus()
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMgetOutputStatus");
			}
			return PRO_oOutputStatus;
		}
		
		public virtual OMByteBuffer OMgetInputBuffer()
		{
			if (PRO_iType != OMIODefs.OM_INPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMgetInputBuffer");
			}
			checkDevice(PRO_oInputDevice, "OMgetInputBuffer");
			return PRO_oInputDevice.OMgetBuffer();
		}
		
		public virtual OMByteBuffer OMgetOutputBuffer()
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMgetOutputBuffer");
			}
			checkDevice(PRO_oOutputDevice, "OMgetOutputBuffer");
			return PRO_oOutputDevice.OMgetBuffer();
		}

		/// <summary>
		/// Goes through the same type and device checks as the message methods, but does not check
		/// the output status.
		/// </summary>
		public bool OMwrapOnSend()
		{
			if (PRO_iType != OMIODefs.OM_OUTPUT && PRO_iType != OMIODefs.OM_DUPLEX)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_device_type, this, "OMwrapOnSend");
			}
			checkDevice(PRO_oOutputDevice, "OMwrapOnSend");
			return PRO_oOutputDevice.OMwrapOnSend();

		}
		
		// 31B8112 New variable bCloseFlag to take care of Suspend
		protected internal virtual bool getCloseFlag()
		{
			// lock all IO threads
			lock (this) {
				// Reads under the same lock as the writers, so the value the close path sets is
				// visible to other threads.
				return PRO_bCloseFlag;
			}
		}

		// 31B8112 New variable bCloseFlag to take care of Suspend
		protected internal virtual void setCloseFlag()
		{
			// lock all IO threads
			lock (this) {
				// Raises the flag without the enabled checks and callbacks that OMcloseIO
				// performs.
				PRO_bCloseFlag = true;
			}
		}
		
		/// <summary>
		/// The count passed to the rendezvous is the number of directions: 2 for DUPLEX and 1 for
		/// INPUT or OUTPUT. Any other type sends no signal, but the flag is still set.
		/// </summary>
		protected internal virtual void  waitForDevices(int iType, OMRendezvous oLock)
		{
			if (iType == OMIODefs.OM_DUPLEX)
			{
				oLock.OMsignal(2, 0, false);
			}
			else if (iType == OMIODefs.OM_INPUT)
			{
				oLock.OMsignal(1, 0, false);
			}
			else if (iType == OMIODefs.OM_OUTPUT)
			{
				oLock.OMsignal(1, 0, false);
			}
			PRO_bDvsUp = true;
		}
		
		/// <summary>
		/// Closes only the directions the type includes, and checks each device before closing. In
		/// duplex mode both devices are checked before either is closed. The input is disabled
		/// around the output close and enabled again afterwards, with errors from disable and
		/// enable ignored.
		/// </summary>
		protected internal virtual void  closeDevice()
		{
			if (PRO_iType == OMIODefs.OM_INPUT)
			{
				checkDevice(PRO_oInputDevice, "closeDevice");
				PRO_oInputDevice.OMclose();
			}
			else if (PRO_iType == OMIODefs.OM_OUTPUT)
			{
				checkDevice(PRO_oOutputDevice, "closeDevice");
				PRO_oOutputDevice.OMclose();
			}
			else if (PRO_iType == OMIODefs.OM_DUPLEX)
			{
				checkDevice(PRO_oInputDevice, "closeDevice");
				checkDevice(PRO_oOutputDevice, "closeDevice");
				PRO_oInputDevice.OMclose();
				try
				{
                    PRO_oInputDevice.OMdisable();
                }
                catch (System.Exception)
                {
                }
				PRO_oOutputDevice.OMclose();
                try {
                    PRO_oInputDevice.OMenable();
                }
                catch (System.Exception)
                {
                }
            }
            // Both references are cleared after a successful close, so OMopenIO rejects the object
            // until new devices are set.
            PRO_oInputDevice = null;
            PRO_oOutputDevice = null;
        }
		
		protected internal virtual void  setStreamMeters(OMStreamMeters oMeters)
		{
			PRO_oStreamMeters = oMeters;
		}
		
		protected internal virtual void  setLifeTimeMeters(OMStreamMeters oMeters)
		{
			PRO_oLifeTimeMeters = oMeters;
		}
		
		/// <summary>
		/// Does nothing here; OMcloseIO calls it as the first step of the close, so subclasses can
		/// override it.
		/// </summary>
		protected internal virtual void  triggerRelease()
		{
		}
		
		/// <summary>
		/// A missing device fails as Invalid_call_param, and the caller's method name is passed on
		/// with the error.
		/// </summary>
		protected internal virtual void  checkDevice(OMDevice oDevice, System.String sMethod)
		{
			if (oDevice == null)
			{
				throw OMErrors.OMcreate(OMExceptionID.OM_Invalid_call_param, this, sMethod);
			}
		}
	}
}
