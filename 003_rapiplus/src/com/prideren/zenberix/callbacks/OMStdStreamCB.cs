using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdStreamCB class contains the OMStdStreamCB
	/// script, which is the base class for all standard
	/// IO callbacks.
	/// </summary>
	internal class OMStdStreamCB : OMStdCB, OMStreamCallback
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdStreamCB()
		{
			// Code 3 marks stream callbacks. OMcall does nothing unless a subclass overrides it.
			OMsetType(3);
		}

	    public virtual void OMcall(String sDeviceName, OMMessage oMsg, Object oContext)
		{
		}
	}
}
