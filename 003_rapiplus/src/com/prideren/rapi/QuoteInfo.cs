namespace com.prideren.rapi
{
	/// <summary> QuoteInfo - the answer to a submitted or cancelled quote. </summary>
	public class QuoteInfo
	{
		private string	PRI_sQuoteId;
		private string	PRI_sUserMsg;
		private AccountInfo	PRI_oAccount;
		private string	PRI_sExchange;
		private string	PRI_sSymbol;
		private int	PRI_iSsboe;
		private int	PRI_iUsecs;
		private CallbackType	PRI_eCallbackType;

		public string QuoteId { get { return PRI_sQuoteId; } set { PRI_sQuoteId = value; } }
		public string UserMsg { get { return PRI_sUserMsg; } set { PRI_sUserMsg = value; } }
		public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }
		public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
		public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
		public int Ssboe { get { return PRI_iSsboe; } set { PRI_iSsboe = value; } }
		public int Usecs { get { return PRI_iUsecs; } set { PRI_iUsecs = value; } }
		public CallbackType CallbackType { get { return PRI_eCallbackType; } set { PRI_eCallbackType = value; } }

		public QuoteInfo() {
		}
	}
}
