using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called when a device is opened and connected to the infrastructure. A Delay is 
	/// introduced into the finish-open so the user can test operation in our IA while devices
	/// are not yet finished fully configuring at the time of the open call.
	/// </summary>
	internal class delay_callback:OMStdOpenCloseCB
	{
		public delay_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			double dDelay;
			System.String sVal;
			System.String sDlog;
			
			// Same rule as the busy callback: unset or empty means 30 seconds, otherwise the value
			// must parse as a double.
			sVal = OMMisc.OMgetEnv("ZENBERIX_DELAY");
			if (sVal == null || sVal.Length == 0)
			{
				dDelay = 30.0; // default 30 seconds
			}
			else
			{
				dDelay = System.Double.Parse(sVal);
			}
			
			sDlog = " open/close callback for device " + sDeviceName + " delaying for  " + dDelay.ToString() + " seconds...";
			System.Console.Out.WriteLine(sDlog);
			OMMisc.OMlog(sDlog);
			// Holds the finish-open for the delay, so 1.5 pauses for 1500 ms. Both start and end
			// are written to the console and the log.
			OMMisc.OMpause((System.Int64) (dDelay * 1000));
			sDlog = " open/close callback for device " + sDeviceName + " finished.";
			System.Console.Out.WriteLine(sDlog);
			OMMisc.OMlog(sDlog);
		}
	}
}
