/*
 * Holds account records read from OMNM messages and groups them for list replies and update
 * notices. AccountInfo gets its IDs from its constructor or from extract, which reads the three
 * IDs, the name and the creation time from one message. AutoLiquidateInfo and RmsInfo are attached
 * only through their setters. AccountListInfo and AccountUpdateInfo wrap AccountInfo objects, and
 * every class with a Dump appends labelled lines to a StringBuilder the caller supplies. getHash
 * builds a string key from the three IDs, and AccountWatchCtx keeps per-account subscription flags
 * and watch handles.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using com.prideren.rapi;
using System;
using System.Text;
namespace com.prideren.rapi
{
	/// AccountInfo
	public class AccountInfo
	{
		// data attribute declarations
		private string PRI_sFcmId;
		private string PRI_sIbId;
		private string PRI_sAccountId;
		private string PRI_sAccountName;
		private int PRI_iCreationSsboe;
		private int PRI_iCreationUsecs;
		private AutoLiquidateInfo PRI_oAutoLiquidateInfo;
		private RmsInfo PRI_oRmsInfo;
		/// Constructor for AccountInfo
		public AccountInfo()
		{
		}
		/// Constructor for AccountInfo
		public AccountInfo(string sFcmId, string sIbId, string sAccountId)
		{
			// Null and empty both become string.Empty, so an instance built here holds no null
			// IDs. The property setters and the default constructor do not follow this rule.
			if(string.IsNullOrEmpty(sFcmId))
			{
				PRI_sFcmId = string.Empty;
			}
			else
			{
				PRI_sFcmId = sFcmId;
			}
			if(string.IsNullOrEmpty(sIbId))
			{
				PRI_sIbId = string.Empty;
			}
			else
			{
				PRI_sIbId = sIbId;
			}
			if(string.IsNullOrEmpty(sAccountId))
			{
				PRI_sAccountId = string.Empty;
			}
			else
			{
				PRI_sAccountId = sAccountId;
			}
		}
		/// Sets/gets the FCM ID (nullable)
		public string FcmId
		{
			get
			{
				return PRI_sFcmId;
			}
			set
			{
				PRI_sFcmId = value;
			}
		}
		/// Sets/gets the IB ID (nullable)
		public string IbId
		{
			get
			{
				return PRI_sIbId;
			}
			set
			{
				PRI_sIbId = value;
			}
		}
		/// Sets/gets the account ID (nullable)
		public string AccountId
		{
			get
			{
				return PRI_sAccountId;
			}
			set
			{
				PRI_sAccountId = value;
			}
		}
		/// Sets/gets the account name (nullable)
		public string AccountName
		{
			get
			{
				return PRI_sAccountName;
			}
			set
			{
				PRI_sAccountName = value;
			}
		}
		/// Sets/gets the creation time
		public int CreationSsboe
		{
			get
			{
				return PRI_iCreationSsboe;
			}
			set
			{
				PRI_iCreationSsboe = value;
			}
		}
		/// Sets/gets the creation time
		public int CreationUsecs
		{
			get
			{
				return PRI_iCreationUsecs;
			}
			set
			{
				PRI_iCreationUsecs = value;
			}
		}
		/// Sets/gets the auto liquidate information
		public AutoLiquidateInfo AutoLiquidateInfo
		{
			get
			{
				return PRI_oAutoLiquidateInfo;
			}
			set
			{
				PRI_oAutoLiquidateInfo = value;
			}
		}
		/// Sets/gets the risk management system information
		public RmsInfo RmsInfo
		{
			get
			{
				return PRI_oRmsInfo;
			}
			set
			{
				PRI_oRmsInfo = value;
			}
		}
		/// Dump for AccountInfo
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat("  AccountInfo : \n");
			sb.AppendFormat("       FCM ID : {0}\n", FcmId);
			sb.AppendFormat("        IB ID : {0}\n", IbId);
			sb.AppendFormat("   Account ID : {0}\n", AccountId);
			sb.AppendFormat(" Account Name : {0}\n", AccountName);
			// The second part is padded to six digits: CreationSsboe 1700 with CreationUsecs 42
			// prints as 1700.000042.
			sb.AppendFormat("Creation Time : {0}.{1:000000}\n", CreationSsboe, CreationUsecs);
			// The two nested objects are dumped only when they have been set; extract never sets
			// them.
			if(PRI_oAutoLiquidateInfo != null)
			{
				PRI_oAutoLiquidateInfo.Dump(sb);
			}
			if(PRI_oRmsInfo != null)
			{
				PRI_oRmsInfo.Dump(sb);
			}
		}
		// Extract method for AccountInfo
		internal void extract(OMNM oNM)
		{
			// Each field comes from a fixed numeric field id and overwrites the previous value.
			// AutoLiquidateInfo and RmsInfo are left as they were.
			PRI_sFcmId = oNM.OMgetDataString(54013,0);
			PRI_sIbId = oNM.OMgetDataString(54014,0);
			PRI_sAccountId = oNM.OMgetDataString(54008,0);
			PRI_sAccountName = oNM.OMgetDataString(54002,0);
			Utils.extractInt32(oNM, 53171, 0, 0, out PRI_iCreationSsboe);
			Utils.extractInt32(oNM, 53172, 0, 0, out PRI_iCreationUsecs);
		}
		// hash 
		internal string getHash() 
		{
			string sFcmId;
			string sIbId;
			string sAccountId;
			byte[] buffer;
			// Null and empty are both mapped to an empty string, so they give the same key.
			if(string.IsNullOrEmpty(PRI_sFcmId))
			{
				sFcmId = "";
			}
			else
			{
				sFcmId = PRI_sFcmId;
			}
			if(string.IsNullOrEmpty(PRI_sIbId))
			{
				sIbId = "";
			}
			else
			{
				sIbId = PRI_sIbId;
			}
			if(string.IsNullOrEmpty(PRI_sAccountId))
			{
				sAccountId = "";
			}
			else
			{
				sAccountId = PRI_sAccountId;
			}
			// Each ID is preceded by the four bytes produced for its length, which keeps the
			// boundaries between IDs fixed. Without the prefixes, FCM ID "ab" with IB ID "c" and
			// FCM ID "a" with IB ID "bc" would both concatenate to "abc".
			buffer = OMMisc.OMconvertIntToBytes(sFcmId.Length);
			string hash1 = OMMisc.OMtoString(buffer, 0, 4) + sFcmId;
			buffer = OMMisc.OMconvertIntToBytes(sIbId.Length);
			string hash2 = OMMisc.OMtoString(buffer, 0, 4) + sIbId;
			buffer = OMMisc.OMconvertIntToBytes(sAccountId.Length);
			string hash3 = OMMisc.OMtoString(buffer, 0, 4) + sAccountId;
			return hash1+hash2+hash3;
		}
	}
	/// AccountListInfo
	public class AccountListInfo
	{
		// data attribute declarations
		private System.Collections.Generic.List<AccountInfo> PRI_oAccounts;
		private int PRI_iRpCode;
		/// Sets/gets the account list
		public System.Collections.ObjectModel.Collection<AccountInfo> Accounts
		{
			get
			{
				// The returned Collection wraps the internal list rather than copying it, so items
				// added or removed through it change this object's list.
				return new System.Collections.ObjectModel.Collection<AccountInfo>(PRI_oAccounts);
			}
		}
		/// Sets/gets the response code [nullable]
		public int RpCode
		{
			get
			{
				return PRI_iRpCode;
			}
			set
			{
				PRI_iRpCode = value;
			}
		}
		/// Constructor for AccountListInfo
		public AccountListInfo()
		{
			// The list must exist before clearHandles runs, because clearHandles calls Clear on
			// it.
			PRI_oAccounts = new System.Collections.Generic.List<AccountInfo>();
			clearHandles();
		}
		/// Dump for AccountListInfo
		public void Dump(StringBuilder sb)
		{
			// Prints a count line and the response code, then each account under its own separator
			// line. An empty list prints only the two header lines.
			sb.AppendFormat(" AccountListInfo : {0} total\n", this.PRI_oAccounts.Count);
			sb.AppendFormat("         Rp Code : {0}\n", RpCode);
			foreach (AccountInfo oAccount in PRI_oAccounts)
			{
				sb.AppendFormat("\n AccountListInfo next item : \n");
				oAccount.Dump(sb);
			}
		}
		/// <summary>
		/// Empties the account list and resets the response code to 0, so the instance can be
		/// refilled.
		/// </summary>
		internal void clearHandles()
		{
			this.PRI_oAccounts.Clear();
			this.PRI_iRpCode = 0;
		}
	}
	/// AccountUpdateInfo
	public class AccountUpdateInfo
	{
		// data attribute declarations
		private AccountInfo PRI_oAccount;
		private string PRI_sAction;
		private string PRI_sUser;
		/// Sets/gets the account info
		public AccountInfo Account
		{
			get
			{
				return PRI_oAccount;
			}
		}
		/// Sets/gets the action
		public string Action
		{
			get
			{
				return PRI_sAction;
			}
			set
			{
				PRI_sAction = value;
			}
		}
		/// Sets/gets the account user
		public string User
		{
			get
			{
				return PRI_sUser;
			}
			set
			{
				PRI_sUser = value;
			}
		}
		/// Constructor for AccountUpdateInfo
		public AccountUpdateInfo()
		{
			// clearHandles gives the instance a fresh empty AccountInfo, so Account is non-null
			// and Dump can read its IDs right after construction.
			clearHandles();
		}
		/// Dump for AccountUpdateInfo
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat(" AccountUpdateInfo :\n");
			sb.AppendFormat(" Account.FcmId     : {0}\n", Account.FcmId);
			sb.AppendFormat(" Account.IbId      : {0}\n", Account.IbId);
			sb.AppendFormat(" Account.AccountId : {0}\n", Account.AccountId);
			sb.AppendFormat("            Action : {0}\n", Action);
			sb.AppendFormat("              User : {0}\n", User);
		}
		internal void clearHandles()
		{
			// Replaces the account object instead of clearing it, so a reference taken earlier
			// from Account keeps its old values.
			PRI_oAccount = new AccountInfo();
			PRI_sAction = string.Empty;
			PRI_sUser = string.Empty;
		}
		internal void extract(OMNM oNM)
		{
			// A null message raises the library's error before any field is changed.
			if(oNM == null)
			{
				throw OMErrors.OMcreate(6, this, "extract");
			}
			// The embedded account is filled from the same message as the action and user fields.
			PRI_oAccount.extract(oNM);
			PRI_sAction = oNM.OMgetDataString(54288,0);
			PRI_sUser = oNM.OMgetDataString(31003,0);
		}
	}
	/// AccountWatchCtx
	/// Internal use only
	internal class AccountWatchCtx
	{
		/// <summary>
		/// Subscribe and unsubscribe in-progress flags are kept separately for orders, PnL and
		/// brackets, each next to the watch handles of its group. The constructor starts every flag
		/// false and every handle null.
		/// </summary>
		protected internal bool PRO_bSubscribeOrderInProgress;
		protected internal bool PRO_bUnsubscribeOrderInProgress;
		protected internal WatchInfo PRO_oLineInfoWatch;
		protected internal WatchInfo PRO_oOrderReportWatch;
		protected internal WatchInfo PRO_oQuoteInfoWatch;
		protected internal bool PRO_bSubscribePnlInProgress;
		protected internal bool PRO_bUnsubscribePnlInProgress;
		protected internal WatchInfo PRO_oPnlWatch;
		protected internal bool PRO_bSubscribeBracketInProgress;
		protected internal bool PRO_bUnsubscribeBracketInProgress;
		protected internal WatchInfo PRO_oTargetBracketWatch;
		protected internal WatchInfo PRO_oStopBracketWatch;
		/// Constructor for AccountWatchCtx
		protected internal AccountWatchCtx()
		{
			PRO_bSubscribeOrderInProgress = false;
			PRO_bUnsubscribeOrderInProgress = false;
			PRO_oLineInfoWatch = null;
			PRO_oOrderReportWatch = null;
			PRO_oQuoteInfoWatch = null;
			PRO_bSubscribeBracketInProgress = false;
			PRO_bUnsubscribeBracketInProgress = false;
			PRO_oTargetBracketWatch = null;
			PRO_oStopBracketWatch = null;
			PRO_bSubscribePnlInProgress = false;
			PRO_bUnsubscribePnlInProgress = false;
			PRO_oPnlWatch = null;
		}
	}
}
