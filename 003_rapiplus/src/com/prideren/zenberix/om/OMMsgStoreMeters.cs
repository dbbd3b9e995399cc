namespace com.prideren.zenberix.om {
	/// <summary>
	/// Data metering for OMMsgStore data stores.
	/// </summary>
	internal class OMMsgStoreMeters: OMStoreMeters {

		/// <summary>
		/// Method to increment the number of deletions thus far.
		/// </summary>
		public virtual void OMincDeletions() {
			PRO_lDeletions++;
		}


		/// <summary>
		/// Method to return the total number of deletions thus far.
		/// </summary>
		/// <returns> long</returns>
		public virtual long OMgetDeletions() {
			return PRO_lDeletions;
		}

		/// <summary>
		/// Reset all meters to zero.
		/// </summary>
		public override void OMreset() {
			PRO_lDeletions = 0;
			// Deletions are cleared here; the base reset handles the other meters.
			base.OMreset();
		}


		/// <summary>
		/// Internal method to initiate OMMsgStore meters.
		/// </summary>
		protected internal virtual void initMsgStoreMeters() {
			PRO_lDeletions = 0;
		}


		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMMsgStoreMeters(): base() {
			// Calls a virtual method; a subclass override runs here, before that subclass's own
			// constructor body.
			initMsgStoreMeters();
		}

		protected internal long PRO_lDeletions;
	}
}
