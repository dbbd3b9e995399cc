/*
 * Holds per-symbol state: flags recording which kinds of market data have been received, the
 * symbol's price reference data, and a GobWatchCtx. reset clears every flag without touching Prd
 * or GobWatchCtx. The three cache methods are empty virtual hooks that a derived class may
 * override.
 */
namespace com.prideren.rapi
{
	internal class SubSymCtx
	{
		private PriceRefData PRI_oPrd;
		
		/// <summary>
		/// Each flag starts false by default field initialization, and nothing in this class ever
		/// sets one to true.
		/// </summary>
		protected internal bool PRO_bRcvdPrints;
		protected internal bool PRO_bRcvdBestAsk;
		protected internal bool PRO_bRcvdBestBid;
		protected internal bool PRO_bRcvdClose;
		protected internal bool PRO_bRcvdPrintsCond;
		protected internal bool PRO_bRcvdSettlement;
		protected internal bool PRO_bRcvdOpen;
		protected internal bool PRO_bRcvdMarketMode;
		protected internal bool PRO_bRcvdHigh;
		protected internal bool PRO_bRcvdHighBid;
		protected internal bool PRO_bRcvdHighPriceLimit;
		protected internal bool PRO_bRcvdLow;
		protected internal bool PRO_bRcvdLowAsk;
		protected internal bool PRO_bRcvdLowPriceLimit;
		protected internal bool PRO_bRcvdProjectedSettlement;
		protected internal bool PRO_bRcvdTradeVolume;
		protected internal bool PRO_bRcvdClosingIndicator;
		protected internal bool PRO_bRcvdOpeningIndicator;
		protected internal bool PRO_bRcvdOpenInterest;
		protected internal bool PRO_bRcvdRefData;
		protected internal bool PRO_bRcvdAuxRefData;
		protected internal bool PRO_bRcvdMidPrice;
		protected internal bool PRO_bRcvdCloseMidPrice;
		
		protected internal SubSymCtx ()
		{
		}
		
		public PriceRefData Prd
		{
			get { return PRI_oPrd; }
			set { PRI_oPrd = value; }
		}
		
		private GobWatchCtx PRI_oGobWatchCtx;
		public GobWatchCtx GobWatchCtx
		{
			get { return PRI_oGobWatchCtx; }
			set { PRI_oGobWatchCtx = value; }
		}
		
		/// <summary>
		/// Clears all twenty-three received flags, but Prd and GobWatchCtx keep their values, so
		/// reference data must be replaced separately if it is stale.
		/// </summary>
		public void reset ()
		{
			PRO_bRcvdPrints = false;
			PRO_bRcvdBestAsk = false;
			PRO_bRcvdBestBid = false;
			PRO_bRcvdClose = false;
			PRO_bRcvdPrintsCond = false;
			PRO_bRcvdSettlement = false;
			PRO_bRcvdOpen = false;
			PRO_bRcvdMarketMode = false;
			PRO_bRcvdHigh = false;
			PRO_bRcvdHighBid = false;
			PRO_bRcvdHighPriceLimit = false;
			PRO_bRcvdLow = false;
			PRO_bRcvdLowAsk = false;
			PRO_bRcvdLowPriceLimit = false;
			PRO_bRcvdProjectedSettlement = false;
			PRO_bRcvdTradeVolume = false;
			PRO_bRcvdClosingIndicator = false;
			PRO_bRcvdOpeningIndicator = false;
			PRO_bRcvdOpenInterest = false;
			PRO_bRcvdRefData = false;
			PRO_bRcvdAuxRefData = false;
			PRO_bRcvdMidPrice = false;
			PRO_bRcvdCloseMidPrice = false;
		}

		/// <summary>
		/// Empty here, so calling any of the three cache methods on a plain SubSymCtx has no
		/// effect.
		/// </summary>
		public virtual void addOrReplaceObjInCache ()
		{
		}

		public virtual void deleteAllObjsInCache ()
		{
		}

		public virtual void getCachedObjs ()
		{
		}
	}
}
