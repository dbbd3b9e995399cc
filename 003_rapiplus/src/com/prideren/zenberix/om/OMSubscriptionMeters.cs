/*
 * Adds five counters to the OMMeters base for the subscription engine. OMSubscriptions bumps
 * additions on each OMadd and removals on each OMremove. Each OMmatch bumps matches, then good
 * matches when the result list is non-empty or bad matches when it is empty. The getters return
 * the raw counts, and OMreset zeroes them before resetting the base.
 */
using System.Net.Sockets;
namespace com.prideren.zenberix.om
{
	/// <summary>
	/// This is a metercache for OMSubscriptions accounting
	/// </summary>
	internal class OMSubscriptionMeters : OMMeters
	{
		protected internal long      PRO_lAdditions;
		protected internal long      PRO_lRemovals;
		protected internal long      PRO_lMatches;
		protected internal long      PRO_lGoodMatches;
		protected internal long      PRO_lBadMatches;

		//----------
		public OMSubscriptionMeters() : base()
		{
			// The zeroing sits in a virtual method called from this constructor, so an override
			// runs before any subclass constructor body.
			initOMSubscriptionMeters();
		}

		//==========
		public void OMincAdditions()
		{
			PRO_lAdditions++;
		}

		public void OMincRemovals()
		{
			PRO_lRemovals++;
		}

		public void OMincMatches()
		{
			PRO_lMatches++;
		}

		public void OMincGoodMatches()
		{
			PRO_lGoodMatches++;
		}

		public void OMincBadMatches()
		{
			PRO_lBadMatches++;
		}

		//==========
		public long OMgetAdditions()
		{
			return PRO_lAdditions;
		}

		public long OMgetRemovals()
		{
			return PRO_lRemovals;
		}

		public long OMgetMatches()
		{
			return PRO_lMatches;
		}

		public long OMgetGoodMatches()
		{
			return PRO_lGoodMatches;
		}

		public long OMgetBadMatches()
		{
			return PRO_lBadMatches;
		}

		/// <summary>
		/// Resets all the meters in this cache
		/// </summary>
		public override void OMreset()
		{
			PRO_lAdditions = 0;
			PRO_lRemovals = 0;
			PRO_lMatches = 0;
			PRO_lGoodMatches = 0;
			PRO_lBadMatches = 0;
			// The local counters are cleared first, then the base meters are reset.
			base.OMreset();
		}

		//==========
		protected internal virtual void initOMSubscriptionMeters()
		{
			PRO_lAdditions = 0;
			PRO_lRemovals = 0;
			PRO_lMatches = 0;
			PRO_lGoodMatches = 0;
			PRO_lBadMatches = 0;
		}
	}
}
