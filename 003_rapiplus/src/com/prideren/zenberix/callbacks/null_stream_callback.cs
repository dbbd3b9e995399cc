using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The null_stream_callback class contains the script
	/// which is executed when the IO device receives a message.
	/// </summary>
	internal class null_stream_callback : OMStdStreamCB
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public null_stream_callback() 
		{
		}

		/// <summary>
		/// This method is called when the IO device receives a message.
		/// </summary>
		/// <param name="sDeviceName"> Name of the associated IO device.</param>
		/// <param name="oReadMsg"> Read message.</param>
		/// <param name="oContext">Callback context object.</param>
	    public override void OMcall(String sDeviceName, OMMessage oReadMsg, Object oContext) 
		{
		}
	}
}
