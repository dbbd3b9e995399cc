using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdOpenCloseCB class contains the OMStdOpenCloseCB
	/// script, which is the base class for all standard
	/// open close callbacks.
	/// </summary>
	internal class OMStdOpenCloseCB : OMStdCB, OMOpenCloseCallback
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdOpenCloseCB()
		{
			// Code 5 marks open/close callbacks. OMcall does nothing unless a subclass overrides
			// it.
			OMsetType(5);
		}

        public virtual void OMcall(String sDeviceName, Object oContext)
		{
		}
	}
}
