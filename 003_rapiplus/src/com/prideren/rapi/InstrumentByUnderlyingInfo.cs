/*
 * Holds the answer to an instrument-by-underlying request: the underlyings, exchanges, expirations
 * (CCYYMM strings) and reference-data entries, plus the response code and caller context. Code in
 * the same assembly fills the internal lists directly, while outside callers see them only through
 * read-only views. Dump renders the contents as indented debug text, and clearHandles empties
 * everything so the object can be reused.
 */
namespace com.prideren.rapi {
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

    public class InstrumentByUnderlyingInfo {
        internal List<string>			PRO_oExchangeList;
        internal List<string>			PRO_oUnderlyingList;
        internal List<string>			PRO_oExpirationCCYYMMList;
        internal List<RefDataInfo>		PRO_oRefDataList;

        private int						PRI_iRpCode;
		private object					PRI_oUserCtx;

		/// <summary>
		/// AsReadOnly wraps the live list rather than copying it, so a view taken earlier still
		/// shows later additions and clearHandles.
		/// </summary>
		public ReadOnlyCollection<string>	Exchanges			{ get { return PRO_oExchangeList.AsReadOnly(); } }
		public ReadOnlyCollection<string>	Expirations			{ get { return PRO_oExpirationCCYYMMList.AsReadOnly(); } }
		public ReadOnlyCollection<RefDataInfo>		Instruments			{ get { return PRO_oRefDataList.AsReadOnly(); } }
		public ReadOnlyCollection<string>	Underlyings			{ get { return PRO_oUnderlyingList.AsReadOnly(); } }

		public int RpCode { get { return PRI_iRpCode; } set { PRI_iRpCode = value; } }
		public object Context { get { return PRI_oUserCtx; } set { PRI_oUserCtx = value; } }

		public InstrumentByUnderlyingInfo() {
			PRO_oUnderlyingList = new List<string>();
			PRO_oExchangeList = new List<string>();
			PRO_oExpirationCCYYMMList = new List<string>();
			PRO_oRefDataList = new List<RefDataInfo>();
        }

		/// <summary>
		/// Each level prints as a counted list when there are several values or the next level is
		/// empty. With exactly one value and a non-empty next level, it prints that single value in
		/// parentheses instead.
		/// </summary>
		public void Dump(StringBuilder sb) {
			// Debug purpose
			sb.AppendFormat(" InstrumentByUnderlyingInfo : \n");
			sb.AppendFormat("              Context : {0}\n", PRI_oUserCtx);
			sb.AppendFormat("              Rp Code : {0}\n", PRI_iRpCode);

            if (PRO_oUnderlyingList.Count > 0) {
                // Example: underlyings ["X"] with one exchange prints "Underlying : (X)".
                // Underlyings ["X","Y"] prints "Underlyings : (2)" and then one line per name.
                if (PRO_oExchangeList.Count == 0 || PRO_oUnderlyingList.Count > 1) {
					sb.AppendFormat("          Underlyings : ({0})\n", PRO_oUnderlyingList.Count);
	            	foreach (string sUnderlying in PRO_oUnderlyingList) {
						sb.AppendFormat("                      : {0}\n", sUnderlying);
					}
                } else {
					sb.AppendFormat("           Underlying : ({0})\n", PRO_oUnderlyingList[0]);
                }
			}

            if (PRO_oExchangeList.Count > 0) {
                if (PRO_oExpirationCCYYMMList.Count == 0 || PRO_oExchangeList.Count > 1) {
					sb.AppendFormat("            Exchanges : ({0})\n", PRO_oExchangeList.Count);
	            	foreach (string sExchange in PRO_oExchangeList) {
						sb.AppendFormat("                      : {0}\n", sExchange);
					}
                } else {
					sb.AppendFormat("             Exchange : ({0})\n", PRO_oExchangeList[0]);
                }
			}

            if (PRO_oExpirationCCYYMMList.Count > 0) {
                if (PRO_oRefDataList.Count == 0 || PRO_oExpirationCCYYMMList.Count > 1) {
					sb.AppendFormat("          Expirations : ({0})\n", PRO_oExpirationCCYYMMList.Count);
	            	foreach (string sExpirationCCYYMM in PRO_oExpirationCCYYMMList) {
						sb.AppendFormat("                      : {0}\n", sExpirationCCYYMM);
					}
                } else {
					sb.AppendFormat("           Expiration : ({0})\n", PRO_oExpirationCCYYMMList[0]);
                }
			}

            // Reference data is always listed with its count, and each entry appends its own Dump
            // output.
            if (PRO_oRefDataList.Count > 0) {
				sb.AppendFormat("          RefDataInfo : ({0})\n", PRO_oRefDataList.Count);
            	foreach (RefDataInfo oRefDataInfo in PRO_oRefDataList) {
					oRefDataInfo.Dump(sb);
				}
			}
		}

        /// <summary>
        /// Resets the object to its just-constructed state. Read-only views handed out before this
        /// call will then appear empty because they share these lists.
        /// </summary>
        internal void clearHandles() {
            PRO_oUnderlyingList.Clear();
            PRO_oExchangeList.Clear();
            PRO_oExpirationCCYYMMList.Clear();
            PRO_oRefDataList.Clear();

            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }
    }
}
