/*
 * Holds an instrument search: the exchange and search terms that make up the query, and the
 * matching reference-data entries, response code and caller context that come back. The term and
 * result lists are internal and mutable inside the assembly but exposed as read-only views. Dump
 * writes a debug report of all of this.
 */
namespace com.prideren.rapi {
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

    public class InstrumentSearchInfo {
		private	string					PRI_sExch;
        internal List<SearchTerm>		PRO_oTerms;

		private object					PRI_oUserCtx;
        internal List<RefDataInfo>	PRO_oRefDataList;
        private int						PRI_iRpCode;

		public string Exchange { get { return PRI_sExch; } set { PRI_sExch = value; } }
		public ReadOnlyCollection<SearchTerm>			Terms	{ get { return PRO_oTerms.AsReadOnly(); } }
		public ReadOnlyCollection<RefDataInfo>		Instruments	{ get { return PRO_oRefDataList.AsReadOnly(); } }

		public int RpCode { get { return PRI_iRpCode; } set { PRI_iRpCode = value; } }
		public object Context { get { return PRI_oUserCtx; } set { PRI_oUserCtx = value; } }

		public InstrumentSearchInfo() {
			PRO_oTerms = new List<SearchTerm>();
			PRO_oRefDataList = new List<RefDataInfo>();
		}

        /// <summary>
        /// Writes the header fields and match count first, then each term's field, operator, text
        /// and case flag, then every matched instrument's own Dump separated by blank lines.
        /// </summary>
        public void Dump(StringBuilder sb) {
			// Debug purpose
			sb.AppendFormat(" InstrumentSearchInfo : \n");
			sb.AppendFormat("             Exchange : {0}\n", Exchange);
			sb.AppendFormat("              Context : {0}\n", Context);
			sb.AppendFormat("              Rp Code : {0}\n", RpCode);
			sb.AppendFormat("              Matches : {0}\n", Instruments.Count);
			sb.AppendFormat("\n");

			sb.AppendFormat("                Terms : {0}\n", Terms.Count);
            foreach (SearchTerm oSearchTerm in Terms) {
				sb.AppendFormat("\n");
				sb.AppendFormat("         SearchTerm.Field : {0}\n", oSearchTerm.Field);
				sb.AppendFormat("      SearchTerm.Operator : {0}\n", oSearchTerm.Operator);
				sb.AppendFormat("          SearchTerm.Term : {0}\n", oSearchTerm.Term);
				sb.AppendFormat(" SearchTerm.CaseSensitive : {0}\n", oSearchTerm.CaseSensitive);
			}
			sb.AppendFormat("\n");

            foreach (RefDataInfo oRefDataInfo in PRO_oRefDataList) {
				oRefDataInfo.Dump(sb);
				sb.AppendFormat("\n");
			}
		}
	}
}
