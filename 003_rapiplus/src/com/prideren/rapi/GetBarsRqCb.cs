/*
 * Turns bar request traffic into engine callbacks. processRqHndl looks up PriceRefData by exchange
 * and symbol and passes a BarInfo carrying the request's Context to invokeBarCb. processRp hands
 * the request Params and response code to invokeBarReplayCb, then removes the request. Both ignore
 * a null context.
 */
using com.prideren.zenberix.om;
using System.Runtime.CompilerServices;

namespace com.prideren.rapi
{
	internal class GetBarsRqCb : DontStoreRqCb
	{
		public GetBarsRqCb(BaseConn oConn)
		: base(oConn)
		{
		}

		protected override void prepareForRp(OMRequest oRq, OMNM oNM, object oContext)
		{

		}

		protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
		{
			if (oContext == null)
			{
				return;
			}
			BarReplayInfo barReplayInfo = new BarReplayInfo(((GetBarsRqCtx)oContext).Params, iRpCode);
			this.PRO_oEngine.invokeBarReplayCb(barReplayInfo);
			this.removeRq(oRq);
		}

		protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
		{
			if (oContext == null)
			{
				return;
			}
			GetBarsRqCtx getBarsRqCtx = (GetBarsRqCtx)oContext;
			PriceRefData priceRefData = null;
			// 10101 and 10100 equal MNM_EXCHANGE and MNM_SYMBOL, and a message whose pair is
			// unknown is dropped.
			if (!this.PRO_oEngine.TryGetPrd(Utils.getHash(oNM.OMgetDataString(10101, 0), oNM.OMgetDataString(10100, 0)), out priceRefData))
			{
				return;
			}
			BarInfo barInfo = new BarInfo(oNM, priceRefData)
			{
				Context = getBarsRqCtx.Params.Context
			};
			this.PRO_oEngine.invokeBarCb(barInfo);
		}
	}
}
