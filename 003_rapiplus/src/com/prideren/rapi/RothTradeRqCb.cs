using System;
using om = com.prideren.zenberix.om;
using oe = com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
	/// <summary>Callback for replay trade rq.</summary>
	internal class RothTradeRqCb : DontStoreRqCb
	{
        
        /// <summary>Constructor</summary>
        public RothTradeRqCb(BaseConn oConn):base(oConn)
		{
		}
		
        /// <summary>Prepare rq before sending a prepeat (due to handle errors)
		/// <para>
		/// There should never be 23 in the trade history mesg.
		/// </para>
		/// </summary>
		protected override void  prepareForRp(om.OMRequest oRq, om.OMNM oNM, System.Object oContext)
		{
		}
		
        /// <summary>Invoked when message is received on runq
		/// <para>
		/// Check err code, and call trade cb
		/// </para>
		/// <para>
		/// For the final RP ( with != OM_RP_NORMAL ), call trade replay cb
		/// </para>
		/// </summary>
		protected internal override void  processRp(om.OMRequest oRq, om.OMNM oNM, System.Object oContext, int iRpCode)
		{
		    if (oContext == null)
			{
				return ;
			}
		    RothTradeRqCtx oRqCtx = (RothTradeRqCtx) oContext;
			// Only a non-normal final code produces a trade replay callback here. A normal final
			// response just removes the request.
			if (iRpCode != om.OMConstants.OM_RP_NORMAL)
			{
				TradeReplayInfo oInfo = new TradeReplayInfo(oRqCtx, iRpCode);
				PRO_oEngine.invokeTradeReplayCb(oInfo);
			}
		    removeRq(oRq);
		}
		
        /// <summary>Processes handler logically
		/// <para>
		/// For normal responses, call trade cb
		/// </para>
		/// </summary>
		protected internal override void  processRqHndl(om.OMRequest oRq, om.OMNM oNM, System.Object oContext)
        {
            if (oContext == null)
            {
                return ;
            }
		    RothTradeRqCtx oRqCtx = (RothTradeRqCtx) oContext;
			
			// A message carrying AMM_RP_CODE is read as a status and reported through the trade
			// replay callback, not as a trade. An empty code becomes 0, and an unparseable one
			// becomes ADAPTER_RP_CODE_DEFAULT.
			if (oNM.OMgetFieldCount(Constants.AMM_RP_CODE) != 0)
			{
				String sAmmRpCode = oNM.OMgetDataString(Constants.AMM_RP_CODE, 0);
				int iResult;
                if (String.IsNullOrEmpty(sAmmRpCode))
                {
                    iResult = 0;
                }
                else if (Utils.TryParseInt32(sAmmRpCode, out iResult) == false)
                {
                    iResult = Constants.ADAPTER_RP_CODE_DEFAULT;
                }
				TradeReplayInfo oInfo = new TradeReplayInfo(oRqCtx, iResult);
				PRO_oEngine.invokeTradeReplayCb(oInfo);
				return ;
			}
			
			PriceRefData oPrd = null;
            String sExch = oNM.OMgetDataString(10101, 0);
            String sSym = oNM.OMgetDataString(10100, 0);
            String sHash = Utils.getHash(sExch, sSym);
            // Trades for an instrument without cached price ref data are dropped with no callback.
            if (PRO_oEngine.TryGetPrd(sHash, out oPrd) == false) 
            {
                return ;
            }
			
			// The print match is tried before the condition match. A message matching neither is
			// dropped.
			if (TradeInfo.isMatch(oNM, false) == true)
			{
				TradeInfo oInfo = new TradeInfo(oNM, oPrd, false);
				oInfo.CallbackType = CallbackType.History;
                oInfo.Context = oRqCtx.PRO_oContext;
				PRO_oEngine.invokeTradePrintCb(oInfo);
			}
			else if (TradeInfo.isMatch(oNM, true) == true)
			{
				TradeInfo oInfo = new TradeInfo(oNM, oPrd, true);
				oInfo.CallbackType = CallbackType.History;
                oInfo.Context = oRqCtx.PRO_oContext;
				PRO_oEngine.invokeTradeConditionCb(oInfo);
			}
		}
	}
}
