/*
 * Keeps one integer counter behind the object's own monitor, so threads can block until it reaches
 * a needed value, change it, and wake the others. OMReaper uses it as a wake-up gate: its loop
 * waits with OMsignal(1, -1, false), and OMtrigger adds one with OMsignal(0, 1, true) and wakes
 * every waiter.
 */
using System;

namespace com.prideren.zenberix.om
{
	using System.Threading;
	internal class OMRendezvous:OMPrimal
	{
		public const int OM_OR = 0, OM_SET = 1;
		private int PRI_iSemaphore;
		public OMRendezvous()
		{
			PRI_iSemaphore = 0;
		}
		public OMRendezvous(int iValue)
		{
			PRI_iSemaphore = iValue;
		}
		public virtual void  OMset(int iValue)
		{
			lock(this)
			{
				PRI_iSemaphore = iValue;
			}
		}
		public virtual void  OMsignal(int iNeed, int iChange, bool bSignal)
		{
			lock(this)
			{
				// The test is rechecked after every wake, because PulseAll wakes all waiters and
				// another one may take the count first; interrupts are swallowed so the wait
				// simply goes on.
				while (PRI_iSemaphore < iNeed)
				{
					try
					{
						Monitor.Wait(this);
					}
					catch (ThreadInterruptedException)
					{
					} // ignore...
				}
				PRI_iSemaphore += iChange;
				if (bSignal)
					Monitor.PulseAll(this);
			}
		}
		public virtual void  OMsignal(int iChange, bool bSignal)
		{
			lock(this)
			{
				PRI_iSemaphore += iChange;
				if (bSignal)
					Monitor.PulseAll(this);
			}
		}
		public virtual bool OMsignalTimed(int iNeed, int iChange, bool bSignal, long lTimeOut)
		{
			lock(this)
			{
				bool bDone = false;
				DateTime s = DateTime.Now;
				long ct = 0;
				
				while (!bDone)
				{
					if (PRI_iSemaphore < iNeed)
					{
						if (ct >= lTimeOut)
							break;
						
						try
						{
							// The wait is for the remaining time only: with lTimeOut 500 and 200
							// ms gone, ct is 200 and it waits 300 more; once ct reaches lTimeOut
							// the counter is left unchanged and false is returned.
							Monitor.Wait(this, TimeSpan.FromMilliseconds(lTimeOut - ct));
						}
						catch (ThreadInterruptedException)
						{
						} // ignore...
						
						ct = (long) (DateTime.Now.Subtract(s).TotalMilliseconds);
					}
					else
					{
						bDone = true;
						PRI_iSemaphore += iChange;
					}
				}
				
				if (!bDone)
					return false;
				
				if (bSignal)
					Monitor.PulseAll(this);
				
				return true;
			}
		}
		public virtual void  OMsignalAndReset(int iNeed, bool bSignal)
		{
			lock(this)
			{
				while (PRI_iSemaphore < iNeed)
					try
					{
						Monitor.Wait(this);
					}
					catch (ThreadInterruptedException)
					{
					} // ignore...
				
				// The counter is set to zero rather than changed by an amount, so every earlier
				// signal is discarded at once.
				PRI_iSemaphore = 0;
				if (bSignal)
					Monitor.PulseAll(this);
			}
		}
		public override string ToString()
		{
			lock(this)
			{
				return "rendezvous<" + GetHashCode() + "> value=" + PRI_iSemaphore;
			}
		}
	}
}
