/*
 * Watch callback that counts each delivered message by passing it to the ElseCounter given as
 * context.
 */
using System;
using OMNM = com.prideren.zenberix.om.OMNM;

namespace com.prideren.zenberix.ose
{
    using System;

	internal class ElseCounterCb : WatchCb
	{
		public override void  notify(OMNM oNm, int iType, WatchInfo oWatch, System.Object oContext)
		{
			((ElseCounter) oContext).inc(oNm);
		}
	}
}
