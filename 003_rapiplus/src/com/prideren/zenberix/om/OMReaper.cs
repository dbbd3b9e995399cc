using System;

namespace com.prideren.zenberix.om
{
	internal class OMReaper:OMPrimal
	{
		protected internal ZENBERIXVerse PRO_oVerse;
		protected internal System.Threading.Thread PRO_oThread;
		protected internal bool PRO_bOkToRun;
		protected internal OMRendezvous PRO_oTrigger;
		public OMReaper(ZENBERIXVerse oVerse)
		{
			string sName = "grim reaper";
			if (oVerse == null)
				throw OMErrors.OMcreate(11, this, "OMReaper");
			PRO_bOkToRun = true;
			PRO_oVerse = oVerse;
			PRO_oTrigger = new OMRendezvous();
			PRO_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Run));
			PRO_oThread.Name = sName;
			OMMisc.OMaddToProcGroup(PRO_oThread);
			PRO_oThread.Priority = OMTags.REAPER_PRIORITY;
			PRO_oThread.IsBackground = true;
			PRO_oThread.Start();
		}
		// signal that we need to recover devices
		public virtual void  OMtrigger()
		{
			PRO_oTrigger.OMsignal(0, 1, true);
		}
		// stop the run loop
		public virtual void  OMstop()
		{
			PRO_bOkToRun = false;
			OMtrigger();
		}
		// recover the require devices
		protected internal virtual void  recoverDevices()
		{
			System.Collections.IEnumerator oDevices = null;
			OMDeviceInfo oDevice = null;
			OMIODeviceInfo oIOD = null;
			string sTimer = null;
			bool bRestart = true;
			bool bMore = true;
			
			while (bMore)
			{
				if (bRestart)
				{
					oDevices = PRO_oVerse.OMgetDeviceList().GetEnumerator();
					bRestart = false;
				}
				
				if (!oDevices.MoveNext())
					// go back to sleep
					bMore = false;
				else 
				{
					oDevice = (OMDeviceInfo) oDevices.Current;
					lock (oDevice)
					{
						if (oDevice.OMgetType() != 2 || !oDevice.OMgetRecoveryFlag())
							continue;
					}
					
					oIOD = (OMIODeviceInfo) oDevice;
					switch (oIOD.OMgetIOType())
					{
						
						case 1: 
							try
							{
								// no need to page on these they may be dormant
								try
								{
									PRO_oVerse.OMdisableInput(oIOD.OMgetDeviceName());
								}
								catch (Exception)
								{
								} // ignore all

								try
								{
									PRO_oVerse.OMdisableOutput(oIOD.OMgetDeviceName());
								}
								catch (Exception)
								{
								} // ignore all

								// keep trying until one succeeds.
								if (oIOD.OMgetSalvager() == null || oIOD.OMgetSalvager().Length == 0)
									continue;

								sTimer = oIOD.OMgetDeviceName() + ":recover";
								extinguishTimer(sTimer);
								try
								{
									PRO_oVerse.OMaddTimer(sTimer, oIOD.OMgetDeviceName(), oIOD.OMgetRecoverFrequency(), "callbacks_encyclopaedia", oIOD.OMgetSalvager(), null, null, oIOD.OMgetContext());
									PRO_oVerse.OMopenTimer(sTimer);
									PRO_oVerse.OMenableTimer(sTimer);
								}
								catch (OMException oaa)
								{
									throw oaa;
								}
																	
								OMMisc.OMlog("A timer device " + sTimer + " has been established to attempt recovery every " + oIOD.OMgetRecoverFrequency() + " milliseconds.");
								bRestart = true;
							} // end try
							catch (OMException o)
							{
								OMMisc.OMlog(this + " : " + o);
							}
							// clear the flag
							oIOD.OMclearRecoveryFlag();
							break;
						
						case 2: 
							// no need to page on these, they will have been...
							// so stop all io
							try
							{
								PRO_oVerse.OMdisableInput(oIOD.OMgetDeviceName());
							}
							catch (Exception)
							{
							} // ignore all
							
							try
							{
								PRO_oVerse.OMdisableOutput(oIOD.OMgetDeviceName());
							}
							catch (Exception)
							{
							} // ignore all
							
							// close the server down
							try
							{
								PRO_oVerse.OMcloseServer(oIOD.OMgetDeviceName());
							}
							catch (Exception)
							{
							}// ignore all
							
							// now remove it, we can always re-add it.
							try
							{
								PRO_oVerse.OMremoveServer(oIOD.OMgetDeviceName());
							}
							catch (OMException o)
							{
								OMMisc.OMlog(this + " : " + o);
								// clear the flag
								oIOD.OMclearRecoveryFlag();
							}
							finally
							{
								// keep trying...
								bRestart = true;
							}
							break;
						
						default: 
							// await further instructions
							oIOD.OMclearRecoveryFlag();
							break;
						
					}
				} // end get more device
			} // end while
		}
		
		// main loop
        public void Run()
        {
            while (PRO_bOkToRun)
            {
                // wait on the device...
                PRO_oTrigger.OMsignal(1, -1, false);

                try
                {
                    recoverDevices();
                }
                catch (SystemException e)
                {
                    OMMisc.OMlog(this + "(" + System.Threading.Thread.CurrentThread + ") RuntimeException : " + e);
                }
                catch (System.ApplicationException e)
                {
                    OMMisc.OMlog(this + "(" + System.Threading.Thread.CurrentThread + ") Error : " + e);
                }
                catch (System.Exception e)
                {
                    OMMisc.OMlog(this + "(" + System.Threading.Thread.CurrentThread + ") Exception : " + e);
                }
                
                // recover stuff
                // await next call to reaper
            } // end while bOKToRun
            OMMisc.OMremoveFromProcGroup(System.Threading.Thread.CurrentThread);
        } // end run
		
		// into the sunset she went...
		protected internal void  extinguishTimer(string sTimer)
		{
			if (PRO_oVerse.OMgetDeviceInState(sTimer, 8, 1, false) == null)
				return ;
			
			try
			{
				// disable it
				PRO_oVerse.OMdisableTimer(sTimer);
			}
			catch (OMException o)
			{
				if (o.OMgetLastError() != 8 && o.OMgetLastError() != 7 && o.OMgetLastError() != 11)
					throw o;
			}
			
			try
			{
				// close it
				PRO_oVerse.OMcloseTimer(sTimer);
			}
			catch (OMException oaa)
			{
				if (oaa.OMgetLastError() != 8 && oaa.OMgetLastError() != 7 && oaa.OMgetLastError() != 9 && oaa.OMgetLastError() != 11)
					throw oaa;
			}
			
			try
			{
				// remove it
				PRO_oVerse.OMremoveTimer(sTimer);
			}
			catch (OMException oab)
			{
				if (oab.OMgetLastError() != 7 && oab.OMgetLastError() != 11 && oab.OMgetLastError() != 9)
					throw oab;
			}
		}
	}
}
