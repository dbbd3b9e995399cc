using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The open_close_error_callback class contains the script
	/// which is executed when the IO device is opened/closed.
	/// </summary>
	internal class open_close_error_callback : OMStdOpenCloseCB
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public open_close_error_callback() 
		{
		}

		/// <summary>
		/// This method is called when the IO device is opened/closed.
		/// </summary>
		/// <param name="sDeviceName"> Name of the associated IO device.</param>
		/// <param name="oContext"> Callback context object.</param>
        public override void OMcall(String sDeviceName, Object oContext) 
		{
			// Every open or close call fails with OMErrors code 1009, tagged with this class's
			// name.
			throw OMErrors.OMcreate(1009, this,
			"open_close_error_callback");
		}
	}
}
