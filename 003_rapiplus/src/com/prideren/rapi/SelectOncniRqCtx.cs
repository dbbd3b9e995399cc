/*
 * Per-request state for an instrument search: the exchange, a private copy of the terms, the
 * caller context and the result list that SelectOncniRqCb fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace com.prideren.rapi
{
	/// <summary>Context data for an instrument search request.</summary>
	internal class SelectOncniRqCtx : BasePrdRqCtx
	{
		protected internal string PRO_sExch;
		protected internal List<SearchTerm> PRO_oTerms;
		protected internal System.Object PRO_oUserCtx;
        protected internal List<RefDataInfo> PRO_oResults;
		
		protected internal SelectOncniRqCtx(string sExch, ReadOnlyCollection<SearchTerm> oTerms, System.Object oContext)
		{
			PRO_sExch = sExch;
			
			//create deep copy of the term list
			PRO_oTerms = new List<SearchTerm>(oTerms.Count);
			// Copies each term field by field, so later changes to the caller's SearchTerm objects
			// do not alter the pending request. A null oTerms fails earlier, at oTerms.Count.
			foreach (SearchTerm oTerm in oTerms)
			{
				SearchTerm oTermCopy = new SearchTerm(oTerm.Field, oTerm.Operator, oTerm.Term, oTerm.CaseSensitive);
				PRO_oTerms.Add(oTermCopy);
			}
			PRO_oUserCtx = oContext;
			
			PRO_oResults = new List<RefDataInfo>();
		}
	}
}
