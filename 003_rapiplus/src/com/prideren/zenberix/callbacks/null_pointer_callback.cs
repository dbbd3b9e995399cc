using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The null_pointer_callback class contains the script
	/// which throws an Exception.
	/// </summary>
	internal class null_pointer_callback : OMStdOpenCloseCB
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public null_pointer_callback() 
		{
		}

		/// <summary>
		/// This page is called when the device is opened/closed.
		/// </summary>
		/// <param name="sDeviceName"> Name of the associated device.</param>
		/// <param name="oContext"> Callback context object.</param>
		// BEGIN FUNCTION [public OMcall]
	    public override void OMcall(String sDeviceName, Object oContext) 
		{
			//NULL_POINTER_EXCEPTION
			throw new NullReferenceException();
		}
		// END FUNCTION [public OMcall]
	}
}
