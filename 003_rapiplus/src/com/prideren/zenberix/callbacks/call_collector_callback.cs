using System.Diagnostics;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called when a device is ticking.
	/// Forces a garbage collection.
	/// </summary>
	internal class call_collector_callback:OMStdTimerCB
	{
		public call_collector_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
			// Forces a collection of all generations on every tick.
			System.GC.Collect();

		}
	}
}
