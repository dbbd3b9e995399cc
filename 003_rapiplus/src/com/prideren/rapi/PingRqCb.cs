/*
 * Handles ping responses. It stops the stopwatch held by the PingRqCtx, fills a PingInfo with the
 * elapsed time, connection id and user context, invokes the engine's ping callback, and then
 * removes the request.
 */
using com.prideren.zenberix.om;
using System;

namespace com.prideren.rapi
{
    internal class PingRqCb : BaseRqCb
    {
        public PingRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, Object oContext, int iRpCode)
        {
            // A response without a context returns at once, so no callback runs and removeRq is
            // not called. A context of another type fails at the cast.
            if (oContext == null)
                return;

            PingRqCtx oPingCtx = (PingRqCtx)oContext;
            oPingCtx.PRO_oStopwatch.Stop();

            PingInfo oPingInfo = new PingInfo();
            TimeSpan oSpan = oPingCtx.PRO_oStopwatch.Elapsed;
            oPingInfo.ConnId = oPingCtx.PRO_eConnId;
            // TotalSeconds keeps the fraction, so 15 milliseconds gives 0.015.
            oPingInfo.ElapsedSeconds = oSpan.TotalSeconds;
            oPingInfo.Context = oPingCtx.PRO_oUserCtx;

            PRO_oConn.Engine.invokePingCb(oPingInfo);
            removeRq(oRq);
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, Object oContext)
        {
        }
    }
}
