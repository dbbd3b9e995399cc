/*
 * Holds the parameters of one trade replay request so redo can send the same replayTrades call
 * again. A failed resend is reported to the trade replay callback.
 */
using System;
using om = com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	/// <summary>Req Cvontext for replay roth trade request</summary>
    internal class RothTradeRqCtx : BaseRqCtx
	{
		protected internal BaseConn      PRO_oConn;
		
		protected internal string      PRO_sExch;
		protected internal string      PRO_sSym;
		protected internal int         PRO_iStartSsboe;
		protected internal int         PRO_iEndSsboe;
		protected internal System.Object PRO_oContext;
		
		protected internal RothTradeRqCtx(BaseConn oConn, string sExch, string sSym, int iStartSsboe, int iEndSsboe, System.Object oContext)
		{
			PRO_oConn = oConn;
			
			PRO_sExch = sExch;
			PRO_sSym = sSym;
			PRO_iStartSsboe = iStartSsboe;
			PRO_iEndSsboe = iEndSsboe;
			PRO_oContext=oContext;
		}
		
		/// <summary>
		/// Re-issues the request with the stored exchange, symbol, window and context. If
		/// replayTrades throws an OMException whose last error is not success, the caller is told
		/// through invokeTradeReplayCb with RpCode set to that error. An exception that reports
		/// success is dropped, and exceptions of other types propagate.
		/// </summary>
		protected internal override void  redo()
		{
			try
			{
				PRO_oConn.Engine.replayTrades(PRO_sExch, PRO_sSym, PRO_iStartSsboe, PRO_iEndSsboe, PRO_oContext);
			}
			catch (om.OMException ex)
			{
				int iErrorCode = ex.OMgetLastError();
				if (iErrorCode != om.OMConstants.OM_LE_SUCCESS)
				{
					TradeReplayInfo oInfo = new TradeReplayInfo();
					oInfo.Exchange = PRO_sExch;
					oInfo.Symbol = PRO_sSym;
					oInfo.StartSsboe = PRO_iStartSsboe;
					oInfo.EndSsboe = PRO_iEndSsboe;
					
					oInfo.Context = PRO_oContext;
					
					oInfo.RpCode = iErrorCode;
					
					PRO_oConn.Engine.invokeTradeReplayCb(oInfo);
				}
			}
		}
	}
}
