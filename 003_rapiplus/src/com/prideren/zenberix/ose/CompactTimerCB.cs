/*
 * Timer callback that copies the engine's polled-watch list while holding the engine lock. It then
 * calls notifyPolled on each entry of the copy outside the lock, so watch callbacks can't change
 * the list during the loop.
 */
using System;
using Object = System.Object;

using OMTimerCallback = com.prideren.zenberix.om.OMTimerCallback;
using OMCallback = com.prideren.zenberix.om.OMCallback;

namespace com.prideren.zenberix.ose
{
	internal class CompactTimerCB : OMTimerCallback
	{
		public void  OMcall(System.String sDeviceName, System.Object oContext)
		{
			ZenberixStreamEngine oVE = (ZenberixStreamEngine) oContext;
			System.Collections.IList polledWatches;
			int iLen;
			lock(oVE)
			{
				polledWatches = new System.Collections.ArrayList(oVE.PRO_oPolledWatches);
				iLen = polledWatches.Count;
			}
			for(int i = 0 ; i < iLen ; i++)
			{
				((WatchInfo) polledWatches[i]).notifyPolled();
			}
		}
	}
}
