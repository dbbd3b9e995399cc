namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Title:	ItemEntry																--<BR>
	///																				--<BR>
	///																				--<BR>
	/// Description:															--<BR>
	///	This class is used to maintain a packed entry in the packed buffer.		--<BR>
	///																				--<BR>
	///																				--<BR>
	///	@serial exclude															--<BR>
	/// </summary>
	class ItemEntry
	{
		/// <summary>
		/// a local variable to keep track of the bits packed.			
		/// </summary>
		protected internal int PRO_iBitVal;

		/// <summary>
		/// a local variable to keep track of the number packed in the bits. 
		/// </summary>
		protected internal int PRO_iNum;

		/// <summary>
		/// a local variable to keep track of the data packed in the bits. 
		/// </summary>
		protected internal OMByteBuffer PRO_oData;

		/// <summary>
		/// Constructor to create an ItemEntry.
		///
		/// @param iBitVal A local variable to keep track of the bits packed.
		/// @param iNum A local variable to keep track of the number packed in the bits. 
		/// @param oData A local variable to keep track of the data packed in the bits. 
		/// </summary>
		public ItemEntry(int iBitVal, int iNum, OMByteBuffer oData)
		{
			// PRO_iBitVal is a 2-bit code that OMCompact packs four to a byte. A code of 1 to 3 is
			// the byte width of PRO_iNum. A code of 0 is an escape marker, and nothing is written
			// for it. PRO_iNum holds -1 when it is unused.
			PRO_iBitVal = iBitVal;
			PRO_iNum = iNum;
			PRO_oData = oData;
		}
	}
}
