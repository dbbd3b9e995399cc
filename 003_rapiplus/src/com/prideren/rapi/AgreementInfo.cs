/*
 * Represents agreements read from OMNM messages, and a list of them with an acceptance flag, a
 * response code and a caller context. AgreementInfo starts with empty strings, false and zeros,
 * and extract overwrites every field from one message. AgreementListInfo holds the items and
 * appends each one's Dump after its own header lines.
 */
using com.prideren.zenberix.om;
using com.prideren.rapi;
using System;
using System.Text;
namespace com.prideren.rapi
{
	/// AgreementInfo
	public class AgreementInfo
	{
		// data attribute declarations
		private string PRI_sTitle;
		private string PRI_sStatus;
		private bool PRI_bMandatory;
		/// <summary>
		/// The Ssboe fields hold integer values filled through Utils.extractInt32, and Dump prints
		/// them without formatting.
		/// </summary>
		private int PRI_iPublicationSsboe;
		private int PRI_iInForceSsboe;
		private string PRI_sEndUserAcceptanceStatus;
		private int PRI_iEndUserAcceptanceSsboe;
		private string PRI_sMarketDataUsageCapacity;
		/// Sets/gets the title
		public string Title
		{
			get
			{
				return PRI_sTitle;
			}
			set
			{
				PRI_sTitle = value;
			}
		}
		/// Sets/gets the status
		public string Status
		{
			get
			{
				return PRI_sStatus;
			}
			set
			{
				PRI_sStatus = value;
			}
		}
		/// Sets/gets the mandatory flag
		public bool Mandatory
		{
			get
			{
				return PRI_bMandatory;
			}
			set
			{
				PRI_bMandatory = value;
			}
		}
		/// Sets/gets the ssboe when agreement was published
		public int PublicationSsboe
		{
			get
			{
				return PRI_iPublicationSsboe;
			}
			set
			{
				PRI_iPublicationSsboe = value;
			}
		}
		/// Sets/gets the ssboe when agreement was last in effect
		public int InForceSsboe
		{
			get
			{
				return PRI_iInForceSsboe;
			}
			set
			{
				PRI_iInForceSsboe = value;
			}
		}
		/// Sets/gets the end user acceptance status
		public string EndUserAcceptanceStatus
		{
			get
			{
				return PRI_sEndUserAcceptanceStatus;
			}
			set
			{
				PRI_sEndUserAcceptanceStatus = value;
			}
		}
		/// Sets/gets the ssboe when last acceptance update was requested
		public int EndUserAcceptanceSsboe
		{
			get
			{
				return PRI_iEndUserAcceptanceSsboe;
			}
			set
			{
				PRI_iEndUserAcceptanceSsboe = value;
			}
		}
		/// Sets/gets the market data usage capacity
		public string MarketDataUsageCapacity
		{
			get
			{
				return PRI_sMarketDataUsageCapacity;
			}
			set
			{
				PRI_sMarketDataUsageCapacity = value;
			}
		}
		/// Constructor for AgreementInfo
		public AgreementInfo()
		{
			// Every string starts empty rather than null, so Dump shows blanks before extract
			// runs.
			PRI_sTitle = string.Empty;
			PRI_sStatus = string.Empty;
			PRI_bMandatory = false;
			PRI_iPublicationSsboe = 0;
			PRI_iInForceSsboe = 0;
			PRI_sEndUserAcceptanceStatus = string.Empty;
			PRI_iEndUserAcceptanceSsboe = 0;
			PRI_sMarketDataUsageCapacity = string.Empty;
		}
		/// Dump for AgreementInfo
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat("              AgreementInfo : \n");
			sb.AppendFormat("                      title : {0}\n", Title);
			sb.AppendFormat("                     status : {0}\n", Status);
			sb.AppendFormat("                  mandatory : {0}\n", Mandatory);
			sb.AppendFormat("          publication ssboe : {0}\n", PublicationSsboe);
			sb.AppendFormat("             in force ssboe : {0}\n", InForceSsboe);
			sb.AppendFormat(" end user acceptance status : {0}\n", EndUserAcceptanceStatus);
			sb.AppendFormat("  end user acceptance ssboe : {0}\n", EndUserAcceptanceSsboe);
			sb.AppendFormat(" market data usage capacity : {0}\n", MarketDataUsageCapacity);
		}
		// Extract method for AgreementInfo
		internal void extract(OMNM oNM)
		{
			// Each value comes from a fixed numeric field id in the message passed in. Strings are
			// read directly with OMgetDataString, while integers go through Utils.extractInt32.
			PRI_sTitle = oNM.OMgetDataString(53406,0);
			PRI_sStatus = oNM.OMgetDataString(53415,0);
			// Mandatory is true only for the exact lowercase string "yes". "Yes", "no" or any
			// other value gives false.
			if(oNM.OMgetDataString(53410,0) == "yes")
			{
				PRI_bMandatory = true;
			}
			else
			{
				PRI_bMandatory = false;
			}
			Utils.extractInt32(oNM, 53414, 0, 0, out PRI_iPublicationSsboe);
			Utils.extractInt32(oNM, 53411, 0, 0, out PRI_iInForceSsboe);
			PRI_sEndUserAcceptanceStatus = oNM.OMgetDataString(53426,0);
			Utils.extractInt32(oNM, 53427, 0, 0, out PRI_iEndUserAcceptanceSsboe);
			PRI_sMarketDataUsageCapacity = oNM.OMgetDataString(53431,0);
		}
	}
	/// AgreementListInfo
	public class AgreementListInfo
	{
		// data attribute declarations
		private bool PRI_bAccepted;
		/// <summary>
		/// Agreements exposes this list through a Collection wrapper, so changes made through that
		/// property reach this list.
		/// </summary>
		private System.Collections.Generic.List<AgreementInfo> PRI_oAgreements;
		private int PRI_iRpCode;
		/// <summary>
		/// Context is any object the caller chooses; the class only stores it and prints it in
		/// Dump.
		/// </summary>
		private object PRI_oUserCtx;
		/// Sets/gets whether all mandatory agreements are accepted
		public bool Accepted
		{
			get
			{
				return PRI_bAccepted;
			}
			set
			{
				PRI_bAccepted = value;
			}
		}
		/// Sets/gets the list of agreements
		public System.Collections.ObjectModel.Collection<AgreementInfo> Agreements
		{
			get
			{
				return new System.Collections.ObjectModel.Collection<AgreementInfo>(PRI_oAgreements);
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
		/// Constructor for AgreementListInfo
		public AgreementListInfo()
		{
			// Accepted starts false, so a list that is never filled reports its agreements as not
			// accepted.
			PRI_bAccepted = false;
			PRI_oAgreements = new System.Collections.Generic.List<AgreementInfo>();
			PRI_iRpCode = 0;
			PRI_oUserCtx = null;
		}
		/// Dump for AgreementListInfo
		public void Dump(StringBuilder sb)
		{
			// The header lines come first, then each agreement under a separator. A null Context
			// prints as an empty value because AppendFormat formats null as an empty string.
			sb.AppendFormat(" AgreementListInfo : {0} total\n", this.PRI_oAgreements.Count);
			sb.AppendFormat("          Accepted : {0}\n", Accepted);
			sb.AppendFormat("     Response Code : {0}\n", RpCode);
			sb.AppendFormat("           Context : {0}\n", Context);
			foreach (AgreementInfo oAgreement in PRI_oAgreements)
			{
				sb.AppendFormat("\n AgreementListInfo next item : \n");
				oAgreement.Dump(sb);
			}
		}
	}
}
