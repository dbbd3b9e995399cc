namespace com.prideren.zenberix.om {
	/// <summary>
	/// Class for representing entries of persistent data stores.
	/// </summary>
	internal class OMMsgStoreEntry: OMPrimal {

		/// <summary>
		/// Method to return buffer holding message's data.
		/// </summary>
		/// <returns> OMByteBuffer</returns>
		public OMByteBuffer OMgetBuf() {
			return PRI_oBuf;
		}

		/// <summary>
		/// Method to return record number.
		/// </summary>
		/// <returns> long</returns>
		public long OMgetRecNum() {
			return PRI_lRec;
		}

		/// <summary>
		/// Internal protected constructor.
		/// </summary>
		protected internal OMMsgStoreEntry(OMByteBuffer oBuf, long lRec) {
			// Both values are kept exactly as given; nothing checks them, so a null buffer comes
			// back unchanged from OMgetBuf.
			PRI_oBuf    = oBuf;
			PRI_lRec    = lRec;
		}

		private OMByteBuffer PRI_oBuf;
		private long         PRI_lRec;

	}
}
