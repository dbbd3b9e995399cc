/*
 * Runs a user callback on a background thread at a fixed period given in milliseconds. The
 * constructor checks the period, stores it and starts a background thread on Run. OMrun sleeps for
 * one period and then, if the device is enabled, calls the callback. OMsetTimerFreq and doClose
 * call interrupt, which sets PRO_bInterrupted so OMrun can tell a requested wake-up from an
 * unexpected one. doOpen and doClose run the device info's open and close callbacks and keep its
 * state, counters and device link up to date.
 */
using System;

namespace com.prideren.zenberix.om{
	/// <summary> * OMTimerDevice</summary>
	/// <seealso cref="OMDevice">
	/// </seealso>
	/// <seealso cref="OMTimerCallback">
	/// </seealso>
	/// <seealso cref="OMTags">
	/// </seealso>
	internal class OMTimerDevice:OMDevice
	{
		/// <summary>#################
		/// ## PROTECTED ##
		/// #################
		/// </summary>
		protected internal long PRO_lFrequency = 0L;
		/// <summary>
		/// Set only by interrupt() and cleared by OMrun after it catches the interrupt, so a
		/// requested wake-up is not logged as unexpected.
		/// </summary>
		protected internal bool PRO_bInterrupted = false;

		/// <summary> @internal</summary>
		/// <param name="sName">- device name</param>
		/// <param name="lFrequency">- frequency (milliseconds)</param>
		/// <param name="oCallback">- User defined callback</param>
		/// <param name="oContext">- User defined context
		/// </param>
		/// <param name="oController">- Controller
		/// </param>
		/// <throws>  OMException CODE_BAD_PARAM if lFrequency is less than zero. </throws>
		protected internal OMTimerDevice(System.String sName, long lFrequency, OMTimerCallback oCallback, System.Object oContext, OMNotifier oController, OMTimerDeviceInfo oDeviceInfo, OMRendezvous oLock) :base(sName, oCallback, oContext, oController, oDeviceInfo, oLock, true)
		{
			// Zero is accepted here; it makes each sleep zero-length.
			if (lFrequency < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMTimerDevice");
			}
			
			PRO_lFrequency = lFrequency;
			setStatus(new OMStatus());
			PRO_bInterrupted = false;
			
			// The thread starts before the constructor returns, so every field it reads must be
			// set above this point.
			PRO_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
			PRO_oThread.Name = sName;
			OMMisc.OMaddToProcGroup(PRO_oThread);
			PRO_oThread.Priority = OMTags.DEFAULT_PRIORITY;
			PRO_oThread.IsBackground = true;
			PRO_oThread.Start();
		}
		
		///*
		///* parameters:
		///*  long iFrequency - frequency (milliseconds)
		///*
		///*/
		public virtual void OMsetTimerFreq(long lFrequency)
		{
			if (lFrequency < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMTimerDevice");
			}
			PRO_lFrequency = lFrequency;
			// Wakes the sleeping thread so the new period takes effect at once rather than after
			// the old period ends.
			interrupt();
		}
		///*
		///* returns: Timer Device Frequency
		///*/
		public virtual long OMgetTimerFreq()
		{
			return PRO_lFrequency;
		}
		
		/// ###################
		///     * Protected methods
		///     * ###################
		///     */
		/// @internal
		///     */
		protected override void  doOpen()
		{
			OMTimerDeviceInfo oInfo;
			if ((oInfo = (OMTimerDeviceInfo) OMgetDeviceInfo()) != null)
			{
				oInfo.OMsetState(3);
				System.String sDeviceName = oInfo.OMgetDeviceName();
				com.prideren.zenberix.om.OMOpenCloseCallback oCallback = oInfo.OMgetFinishOpen();
				// Cleared so an error left from an earlier open is not reported again.
				PRO_oEx = null;
				if (oCallback != null)
				{
					try
					{
						oCallback.OMcall(sDeviceName, oInfo.OMgetContext());
					}
					catch (OMException e)
					{
						PRO_oEx = e;
					}
					catch (System.Exception e)
					{
						// Any other exception is wrapped as code 1009 so the finally block only
						// ever handles an OMException.
						PRO_oEx = OMErrors.OMcreate(1009, this, "Exception : " + e);
					}
					finally
					{
						// On failure, state 2 is set and the lock is signalled so a waiter is
						// released before code 1004 is thrown.
						if (PRO_oEx != null)
						{
							oInfo.OMsetState(2);
							doSignal();
							throw OMErrors.OMcreate(1004, this, "doOpen");
						}
					}
				}
				oInfo.OMsetDevice(this);
				oInfo.OMsetDeviceMeters(OMgetDeviceMeters());
				oInfo.OMsetStatus(OMgetStatus());
				oInfo.OMincOpenCount();
				oInfo.OMsetState(5);
			}
		}
		
		///    @internal
		///    */
		protected override void  doSignal()
		{
			if (PRO_oLock != null)
			{
				PRO_oLock.OMsignal(0, 1, true);
			}
		}
		
		///    @internal
		///    */
		protected override void  doClose()
		{
			// A callback error is held back so the close bookkeeping and the thread wake-up below
			// still run.
			bool yErr = 	false;
			OMException oEx = null;
			OMTimerDeviceInfo oInfo;
			if ((oInfo = (OMTimerDeviceInfo) OMgetDeviceInfo()) != null)
			{
				oInfo.OMsetState(7);
				System.String sDeviceName = oInfo.OMgetDeviceName();
				com.prideren.zenberix.om.OMOpenCloseCallback oCallback = oInfo.OMgetStartClose();
				if (oCallback != null)
				{
					try
					{
						oCallback.OMcall(sDeviceName, oInfo.OMgetContext());
					}
					catch (OMException e)
					{
						yErr = true;
						oEx = e;
					}
					catch (System.Exception e)
					{
						yErr = true;
						oEx = OMErrors.OMcreate(1009, this, "Exception : " + e);
					}
				}
				oInfo.OMincCloseCount();
				oInfo.OMsetDevice(null);
				oInfo.OMsetDeviceMeters(null);
				oInfo.OMsetState(2);
			}
			try
			{
				if (!PRO_oStatus.OMisEnabled())
				{
					enable();
				}
				// Wakes the timer thread; a disabled status is enabled first.
				interrupt();
			}
			catch (OMException e)
			{
				if (yErr)
				{
					throw oEx;
				}
				else
				{
					throw e;
				}
			}
			finally
			{
				// An error from the close callback is rethrown, and it takes the place of an
				// interrupt error.
				if (yErr)
				{
					throw oEx;
				}
			}
		}
		
		/// @internal
		///     */
		protected internal virtual void  interrupt()
		{
			PRO_bInterrupted = true;
			PRO_oThread.Interrupt();
		}
		
		///*
		///* @throws OMException 
		///* <pre>INTERFACE_RUN</pre>
		///*/
		public override void  OMrun()
		{
			try
			{
				// A TimeSpan tick is 100 ns, so 10000 ticks make 1 ms; a frequency of 250 gives
				// 2,500,000 ticks, which is 250 ms.
				System.Threading.Thread.Sleep(new System.TimeSpan(10000 * PRO_lFrequency));
			}
			catch (System.Threading.ThreadInterruptedException e)
			{
				// When the device may no longer run, the status is disabled instead of logging.
				// The callback is skipped in both cases.
				if (PRO_bOkToRun)
				{
					if (!PRO_bInterrupted)
					{
						OMMisc.OMlog(this + " InterruptedException : " + e);
					}
				}
				else
				{
					PRO_oStatus.OMsetDisable();
				}
				PRO_bInterrupted = false;
				return ;
			}
			catch (System.Exception e)
			{
				OMMisc.OMlog(this + " Exception : " + e);
				throw OMErrors.OMcreate(1011, this, "OMrun");
			}
			// This check runs after the sleep, so a device disabled during the wait does not fire.
			if (PRO_bEnabled == false)
			{
				return ;
			}
			OMTimerCallback oCallback = (OMTimerCallback) OMgetCallback();
			try
			{
				oCallback.OMcall(OMgetDeviceName(), OMgetContext());
			}
			catch (OMException e)
			{
				// Only OMException is caught and logged; any other exception from the callback
				// leaves OMrun.
				OMMisc.OMlog("" + this + "(" + OMgetDeviceName() + ") : " + e);
			}
			return ;
		}
	}
}
