using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdTimerCB class contains the OMStdTimerCB
	/// script, which is the base class for all standard
	/// timer callbacks.
	/// </summary>
	internal class OMStdTimerCB : OMStdCB, OMTimerCallback
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdTimerCB()
		{
			// Code 2 marks timer callbacks. OMcall does nothing unless a subclass overrides it.
			OMsetType(2);
		}

	    public virtual void OMcall(String sDeviceName, Object oContext)
		{
		}
	}
}
