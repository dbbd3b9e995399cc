/*
 * Close-start callback that only casts its context to the stream engine and does nothing else, so
 * a context of the wrong type throws.
 */
using System;

using OMStdOpenCloseCB = com.prideren.zenberix.callbacks.OMStdOpenCloseCB;

namespace com.prideren.zenberix.ose
{ 
    internal class ose_start_close_callback : OMStdOpenCloseCB
	{
        public ose_start_close_callback()
        {
        }
		
        public override void OMcall(System.String sDeviceName, System.Object oContext)
		{
			ZenberixStreamEngine oVE = (ZenberixStreamEngine) oContext;
		}
	}
}
