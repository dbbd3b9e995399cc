namespace com.prideren.zenberix.callbacks
{
	
    /// <summary> Called when a device ticks.  Counts the number of times it has been called.
	/// After it has been called a set number of times, it generates a null pointer exception
	/// to generate a fault in the device.
	/// </summary>
	internal class exception_timer_callback:OMStdTimerCB
	{
		/* Class data */
		private int PRI_iCount;
		
		public exception_timer_callback()
		{
			
			// Initialize the devices count
			PRI_iCount = 0;
		}
		
		public override void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			// Ticks one to three only print. The fourth tick resets the count and throws, so a
			// fault occurs on every fourth call.
			if (PRI_iCount < 3)
			{
				System.Console.Out.WriteLine("Device " + sDeviceName + " ticking...");
				PRI_iCount++;
			}
			else
			{
				// Generate the exception
				PRI_iCount = 0;
				
				System.Console.Out.WriteLine("Device " + sDeviceName + " throwing null pointer exception...");

                throw new System.NullReferenceException();
			}
		}
	}
}
