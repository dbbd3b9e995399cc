/*
 * Holds an account's risk settings: position and order limits, balance and loss limits, currency,
 * status and auto-liquidation options. extract fills every private field from one received
 * message, reading each value by its numeric field id at index 0. Dump writes the same values as
 * aligned, labelled lines into a StringBuilder the caller supplies. The setters let callers
 * overwrite any value after extraction, and nothing here checks values against each other or
 * against a range.
 */
using System.Text;
using om = com.prideren.zenberix.om;


namespace com.prideren.rapi
{
	/// <summary>Risk Params of an account.</summary>
	public class RmsInfo
	{
		/// <summary>
		/// The string-typed settings hold the message text as received, without any parsing.
		/// </summary>
		private string  PRI_sAlgorithm;
		public  string Algorithm
        {
            get { return PRI_sAlgorithm; }
            set { PRI_sAlgorithm = value; }
        }
		
		private string  PRI_sCurrency;
		/// <summary>Currency the account is based in</summary>
		public  string Currency
        {
            get { return PRI_sCurrency; }
            set { PRI_sCurrency = value; }
        }
		
		private string  PRI_sStatus;
		public  string Status
        {
            get { return PRI_sStatus; }
            set { PRI_sStatus = value; }
        }
		
		/// <summary>
		/// Derived from a text field in extract: only the exact lowercase string "yes" gives true.
		/// </summary>
		private bool  PRI_bCheckMinAccountBalance;
		public  bool CheckMinAccountBalance
        {
            get { return PRI_bCheckMinAccountBalance; }
            set { PRI_bCheckMinAccountBalance = value; }
        }
		
		private double  PRI_dLossLimit;
		/// <summary>Max loss to allow in the account</summary>
		public  double LossLimit
        {
            get { return PRI_dLossLimit; }
            set { PRI_dLossLimit = value; }
        }
		
		private double  PRI_dMinAccountBalance;
		/// <summary>Min balance to allow in the account</summary>
		public  double MinAccountBalance
        {
            get { return PRI_dMinAccountBalance; }
            set { PRI_dMinAccountBalance = value; }
        }
		
		private double  PRI_dMinMarginBalance;
		/// <summary>Min margin balance to allow in the account</summary>
		public  double MinMarginBalance
        {
            get { return PRI_dMinMarginBalance; }
            set { PRI_dMinMarginBalance = value; }
        }
		
		private long  PRI_lBuyLimit;
		/// <summary>Max Longs to allow in the account</summary>
		public  long BuyLimit
        {
            get { return PRI_lBuyLimit; }
            set { PRI_lBuyLimit = value; }
        }
		
		private long  PRI_lMaxOrderQty;
		/// <summary>Max order qty to allow for any order</summary>
		public  long MaxOrderQty
        {
            get { return PRI_lMaxOrderQty; }
            set { PRI_lMaxOrderQty = value; }
        }
		
		private long  PRI_lSellLimit;
		/// <summary>Max Shorts to allow in the account</summary>
		public  long SellLimit
        {
            get { return PRI_lSellLimit; }
            set { PRI_lSellLimit = value; }
        }

		/// <summary>
		/// AutoLiquidate, AutoLiquidateCriteria and DisableOnAutoLiquidate stay as raw text. The
		/// threshold and max-min balance next to them are doubles filled through
		/// Utils.extractDouble.
		/// </summary>
		private string PRI_sAutoLiquidate;
		public  string AutoLiquidate 
        {
            get { return PRI_sAutoLiquidate; }
            set { PRI_sAutoLiquidate = value; }
        }

		private string PRI_sAutoLiquidateCriteria;
		public  string AutoLiquidateCriteria
        {
            get { return PRI_sAutoLiquidateCriteria; }
            set { PRI_sAutoLiquidateCriteria = value; }
        }

		private double PRI_dAutoLiquidateThreshold;
		public  double AutoLiquidateThreshold
        {
            get { return PRI_dAutoLiquidateThreshold; }
            set { PRI_dAutoLiquidateThreshold = value; }
        }
		
		private double PRI_dAutoLiquidateMaxMinAccountBalance;
		public  double AutoLiquidateMaxMinAccountBalance
        {
            get { return PRI_dAutoLiquidateMaxMinAccountBalance; }
            set { PRI_dAutoLiquidateMaxMinAccountBalance = value; }
        }

		private string PRI_sDisableOnAutoLiquidate;
		public  string DisableOnAutoLiquidate
        {
            get { return PRI_sDisableOnAutoLiquidate; }
            set { PRI_sDisableOnAutoLiquidate = value; }
        }
		
		/// <summary>
		/// Set together with AutoLiquidateAtSsm in extract: whenever this flag is false, the number
		/// is 0.
		/// </summary>
		private bool PRI_bAutoLiquidateAtSsm;
		/// <summary> true if SSM is set, false if Algo/General time is set</summary>
		public  bool AutoLiquidateAtSsmFlag
        {
            get { return PRI_bAutoLiquidateAtSsm; }
            set { PRI_bAutoLiquidateAtSsm = value; }
        }

		private int PRI_iAutoLiquidateAtSsm;
		public  int AutoLiquidateAtSsm 
        {
            get { return PRI_iAutoLiquidateAtSsm; }
            set { PRI_iAutoLiquidateAtSsm = value; }
        }

		private string PRI_sAutoLiquidateIgnoreOpenPnlWhenTrailing;
		public  string AutoLiquidateIgnoreOpenPnlWhenTrailing
        {
            get { return PRI_sAutoLiquidateIgnoreOpenPnlWhenTrailing; }
            set { PRI_sAutoLiquidateIgnoreOpenPnlWhenTrailing = value; }
        }

		private double PRI_dDefaultCommission;
		public  double DefaultCommission
        {
            get { return PRI_dDefaultCommission; }
            set { PRI_dDefaultCommission = value; }
        }

		/// <summary>
		/// Every field keeps its C# default (null, false or 0) until extract or a setter assigns
		/// it.
		/// </summary>
		public RmsInfo()
		{
			;
		}
		
        /// <summary>
        /// Appends one line per setting, with labels padded so the colons line up. sb is not
        /// cleared first, so repeated calls keep appending. The SSM line prints the number and then
        /// the flag in parentheses, for example "0 (False)".
        /// </summary>
        public void Dump(System.Text.StringBuilder sb)
        {
            sb.AppendFormat("                                      RmsInfo : \n");
            sb.AppendFormat("                               Account Status : {0}\n", Status);
            sb.AppendFormat("                                     Currency : {0}\n", Currency);
            sb.AppendFormat("                                    Buy Limit : {0}\n", BuyLimit);
            sb.AppendFormat("                                   Sell Limit : {0}\n", SellLimit);
            sb.AppendFormat("                                Max Order Qty : {0}\n", MaxOrderQty);
            sb.AppendFormat("                          Min Account Balance : {0}\n", MinAccountBalance);
            sb.AppendFormat("                                   Loss Limit : {0}\n", LossLimit);
            sb.AppendFormat("                    Check Min Account Balance : {0}\n", CheckMinAccountBalance);
            sb.AppendFormat("                           Min Margin Balance : {0}\n", MinMarginBalance);
            sb.AppendFormat("                    Risk Management Algorithm : {0}\n", Algorithm);
            sb.AppendFormat("                           Default Commission : {0}\n", DefaultCommission);
            sb.AppendFormat("                               Auto Liquidate : {0}\n", AutoLiquidate);
            sb.AppendFormat("                      Auto Liquidate Criteria : {0}\n", AutoLiquidateCriteria);
            sb.AppendFormat("                     Auto Liquidate Threshold : {0}\n", AutoLiquidateThreshold);
            sb.AppendFormat("       Auto Liquidate Max Min Account Balance : {0}\n", AutoLiquidateMaxMinAccountBalance);
            sb.AppendFormat("                    Disable On Auto Liquidate : {0}\n", DisableOnAutoLiquidate);
            sb.AppendFormat("                        Auto Liquidate At Ssm : {0} ({1})\n", AutoLiquidateAtSsm, AutoLiquidateAtSsmFlag);
            sb.AppendFormat(" Auto Liquidate Ignore Open Pnl When Trailing : {0}\n", AutoLiquidateIgnoreOpenPnlWhenTrailing);
        }

		/// <summary>
		/// Overwrites every member from oNM. The Utils helpers write through out parameters
		/// straight into the private fields, so the property setters are bypassed. The locals
		/// declared first serve only the auto-liquidate time field.
		/// </summary>
		internal void extract(om.OMNM oNM)
		{
			int iValue = 0;
			string sValue = null;
			bool bIsSet=false;
			bool bIsNull=false;
			bool bIsZero=false;
			
			Utils.extractInt64(oNM, 54009, 0, 0, out PRI_lBuyLimit);
			
			// Null, empty or any text other than "yes" (for example "Yes" or "no") leaves the
			// check disabled.
			sValue = oNM.OMgetDataString(56972, 0);
			if (string.IsNullOrEmpty(sValue))
            {
                PRI_bCheckMinAccountBalance = false;
            }
            else if (sValue == "yes")
            {
                PRI_bCheckMinAccountBalance = true;
            }
            else
            {
                PRI_bCheckMinAccountBalance = false;
            }
			
			Utils.extractDouble(oNM, 54019, 0, out PRI_dLossLimit);

			Utils.extractInt64(oNM, 10105, 0, 0, out PRI_lMaxOrderQty);
			
			Utils.extractDouble(oNM, 56968, 0, out PRI_dMinAccountBalance);
			
			Utils.extractInt64(oNM, 54035, 0, 0, out PRI_lSellLimit);

            Utils.extractDouble(oNM, 53368, 0, out PRI_dDefaultCommission);

            // String values are stored exactly as OMgetDataString returns them, with no trimming
            // or case change.
            PRI_sStatus   = oNM.OMgetDataString(54003, 0);
			
			PRI_sCurrency = oNM.OMgetDataString(54383, 0);
			PRI_sAlgorithm = oNM.OMgetDataString(50142, 0);

            Utils.extractDouble(oNM, 56976, 0, out PRI_dMinMarginBalance);

			PRI_sAutoLiquidate = oNM.OMgetDataString(31035, 0);
			PRI_sAutoLiquidateCriteria = oNM.OMgetDataString(31036, 0);
			Utils.extractDouble(oNM, 31037, 0, out PRI_dAutoLiquidateThreshold);
			Utils.extractDouble(oNM, 31039, 0, out PRI_dAutoLiquidateMaxMinAccountBalance);
			PRI_sDisableOnAutoLiquidate = oNM.OMgetDataString(31038, 0);

			// Besides the value, extractInt32 reports whether the field was set, null or zero.
			// Those flags choose which pair of values is stored below.
			Utils.extractInt32(oNM, 31041, 0, out bIsSet, out bIsNull, out bIsZero, out iValue);
			if (bIsSet == false || bIsNull == false)
			{
				PRI_bAutoLiquidateAtSsm = false;
				PRI_iAutoLiquidateAtSsm = 0;
			}
			else if (bIsZero == true)
			{
				PRI_bAutoLiquidateAtSsm = false;
				PRI_iAutoLiquidateAtSsm = 0;
			}
			else
			{
				PRI_bAutoLiquidateAtSsm = true;
				PRI_iAutoLiquidateAtSsm = iValue;
			}

			// Kept as raw text, like the other auto-liquidate options; Dump prints it last.
			PRI_sAutoLiquidateIgnoreOpenPnlWhenTrailing = oNM.OMgetDataString(31048, 0);
		}

	}
}
