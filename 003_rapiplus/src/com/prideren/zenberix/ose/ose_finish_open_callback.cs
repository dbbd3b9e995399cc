/*
 * Runs after the channel opens and, unless the engine is stopped or cleaned, re-sends its live
 * state. That state is the hot-spare group request, the requests of each activated non-tacit
 * watch, and every stored registration.
 */
using System;
using System.Collections;

using OMStdOpenCloseCB = com.prideren.zenberix.callbacks.OMStdOpenCloseCB;
using OMErrors = com.prideren.zenberix.om.OMErrors;

namespace com.prideren.zenberix.ose
{
    internal class ose_finish_open_callback : OMStdOpenCloseCB
	{
        public ose_finish_open_callback()
        {
        }

        public override void OMcall(System.String sDeviceName, System.Object oContext)
		{
			ZenberixStreamEngine oVE = (ZenberixStreamEngine) oContext;

			if(oVE.stopped() || oVE.cleaned())
			{
				return;
			}
								
			if(oVE.PRO_sHotSpareGrp != null)
			{
				oVE.PRO_oChannel.sendMsg(oVE.buildAddHotSpareRq(oVE.PRO_sHotSpareGrp));
			}
			
			int i;
			WatchInfo watch;
			for(i = 0 ; i < oVE.PRO_oWatches.Count ; i++)
			{
				watch = (WatchInfo) oVE.PRO_oWatches[i];
				if(watch.isActivated() && !watch.isTacit())
				{
					// Type 2 sends only the updates request, type 1 only the reset watch request,
					// and type 3 sends both; other types send nothing.
					if(watch.getType() == 2 || watch.getType() == 3)
					{
						oVE.PRO_oChannel.sendRawMsg(watch.buildUpdatesRq());
					}

					if(watch.getType() == 1 || watch.getType() == 3)
					{	
						watch.PRO_oRequest.OMreset();
						oVE.PRO_oChannel.sendMsg(watch.PRO_oRequest.OMgetRqNM());
					}
				}
			}
			
			// Registrations are copied to a list first, so the loop walks a fixed snapshot of the
			// map's values.
			System.Collections.IList list = new System.Collections.ArrayList(oVE.PRO_oRegistrations.Values);
			for(int i2 = 0, iCnt = list.Count ; i2 < iCnt ; i2++)
			{
				oVE.PRO_oChannel.sendMsg(oVE.buildRegRq((RegInfo) list[i2]));
			}
		}
	}
}
