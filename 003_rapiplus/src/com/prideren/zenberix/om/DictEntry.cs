namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Title:	DictEntry																--<BR>
	///																				--<BR>
	///																				--<BR>
	/// Description:															--<BR>
	///		This class is used to maintain an entry into an LRU datastructure
	///		cache.  The major difference between The QuoteDictEntry and the
	///		DictEntry is that the QuoteDictEntry contains a reference to a
	///		QuoteField, which is an OMField with references to the data type mechanism.
	///		This version contains a reference to an OMField which contains
	///		an OMByteBuffer since there is no data type conversion mechanism
	///		available at this level.  This is all within the LRU structure.
	///		
	/// @serial exclude
	/// </summary>
	class DictEntry
	{
		/// <summary>
		/// a local variable to count the number of hits since this entry has been
		/// inserted.			
		/// </summary>
		protected internal int PRO_iHits;

		/// <summary>
		/// a local variable to count the number of hits since this entry has been
		/// promoted.			
		/// </summary>
		protected internal int PRO_iHitsSince;

		/// <summary>
		/// a local variable to store the index position in the ArrayList for the corresponding
		/// object.			
		/// </summary>
		protected internal int PRO_iListIndex;

		/// <summary>
		/// a local variable to store the FieldId of the field stored in this
		/// DictEntry object.	
		/// </summary>
		protected internal int PRO_iFldId;

		/// <summary>
		/// PRO_oFldData contains the OMByteBuffer value of the field .		
		/// </summary>
		protected internal OMByteBuffer PRO_oFldData;

		/// <summary>
		/// PRO_oFld contains the OMField.			
		/// </summary>
		protected internal OMField PRO_oFld;

		/// <summary>
		/// Constructor to store one DictEntry into the field indices array.
		///
		/// @param iFldId the FldId of this field.
		/// @param oFldData OMByteBuffer data of the field.
		/// </summary>
		public DictEntry(int iFldId, OMByteBuffer oFldData)
		{
			// Both counters start at zero. OMCompact.addToDict raises them to 1 on insertion, and
			// trimDict later drops any entry whose hit count is still 1.
			PRO_iHits = 0;
			PRO_iHitsSince = 0;
			// -1 marks an entry not yet placed in the item list. OMCompact.addToDict sets the real
			// position when the entry joins the list.
			PRO_iListIndex = -1;
			PRO_oFld = null;
			PRO_iFldId = iFldId;
			PRO_oFldData = oFldData;
		}


		/// <summary>
		/// Generic method to print the DictEntry.  This method represents the
		/// data in the following manner: FldId:Data (ListIndex, Hits, HitsSince).
		/// </summary>
		/// <returns>
		/// The string ready to print.
		/// </returns>
		public override string ToString()
		{
			// A null buffer prints as nothing. For example, field 7 at list index 3 with two hits
			// prints as "7: (3, 2, 2)".
			return ((PRO_iFldId.ToString()) + ":" +
					((PRO_oFldData == null) ? "" : PRO_oFldData.ToString()) + " (" +
					(PRO_iListIndex.ToString()) + ", " +
					(PRO_iHits.ToString()) + ", " +
					(PRO_iHitsSince.ToString()) + ")");
		}
	}
}
