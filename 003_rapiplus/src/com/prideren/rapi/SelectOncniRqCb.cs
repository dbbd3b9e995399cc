/*
 * Collects the reply messages of an instrument search and reports them once. Each intermediate
 * message becomes a RefDataInfo added to the context's result list. The final reply wraps that
 * list, the search terms and the caller context into an InstrumentSearchInfo, invokes the search
 * callback and removes the request. The callback also tracks one in-flight request, which is
 * cleared when the final reply arrives.
 */
using System;
using om = com.prideren.zenberix.om;
using oe = com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
	/// <summary>Request Callback for instrument search request.</summary>
	internal class SelectOncniRqCb : BaseRqCb
	{
		/// <summary>
		/// Set by setInFlightRq and cleared at the start of processRp, so only one search can be
		/// outstanding through this callback at a time.
		/// </summary>
		private om.OMRequest PRI_oInFlightRq;
		
        /// <summary>Constructor</summary>
        public SelectOncniRqCb(BaseConn oConn) : base(oConn)
		{
			;
		}
		
        /// <summary>Invoked when message is received on runq
		/// <para>
		/// Check err code, and call search result.
		/// </para>
		/// </summary>
		protected internal override void  processRp(om.OMRequest oRq, om.OMNM oNM, System.Object oContext, int iRpCode)
		{
			// Cleared before the null check so that even a reply without a context frees the slot
			// for the next search.
			PRI_oInFlightRq = null;
			if (oContext == null)
            {
                return ;
            }
			SelectOncniRqCtx oRqCtx = (SelectOncniRqCtx) oContext;
			
			InstrumentSearchInfo oInfo = new InstrumentSearchInfo ();
			oInfo.Exchange = oRqCtx.PRO_sExch;
			oInfo.PRO_oTerms = oRqCtx.PRO_oTerms;
			oInfo.PRO_oRefDataList = oRqCtx.PRO_oResults;
            oInfo.Context = oRqCtx.PRO_oUserCtx;
			
			
			// RpCode is set only for a non-normal reply; a normal reply keeps
			// InstrumentSearchInfo's default.
			if (iRpCode != om.OMConstants.OM_RP_NORMAL)
			{
				oInfo.RpCode = iRpCode;
			}
			
			PRO_oEngine.invokeInstrumentSearchCb(oInfo);
			removeRq(oRq);
		}
		
        /// <summary>Processes handler logically
		/// <para>
		/// Handle any intermediate messages.
		/// </para>
		/// </summary>
		protected internal override void  processRqHndl(om.OMRequest oRq, om.OMNM oNM, System.Object oContext)
        {
            if (oContext == null)
            {
                return ;
            }
			SelectOncniRqCtx oRqCtx = (SelectOncniRqCtx) oContext;
			RefDataInfo oInfo = new RefDataInfo(oNM);
			
		    // A missing or empty code counts as 0, and text that does not parse becomes
		    // ADAPTER_RP_CODE_DEFAULT. For example, "" gives 0 and "abc" gives the default.
		    String sAmmRpCode  = oNM.OMgetDataString(Constants.AMM_RP_CODE, 0);
            int iValue;
            if (String.IsNullOrEmpty(sAmmRpCode))
            {
                iValue = 0;
            }
            else if (Utils.TryParseInt32(sAmmRpCode, out iValue) == false)
            {
                iValue = Constants.ADAPTER_RP_CODE_DEFAULT;
            }
			oInfo.RpCode = iValue;
			
			oRqCtx.PRO_oResults.Add(oInfo);
		}
		
		protected internal om.OMRequest getInFlightRq()
		{
			return PRI_oInFlightRq;
		}
		
		protected internal void setInFlightRq(om.OMRequest oRq)
		{
			// Refuses to replace a request that is still pending and throws error 8 instead.
			if (PRI_oInFlightRq != null)
			{
				throw om.OMErrors.OMcreate(8, this, "SelectOncniRqCb::setInFlightRq()");
			}
			PRI_oInFlightRq = oRq;
		}
	}
}
