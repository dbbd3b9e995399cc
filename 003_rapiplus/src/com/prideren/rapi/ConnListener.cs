using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // connection status listener of a connection: opened, closed and broken channels
    internal class ConnListener : OMConnectionListener
    {
        private BaseConn PRI_oConn;

        public ConnListener(BaseConn oConn)
        {
            PRI_oConn = oConn;
        }

        public void statusChange(OMConnectionEvent oEvent)
        {
            switch (oEvent.getType())
            {
                case OMConnectionEvent.OM_CONNECTION_OPENED:
                    PRI_oConn.connOpened();
                    break;
                case OMConnectionEvent.OM_CONNECTION_CLOSED:
                    PRI_oConn.connClosed();
                    break;
                case OMConnectionEvent.OM_CONNECTION_BROKEN:
                    PRI_oConn.connBroken();
                    break;
            }
        }
    }
}
