using System;
using om = com.prideren.zenberix.om;
using oe = com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
	/// <summary>Callback for replay pnl request.</summary>
	internal class RmsCalcPnlRqCb : BasePrdRqCb
	{
        
        /// <summary>Constructor</summary>
        public RmsCalcPnlRqCb(BaseConn oConn) : base(oConn)
		{
		}
		
		/// <summary>Prepare rq before sending a prepeat (due to handle errors)
		/// <para>
		/// Example, if 23 in response message, let priceref logic req price ref data
		/// and retry operation after prdDone
		/// </para>
		/// </summary>
		protected override void  prepareForRp(om.OMRequest oRq, om.OMNM oNM, System.Object oContext)
		{
			// With no context or no result object, this returns without calling the base
			// preparation.
			if (oContext == null)
			{
				return ;
			}
			RmsCalcPnlRqCtx oRqCtx = (RmsCalcPnlRqCtx) oContext;
            if (oRqCtx.PRO_oInfo == null) 
            {
              return ;
            }
			// The base preparation runs first; then the handles on the result object are cleared.
			base.prepareForRp(oRq, oNM, oContext);
            oRqCtx.PRO_oInfo.clearHandles();
		}
		
        /// <summary>Invoked when message is received on runq
		/// <para>
		/// Check err code, and call replay pnl cb
		/// </para>
		/// </summary>
		protected internal override void processRp(om.OMRequest oRq, om.OMNM oNM, System.Object oContext, int iRpCode)
		{
		    if (oContext == null)
			{
				return ;
			}
		    RmsCalcPnlRqCtx oRqCtx = (RmsCalcPnlRqCtx) oContext;
			if (oRqCtx.PRO_oInfo == null)
			{
				return ;
			}
		    // In gather mode the final response sends the price ref data request instead of
		    // finishing. The request is not removed, so it stays pending.
		    if (oRqCtx.PRO_bJustGatherPrdInfo == true)
			{
				sendPrdRq(oRq, oRqCtx);
				return ;
			}

			// Account, code and user context are filled in just before the callback. The request
			// is removed only after the callback returns.
			oRqCtx.PRO_oInfo.Account = oRqCtx.PRO_oAccount;
			oRqCtx.PRO_oInfo.RpCode = iRpCode;
			oRqCtx.PRO_oInfo.Context = oRqCtx.PRO_oUserCtx;
			
			PRO_oEngine.invokePnlReplayCb(oRqCtx.PRO_oInfo);
			
			removeRq(oRq);
		}
		
        /// <summary>Processes handler logically</summary>
		protected internal override void  processRqHndl(om.OMRequest oRq, om.OMNM oNM, System.Object oContext)
		{
			if (oContext == null)
            {
                return ;
            }
			RmsCalcPnlRqCtx oRqCtx = (RmsCalcPnlRqCtx) oContext;
			if (oRqCtx.PRO_oInfo == null)
			{
				return ;
			}
			if (oRqCtx.PRO_bJustGatherPrdInfo == true)
			{
				preparePrdRq(oNM, oRqCtx);
				return ;
			}
			
			// Each handler message becomes one PnlInfo appended to the result list.
			PnlInfo oInfo = new PnlInfo();
			
			try
			{
				oInfo.extract(PRO_oEngine, oNM, 1);
				
				oRqCtx.PRO_oInfo.PnlInfoList.Add(oInfo);
			}
			catch (om.OMException Ex)
			{
				int iRp = Ex.OMgetFirstError();
				// Bad price ref data switches the context into gather mode. This message and all
				// later ones go to preparePrdRq instead of the list.
				if (iRp == Constants.INVALID_PRICE_REF_DATA_MSG)
				{
					oRqCtx.PRO_bJustGatherPrdInfo = true;
					preparePrdRq(oNM, oRqCtx);
                }
				else if (iRp == Constants.RQ_PROCESSING_FAILED)
				{
					;
				}
				else
				{
					throw ;
				}
			}
		}
	}
}
