/*
 * Plain container for the settings of a limit order: account, exchange, symbol, side, duration,
 * entry type, quantity, price, routing, algorithm, tag, user message and an arbitrary context
 * object. It performs no checks; every property simply stores and returns what it is given.
 */
namespace com.prideren.rapi {
	public class LimitOrderParams {
		private AccountInfo	PRI_oAccount;
		private string	PRI_sExchange;
		private string	PRI_sSymbol;
		private string	PRI_sBuySellType;
		private string	PRI_sDuration;
		private string	PRI_sEntryType;
		private long	PRI_lQty;
		private double	PRI_dPrice;
		private string	PRI_sTradeRoute;
		private string	PRI_sRoutingInstructions;
		private string	PRI_sTradingAlgorithm;
		private string	PRI_sTag;
		private string	PRI_sUserMsg;
		private object	PRI_oContext;

		public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }

		public string BuySellType { get { return PRI_sBuySellType; } set { PRI_sBuySellType = value; } }

		public string Duration { get { return PRI_sDuration; } set { PRI_sDuration = value; } }

		public string EntryType { get { return PRI_sEntryType; } set { PRI_sEntryType = value; } }

		public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }

		public double Price { get { return PRI_dPrice; } set { PRI_dPrice = value; } }

		public long Qty { get { return PRI_lQty; } set { PRI_lQty = value; } }

		public string RoutingInstructions { get { return PRI_sRoutingInstructions; } set { PRI_sRoutingInstructions = value; } }

		public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }

		public string Tag { get { return PRI_sTag; } set { PRI_sTag = value; } }

		public string TradeRoute { get { return PRI_sTradeRoute; } set { PRI_sTradeRoute = value; } }

		public string TradingAlgorithm { get { return PRI_sTradingAlgorithm; } set { PRI_sTradingAlgorithm = value; } }
		public string UserMsg { get { return PRI_sUserMsg; } set { PRI_sUserMsg = value; } }

		public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }

		/// <summary>
		/// Leaves every field at its default: strings and account null, Qty 0 and Price 0.0 until
		/// the caller sets them.
		/// </summary>
		public LimitOrderParams() {
		}
	}
}
