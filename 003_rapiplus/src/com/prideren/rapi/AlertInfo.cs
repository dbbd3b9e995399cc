/*
 * Carries alert details for callers and, separately, the user IDs assigned to one account.
 * AlertInfo is a plain holder whose default constructor sets nothing, so its enums start at their
 * default value and its strings at null until they are assigned. AssignedUserListInfo keeps a
 * private user ID list, exposed through a wrapper, along with the account, a response code and a
 * caller context. Its Dump prints the account IDs followed by one line per user.
 */
using com.prideren.zenberix;
using System;
using System.Text;
namespace com.prideren.rapi
{
	/// AlertInfo
	public class AlertInfo
	{
		// data attribute declarations
		private AlertType PRI_eAlertType;
		private ConnectionId PRI_eConnectionId;
		private string PRI_sMessage;
		private string PRI_sExchange;
		private string PRI_sSymbol;
		private int PRI_iRpCode;
		/// Constructor for AlertInfo
		public AlertInfo()
		{
		}
		/// Sets/gets the type of alert
		public AlertType AlertType
		{
			get
			{
				return PRI_eAlertType;
			}
			set
			{
				PRI_eAlertType = value;
			}
		}
		/// Sets/gets the connection having the alert
		public ConnectionId ConnectionId
		{
			get
			{
				return PRI_eConnectionId;
			}
			set
			{
				PRI_eConnectionId = value;
			}
		}
		/// Sets/gets the exchange (nullable)
		public string Exchange
		{
			get
			{
				return PRI_sExchange;
			}
			set
			{
				PRI_sExchange = value;
			}
		}
		/// Sets/gets the message
		public string Message
		{
			get
			{
				return PRI_sMessage;
			}
			set
			{
				PRI_sMessage = value;
			}
		}
		/// Sets/gets the response code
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
		/// Sets/gets the symbol (nullable)
		public string Symbol
		{
			get
			{
				return PRI_sSymbol;
			}
			set
			{
				PRI_sSymbol = value;
			}
		}
		/// Dump for AlertInfo
		public void Dump(StringBuilder sb)
		{
			// Dump reads the backing fields directly, so its output matches the properties
			// exactly; a null symbol or exchange prints as empty.
			sb.AppendFormat("     AlertInfo : \n");
			sb.AppendFormat("        symbol : {0}\n", PRI_sSymbol);
			sb.AppendFormat("      exchange : {0}\n", PRI_sExchange);
			sb.AppendFormat("       message : {0}\n", PRI_sMessage);
			// Enums print as their member name, or as the number if the value has no name.
			sb.AppendFormat("    alert type : {0}\n", PRI_eAlertType);
			sb.AppendFormat(" connection id : {0}\n", PRI_eConnectionId);
			sb.AppendFormat(" response code : {0}\n", PRI_iRpCode);
		}
	}
	/// AssignedUserListInfo
	public class AssignedUserListInfo
	{
		// data attribute declarations
		private AccountInfo PRI_oAccount;
		private System.Collections.Generic.List<string> PRI_oUserIdList;
		private int PRI_iRpCode;
		private object PRI_oUserCtx;
		/// Sets/gets account information
		public AccountInfo Account
		{
			get
			{
				return PRI_oAccount;
			}
			set
			{
				PRI_oAccount = value;
			}
		}
		/// Sets/gets the assigned user list
		public System.Collections.ObjectModel.Collection<string> UserIds
		{
			get
			{
				// The Collection wraps the internal list, so users added through UserIds change
				// this object's list.
				return new System.Collections.ObjectModel.Collection<string>(PRI_oUserIdList);
			}
		}
		/// Sets/gets the context for this info instance
		public object Context
		{
			get
			{
				return PRI_oUserCtx;
			}
			set
			{
				PRI_oUserCtx = value;
			}
		}
		/// Sets/gets the response code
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
		/// Constructor for AssignedUserListInfo
		public AssignedUserListInfo()
		{
			// The list is created before clearHandles, which calls Clear on it.
			PRI_oUserIdList = new System.Collections.Generic.List<string>();
			clearHandles();
		}
		/// Dump for AssignedUserListInfo
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat(" AssignedUserListInfo : ({0} users)\n", UserIds.Count);
			sb.AppendFormat("               FCM ID : {0}\n", Account.FcmId);
			sb.AppendFormat("                IB ID : {0}\n", Account.IbId);
			sb.AppendFormat("           Account ID : {0}\n", Account.AccountId);
			sb.AppendFormat("              Context : {0}\n", Context);
			sb.AppendFormat("              Rp Code : {0}\n", RpCode);
			// One line per user ID follows the header lines; an empty list prints only the
			// headers.
			foreach (string sUserId in UserIds)
			{
				sb.AppendFormat("              User ID : {0}\n", sUserId);
			}
		}
		/// <summary>
		/// Empties the user list and resets the response code and the context; Account is left as
		/// it is.
		/// </summary>
		internal void clearHandles()
		{
			PRI_oUserIdList.Clear();
			PRI_iRpCode = 0;
			PRI_oUserCtx = null;
		}
	}
}
