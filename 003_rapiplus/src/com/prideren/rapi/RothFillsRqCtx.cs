/*
 * Per-request state for an execution history replay. It holds the account and caller context that
 * are copied into the result, and the start and end Ssboe window RothFillsRqCb uses to drop fills
 * outside it. A fresh ExecutionReplayInfo collects the fills.
 */
using System;

namespace com.prideren.rapi
{
	/// <summary>Rq Context for compliance replay execution history request.</summary>
    internal class RothFillsRqCtx : BasePrdRqCtx
	{
		protected internal BaseConn             PRO_oConn;
		protected internal AccountInfo PRO_oAccount;
		protected internal System.Object PRO_oUserCtx;
		/// <summary>
		/// A value of 0 means no bound on that side, because RothFillsRqCb filters only when the
		/// value is non-zero.
		/// </summary>
		protected internal int PRO_iStartSsboe;
		protected internal int PRO_iEndSsboe;
		
		protected internal ExecutionReplayInfo PRO_oInfo;
		
		protected internal RothFillsRqCtx(BaseConn oConn, AccountInfo oAccount, int iStartSsboe, int iEndSsboe, System.Object oContext)
		{
			PRO_oConn = oConn;
			PRO_oAccount = oAccount;
			PRO_oUserCtx = oContext;
			PRO_iStartSsboe = iStartSsboe;
			PRO_iEndSsboe = iEndSsboe;
			
			PRO_oInfo = new ExecutionReplayInfo();
		}
	}
}
