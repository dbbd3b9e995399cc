using com.prideren.zenberix.omnechannel;

namespace com.prideren.rapi
{
    // heartbeat listener of a connection: a quiet channel becomes a QuietHeartbeat alert
    internal class Stethoscope : HeartbeatListener
    {
        private BaseConn PRI_oConn;

        public Stethoscope(BaseConn oConn)
        {
            PRI_oConn = oConn;
        }

        public void quietChannel(long lLastMsgRcvd, ZenberixChannel oChannel, object oContext)
        {
            PRI_oConn.quietChannel(lLastMsgRcvd, oChannel, oContext);
        }
    }
}
