namespace com.prideren.rapi
{
	using System;
	using System.Text;
	using com.prideren.zenberix.om;

	/// <summary>
	/// This is the Order Report.
	/// </summary>
	public class OrderReport
	{
		// Fields

		private AccountInfo PRI_oAccount;

		private string PRI_sExchange;

		private string PRI_sSymbol;

		private string PRI_sOrderNum;
		private string PRI_sOriginalOrderNum;

		private string PRI_sInitialSequenceNumber;

		private string PRI_sCurrentSequenceNumber;

		private string PRI_sExchOrdId;

		private string PRI_sTickerPlantExchOrdId;

		private string PRI_sOmnibusAccount;

		private string PRI_sPositionDisposition;

		private string PRI_sOrderType;
		private string PRI_sOriginalOrderType;

		private string PRI_sBuySellType;

		private string PRI_sOrderDuration;

		private string PRI_sEntryType;

		private string PRI_sLinkedOrderNums;

		private double PRI_dPriceToFill;

		private double PRI_dTriggerPrice;

		private string PRI_sTriggerExchange;

		private string PRI_sTriggerSymbol;

		private CmpOperator PRI_eTriggerCmpOperator;

		private int PRI_iTriggerPriceId;

		private long PRI_lTotalFilled;

		private long PRI_lTotalUnfilled;

		private double PRI_dAvgFillPrice;
		private double PRI_dFillPrice;
		private long PRI_lFillSize;

		private string PRI_sReportId;

		private string PRI_sReportType;

		private string PRI_sText;

		private string PRI_sWindowName;

		private string PRI_sOriginatorWindowName;

		private string PRI_sTag;
		private string PRI_sUserTag;
		private string PRI_sUserMsg;

		private object PRI_oUserCtx;

		private string PRI_sUser;

		private int PRI_iGatewayBufferBytesBehind;
		private int PRI_iGatewaySsboe;
		private int PRI_iGatewayUsecs;

		private int PRI_iSourceSsboe;
		private int PRI_iSourceNsecs;

		private int PRI_iSsboe;
		private int PRI_iUsecs;

		private CallbackType PRI_eCallbackType;

		// Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="OrderReport" /> class.
		/// </summary>
		public OrderReport()
		{
			PRI_oAccount = null;
			PRI_sExchange = null;
			PRI_sSymbol = null;

			PRI_sOrderNum = null;

			PRI_sInitialSequenceNumber = null;

			PRI_sCurrentSequenceNumber = null;

			PRI_sExchOrdId = null;

			PRI_sOmnibusAccount = null;

			PRI_sPositionDisposition = null;

			PRI_sOrderType = null;

			PRI_sOriginalOrderType = null;

			PRI_sBuySellType = null;

			PRI_sOrderDuration = null;

			PRI_sEntryType = null;

			PRI_dPriceToFill = double.NaN;

			PRI_dTriggerPrice = double.NaN;

			PRI_sTriggerExchange = null;

			PRI_sTriggerSymbol = null;

			PRI_eTriggerCmpOperator = CmpOperator.None;
			PRI_iTriggerPriceId = 0;

			PRI_lTotalFilled = 0;

			PRI_lTotalUnfilled = 0;

			PRI_dAvgFillPrice = double.NaN;
			PRI_dFillPrice = double.NaN;
			PRI_lFillSize = 0;

			PRI_sReportId = null;

			PRI_sReportType = null;

			PRI_sText = null;

			PRI_sWindowName = null;

			PRI_sOriginatorWindowName = null;

			PRI_sTag = null;

			PRI_sUserMsg = null;

			PRI_oUserCtx = null;

			PRI_sUser = null;

			PRI_iSsboe = 0;
			PRI_iUsecs = 0;

			this.PRI_eCallbackType = CallbackType.Undefined;
		}

		// Properties

		/// <summary>
		/// Gets or sets the Account.
		/// </summary>
		///
		/// <value>
		/// The Account.
		/// </value>
		public AccountInfo Account
		{
			get { return PRI_oAccount; }
			set { PRI_oAccount = value; }
		}


		/// <summary>
		/// Gets or sets the Exchange.
		/// </summary>
		///
		/// <value>
		/// The Exchange.
		/// </value>
		public string Exchange
		{
			get { return PRI_sExchange; }
			set { PRI_sExchange = value; }
		}


		/// <summary>
		/// Gets or sets the Symbol.
		/// </summary>
		///
		/// <value>
		/// The Symbol.
		/// </value>
		public string Symbol
		{
			get { return PRI_sSymbol; }
			set { PRI_sSymbol = value; }
		}

		/// <summary>
		/// Gets or sets the order number.
		/// </summary>
		///
		/// <value>
		/// The order number.
		/// </value>
		public string OrderNum
		{
			get { return PRI_sOrderNum; }
			set { PRI_sOrderNum = value; }
		}


		public string OriginalOrderNum
		{
			get { return PRI_sOriginalOrderNum; }
			set { PRI_sOriginalOrderNum = value; }
		}


		/// <summary>
		/// Gets or sets the Initial SequenceNumber.
		/// </summary>
		///
		/// <value>
		/// The Initial SequenceNumber.
		/// </value>
		public string InitialSequenceNumber
		{
			get { return PRI_sInitialSequenceNumber; }
			set { PRI_sInitialSequenceNumber = value; }
		}


		/// <summary>
		/// Gets or sets the Current SequenceNumber.
		/// </summary>
		///
		/// <value>
		/// The Current SequenceNumber.
		/// </value>
		public string CurrentSequenceNumber
		{
			get { return PRI_sCurrentSequenceNumber; }
			set { PRI_sCurrentSequenceNumber = value; }
		}


		/// <summary>
		/// Gets or sets the ExchOrdId.
		/// </summary>
		///
		/// <value>
		/// The ExchOrdId.
		/// </value>
		public string ExchOrdId
		{
			get { return PRI_sExchOrdId; }
			set { PRI_sExchOrdId = value; }
		}


		/// <summary>
		/// Gets or sets the TickerPlantExchOrdId.
		/// </summary>
		///
		/// <value>
		/// The TickerPlantExchOrdId.
		/// </value>
		public string TickerPlantExchOrdId
		{
			get { return PRI_sTickerPlantExchOrdId; }
			set { PRI_sTickerPlantExchOrdId = value; }
		}


		/// <summary>
		/// Gets or sets the OmnibusAccount.
		/// </summary>
		///
		/// <value>
		/// The OmnibusAccount.
		/// </value>
		public string OmnibusAccount
		{
			get { return PRI_sOmnibusAccount; }
			set { PRI_sOmnibusAccount = value; }
		}


		/// <summary>
		/// Gets or sets the Position Disposition - Required field that
		/// signifies if the order should create a new position ala CFE, or
		/// relieve existing positions ala CBOE.
		/// </summary>
		///
		/// <value>
		/// The Position Disposition.
		/// </value>
		public string PositionDisposition
		{
			get { return PRI_sPositionDisposition; }
			set { PRI_sPositionDisposition = value; }
		}


		/// <summary>
		/// Gets or sets the Originator Window name for fills created by an algo.
		/// </summary>
		public string OriginatorWindowName
		{
			get { return PRI_sOriginatorWindowName; }
			set { PRI_sOriginatorWindowName = value; }
		}


		/// <summary>
		/// Gets or sets the Order Type.
		/// </summary>
		///
		/// <value>
		/// The Order Type.
		/// </value>
		public string OrderType
		{
			get { return PRI_sOrderType; }
			set { PRI_sOrderType = value; }
		}


		public string OriginalOrderType
		{
			get { return PRI_sOriginalOrderType; }
			set { PRI_sOriginalOrderType = value; }
		}


		/// <summary>
		/// Gets or sets the BuySellType.
		/// </summary>
		///
		/// <value>
		/// The BuySellType.
		/// </value>
		public string BuySellType
		{
			get { return PRI_sBuySellType; }
			set { PRI_sBuySellType = value; }
		}


		/// <summary>
		/// Gets or sets the Order Duration.
		/// </summary>
		///
		/// <value>
		/// The Order Duration.
		/// </value>
		public string OrderDuration
		{
			get { return PRI_sOrderDuration; }
			set { PRI_sOrderDuration = value; }
		}

		/// <summary>
		/// Gets or sets the Entry Type.
		/// </summary>
		///
		/// <value>
		/// The Entry Type.
		/// </value>
		public string EntryType
		{
			get { return PRI_sEntryType; }
			set { PRI_sEntryType = value; }
		}


		/// <summary>
		/// Gets or sets the Linked Order Numbers.
		/// </summary>
		///
		/// <value>
		/// The Linked Order Numbers.
		/// </value>
		public string LinkedOrderNums
		{
			get { return PRI_sLinkedOrderNums; }
			set { PRI_sLinkedOrderNums = value; }
		}


		/// <summary>
		/// Gets or sets the Price to Fill.
		/// </summary>
		///
		/// <value>
		/// The Price to Fill.
		/// </value>
		public double PriceToFill
		{
			get { return PRI_dPriceToFill; }
			set { PRI_dPriceToFill = value; }
		}


		/// <summary>
		/// Gets or sets the Trigger Price.
		/// </summary>
		///
		/// <value>
		/// The Trigger Price.
		/// </value>
		public double TriggerPrice
		{
			get { return PRI_dTriggerPrice; }
			set { PRI_dTriggerPrice = value; }
		}


		/// <summary>
		/// Gets or sets the Trigger Exchange.
		/// </summary>
		///
		/// <value>
		/// The Trigger Exchange.
		/// </value>
		public string TriggerExchange
		{
			get { return PRI_sTriggerExchange; }
			set { PRI_sTriggerExchange = value; }
		}


		/// <summary>
		/// Gets or sets the Trigger Symbol.
		/// </summary>
		///
		/// <value>
		/// The Trigger Symbol.
		/// </value>
		public string TriggerSymbol
		{
			get { return PRI_sTriggerSymbol; }
			set { PRI_sTriggerSymbol = value; }
		}


		/// <summary>
		/// Gets or sets the Trigger Cmp Operator.
		/// </summary>
		///
		/// <value>
		/// The Trigger Cmp Operator.
		/// </value>
		public CmpOperator TriggerCmpOperator
		{
			get { return PRI_eTriggerCmpOperator; }
			set { PRI_eTriggerCmpOperator = value; }
		}


		/// <summary>
		/// Gets or sets the Trigger Price id.
		/// </summary>
		///
		/// <value>
		/// The Trigger Price id.
		/// </value>
		public int TriggerPriceId
		{
			get { return PRI_iTriggerPriceId; }
			set { PRI_iTriggerPriceId = value; }
		}


		/// <summary>
		/// Gets or sets the TotalFilled.
		/// </summary>
		///
		/// <value>
		/// The size of TotalFilled.
		/// </value>
		public long TotalFilled
		{
			get { return PRI_lTotalFilled; }
			set { PRI_lTotalFilled = value; }
		}


		/// <summary>
		/// Gets or sets the TotalUnfilled.
		/// </summary>
		///
		/// <value>
		/// The size of TotalUnfilled.
		/// </value>
		public long TotalUnfilled
		{
			get { return PRI_lTotalUnfilled; }
			set { PRI_lTotalUnfilled = value; }
		}


		/// <summary>
		/// Gets or sets the Avg Fill Price.
		/// </summary>
		///
		/// <value>
		/// the Avg Fill Price
		/// </value>
		public double AvgFillPrice
		{
			get { return PRI_dAvgFillPrice; }
			set { PRI_dAvgFillPrice = value; }
		}


		/// <summary>
		/// Gets or sets the Fill Price.
		/// </summary>
		///
		/// <value>
		/// the Fill Price
		/// </value>
		public double FillPrice
		{
			get { return PRI_dFillPrice; }
			set { PRI_dFillPrice = value; }
		}


		/// <summary>
		/// Gets or sets the Fill Size.
		/// </summary>
		///
		/// <value>
		/// the Fill Size
		/// </value>
		public long FillSize
		{
			get { return PRI_lFillSize; }
			set { PRI_lFillSize = value; }
		}


		/// <summary>
		/// Gets or sets the Report ID.
		/// </summary>
		///
		/// <value>
		/// The Report ID.
		/// </value>
		public string ReportId
		{
			get { return PRI_sReportId; }
			set { PRI_sReportId = value; }
		}


		/// <summary>
		/// Gets or sets the Report Type.
		/// </summary>
		///
		/// <value>
		/// The Report Type.
		/// </value>
		public string ReportType
		{
			get { return PRI_sReportType; }
			set { PRI_sReportType = value; }
		}


		/// <summary>
		/// Gets or sets a user specified textString.
		/// </summary>
		///
		/// <value>
		/// The text value.
		/// </value>
		public string Text
		{
			get { return PRI_sText; }
			set { PRI_sText = value; }
		}


		/// <summary>
		/// Gets or sets the Tag.
		/// </summary>
		///
		/// <value>
		/// The Tag.
		/// </value>
		public string Tag
		{
			get { return PRI_sTag; }
			set { PRI_sTag = value; }
		}

		/// <summary>
		/// Gets or sets the User Msg.
		/// </summary>
		///
		/// <value>
		/// The User Msg.
		/// </value>
		public string UserMsg
		{
			get { return PRI_sUserMsg; }
			set { PRI_sUserMsg = value; }
		}


		/// <summary>
		/// Gets or sets the User Tag.
		/// </summary>
		///
		/// <value>
		/// The User Tag.
		/// </value>
		public string UserTag
		{
			get { return PRI_sUserTag; }
			set { PRI_sUserTag = value; }
		}


		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		///
		/// <value>
		/// The context.
		/// </value>
		public object Context
		{
			get { return PRI_oUserCtx; }
			set { PRI_oUserCtx = value; }
		}


		/// <summary>
		/// Gets or sets the user (username).
		/// </summary>
		///
		/// <value>
		/// The user (username).
		/// </value>
		public string User
		{
			get { return PRI_sUser; }
			set { PRI_sUser = value; }
		}


		/// <summary>
		/// Gets or sets the WindowName.
		/// </summary>
		///
		/// <value>
		/// The WindowName.
		/// </value>
		public string WindowName
		{
			get { return PRI_sWindowName; }
			set { PRI_sWindowName = value; }
		}


		/// <summary>
		/// Gets or sets the Gateway Buffer Bytes Behind - Amount of buffered data not yet forwarded 
		/// from the Gateway.
		/// </summary>
		public int GatewayBufferBytesBehind
		{
			get { return PRI_iGatewayBufferBytesBehind; }
			set { PRI_iGatewayBufferBytesBehind = value; }
		}


		/// <summary>
		/// Gets or sets the Gateway publish time in Unix seconds.
		/// </summary>
		public int GatewaySsboe
		{
			get { return PRI_iGatewaySsboe; }
			set { PRI_iGatewaySsboe = value; }
		}


		/// <summary>
		/// Gets or sets the Gateway publish time in microseconds.
		/// </summary>
		public int GatewayUsecs
		{
			get { return PRI_iGatewayUsecs; }
			set { PRI_iGatewayUsecs = value; }
		}


		/// <summary>
		/// Gets or sets the time in unix seconds when the event was first available to be
		/// sent and filled out by the originating data source (Exchange, Simulator, Firm).
		/// This will be 0 for non-order messages.
		/// </summary>
		///
		/// <value>
		/// an int representing the offset to the UNIX Epoch for the time indicated above.
		/// </value>
		public int SourceSsboe
		{
			get { return PRI_iSourceSsboe; }
			set { PRI_iSourceSsboe = value; }
		}


		/// <summary>
		/// Gets or sets the nanoseconds part of the time the message was published by the source.
		/// This will be 0 for non-order messages.
		/// </summary>
		///
		/// <value>
		/// an int representing the offset in nanoseconds to the SourceSsboe.
		/// </value>
		public int SourceNsecs
		{
			get { return PRI_iSourceNsecs; }
			set { PRI_iSourceNsecs = value; }
		}


		/// <summary>
		/// Gets or sets the Report Ssboe - the time in unix seconds that stamps when the message was 
		/// originally sent by the server.
		/// </summary>
		///
		/// <value>
		/// an int representing the time in unix seconds when the server first sent the message.
		/// </value>
		public int Ssboe
		{
			get { return PRI_iSsboe; }
			set { PRI_iSsboe = value; }
		}


		/// <summary>
		/// Gets or sets the Report Usecs - the microsec part of the time that stamps when the 
		/// message was originally sent by the server.
		/// </summary>
		///
		/// <value>
		/// an int representing the microsecs offset to the Report Ssboe.
		/// </value>
		public int Usecs
		{
			get { return PRI_iUsecs; }
			set { PRI_iUsecs = value; }
		}



		public CallbackType CallbackType
		{
			get { return PRI_eCallbackType; }
			set { PRI_eCallbackType = value; }
		}



		// Utilities

		/// <summary>
		/// Dumps this class to a StringBuilder.
		/// </summary>
		///
		/// <param name="sb">
		/// The StringBuilder to dump into.
		/// </param>
		public virtual void Dump(StringBuilder sb)
		{
			sb.AppendFormat("             OrderReport : \n");

			// non-fill orders (like rejects or cancels or rq failed/timeout) 
			//  are sent back by server with a null subscription/order tuple
			if (this.Account != null)
			{
				sb.AppendFormat("                  FCM ID : {0}\n", Account.FcmId);
				sb.AppendFormat("                   IB ID : {0}\n", Account.IbId);
				sb.AppendFormat("              Account ID : {0}\n", Account.AccountId);
			}
			else
			{
				sb.AppendFormat("                  FCM ID : <Account is null>\n");
				sb.AppendFormat("                   IB ID : <Account is null>\n");
				sb.AppendFormat("              Account ID : <Account is null>\n");
			}

			sb.AppendFormat("                  Symbol : {0}\n", Symbol);
			sb.AppendFormat("                Exchange : {0}\n", Exchange);

			sb.AppendFormat("            Order Number : {0}\n", OrderNum);
			sb.AppendFormat("   Original Order Number : {0}\n", OriginalOrderNum);

			sb.AppendFormat("    Init Sequence Number : {0}\n", InitialSequenceNumber);
			sb.AppendFormat("     Cur Sequence Number : {0}\n", CurrentSequenceNumber);

			sb.AppendFormat("       Exchange Order ID : {0}\n", ExchOrdId);
			sb.AppendFormat("Ticker Plant Exch Ord Id : {0}\n", TickerPlantExchOrdId);
			sb.AppendFormat("         Omnibus Account : {0}\n", OmnibusAccount);
			sb.AppendFormat("    Position Disposition : {0}\n", PositionDisposition);
			sb.AppendFormat("              Order Type : {0}\n", OrderType);
			sb.AppendFormat("     Original Order Type : {0}\n", OriginalOrderType);
			sb.AppendFormat("           Buy Sell Type : {0}\n", BuySellType);
			sb.AppendFormat("          Order Duration : {0}\n", OrderDuration);
			sb.AppendFormat("              Entry Type : {0}\n", EntryType);
			sb.AppendFormat("       Linked Order Nums : {0}\n", LinkedOrderNums);
			sb.AppendFormat("           Price To Fill : {0}\n", PriceToFill);
			sb.AppendFormat("           Trigger Price : {0}\n", TriggerPrice);
			sb.AppendFormat("          Avg Fill Price : {0}\n", AvgFillPrice);

			sb.AppendFormat("          Trigger Symbol : {0}\n", TriggerSymbol);
			sb.AppendFormat("        Trigger Exchange : {0}\n", TriggerExchange);
			sb.AppendFormat("    Trigger Cmp Operator : {0}\n", TriggerCmpOperator);
			sb.AppendFormat("        Trigger Price ID : {0}\n", TriggerPriceId);

			sb.AppendFormat("              Fill Price : {0}\n", FillPrice);
			sb.AppendFormat("               Fill Size : {0}\n", FillSize);
			sb.AppendFormat("            Total Filled : {0}\n", TotalFilled);
			sb.AppendFormat("          Total Unfilled : {0}\n", TotalUnfilled);
			sb.AppendFormat("               Report ID : {0}\n", ReportId);
			sb.AppendFormat("             Report Type : {0}\n", ReportType);
			sb.AppendFormat("                    Text : {0}\n", Text);
			sb.AppendFormat("             Window Name : {0}\n", WindowName);
			sb.AppendFormat("  Originator Window Name : {0}\n", OriginatorWindowName);
			sb.AppendFormat("                    User : {0}\n", User);
			sb.AppendFormat("           Callback Type : {0}\n", CallbackType);

			// source timestamps, gateway timestamp and buffer bytes behind
			sb.AppendFormat("Gtwy Buffer Bytes Behind : {0}\n", GatewayBufferBytesBehind);
			sb.AppendFormat("       Gateway Timestamp : {0}.{1:000000}\n", GatewaySsboe, GatewayUsecs);
			sb.AppendFormat("        Source Timestamp : {0}.{1:000000000}\n", SourceSsboe, SourceNsecs);
			sb.AppendFormat("               Timestamp : {0}.{1:000000}\n", Ssboe, Usecs);
			sb.AppendFormat("                     Tag : {0}\n", Tag);
			sb.AppendFormat("                User Tag : {0}\n", UserTag);
			sb.AppendFormat("                User Msg : {0}\n", UserMsg);
			sb.AppendFormat("                 Context : {0}\n", Context);

		}

		internal virtual void extract(REngine oEngine, OMNM oNM, int iType)
		{
			PriceRefData oTriggerPriceRefData = null;
			PriceRefData oPriceRefData = null;
			string sKey;
			string sKey2;

			string sAccountFcmId;
			string sAccountIbId;
			string sAccountId;

			double dPriceToFill = double.NaN;
			double dTriggerPrice = double.NaN;
			double dAvgFillPrice = double.NaN;
			double dFillPrice = double.NaN;

			bool blMultiplyPrice = false;
			bool blMultiplyTriggerPrice = false;

			bool blReport = false;
			bool blImage = false;


			// Instead of throwing exception below, 
			//	see if getting Fcm ID and other key tags indicates report message case
			if (oNM.OMgetFieldCount(0) > 0)
			{
				blReport = true;
			}


			PRI_sReportType = oNM.OMgetDataString(20001, 0);
			sAccountFcmId = oNM.OMgetDataString(54013, 0);
			sAccountIbId = oNM.OMgetDataString(54014, 0);
			sAccountId = oNM.OMgetDataString(54008, 0);
			PRI_sExchange = oNM.OMgetDataString(10101, 0);
			PRI_sSymbol = oNM.OMgetDataString(10100, 0);

			// if this was neither an image nor an update, throw exception
			if ((String.IsNullOrEmpty(PRI_sReportType) && !blReport)
				|| (String.IsNullOrEmpty(sAccountFcmId) && !blReport)
				|| (String.IsNullOrEmpty(sAccountIbId) && !blReport)
				|| (String.IsNullOrEmpty(sAccountId) && !blReport)
				|| (String.IsNullOrEmpty(PRI_sExchange) && !blReport)
				|| (String.IsNullOrEmpty(PRI_sSymbol) && !blReport))
			{
				throw OMErrors.OMcreate(17, this, "extract");
			}
			PRI_sOrderNum = oNM.OMgetDataString(10300, 0);
			if (!(string.IsNullOrEmpty(PRI_sExchange) || string.IsNullOrEmpty(PRI_sSymbol)))
			{
				sKey = Utils.getHash(PRI_sExchange, PRI_sSymbol);
				if (!oEngine.TryGetPrd(sKey, out oPriceRefData))
				{
					// if prd for this contract is null add the prd
					oPriceRefData = oEngine.addPrd(PRI_sExchange, PRI_sSymbol);
				}

				if (double.IsNaN(oPriceRefData.FtoqPrice))
				{
					if ((oPriceRefData.PRO_eRqState == RqState.NotSent) || (oPriceRefData.PRO_eRqState == RqState.RqSent))
					{
						throw OMErrors.OMcreate(23, this, "extract");
					}
				}
			}

			#region Trigger Price Conversion
			// evaluate if trigger price tag exists, used in time and sales callbacks
			bool blTriggerPriceExists = false;
			bool blMftoqTriggerExists = false;
			bool blMftoqTriggerNaN = false;
			double dMftoqTrigger = 0;

			Utils.extractDouble(oNM, 54384, 0, out blTriggerPriceExists, out blMftoqTriggerExists, out blMftoqTriggerNaN, out dMftoqTrigger);
			if ((blTriggerPriceExists) && (blMftoqTriggerExists) && (!blMftoqTriggerNaN) && (dMftoqTrigger != 0))
			{
				blImage = true;
			}
			else
			{
				blImage = false;
			}
			#endregion

			PRI_sTriggerExchange = oNM.OMgetDataString(54452, 0);
			PRI_sTriggerSymbol = oNM.OMgetDataString(54451, 0);
			if (!(string.IsNullOrEmpty(PRI_sTriggerExchange) || string.IsNullOrEmpty(PRI_sTriggerSymbol))
				&& (PRI_sTriggerSymbol != PRI_sSymbol || PRI_sTriggerExchange != PRI_sExchange))
			{
				sKey2 = Utils.getHash(PRI_sTriggerExchange, PRI_sTriggerSymbol);
				if (!oEngine.TryGetPrd(sKey2, out oTriggerPriceRefData))
				{
					// if mfoq for this contract is null add the mfoq
					oTriggerPriceRefData = oEngine.addPrd(PRI_sTriggerExchange, PRI_sTriggerSymbol);
				}

				if (double.IsNaN(oTriggerPriceRefData.FtoqPrice))
				{
					if ((oTriggerPriceRefData.PRO_eRqState == RqState.NotSent) || (oTriggerPriceRefData.PRO_eRqState == RqState.RqSent))
					{
						throw OMErrors.OMcreate(23, this, "extract");
					}
				}
			}

			#region Prices extraction, test if the tags TO BE extracted exist, and based on exists/not-exists/wasnan set accordingly
			// test if price tags to be extracted exist.
			try
			{
				Utils.extractDouble(oNM, 10306, 0, out dPriceToFill);
			}
			catch
			{
				dPriceToFill = double.NaN;
			}

			try
			{
				Utils.extractDouble(oNM, 10322, 0, out dAvgFillPrice);
			}
			catch
			{
				dAvgFillPrice = double.NaN;
			}

			try
			{
				Utils.extractDouble(oNM, 49247, 0, out dTriggerPrice);
			}
			catch
			{
				dTriggerPrice = double.NaN;
			}

			try
			{
				Utils.extractDouble(oNM, 10307, 0, out dFillPrice);
			}
			catch
			{
				dFillPrice = double.NaN;
			}


			// determine whether to apply a multiplier, check if the fields exist, are NOT NaN, and we are NOT setting both to NaN
			// if any one of the valye is available, set the condition to TRUE
			if ((!double.IsNaN(dPriceToFill))
				|| (!double.IsNaN(dAvgFillPrice))
				|| (!double.IsNaN(dFillPrice)))
			{
				blMultiplyPrice = true;
			}

			if ((!double.IsNaN(dTriggerPrice)))
			{
				// check if price to fill symbol / trigger symbol for this report equals the current report's symbol
				// if trigger price fields are correspondingly empty, we definitely know that we had earlier set the price to trigger symbol/exchange to empty
				// and we dont need to look at the reqdata price to trigger prd and use the symbol level prd.
				if (!(string.IsNullOrEmpty(PRI_sTriggerExchange) || string.IsNullOrEmpty(PRI_sTriggerSymbol)))
				{
					// if were also having non-null price to trigger prd, we can not not proceed with the assumption the trigger symbol/exchange = price to fill symbol/exchange, wrongly!
					if (!((PRI_sSymbol == PRI_sTriggerSymbol) && (PRI_sExchange == PRI_sTriggerExchange)))
					{
						// if both are not equal, we can definitely multiply, trigger price, use the trigger symbol/exchanges (from the price to trigger tuples)
						blMultiplyTriggerPrice = true;
					}
					else
					{
						// the trigger symbol/exchange is the display symbol/exchange, so the symbol level multiplier applies
						blMultiplyPrice = true;
					}
				}
				else
				{
					// no trigger symbol/exchange, so the trigger price uses the symbol level multiplier
					blMultiplyPrice = true;
				}
			}
			#endregion
			#region Decide the multiplier
			double dMultiplier = 0;
			if (blMultiplyPrice)
			{
				// now since we are gonna multiply display prices, we are gonna target essentially the price to fill/last fill price/ avg. fill price/entry price
				// however the Trigger Price - this is essentially the stop of a StopLimit order, this single tag might have a different multiplier,
				// based on whether the tags are present with odd values (Nan/0)
				if (oPriceRefData == null)
				{
					// in fact since the display tags are multiplied anyway, we can intentionally set this condition to just use the mftoq mul. factor, coz might make sense in our generated doc on multiplication
					// but still to play safe, log to the channel informing the user that we accidentally didnt have a price ref data in engine
					if (blImage)
					{
						dMultiplier = dMftoqTrigger;
					}
					else
					{
						oEngine.log("OrderReport::extract(" + PRI_sOrderNum + ") : " + PRI_sSymbol + "." + PRI_sExchange + " has no mftoq/prd, using NaN", System.Diagnostics.TraceEventType.Information);
						dMultiplier = double.NaN;
					}
				}
				else
				{
					// in this case we can definitely multiply, we dont need any extra bool condition here, and this should even work for blImage cases
					// in fact since the display tags are multiplied anyway, we can intentionally set this condition to just use the mftoq mul. factor, coz might make sense in our generated doc on multiplication
					if (!double.IsNaN(oPriceRefData.FtoqPrice))
					{
						if (blImage)
						{
							dMultiplier = dMftoqTrigger;
						}
						else
						{
							dMultiplier = oPriceRefData.FtoqPrice;
						}
					}
					else
					{
						if (blImage)
						{
							dMultiplier = dMftoqTrigger;
						}
						else
						{
							oEngine.log("OrderReport::extract(" + PRI_sOrderNum + ") : " + PRI_sSymbol + "." + PRI_sExchange + " has no mftoq/prd, using NaN", System.Diagnostics.TraceEventType.Information);
							dMultiplier = double.NaN;
						}
					}
				}
			}

			double dTriggerMultiplier = 0;
			if (blMultiplyTriggerPrice)
			{
				// target the trigger price multiplier, this specific symbol might have extended info., test for null and not defaulting to ftoqprice
				if (oTriggerPriceRefData == null)
				{
					oEngine.log("OrderReport::extract(" + PRI_sOrderNum + ") : " + PRI_sTriggerSymbol + "." + PRI_sTriggerExchange + " has no trigger prd (null), using NaN", System.Diagnostics.TraceEventType.Information);
					dTriggerMultiplier = double.NaN;
				}
				else
				{
					if (double.IsNaN(oTriggerPriceRefData.FtoqPrice))
					{
						oEngine.log("OrderReport::extract(" + PRI_sOrderNum + ") : " + PRI_sTriggerSymbol + "." + PRI_sTriggerExchange + " has no trigger prd (ftoq), using NaN", System.Diagnostics.TraceEventType.Information);
						dTriggerMultiplier = double.NaN;
					}
					else
					{
						dTriggerMultiplier = oTriggerPriceRefData.FtoqPrice;
					}
				}
			}
			#endregion
			#region Read final decided price
			// read and assign the about to-be-forwarded prices as read multiplied using the multiplier, if individually this tuple value exists
			if (!double.IsNaN(dPriceToFill))
			{
				PRI_dPriceToFill = dPriceToFill * dMultiplier;
			}
			if (!double.IsNaN(dAvgFillPrice))
			{
				PRI_dAvgFillPrice = dAvgFillPrice * dMultiplier;
			}
			if (!double.IsNaN(dFillPrice))
			{
				PRI_dFillPrice = dFillPrice * dMultiplier;
			}

			if (!double.IsNaN(dTriggerPrice))
			{
				// check if price to fill symbol / trigger symbol for this report equals the current report's symbol
				// if price to trigger exchange/symbol are correspondingly empty, we definitely know that we had earlier set the price to trigger 
				//	symbol/exchange to empty and we dont need to look at the reqdata price to trigger prd and use the symbol level prd ie dMultiplier
				if (!(string.IsNullOrEmpty(PRI_sTriggerExchange) || string.IsNullOrEmpty(PRI_sTriggerSymbol)))
				{
					// if were also having non-null price to trigger exchange/symbol, we can not proceed with the assumption 
					//	the trigger symbol/exchange = price to fill symbol/exchange, we might wrongly use the multiplier, this needs separate non-empty reqdata strings
					if (!((PRI_sSymbol == PRI_sTriggerSymbol) && (PRI_sExchange == PRI_sTriggerExchange)))
					{
						// if not equal, we definitely know we need to multiply trigger price, and DO NOT use the dMultiplier ie with the symbol level prd's ftoqprice
						PRI_dTriggerPrice = dTriggerPrice * dTriggerMultiplier;
					}
					else
					{
						// the trigger symbol/exchange = display symbol/exchange, use the symbol level multiplier
						PRI_dTriggerPrice = dTriggerPrice * dMultiplier;
					}
				}
				else
				{
					// if were in this else block, we definitely know the trigger/symbol exchange = price to fill symbol/exchange - display symbol/exchange
					PRI_dTriggerPrice = dTriggerPrice * dMultiplier;
				}
			}
			#endregion
			PRI_oAccount = new AccountInfo(sAccountFcmId, sAccountIbId, sAccountId);
			PRI_sBuySellType = oNM.OMgetDataString(12003, 0);
			PRI_sCurrentSequenceNumber = oNM.OMgetDataString(12002, 0);
			PRI_sEntryType = oNM.OMgetDataString(54710, 0);
			PRI_sExchOrdId = oNM.OMgetDataString(49238, 0);
			PRI_sInitialSequenceNumber = oNM.OMgetDataString(49264, 0);
			PRI_sLinkedOrderNums = oNM.OMgetDataString(10358, 0);
			PRI_sOmnibusAccount = oNM.OMgetDataString(57002, 0);
			PRI_sOrderDuration = oNM.OMgetDataString(12005, 0);
			PRI_sOrderType = oNM.OMgetDataString(12008, 0);
			PRI_sOriginalOrderNum = oNM.OMgetDataString(54497, 0);
			PRI_sOriginalOrderType = oNM.OMgetDataString(54770, 0);
			PRI_sPositionDisposition = oNM.OMgetDataString(10333, 0);
			PRI_sTickerPlantExchOrdId = oNM.OMgetDataString(53647, 0);
			PRI_sWindowName = oNM.OMgetDataString(54629, 0);
			PRI_sOriginatorWindowName = oNM.OMgetDataString(54671, 0);
			PRI_sTag = oNM.OMgetDataString(54120, 0);

			// Grab the text from the free text field if it exists, else
			// get it from the complete log.
			if (oNM.OMgetFieldCount(20028) > 0)
			{
				PRI_sText = oNM.OMgetDataString(20028, 0);
			}
			else
			{
				PRI_sText = oNM.OMgetDataString(20008, 0);
			}

			// the current windows username is sent by the server as the User
			PRI_sUser = oNM.OMgetDataString(31003, 0);

			// if no windows username, send the string for user grouping.
			if (string.IsNullOrEmpty(PRI_sUser))
			{
				PRI_sUser = oNM.OMgetDataString(54247, 0);
			}

			PRI_sUserMsg = oNM.OMgetDataString(54347, 0);
			PRI_sUserTag = oNM.OMgetDataString(54119, 0);
			Utils.extractInt64(oNM, 54111, 0, 0, out PRI_lTotalFilled);
			Utils.extractInt64(oNM, 54112, 0, 0, out PRI_lTotalUnfilled);
			Utils.extractInt64(oNM, 10308, 0, 0, out PRI_lFillSize);
			sKey = oNM.OMgetDataString(54453, 0);
			PRI_eTriggerCmpOperator = Utils.convertToPriceOperator(sKey);
			Utils.extractInt32(oNM, 54454, 0, 0, out PRI_iTriggerPriceId);
			Utils.extractInt32(oNM, 54640, 0, 0, out PRI_iGatewayBufferBytesBehind);
			Utils.extractInt32(oNM, 54638, 0, 0, out PRI_iGatewaySsboe);
			Utils.extractInt32(oNM, 54639, 0, 0, out PRI_iGatewayUsecs);
			Utils.extractInt32(oNM, 50400, 0, 0, out PRI_iSourceSsboe);
			Utils.extractInt32(oNM, 50404, 0, 0, out PRI_iSourceNsecs);

			Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);
			Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);

			// Find the user context
			PRI_oUserCtx = oEngine.findOrderNumContext(oNM, 0);

			// what kind of call back was this
			if (iType == 1)
			{
				PRI_eCallbackType = CallbackType.Image;
			}
			else if (iType == 2)
			{
				PRI_eCallbackType = CallbackType.Update;
			}
			else if (iType == 10000)
			{
				PRI_eCallbackType = CallbackType.History;
			}
			else
			{
				PRI_eCallbackType = CallbackType.Undefined;
			}
		}
	}
}
