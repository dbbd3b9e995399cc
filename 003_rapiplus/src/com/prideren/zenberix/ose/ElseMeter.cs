/*
 * Holds one pair of message and byte counts, which ElseCounter updates directly.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class ElseMeter {
		
		internal long PRO_lMsgs;
		internal long PRO_lBytes;
		
		public ElseMeter () : base() {
		}
	}
}
