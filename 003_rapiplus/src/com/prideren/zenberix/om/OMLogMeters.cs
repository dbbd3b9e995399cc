namespace com.prideren.zenberix.om
{
	/*============================================================================*/
	/* OMLOGMETERS.CS                                                             */
	/*============================================================================*/
	
	/// @cond INTERNAL
	/// <summary>
	/// The OMLogMeters object holds the meters of an OMLogger object.
	/// </summary>
	/// <since>6.0(mk3)</since>
	/// <version>6.3.0</version>
	/// @endcond 
	internal class OMLogMeters : OMMeters
	{
		/// <summary>
		/// The PRI_lLogCalls variable stores the number of valid
		/// <code>omlog</code> function calls. <br />
		/// Valid calls are calls that do not produce an error and return 
		/// from the function normally.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		private long PRI_lLogCalls;

		/// <summary>
		/// The PRI_lLogNetCalls variable stores the number of valid
		/// <code>omlognet</code> function calls. <br />
		/// Valid calls are calls that do not produce an error and return 
		/// from the function normally.
		/// </summary>
		/// <since>6.0(mk3)</since>
		private long PRI_lLogNetCalls;

		/// <summary>
		/// This constructor creates a <code>OMLogMeters</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// Never occurs.
		/// </exception> 
		public OMLogMeters()
		{
			// Both counters start at zero. The base constructor has already stamped the creation
			// and reset times.
			PRI_lLogCalls = 0;
			PRI_lLogNetCalls = 0;
		}

		/// <summary>
		/// This function increments the <code>OMLogCalls</code> meter.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public virtual void OMincLogCalls()
		{
			// Not atomic. OMLogger increments it only while holding its own lock, and only after
			// the message was written.
			PRI_lLogCalls = PRI_lLogCalls + 1;
		}

		/// <summary>
		/// This function increments the <code>OMLogNetCalls</code> meter.
		/// </summary>
		/// <since>6.0(mk3)</since>
		public virtual void OMincLogNetCalls()
		{
			// Also raised by every net-mode OMlog call, because that path goes through OMlogNet.
			PRI_lLogNetCalls = PRI_lLogNetCalls + 1;
		}

		/// <summary>
		/// This function gets the <code>OMLogCalls</code> meter.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		/// <returns>
		/// A long integer containing the value of the <code>OMLogCalls</code> meter.
		/// </returns>
		public virtual long OMgetLogCalls()
		{
			return PRI_lLogCalls;
		}

		/// <summary>
		/// This function gets the <code>OMLogNetCalls</code> meter.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <returns>
		/// A long integer containing the value of the <code>OMLogNetCalls</code> meter.
		/// </returns>
		public virtual long OMgetLogNetCalls()
		{
			return PRI_lLogNetCalls;
		}

		/// <summary>
		/// This function resets all meters belonging to this object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public override void OMreset()
		{
			// Clears only this class's counters. base.OMreset then stamps the reset time and
			// increments the reset count, and leaves the creation time as it was.
			this.PRI_lLogCalls = 0;
			this.PRI_lLogNetCalls = 0;

			base.OMreset();
		}
	}
}
