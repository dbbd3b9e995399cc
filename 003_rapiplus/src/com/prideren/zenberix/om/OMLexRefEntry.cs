using System;

namespace com.prideren.zenberix.om
{
	/// <summary>This object implements a look-up table entry sufficient to form a lexicon.
	/// 
	/// </summary>
	/// <seealso cref="OMPrimal">
	/// </seealso>
	internal class OMLexRefEntry:OMPrimal
	{
		private System.String PRI_sLexRef;
		private System.String PRI_sPage;
		private System.String PRI_sHelp;
		private int PRI_iPermissionLevel;
		private bool PRI_bFullyQualified;
		
		/// <summary>This method is the constructor for OMLexRefEntry; related quantities are
		/// established using the associated reference object.
		/// </summary>
		/// <param name="sLexRef">the lexical reference name</param>
		/// <param name="sPage">the ".html" page name</param>
		/// <param name="sHelp">the help string</param>
		/// <param name="iPermissionLevel">required permission level</param>
		/// <param name="bFullyQualified">fully qualified page reference</param>
		/// <returns><tt>void</tt></returns>
		/// <seealso cref="OMaddPageRef OMaddPageRef OMremovePageRef">
		/// </seealso>
		protected internal OMLexRefEntry(System.String sLexRef, System.String sPage, System.String sHelp, int iPermissionLevel, bool bFullyQualified)
		{
			
			PRI_sLexRef = sLexRef;
			PRI_sPage = sPage;
			if (sHelp != null)
			{
				PRI_sHelp = sHelp;
			}
			else
			{
				PRI_sHelp = null;
			}
			PRI_iPermissionLevel = iPermissionLevel;
			PRI_bFullyQualified = bFullyQualified;
		}

		/// <summary>This method returns the OMPage.
		/// 
		/// </summary>
		/// <returns> page path
		/// 
		/// </returns>
		/// <seealso cref="OMLexedEnc OMLexedEnc OMLexedEnc">
		/// </seealso>
		public virtual System.String OMgetPage()
		{
			return PRI_sPage;
		}

		/// <summary>This method returns the lexical reference.
		/// 
		/// </summary>
		/// <returns>sLexRef
		/// 
		/// </returns>
		/// <seealso cref="OMLexedEnc OMLexedEnc OMLexedEnc">
		/// </seealso>
		public virtual System.String OMgetLexRef()
		{
			return PRI_sLexRef;
		}

		/// <summary>This method returns the help string associated with the lexical reference.
		/// 
		/// </summary>
		/// <returns>help string
		/// 
		/// </returns>
		/// <seealso cref="OMLexedEnc OMLexedEnc">
		/// </seealso>
		public virtual System.String OMgetHelp()
		{
			return PRI_sHelp;
		}

		/// <summary>This method returns the permission level associated with the lexical reference.
		/// 
		/// </summary>
		/// <returns> permission level
		/// </returns>
		/// <seealso cref="OMLexedEnc OMLexedEnc">
		/// </seealso>
		public virtual int OMgetPermissionLevel()
		{
			return PRI_iPermissionLevel;
		}

		/// <summary>This method returns the fully qualified page reference flag.
		/// 
		/// </summary>
		/// <returns> true if the page reference is to be treated as fully qualified and
		/// false if the contextual approach is to be used
		/// </returns>
		/// <seealso cref="OMaddPageRef OMLexRefEntry OMaddPageRef">
		/// </seealso>
		public virtual bool OMisFullyQualified()
		{
			return PRI_bFullyQualified;
		}
	}
}
