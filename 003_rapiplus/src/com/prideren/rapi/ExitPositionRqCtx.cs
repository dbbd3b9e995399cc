/*
 * Keeps every argument of an exit-position request so it can be sent again. redo repeats the
 * engine call with the stored values. If that call throws an OMException, redo reports the failure
 * through the same position-exit callback the response handler uses.
 */
using System.Diagnostics;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    internal class ExitPositionRqCtx : BaseRqCtx
    {
        // The Rapi.BaseConn associated with this request.
        protected internal BaseConn PRO_oConn;

        // (AccountInfo object)
        protected internal AccountInfo PRO_oAccount;

        // Exchange
        protected internal string PRO_sExchange;

        // Symbol
        protected internal string PRO_sSymbol;

        // Entry type
        protected internal string PRO_sEntryType;

        // Tag
        protected internal string PRO_sTag;

        // Trading algorithm
        protected internal string PRO_sTradingAlgorithm;

        // User message
        protected internal string PRO_sUserMsg;

        // Window name
        protected internal string PRO_sWindowName;

        // The user context passed in by the user
        protected internal object PRO_oContext;

        // The request context constructor. 
        protected internal ExitPositionRqCtx(BaseConn oConn, AccountInfo oAccount, string sExchange, string sSymbol, string sEntryType, string sTag, string sTradingAlgorithm, string sUserMsg, string sWindowName, object oContext)
        {
            // Stored as given, with no checks; redo and the response handler read these fields
            // directly.
            PRO_oConn = oConn;
            PRO_oAccount = oAccount;
            PRO_sExchange = sExchange;
            PRO_sSymbol = sSymbol;
            PRO_sEntryType = sEntryType;
            PRO_sTag = sTag;
            PRO_sTradingAlgorithm = sTradingAlgorithm;
            PRO_sUserMsg = sUserMsg;
            PRO_sWindowName = sWindowName;
            PRO_oContext = oContext;
        }

        /// <summary>
        /// Sends the request again with the saved arguments, including the original user context,
        /// so the eventual callback still carries it.
        /// </summary>
        protected internal override void redo()
        {
            // Exceptions other than OMException are not caught here and propagate out of redo.
            try
            {
                PRO_oConn.Engine.log("redo REngine::exitPosition()", TraceEventType.Information);
                PRO_oConn.Engine.exitPosition(PRO_oAccount, PRO_sExchange, PRO_sSymbol, PRO_sEntryType, PRO_sTag, PRO_sTradingAlgorithm, PRO_sUserMsg, PRO_sWindowName, PRO_oContext);
            }
            catch (OMException omex)
            {
                // A failed resend produces a PositionExitInfo with the same fields the response
                // handler fills, using the exception's first error code as its response code. The
                // caller therefore learns of the failure through the usual callback.
                PositionExitInfo oInfo = new PositionExitInfo();
                oInfo.Account = PRO_oAccount;
                oInfo.Exchange = PRO_sExchange;
                oInfo.Symbol = PRO_sSymbol;
                oInfo.EntryType = PRO_sEntryType;
                oInfo.Tag = PRO_sTag;
                oInfo.TradingAlgorithm = PRO_sTradingAlgorithm;
                oInfo.UserMsg = PRO_sUserMsg;
                oInfo.WindowName = PRO_sWindowName;
                oInfo.Context = PRO_oContext;
                oInfo.RpCode = omex.OMgetFirstError();

                PRO_oConn.Engine.invokePositionExitCb(oInfo);
            }
        }
    }
}
