using System.Net;

namespace com.prideren.zenberix.om {
	// A network address: name, host name and/or IP text, port.
	// Type 1 = a name only (connection point), 2 = IP address and port, 3 = host name and port.
	internal class OMAddress {
		private string PRI_sName;
		private string PRI_sHost;
		private string PRI_sAddress;
		private int PRI_iPort;
		private int PRI_iType;
		private IPAddress PRI_oIPAddress;

		public OMAddress(OMAddress oAddr) {
			PRI_sName = oAddr.PRI_sName;
			PRI_sHost = oAddr.PRI_sHost;
			PRI_sAddress = oAddr.PRI_sAddress;
			PRI_iPort = oAddr.PRI_iPort;
			PRI_iType = oAddr.PRI_iType;
			PRI_oIPAddress = oAddr.PRI_oIPAddress;
		}

		public OMAddress(string sHost, string sAddress, int iPort, IPAddress oIPAddress) {
			PRI_sHost = sHost;
			PRI_sAddress = sAddress;
			PRI_iPort = iPort;
			PRI_oIPAddress = oIPAddress;
			PRI_iType = (sAddress != null) ? 2 : 3;
			PRI_sName = ((sAddress != null) ? sAddress : sHost) + ":" + iPort.ToString();
		}

		internal OMAddress(string sName, string sHost, string sAddress, int iPort, int iType) {
			PRI_sName = sName;
			PRI_sHost = sHost;
			PRI_sAddress = sAddress;
			PRI_iPort = iPort;
			PRI_iType = iType;
		}

		public virtual string OMgetName() {
			return PRI_sName;
		}

		public virtual string OMgetHost() {
			return PRI_sHost;
		}

		public virtual string OMgetAddress() {
			return PRI_sAddress;
		}

		// what to connect to: the IP address if there is one, else the host name
		public virtual string OMgetMachine() {
			return (PRI_sAddress != null) ? PRI_sAddress : PRI_sHost;
		}

		public virtual int OMgetPort() {
			return PRI_iPort;
		}

		public virtual int OMgetType() {
			return PRI_iType;
		}

		public override string ToString() {
			return PRI_sName;
		}
	}
}
