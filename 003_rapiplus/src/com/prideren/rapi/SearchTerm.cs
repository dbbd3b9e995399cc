/*
 * One condition of an instrument search: the field to match, the operator, the text and case
 * sensitivity. Both shorter constructors chain to the full one with SearchField.Any,
 * SearchOperator.Contains and case-insensitive matching. For example, new SearchTerm("abc") equals
 * new SearchTerm(SearchField.Any, SearchOperator.Contains, "abc", false). All properties are
 * settable, which is why SelectOncniRqCtx copies each term.
 */
using System;

namespace com.prideren.rapi
{
	/// <summary>
	/// SearchTerm object is one component of the InstrumentSearch query.
	/// </summary>
    /// <seealso cref="REngine.InstrumentSearch"/>
    /// <seealso cref="InstrumentSearchCb"/>
	public class SearchTerm
	{
		private SearchField    PRI_eField;
		public  SearchField Field        
        {
            get { return PRI_eField; }
            set { PRI_eField = value; }
        }
		
		private SearchOperator PRI_eOperator;
		public  SearchOperator Operator   
        {
            get { return PRI_eOperator; }
            set { PRI_eOperator = value; }
        }
		
		private string PRI_sTerm;
		public  string Term       
        {
            get { return PRI_sTerm; }
            set { PRI_sTerm = value; }
        }
		
		private bool   PRI_bCaseSensitive;
		public  bool   CaseSensitive 
        {
            get { return PRI_bCaseSensitive; }
            set { PRI_bCaseSensitive = value; }
        }

		public SearchTerm(string sTerm) : this(SearchField.Any, SearchOperator.Contains, sTerm, false)
		{
            ;
		}

		/// <summary>
		/// Uses string.Empty rather than null as the term.
		/// </summary>
		public SearchTerm() : this(SearchField.Any, SearchOperator.Contains, string.Empty, false)
		{
            ;
		}
		
		/// <summary>
		/// Stores the arguments as given, with no validation, so a null sTermIn is kept.
		/// </summary>
		public SearchTerm(SearchField eFieldIn, SearchOperator eOperatorIn, string sTermIn, bool bCaseSensitiveIn)
		{
			PRI_eField = eFieldIn;
			PRI_eOperator = eOperatorIn;
			PRI_sTerm = sTermIn;
			PRI_bCaseSensitive = bCaseSensitiveIn;
		}
	}
}
