using System;
using System.Collections;

namespace com.prideren.zenberix.om
{
	/// <summary>This object maintains a list of OMLexRefEntry objects.
	/// 
	/// </summary>
	/// <seealso cref="OMLexRefEntry">
	/// </seealso>
	internal class OMLexedEnc:OMPageEnc
	{
		/// <summary>
		/// Permission levels run from 0 to 16 inclusive.
		/// </summary>
		public const int MIN_PERMISSION_LEVEL = 0;
		public const int MAX_PERMISSION_LEVEL = 16;
		/// <summary>
		/// Column indexes of a row in the page table; the first two columns are read without an
		/// OMisDefined check.
		/// </summary>
		protected const int LEXICAL_REFERENCE = 0;
		protected const int PAGE = 1;
		protected const int HELP_FORMAT = 2;
		protected const int PERMISSION_LEVEL = 3;
		protected const int IS_FULLY_QUALIFIED = 4;
		
		protected internal OMTbl PRO_oPageTbl;
		/// <summary>
		/// The hash gives lookup by lexical reference; the list keeps insertion order for
		/// OMgetPageList. Both must change together.
		/// </summary>
		protected internal System.Collections.IDictionary PRO_oLexRefHash;
		protected internal System.Collections.IList PRO_oLexRefList;
		protected internal bool PRO_bCheckPages;

		/// <summary>This method is the constructor for OMLexedEnc objects with a name
		/// 
		/// </summary>
		/// <param name="oController">an ZENBERIXVerse object
		/// </param>
		/// <param name="sName">a name
		/// </param>
		/// <exception cref="OMException">
		/// </exception>
		public OMLexedEnc(ZENBERIXVerse oController, System.String sName):base(oController, sName)
		{
			initOMLexedEnc();
		}

		/// <summary>This method loads the lexical reference entries contained in the specified file.
		/// File must be in the ".tbl" file format with at least three fields per row.
		/// 
		/// </summary>
		/// <param name="sTblName">the name of the file to be loaded
		/// </param>
		/// <seealso cref="OMLexRefEntry">
		/// </seealso>
		public virtual void  OMaddPageTbl(System.String sTblName)
		{
			// Each row is added through OMaddPageRef, so duplicates are skipped and bad pages or
			// levels throw. If a row throws, earlier rows stay registered and the table is not
			// cleared.
			lock (this)
			{
				System.String sLexRef = null;
				System.String sPage = null;
				System.String sHelp = null;
				System.String sFullyQualified = null;
				bool bFullyQualified = false;
				int iPermissionLevel = 0;
				
				PRO_oPageTbl.OMloadTbl(sTblName);
				
				for (int i = 0; i < PRO_oPageTbl.OMgetNumRows(); i++)
				{
					sLexRef = PRO_oPageTbl.OMgetItem(i, LEXICAL_REFERENCE);
					sPage = PRO_oPageTbl.OMgetItem(i, PAGE);
					
					if (PRO_oPageTbl.OMisDefined(i, HELP_FORMAT))
					{
						sHelp = PRO_oPageTbl.OMgetItem(i, HELP_FORMAT);
					}
					else
					{
						sHelp = null;
					}
					if (PRO_oPageTbl.OMisDefined(i, PERMISSION_LEVEL))
					{
						// A non-numeric value makes Int32.Parse throw a FormatException rather
						// than an OMException.
						iPermissionLevel = System.Int32.Parse(PRO_oPageTbl.OMgetItem(i, PERMISSION_LEVEL));
					}
					else
					{
						iPermissionLevel = 0;
					}
					if (PRO_oPageTbl.OMisDefined(i, IS_FULLY_QUALIFIED))
					{
						sFullyQualified = PRO_oPageTbl.OMgetItem(i, IS_FULLY_QUALIFIED);
						// Only "yes" or "no" is accepted here; any other text throws.
						if (sFullyQualified.CompareTo("yes") == 0)
						{
							bFullyQualified = true;
						}
						else if (sFullyQualified.CompareTo("no") == 0)
						{
							bFullyQualified = false;
						}
						else
						{
							throw OMErrors.OMcreate(6, this, "OMaddPageTbl");
						}
					}
					else
					{
						bFullyQualified = false;
					}
					OMaddPageRef(sLexRef, sPage, sHelp, iPermissionLevel, bFullyQualified);
				}
				// The table is only a loading buffer; clearing it leaves the registered entries in
				// place.
				PRO_oPageTbl.OMclearTbl();
			}
		}
		
		public override bool OMaddPageRef(System.String sLexRef)
		{
			// The lexical reference doubles as the page path, with no help text, level 0 and not
			// fully qualified.
			return OMaddPageRef(sLexRef, sLexRef, null, 0, false);
		}
		
		public override bool OMaddPageRef(System.String sLexRef, System.String sPage)
		{
			return OMaddPageRef(sLexRef, sPage, null, 0, false);
		}

		/// <summary>This method creates a new lexical reference entry to the encyclopedia.
		/// 
		/// </summary>
		/// <param name="sLexRef">the lexical reference key
		/// </param>
		/// <param name="sPage">the page path
		/// </param>
		/// <param name="sHelp">the help string (optional)
		/// </param>
		/// <param name="iPermissionLevel">the permission
		/// </param>
		/// <param name="bFullyQualified">fully qualified page reference
		/// </param>
		/// <returns>true if the operation succeeded
		/// false if the lexical reference already exsists
		/// </returns>
		/// <seealso cref="OMgetPageRef(String)">
		/// </seealso>
		/// <seealso cref="MIN_PERMISSION_LEVEL">
		/// </seealso>
		/// <seealso cref="MAX_PERMISSION_LEVEL">
		/// </seealso>
		/// <seealso cref="OMLexedEnc OMaddPageTbl">
		/// </seealso>
		/// <exception cref="OMException thrown">if sLexRef or sPage are null
		/// thrown if the page does not exist and help is null
		/// thrown if the lexical reference is not valid
		/// thrown if the permission level is not valid
		/// </exception>
		public virtual bool OMaddPageRef(System.String sLexRef, System.String sPage, System.String sHelp, int iPermissionLevel, bool bFullyQualified)
		{
			lock (this)
			{
				bool bFlg;
				OMPage oPage = null;
				
				if (sLexRef == null || sPage == null)
				{
					throw OMErrors.OMcreate(11, this, "OMaddPageRef");
				}
				
				// Checked before the duplicate test, so a bad level throws even for a key that
				// already exists.
				if (iPermissionLevel < MIN_PERMISSION_LEVEL || iPermissionLevel > MAX_PERMISSION_LEVEL)
				{
					throw OMErrors.OMcreate(6, this, "OMaddPageRef");
				}
				
				// A duplicate key returns false without looking up the page or changing the
				// existing entry.
				if (PRO_oLexRefHash.Contains(sLexRef))
				{
					return false;
				}
				
				// The page is looked up when checking is on, or always when help is missing,
				// because its help text fills the gap.
				if (PRO_bCheckPages || (sHelp == null))
				{
					oPage = (OMPage) getObject(sPage);
				}
				
				if (sHelp == null)
				{
					sHelp = oPage.OMgetHelp();
				}
				
				OMLexRefEntry oEntry = new OMLexRefEntry(sLexRef, sPage, sHelp, iPermissionLevel, bFullyQualified);
				
				// Added to the hash and the list together so both stay in step.
				PRO_oLexRefHash[sLexRef] = oEntry;
				PRO_oLexRefList.Add(sLexRef);
				
				return true;
			}
		}

		/// <summary>This method returns a lexical reference entry identified by sLexRef.
		/// 
		/// The lexical reference structure OMLexRefEntry contains the page reference,
		/// help string, permission level, and flag indicating whether the page reference
		/// is fully qualified.
		/// 
		/// </summary>
		/// <param name="sLexRef">the lexical reference key
		/// </param>
		/// <returns>the OMLexRefEntry object identified by the sLexRef
		/// 
		/// </returns>
		/// <seealso cref="OMaddPageRef(String, String, String, int, bool)">
		/// </seealso>
		/// <seealso cref="OMaddPageRef(String, String)">
		/// </seealso>
		/// <seealso cref="OMremovePageRef(String)">
		/// </seealso>
		/// <seealso cref="OMLexRefEntry">
		/// </seealso>
		/// <exception cref="OMException thrown">if the sLexRef is null
		/// thrown if the sLexRef has not been created
		/// </exception>
		public override OMLexRefEntry OMgetPageRef(System.String sLexRef)
		{
			if (sLexRef == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetPageRef");
			}
			
			OMLexRefEntry oEntry = (OMLexRefEntry) PRO_oLexRefHash[sLexRef];
			
			if (oEntry == null)
			{
				throw OMErrors.OMcreate(7, this, "OMgetPageRef");
			}
			
			
			return oEntry;
		}

		/// <summary>This method removes the lexical reference entry identified by the input string.
		/// 
		/// </summary>
		/// <param name="sLexRef">the lexical reference key
		/// 
		/// </param>
		/// <seealso cref="OMaddPageRef(String, String, String, int, bool)">
		/// </seealso>
		/// <seealso cref="OMaddPageRef(String, String)">
		/// </seealso>
		/// <exception cref="OMException thrown">if sLexRef is null
		/// thrown if the reference has not been created
		/// </exception>
		public override void  OMremovePageRef(System.String sLexRef)
		{
			lock (this)
			{
				if (sLexRef == null)
				{
					throw OMErrors.OMcreate(11, this, "OMremovePageRef");
				}
				
				if ((OMLexRefEntry) PRO_oLexRefHash[sLexRef] == null)
				{
					throw OMErrors.OMcreate(7, this, "OMremovePageRef");
				}
				
				// The key was found above, so both collections drop it.
				PRO_oLexRefHash.Remove(sLexRef);
				PRO_oLexRefList.Remove(sLexRef);
			}
		}

		/// <summary>This method returns the list of lexical references names.
		/// 
		/// </summary>
		/// <returns>an array list containing all the lexical reference names
		/// 
		/// </returns>
		/// <seealso cref="OMLexRefEntry">
		/// </seealso>
		/// <seealso cref="OMgetPageRef(String)">
		/// </seealso>
		public override System.Collections.IList OMgetPageList()
		{
			// Returns a copy, so callers cannot change the internal order or contents.
			return new System.Collections.ArrayList(PRO_oLexRefList);
		}

		/// <summary>This method returns the boolean value of the check flag.
		/// If the check flag is true, the existance of the page will be
		/// verified each time a new page is created.
		/// 
		/// </summary>
		/// <returns>true if check is enabled
		/// false if check is disabled
		/// </returns>
		/// <seealso cref="OMdisableCheck()">
		/// </seealso>
		/// <seealso cref="OMenableCheck()">
		/// </seealso>
		public virtual bool OMgetCheckFlg()
		{
			return PRO_bCheckPages;
		}
		
		/// <summary>Enables the check page reference flag.
		/// 
		/// 
		/// </summary>
		/// <seealso cref="OMdisableCheck()">
		/// </seealso>
		/// <seealso cref="OMgetCheckFlg()">
		/// </seealso>
		public virtual void  OMenableCheck()
		{
			PRO_bCheckPages = true;
		}
		
		/// <summary>Disables the check page reference flag.
		/// 
		/// </summary>
		/// <seealso cref="OMenableCheck()">
		/// </seealso>
		/// <seealso cref="OMgetCheckFlg()">
		/// </seealso>
		public virtual void  OMdisableCheck()
		{
			PRO_bCheckPages = false;
		}
		
		/// <summary> Implementation of abstract super class method returning the page
		/// configured for the input lexical reference.
		/// 
		/// </summary>
		/// <param name="sLexRef">the lexical reference
		/// 
		/// </param>
		/// <returns> the page path of the lexical reference entry
		/// 
		/// </returns>
		/// <exception cref="OMException">
		/// </exception>
		protected internal override System.String getConfiguredPage(System.String sLexRef)
		{
			return OMgetPageRef(sLexRef).OMgetPage();
		}

		/// <summary>This method initializes the OMLexedEnc data.
		/// 
		/// </summary>
		/// <exception cref="OMException">
		/// </exception>
		protected internal virtual void  initOMLexedEnc()
		{
			PRO_oPageTbl = new OMTbl();
			PRO_oLexRefHash = new System.Collections.Hashtable();
			PRO_oLexRefList = new System.Collections.ArrayList();
			// Page checking is on by default.
			PRO_bCheckPages = true;
		}
	}
}
