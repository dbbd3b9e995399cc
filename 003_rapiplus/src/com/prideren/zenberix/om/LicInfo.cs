namespace com.prideren.zenberix.om {
	// Address of one licence server as LicTimer hands it to LicSrvr.
	internal class LicInfo {
		internal string sSrvr;
		internal string sMachine;
		internal string sProxy;
		internal int iPort;
		internal int iProxyPort;
		internal int iAddrType;

		internal LicInfo(string sSrvr, string sMachine, int iPort, int iAddrType, string sProxy, int iProxyPort) {
			this.sSrvr = sSrvr;
			this.sMachine = sMachine;
			this.iPort = iPort;
			this.iAddrType = iAddrType;
			this.sProxy = sProxy;
			this.iProxyPort = iProxyPort;
		}
	}
}
