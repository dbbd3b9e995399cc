namespace com.prideren.zenberix.om {
	// Common base of the runtime's callback interfaces.
	internal interface OMCallback {
	}
}
