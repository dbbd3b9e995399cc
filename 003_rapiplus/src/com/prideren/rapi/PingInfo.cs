/*
 * Result of a ping: the connection it was sent on, the elapsed time taken from the request's
 * stopwatch, and the caller's context object.
 */
using System;
using System.Text;

namespace com.prideren.rapi
{
    public class PingInfo
    {
        private ConnectionId PRI_eConnId;
        private Double PRI_oElapsedSeconds;
        private Object PRI_oUserCtx;

        public ConnectionId ConnId
        {
            get { return PRI_eConnId; }
            set { PRI_eConnId = value; }
        }
        public Double ElapsedSeconds
        {
            get { return PRI_oElapsedSeconds; }
            set { PRI_oElapsedSeconds = value; }
        }
        public Object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

        public PingInfo()
        {
            PRI_eConnId = ConnectionId.Undefined;
            PRI_oUserCtx = null;
        }

        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("       PingInfo : \n");
            sb.AppendFormat("        Conn Id : {0}\n", ConnId);
            // F9 prints nine decimals, so 0.0123 seconds appears as 0.012300000.
            sb.AppendFormat("Elapsed Seconds : {0:F9}\n", ElapsedSeconds);

            // A null context is printed as the literal text null, not as an empty string.
            sb.AppendFormat("        Context : {0}\n", Context == null ? "null" : Context);
        }
    }
}
