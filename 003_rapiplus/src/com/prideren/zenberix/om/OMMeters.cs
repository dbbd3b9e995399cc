using System;

namespace com.prideren.zenberix.om
{
	/*============================================================================*/
	/* OMMETERS.CS                                                                */
	/*============================================================================*/

	/// @cond INTERNAL 
	/// <summary>
	/// The <code>OMMeters</code> object is a container for storing 
	/// general purpose meters in a non-synchronized fashion (non-atomic).
	/// </summary>
	/// <remarks>
	/// These values are most often used for system diagnostics 
	/// or non-critical status information. 
	/// Any object that stores metrics can extend this class.
	/// For a list of commonly known system meters, see this class's subclasses.
	/// </remarks>
	/// <since>6.0(mk3)</since>
	/// <version>6.3.0</version>
	internal class OMMeters : OMPrimal
	{
		/// <summary>
		/// The PRO_oCreationTime variable stores the creation time
		/// of <code>OMMeters</code>.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		protected internal DateTime PRO_oCreationTime;

		/// <summary>
		/// The PRO_oResetTime variable stores the last time 
		/// the meters were reset.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		protected internal DateTime PRO_oResetTime;

		/// <summary>
		/// The PRO_lResetCount variable stores the number 
		/// of the times the meters were reset.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		protected internal long PRO_lResetCount;

		/// <summary>
		/// This constructor creates an <code>OMMeters</code> object.
		/// </summary>
		/// <remarks>
		/// The creation and reset times are taken from the system's
		/// current time, which is not a monotonically increasing clock.
		/// </remarks>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		/// <version>6.7.0 Changed to remove globals.</version>
		public OMMeters()
		{
			// Two separate clock reads, so the reset time can be a moment later than the creation
			// time.
			PRO_oCreationTime = DateTime.Now;
			PRO_oResetTime = DateTime.Now;
			// Zero until the first OMreset; the count is never cleared afterwards.
			PRO_lResetCount = 0;
		}

		/// <summary>
		/// This function gets the <code>OMMeters</code> object creation time.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The creation time object reference.
		/// </returns>
		public virtual DateTime OMgetCreationTime()
		{
			return PRO_oCreationTime;
		}


		/// <summary>
		/// This function gets the meters' last reset time.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The last reset time.
		/// </returns>
		public virtual DateTime OMgetResetTime()
		{
			return PRO_oResetTime;
		}

		/// <summary>
		/// This function gets the time the meters were instantiated
		/// and formats it into a string.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The formatted creation time.
		/// </returns>
		public virtual string OMgetFmtCreationTime()
		{
			return OMMisc.OMgetFmtTime(PRO_oCreationTime, OMEnum.TIME_FORMAT_3);
		}

		/// <summary>
		/// This function gets the time the meters were last reset
		/// and formats it into a string.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The formatted reset time.
		/// </returns>
		public virtual string OMgetFmtResetTime()
		{
			return OMMisc.OMgetFmtTime(PRO_oResetTime, OMEnum.TIME_FORMAT_3);
		}

		/// <summary>
		/// This function gets the date the meters were instantiated
		/// and formats it into a string.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The formatted creation date.
		/// </returns>
		public virtual string OMgetFmtCreationDate()
		{
			return OMMisc.OMgetFmtTime(PRO_oCreationTime, OMEnum.TIME_FORMAT_1);
		}

		/// <summary>
		/// This function gets the date the meters were last reset 
		/// and formats it into a string.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The formatted reset date.
		/// </returns>
		public virtual string OMgetFmtResetDate()
		{
			return OMMisc.OMgetFmtTime(PRO_oResetTime, OMEnum.TIME_FORMAT_1);
		}

		/// <summary>
		/// This function resets the meters. 
		/// The creation time and the reset
		/// counter are not reset. All other meters are reset.
		/// The reset count is incremented by one, and the
		/// reset time is set to the time of reset.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public virtual void OMreset()
		{
			// Not synchronized. Subclasses clear their own counters first and then call this, so
			// one reset stamps the time once.
			PRO_oResetTime = DateTime.Now;
			// The creation time is left alone; only the reset time and this count change.
			PRO_lResetCount++;
		}

		/// <summary>
		/// This function gets the number of times
		/// the meters have been reset (which could be zero).
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The number of times the meters have been reset.
		/// </returns>
		public long OMgetResetCount()
		{
			return PRO_lResetCount;
		}

		/// <summary>
		/// This function gets the elapsed time in seconds since the 
		/// meters were last reset.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The elapsed meter time in seconds.
		/// </returns>
		public double OMelapsedSinceReset()
		{
			// Example: 1500 ms since the last reset gives 1.5. The result is negative if the
			// system clock was set back after the reset.
			return (DateTime.Now.Subtract(PRO_oResetTime).TotalMilliseconds) / 1000d;
		}

		/// <summary>
		/// This function Gets the elapsed time in seconds since the 
		/// meters were instantiated.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The elapsed instantiation time in seconds.
		/// </returns>
		public double OMelapsedSinceCreation()
		{
			// Measured from the creation time, which OMreset never changes. A run of resets
			// therefore does not shorten this value.
			return DateTime.Now.Subtract(PRO_oCreationTime).TotalMilliseconds / 1000d;
		}

	}
	/// @endcond

}
