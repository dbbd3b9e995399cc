using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdNmCB class contains the OMStdNmCB
	/// script, which is the base class for all standard
	/// NM callbacks.
	/// </summary>
	internal class OMStdNmCB : OMStdCB, OMNmCallback
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdNmCB()
		{
			// Code 4 marks NM callbacks. OMcall does nothing unless a subclass overrides it.
			OMsetType(4);
		}

	    public virtual void OMcall(String sDeviceName, OMNM oReadNm, Object oContext)
		{	
		}
	}
}
