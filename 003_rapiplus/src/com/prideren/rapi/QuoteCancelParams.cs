namespace com.prideren.rapi
{
	/// <summary> QuoteCancelParams - one quote to cancel. </summary>
	public class QuoteCancelParams
	{
		private AccountInfo	PRI_oAccount;
		private string	PRI_sExchange;
		private string	PRI_sSymbol;
		private string	PRI_sUserMsg;

		public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }
		public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
		public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
		public string UserMsg { get { return PRI_sUserMsg; } set { PRI_sUserMsg = value; } }

		public QuoteCancelParams() {
		}

		public QuoteCancelParams(QuoteCancelParams oParams) {
			PRI_oAccount = oParams.Account;
			PRI_sExchange = oParams.Exchange;
			PRI_sSymbol = oParams.Symbol;
			PRI_sUserMsg = oParams.UserMsg;
		}
	}
}
