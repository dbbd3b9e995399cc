using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called when a device is ticking.
	/// Simply waits for a period of time based on an environment variable that is  
	/// set depending on whether this device was specified to be busy in its startup file.
	/// </summary>
	internal class busy_callback:OMStdTimerCB
	{
		public busy_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			double dDelay;
			System.String sVal;
			System.String sDlog;
			
			// An unset or empty ZENBERIX_DELAY gives 30 seconds. Any other value must parse as a
			// double, or Parse throws.
			sVal = OMMisc.OMgetEnv("ZENBERIX_DELAY");
			if (sVal == null || sVal.Length == 0)
			{
				dDelay = 30.0; // default 30 seconds
			}
			else
			{
				dDelay = System.Double.Parse(sVal);
			}
			
			sDlog = " busy callback for device " + sDeviceName + " pausing for  " + dDelay.ToString() + " seconds...";
			System.Console.Out.WriteLine(sDlog);
			// Converts seconds to milliseconds, truncated: a delay of 2.5 pauses for 2500 ms.
			OMMisc.OMpause((System.Int64) (dDelay * 1000));
			sDlog = " busy callback for device " + sDeviceName + " finished service iteration.";
			System.Console.Out.WriteLine(sDlog);
		}
	}
}
