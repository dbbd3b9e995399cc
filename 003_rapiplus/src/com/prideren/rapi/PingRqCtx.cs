/*
 * Per-request state for a ping. The constructor sets only the user context, so the connection id
 * and stopwatch must be assigned before PingRqCb reads them.
 */
using System;
using System.Diagnostics;

namespace com.prideren.rapi
{
    internal class PingRqCtx : BaseRqCtx
    {
        protected internal ConnectionId PRO_eConnId;
        protected internal Stopwatch PRO_oStopwatch;
        protected internal Object PRO_oUserCtx;

        protected internal PingRqCtx(Object oUserCtx)
        {
            PRO_oUserCtx = oUserCtx;
        }
    }
}
