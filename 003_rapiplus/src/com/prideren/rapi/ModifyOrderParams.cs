namespace com.prideren.rapi
{
	/// <summary> ModifyOrderParams - the new values of an order to modify. </summary>
	public class ModifyOrderParams
	{
		private AccountInfo	PRI_oAccount;
		private string	PRI_sOrderNum;
		private string	PRI_sExchange;
		private string	PRI_sSymbol;
		private long	PRI_lQty;
		private string	PRI_sEntryType;
		private string	PRI_sDuration;
		private string	PRI_sOrderType;
		private double	PRI_dPrice;
		private double	PRI_dTriggerPrice;
		private string	PRI_sTriggerExchange;
		private string	PRI_sTriggerSymbol;
		private string	PRI_sUserMsg;
		private string	PRI_sWindowName;
		private object	PRI_oContext;

		public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }
		public string OrderNum { get { return PRI_sOrderNum; } set { PRI_sOrderNum = value; } }
		public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
		public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
		public long Qty { get { return PRI_lQty; } set { PRI_lQty = value; } }
		public string EntryType { get { return PRI_sEntryType; } set { PRI_sEntryType = value; } }
		public string Duration { get { return PRI_sDuration; } set { PRI_sDuration = value; } }
		public string OrderType { get { return PRI_sOrderType; } set { PRI_sOrderType = value; } }
		public double Price { get { return PRI_dPrice; } set { PRI_dPrice = value; } }
		public double TriggerPrice { get { return PRI_dTriggerPrice; } set { PRI_dTriggerPrice = value; } }
		public string TriggerExchange { get { return PRI_sTriggerExchange; } set { PRI_sTriggerExchange = value; } }
		public string TriggerSymbol { get { return PRI_sTriggerSymbol; } set { PRI_sTriggerSymbol = value; } }
		public string UserMsg { get { return PRI_sUserMsg; } set { PRI_sUserMsg = value; } }
		public string WindowName { get { return PRI_sWindowName; } set { PRI_sWindowName = value; } }
		public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }
	}
}
