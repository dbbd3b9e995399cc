namespace com.prideren.zenberix.om {
	// State of one licence check, shared by LicTimer and its LicSrvr threads (also their lock).
	internal class License {
		internal byte[] ayRq;
		internal byte[] ayRp;
		internal bool bDone;
		internal string sSrvr;
		internal int iPass;

		internal License(byte[] ayRq) {
			this.ayRq = ayRq;
		}
	}
}
