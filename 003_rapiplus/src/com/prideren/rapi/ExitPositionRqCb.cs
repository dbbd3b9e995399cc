/*
 * Turns the response to an exit-position request into a PositionExitInfo, built from the stored
 * request context plus the response code. It delivers this to the engine's position-exit callback,
 * then drops the request.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    internal class ExitPositionRqCb : BaseRqCb
    {
        public ExitPositionRqCb(BaseConn oConn)
            : base(oConn)
        {
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, Object oContext, int iRpCode)
        {
            // Without a context the request details are unknown, so nothing is reported and the
            // request is not removed here.
            if (oContext == null)
            {
                return;
            }

            // Exit position request context
            ExitPositionRqCtx oSoRqCtx = (ExitPositionRqCtx)oContext;

            PositionExitInfo oInfo = new PositionExitInfo();
            oInfo.Account = oSoRqCtx.PRO_oAccount;
            oInfo.Exchange = oSoRqCtx.PRO_sExchange;
            oInfo.Symbol = oSoRqCtx.PRO_sSymbol;
            oInfo.EntryType = oSoRqCtx.PRO_sEntryType;
            oInfo.Tag = oSoRqCtx.PRO_sTag;
            oInfo.TradingAlgorithm = oSoRqCtx.PRO_sTradingAlgorithm;
            oInfo.UserMsg = oSoRqCtx.PRO_sUserMsg;
            oInfo.WindowName = oSoRqCtx.PRO_sWindowName;
            oInfo.Context = oSoRqCtx.PRO_oContext;
            // The response code is the only value taken from the response; the message itself is
            // not read.
            oInfo.RpCode = iRpCode;

            PRO_oConn.Engine.invokePositionExitCb(oInfo);

            // You must remove the request incase it pends with a non-zero rp code.
            removeRq(oRq);
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, Object oContext)
        {
            // Not Applicatble
        }
    }
}
