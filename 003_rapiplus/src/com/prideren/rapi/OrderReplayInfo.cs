namespace com.prideren.rapi
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Text;

	/// <summary>
	/// Thin container for a replayed list of orders.
	/// </summary>
	public class OrderReplayInfo
	{
		// Fields

		private AccountInfo PRI_oAccount;
		private string PRI_sDate;
		private int PRI_iRpCode;
		private object PRI_oUserCtx;

		private List<LineInfo> PRI_oList;


		// Constructor

		/// <summary>
		/// Initializes a new instance of the OrderReplayInfo class.
		/// </summary>
		public OrderReplayInfo()
		{
			// The list must exist before clearHandles runs, because clearHandles calls Clear on
			// it.
			PRI_oList = new List<LineInfo>();
			this.clearHandles();
		}


		// Properties

		/// <summary>
		/// Gets or sets the Account Info.
		/// </summary>
		///
		/// <value>
		/// The Account info.
		/// </value>
		public AccountInfo Account
		{
			get { return PRI_oAccount; }
			set { PRI_oAccount = value; }
		}


		/// <summary>
		/// Gets or sets the Date.
		/// </summary>
		///
		/// <value>
		/// The date.
		/// </value>
		public string Date
		{
			get { return PRI_sDate; }
			set { PRI_sDate = value; }
		}


		/// <summary>
		/// Gets a collection of the <see cref="LineInfo" /> orders.
		/// </summary>
		public Collection<LineInfo> Orders
		{
			// Collection<T> wraps the list rather than copying it, so orders added through the
			// returned collection go into this object's list. Each get makes a new wrapper.
			get { return new Collection<LineInfo>(PRI_oList); }
		}

		/// <summary>
		/// Gets or sets the RpCode.
		/// </summary>
		///
		/// <value>
		/// The code for RpCode.
		/// </value>
		public int RpCode
		{
			get { return PRI_iRpCode; }
			set { PRI_iRpCode = value; }
		}


		/// <summary>
		/// Gets or sets the context for this orderlist.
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


		internal void clearHandles()
		{
			PRI_oAccount = null;
			PRI_sDate = string.Empty;
			PRI_oUserCtx = null;
			PRI_iRpCode = 0;

			// Wrappers already handed out by Orders share this list, so they also become empty.
			PRI_oList.Clear();
		}


		/// <summary>
		/// Dumps the specified StringBuilder.
		/// </summary>
		///
		/// <param name="sb">
		/// The StringBuilder.
		/// </param>
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat(" OrderReplayInfo : ({0} total)\n", PRI_oList.Count);

			// Account is null after construction or clearHandles, so it must be set before Dump is
			// called.
			sb.AppendFormat("          Fcm ID : {0}\n", PRI_oAccount.FcmId);
			sb.AppendFormat("           IB ID : {0}\n", PRI_oAccount.IbId);
			sb.AppendFormat("      Account ID : {0}\n", PRI_oAccount.AccountId);
			sb.AppendFormat("            Date : {0}\n", PRI_sDate);
			sb.AppendFormat("         Context : {0}\n", PRI_oUserCtx);
			sb.AppendFormat("         Rp Code : {0}\n", PRI_iRpCode);

			foreach (LineInfo li in PRI_oList)
			{
				sb.AppendFormat("\n OrderReplayInfo next order : \n");
				li.Dump(sb);
			}
		}
	}
}
