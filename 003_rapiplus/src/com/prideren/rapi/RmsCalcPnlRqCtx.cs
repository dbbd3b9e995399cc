using System;

namespace com.prideren.rapi
{
	/// <summary>Request Context for replay execution rq.</summary>
    internal class RmsCalcPnlRqCtx : BasePrdRqCtx
	{
		/// <remarks>Connection through which this rq was sent.</remarks>
		protected internal BaseConn     PRO_oConn;
		protected internal AccountInfo PRO_oAccount;
		protected internal System.Object PRO_oUserCtx;
		/// <summary>
		/// Created up front. Handler messages append to it, and the final response hands it to the
		/// pnl replay callback.
		/// </summary>
		protected internal PnlReplayInfo PRO_oInfo;
		
		protected internal RmsCalcPnlRqCtx(BaseConn oConn, AccountInfo oAccount, System.Object oContext)
		{
			PRO_oConn = oConn;
            PRO_oAccount = oAccount;
			PRO_oUserCtx = oContext;

            PRO_oInfo = new PnlReplayInfo();
		}
	}
}
