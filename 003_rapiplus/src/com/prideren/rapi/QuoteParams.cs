namespace com.prideren.rapi
{
	/// <summary> QuoteParams - one two-sided quote to submit. </summary>
	public class QuoteParams
	{
		private AccountInfo	PRI_oAccount;
		private string	PRI_sExchange;
		private string	PRI_sSymbol;
		private bool	PRI_bBid;
		private double	PRI_dBidPrice;
		private long	PRI_lBidQty;
		private double	PRI_dAskPrice;
		private long	PRI_lAskQty;
		private string	PRI_sUserMsg;

		public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }
		public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
		public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
		public bool Bid { get { return PRI_bBid; } set { PRI_bBid = value; } }
		public double BidPrice { get { return PRI_dBidPrice; } set { PRI_dBidPrice = value; } }
		public long BidQty { get { return PRI_lBidQty; } set { PRI_lBidQty = value; } }
		public double AskPrice { get { return PRI_dAskPrice; } set { PRI_dAskPrice = value; } }
		public long AskQty { get { return PRI_lAskQty; } set { PRI_lAskQty = value; } }
		public string UserMsg { get { return PRI_sUserMsg; } set { PRI_sUserMsg = value; } }

		public QuoteParams() {
		}

		public QuoteParams(QuoteParams oParams) {
			PRI_oAccount = oParams.Account;
			PRI_sExchange = oParams.Exchange;
			PRI_sSymbol = oParams.Symbol;
			PRI_bBid = oParams.Bid;
			PRI_dBidPrice = oParams.BidPrice;
			PRI_lBidQty = oParams.BidQty;
			PRI_dAskPrice = oParams.AskPrice;
			PRI_lAskQty = oParams.AskQty;
			PRI_sUserMsg = oParams.UserMsg;
		}
	}
}
