namespace com.prideren.zenberix.om {
	// Contact state of one licence server (1 not contacted, 2 trying, 3 contacted).
	internal class LicState {
		internal License oLic;
		internal int oState;

		internal LicState(License oLic) {
			this.oLic = oLic;
			oState = 1;
		}
	}
}
