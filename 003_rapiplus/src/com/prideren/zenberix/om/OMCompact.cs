using System;
using System.Collections;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Action:	OMCompact														--<BR>
	///																			--<BR>
	///																			--<BR>
	/// Description:															--<BR>
	///	This class is not publicly available.  The company uses it to pack		--<BR>
	///	and unpack tick history information and price tapes.					<P>
	///	OMCompact provides a set of methods to manage a Dictionary-type			--<BR>
	///	(LRU) cache mechanism for the compact-unpack
	///	pair of mechanisms.  The underlying structure it uses is a 
	///	combined hashtable and array hash and list.  At the top level,
	///	it is a Hashtable with OMFields for keys and DictEntries for 
	///	objects accessible by the key.  Associated with each DictEntry
	///	is a pointer to its position in an ArrayList. The size of the 
	///	ArrayList can be fixed.  In order to compact data, the method
	///	packs list indices onto a byte stream.
	///	
	/// @serial exclude
	/// </summary>
	class OMCompact : OMPrimal
	{
		/// <summary>
		/// PRO_oBufToUnpack is the OMByteBuffer the OMCompact is unpacking
		/// for the OMNM. The caller gives OMByteBuffer instance to the
		/// OMCompact by calling OMsetPackedData.  The caller calls OMunpack
		/// to unpack the data into an OMNM.  The OMunpack method will reset
		/// the OMNM.										-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal OMByteBuffer PRO_oBufToUnpack;

		/// <summary>
		/// PRO_oDict protected Dictionary of current objects indexed by
		/// field.  If this is the client side, then the key is a rapiplus
		/// OMField.  If this is the server side, then the key is a
		/// QuoteField. 									-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal System.Collections.IDictionary PRO_oDict;

		/// <summary>
		/// PRO_oItems protected ArrayList of current objects.  This
		/// list be initialized to a given size (DEF_DICT_SIZE by
		/// default) and will be filled as objects are entered. 
		/// <P>
		/// This list cannot exceed a specific size (MAX_DICT_SIZE),
		/// which is 2^24-1. 								-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal System.Collections.IList PRO_oItems;

		/// <summary>
		/// PRO_oCurEntries protected ArrayList of current entries
		/// to process.  Call reset to unpack a new OMNM.  This 
		/// protected member is for internal use 
		/// only.							-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal System.Collections.IList PRO_oCurEntries;

		/// <summary>
		/// PRO_ayData byte array inside PRO_oBufToUnpack to unpack. 	-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal byte[] PRO_ayData;

		/// <summary>
		/// PRO_aiFldIndices an array that stores index positions so that
		/// the calling object can look up index values quickly.  This
		/// PRO_aiFldIndices can have a size only up to MAXFIELDS.
		/// <P>
		/// The fldid index is the array index, and the value of
		/// PRO_aiFldIndices[fldid index] is the PRO_aiCurFlds index.
		/// 										-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int[] PRO_aiFldIndices;

		/// <summary>
		/// PRO_aiCurFlds an array that lists the current fields in this 
		/// object.  It has size >= PRO_iNumCurFlds.		-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int[] PRO_aiCurFlds;

		/// <summary>
		/// PRO_iNumCurFlds the number of current fields in this object.
		/// It is >= 0.  It ranges from 0 to < MAXFIELDS. 			-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int PRO_iNumCurFlds;

		/// <summary>
		/// PRO_iMaxCurFlds the maximum fields the current buffer can
		/// hold.  This number gets reallocated in fours.		-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int PRO_iMaxCurFlds;

		/// <summary>
		/// PRO_iCurPos protected counter to the current position in the
		/// PRO_oBufToUnpack. 						-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int PRO_iCurPos;

		/// <summary>
		/// PRO_iLeftToParse protected counter to the number of bytes left to
		/// parse in the unpacking function. 				-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int PRO_iLeftToParse;

		/// <summary>
		/// PRO_iTrimFreq local counter for the number of times to fill up the dict 
		/// before trimming mechanism kicks in.				-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal int PRO_iTrimFreq;

		/// <summary>
		/// PRO_lUpdates protected counter for the number of updates to the mechanism.
		/// 										-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal long PRO_lUpdates;

		/// <summary>
		/// PRO_bPromote local flag to false to suppress using hits since to promote 
		/// its index position in the dictionary.				-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal bool PRO_bPromote;

		/// <summary>
		/// PRO_bSort local flag to true to sort the fields by Id when packing.	-- <BR>
		/// 
		/// @serial  very low
		/// </summary>
		protected internal bool PRO_bSort;

		/// <summary>
		/// DEF_DICT_SIZE is the default size of the LRU dictionary in the
		/// balanced java based hash table.		-- <BR>
		/// </summary>
		public const int DEF_DICT_SIZE = 100003;

		/// <summary>
		/// DEF_LIST_SIZE is the default size of the LRU ArrayList.	-- <BR>
		/// </summary>
		public const int DEF_LIST_SIZE = 100;

		/// <summary>
		/// DEF_FIELD_INDICES is the default array size used in conjunction
		/// with the LRU dictionary to store the current request
		/// indices.					-- <BR>
		/// </summary>
		public const int DEF_FIELD_INDICES = 4;

		/// <summary>
		/// INCREMENT the default increment of the storage size when the array
		/// requires resizing. 						-- <BR>
		/// </summary>
		public const int INCREMENT = 4;

		/// <summary>
		/// TRIM_FREQUENCY is the default number of updates you can get
		/// before trimming happens.		-- <BR>
		/// </summary>
		public const int TRIM_FREQUENCY = 20000;

		/// <summary>
		/// PROMOTE_FREQUENCY is the default number of hits you can get
		/// before being promoted. (<TT>PRO_bPromote</TT> must be true.
		/// -- <BR>
		/// </summary>
		public const int PROMOTE_FREQUENCY = 100;

		/// <summary>
		/// MAX_PROMOTION is the maximum value of hits that can result in
		/// an MRU promotion.					-- <BR>
		/// </summary>
		public const int MAX_PROMOTION = 100;

		/// <summary>
		/// MAX_DICT_SIZE is the maximum allowed size 
		/// in the LRU dictionary.
		/// </summary>
		private const int MAX_DICT_SIZE = 16777215;

		/// <summary>
		/// ESCAPE_BITS is the value of bits to store to indicate an
		/// escape from storing the number directly.			-- <BR>
		/// </summary>
		private const int ESCAPE_BITS = 0;

		/// <summary>
		/// ESCAPE_NUM is the number to store to indicate an escape.	-- <BR>
		/// </summary>
		private const int ESCAPE_NUM = -1;

		/// <summary>
		/// MAX_ENTRIES_IN_SINGLE_BYTE is the maximum number of
		/// indicators packed in a single byte.	
		/// </summary>
		private const int MAX_ENTRIES_IN_SINGLE_BYTE = 254;

		/// <summary>
		/// MULTIPLE_BYTE_NUM is the number to identify that there are
		/// more than MAX_ENTRIES_IN_SINGLE_BYTE in the entry list. 	-- <BR>
		/// </summary>
		private const int MULTIPLE_BYTE_NUM = 255;

		/// <summary>
		/// BAD_NUMBER is a number used to indicate an error on return.	-- <BR>
		/// </summary>
		private const int BAD_NUMBER = -1;

		/// <summary>
		/// NO_INDEX is a number used to indicate an error on return.	-- <BR>
		/// </summary>
		private const int NO_INDEX = -1;

		/// <summary>
		/// Trimming is on or off.  Trimming refreshes the LRU structure
		/// at a certain frequency by removing unused dictionary items
		/// and renumbering the LRU structures.
		/// </summary>
		protected internal bool PRO_bTrim = true;


		//=========================================================================
		// Constructor
		//=========================================================================
		/// <summary>
		/// Action: Allows access only through non-private subclass.
		/// @serial exclude
		/// Number: OMCompact-1											-- <BR>
		/// </summary>
		public OMCompact(int iHashSize, int iTrimFreq)
		{
			// iHashSize must be above 0 and iTrimFreq must be at least 0. A trim frequency of 0
			// turns trimming off.
			initOMCompact(iHashSize, iTrimFreq);
		}

		/// <summary>
		/// Action: Allows access only through non-private subclass.
		/// Number: OMCompact-1						 			-- <BR>
		/// </summary>
		public OMCompact()
		{
			initOMCompact(DEF_DICT_SIZE, TRIM_FREQUENCY);
		}


		//=========================================================================
		// Packing and unpacking methods
		//=========================================================================
		/// <summary>
		/// Action: OMsetPackedData provides the source data to unpack.
		/// Number: OMCompact-2
		///
		/// throw OMErrorException - if oBuf is null.		-- <BR>
		/// </summary>
		public void OMsetPackedData(OMByteBuffer oBuf)
		{
			if (oBuf == null)
				throw OMErrors.OMcreate(11, this, "OMsetPackedData");

			PRO_oBufToUnpack = oBuf;
			// Decoding reads this array from index 0, and PRO_iCurPos advances through it.
			PRO_ayData = oBuf.OMgetData();
			PRO_iCurPos = 0;
			// Only the current length is parsed, so array capacity beyond it is never read.
			PRO_iLeftToParse = oBuf.OMgetCurLen();
		}

		/// <summary>
		/// Action: OMunpack unpacks a string of bytes.
		/// Number: OMCompact-3
		///
		/// throw OMErrorException - if oNm is null.		-- <BR>
		///
		/// @param oNm (I) The OMNM to pack into.
		/// @return true with more data to unpack and false when no more data to unpack.
		/// </summary>
		public bool OMunpack(OMNM oNm)
		{
			if (oNm == null)
				throw OMErrors.OMcreate(11, this, "OMunpack");

			// Each call decodes one message, so callers repeat until this returns false.
			if (PRO_iLeftToParse == 0)
				return false;

			// The reset happens before decoding so that fields of the previous message do not
			// carry over.
			oNm.OMreset();

			// Indicators must come first. decodeEntries works through the codes they leave in
			// PRO_oCurEntries.
			decodeIndicators();
			decodeEntries(oNm);

			// Trimming happens only between messages, so list indices never change in the middle
			// of one. It is safe from division by zero because PRO_bTrim is false whenever
			// PRO_iTrimFreq is 0. PRO_lUpdates counts only additions to the dictionary, so a
			// message made only of hits leaves it unchanged. The packer runs the same check at the
			// same point, which keeps both dictionaries in step.
			if (PRO_bTrim && (PRO_lUpdates % PRO_iTrimFreq) == 0)
				trimDict();

			return true;
		}

		/// <summary>
		/// Action: pack method that writes out the packed data to a String.
		/// Number: OMCompact-8
		///
		/// @param oNm (I) The OMNM to unpack from.
		/// @param oBuf The OMByteBuffer to pack into.	
		/// 
		/// throw OMErrorException - if oNm or oBuf is null.		-- <BR>
		/// </summary>
		public void OMpack(OMNM oNm, OMByteBuffer oBuf)
		{
			if (oNm == null || oBuf == null)
				throw OMErrors.OMcreate(11, this, "OMpack");

			// First, create the bits and data for the entries
			//
			prepareEntries(oNm);

			// Then, append the encoded indicators to the OMByteBuffer
			//
			encodeIndicators(oBuf);

			// Now, encode the entries
			//
			encodeEntries(oBuf);

			// This mirrors the check in OMunpack. The unpacking side must use the same trim
			// frequency, or list indices diverge.
			if (PRO_bTrim && (PRO_lUpdates % PRO_iTrimFreq) == 0)
				trimDict();
		}


		//=========================================================================
		// Packing subroutines
		//=========================================================================
		/// <summary>
		/// Action: prepareEntries prepares the entries for encoding.
		/// Number: OMCompact-9
		///
		/// @param oNm (I) The OMNM to unpack from.		-- <BR>
		/// </summary>
		protected internal void prepareEntries(OMNM oNm)
		{
			// Entries from the previous message are discarded. Only addFld adds new ones.
			PRO_oCurEntries.Clear();

			int iNumFlds;

			if (!PRO_bSort)
			{
				// addFld updates the dictionary as it goes. A value repeated within one message is
				// therefore sent in full the first time and as a list index after that.
				// decodeEntries does the same while decoding.
				for (OMField oFld = oNm.OMgetFirstField(); oFld != null; oFld = oNm.OMgetNextField())
					addFld(oFld);
			}
				else
			{
				if ((iNumFlds = (int)oNm.OMgetNumberOfFields()) > 0)
				{
					OMField[] aoFields = new OMField[iNumFlds];
					int iIdx = 0;
					for (OMField oFld = oNm.OMgetFirstField(); oFld != null; oFld = oNm.OMgetNextField())
					{
						aoFields[iIdx] = oFld;
						iIdx++;
					}

					for (int j = 0; j < iNumFlds; ++j)
						addFld(aoFields[j]);
				}
			}
		}

		/// <summary>
		/// Action: encodeEntries encodes the current entries setup in
		/// prepareEntries.
		/// Number: OMCompact-10
		///
		/// @param oBuf The OMByteBuffer to pack into.		-- <BR>
		/// </summary>
		protected internal void encodeEntries(OMByteBuffer oBuf)
		{
			int iNumEntries = PRO_oCurEntries.Count;

			int iCnt = 0;
			object[] aoUtil = null;
			if (iNumEntries > 0)
			{
				// A snapshot is taken here. With no entries, aoUtil stays null and the loop never
				// runs.
				aoUtil = new object[iNumEntries];
				PRO_oCurEntries.CopyTo(aoUtil, 0);
			}

			for (; iCnt < iNumEntries; iCnt++)
			{
				ItemEntry oEntry = (ItemEntry)aoUtil[iCnt];

				// Escape entries have code 0 and write no bytes of their own.
				if (oEntry.PRO_iBitVal != 0)
					encodeNum(oEntry.PRO_iBitVal, oEntry.PRO_iNum, oBuf);

				// Only the data-length entry carries data. Its bytes follow its length directly in
				// the stream.
				if (oEntry.PRO_oData != null)
					oBuf.OMappend(oEntry.PRO_oData);
			}
		}

		/// <summary>
		/// Action: encodeIndicators encodes the indicators for the entries
		/// in prepareEntries.
		/// Number: OMCompact-10
		///
		/// @param oBuf The OMByteBuffer to pack into.		-- <BR>
		/// </summary>
		protected internal void encodeIndicators(OMByteBuffer oBuf)
		{
			int iNumEntries = PRO_oCurEntries.Count;

			// get the entries
			object[] aoUtil = null;
			if (iNumEntries > 0)
			{
				aoUtil = new object[iNumEntries];
				PRO_oCurEntries.CopyTo(aoUtil, 0);
			}

			// number of indicators
			//
			if (iNumEntries <= MAX_ENTRIES_IN_SINGLE_BYTE)
			{
				// Counts from 0 to 254 fit in one byte. 255 is reserved as a marker for a longer
				// count.
				encodeNum(1, iNumEntries, oBuf);
			}
				//
				// If you have more than MAX_ENTRIES_IN_SINGLE_BYTE entries, then encode a
				// MULTIPLE_BYTE_NUM and the number of indicators.
				//
			else
			{
				// The marker is followed by a 3-byte count. For example, 300 entries are written
				// as FF 00 01 2C.
				encodeNum(1, MULTIPLE_BYTE_NUM, oBuf);
				encodeNum(3, iNumEntries, oBuf);
			}


			// encode indicators in bytes
			//
			int iFullBytes = iNumEntries / 4;
			// Four 2-bit codes fit in each byte, rounded up. For example, 9 entries take 3 bytes.
			int iRemainder = iNumEntries % 4;

			int iTotalBytes;
			if (iRemainder == 0)
				iTotalBytes = iFullBytes;
			else
				iTotalBytes = iFullBytes + 1;

			// With no entries this array is empty, and neither loop reads aoUtil.
			byte[] ayIndicators = new byte[iTotalBytes];

			int i, iNum;
			// encode the chunks of 4 indicators
			//
			for (i = 0; i < iFullBytes; i++)
			{
				// The first entry of a group goes in the top two bits. For example, codes 1, 0, 2,
				// 3 give 01 00 10 11, which is 0x4B.
				iNum = 0;
				iNum += ((ItemEntry)aoUtil[4 * i]).PRO_iBitVal;
				iNum <<= 2;
				iNum += ((ItemEntry)aoUtil[4 * i + 1]).PRO_iBitVal;
				iNum <<= 2;
				iNum += ((ItemEntry)aoUtil[4 * i + 2]).PRO_iBitVal;
				iNum <<= 2;
				iNum += ((ItemEntry)aoUtil[4 * i + 3]).PRO_iBitVal;

				ayIndicators[i] = (byte)iNum;
			}

			// Encode the final few bits
			//
			iNum = 0;
			i = iFullBytes;
			switch (iRemainder)
			{
				// A trailing partial group is right-aligned, with the last code in the low two
				// bits. For example, codes 1, 2, 3 give 0x1B. decodeIndicators reads partial
				// groups the same way.
				case 3:
					iNum += ((ItemEntry)aoUtil[4 * i]).PRO_iBitVal;
					iNum <<= 2;
					iNum += ((ItemEntry)aoUtil[4 * i + 1]).PRO_iBitVal;
					iNum <<= 2;
					iNum += ((ItemEntry)aoUtil[4 * i + 2]).PRO_iBitVal;
					ayIndicators[i] = (byte)iNum;
					break;
				case 2:
					iNum += ((ItemEntry)aoUtil[4 * i]).PRO_iBitVal;
					iNum <<= 2;
					iNum += ((ItemEntry)aoUtil[4 * i + 1]).PRO_iBitVal;
					ayIndicators[i] = (byte)iNum;
					break;
				case 1:
					iNum += ((ItemEntry)aoUtil[4 * i]).PRO_iBitVal;
					ayIndicators[i] = (byte)iNum;
					break;
				case 0:
					break;
				default:
					break;
			}

			// send out the indicators
			//
			oBuf.OMappend(ayIndicators);
		}


		//=========================================================================
		// Unpacking subroutines
		//=========================================================================
		/// <summary>
		/// Action: decodeIndicators decodes the indicators into entries.
		/// Number: OMCompact-15
		///
		/// throw OMErrorException -  if PRO_iLeftToParse is 0.	-- <BR>
		/// </summary>
		protected internal void decodeIndicators()
		{
			PRO_oCurEntries.Clear();

			// Callers reach this only with data left, and OMunpack checks for that first.
			if (PRO_iLeftToParse == 0)
				throw OMErrors.OMcreate(6, this, "decodeIndicators");

			// A value of 255 cannot be a count. It means the real count follows in 3 bytes.
			int iNumEntries = decodeNum(1);

			if (iNumEntries == MULTIPLE_BYTE_NUM)
				iNumEntries = decodeNum(3);

			int iFullBytes = iNumEntries / 4;
			int iRemainder = iNumEntries % 4;

			int iReqBytes;
			if (iRemainder == 0)
				iReqBytes = iFullBytes;
			else
				iReqBytes = iFullBytes + 1;

			// If there is not enough data to decode, give an error
			if (PRO_iLeftToParse < iReqBytes)
				throw OMErrors.OMcreate(6, this, "decodeIndicators");

			// Decode the data
			int iNum, i;
			// Each full byte yields four entries, starting from the high bits, mirroring
			// encodeIndicators.
			for (iNum = 0; iNum < iFullBytes; iNum++)
			{
				// A C# byte is already 0 to 255, so adding 256 and taking the remainder leaves the
				// value unchanged.
				int iMask = (PRO_ayData[PRO_iCurPos] + 256) % 256;

				i = (iMask & ((3) << 6)) >> 6;
				// The number is not known yet. decodeEntries reads it from the stream, using the
				// code as its byte width.
				PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
				i = (iMask & ((3) << 4)) >> 4;
				PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
				i = (iMask & ((3) << 2)) >> 2;
				PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
				i = (iMask & 3);
				PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
				PRO_iCurPos++;
				PRO_iLeftToParse--;
			}

			switch (iRemainder)
			{
				// The partial byte is right-aligned, so reading starts at the bit pair that
				// matches the remainder.
				case 3:
					int iMask3 = (PRO_ayData[PRO_iCurPos] + 256) % 256;

					i = (iMask3 & ((3) << 4)) >> 4;
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					i = (iMask3 & ((3) << 2)) >> 2;
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					i = (iMask3 & 3);
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					PRO_iCurPos++;
					PRO_iLeftToParse--;
					break;
				case 2:
					int iMask2 = (PRO_ayData[PRO_iCurPos] + 256) % 256;
					i = (iMask2 & ((3) << 2)) >> 2;
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					i = (iMask2 & 3);
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					PRO_iCurPos++;
					PRO_iLeftToParse--;
					break;
				case 1:
					i = ((PRO_ayData[PRO_iCurPos] + 256) % 256) & 3;
					PRO_oCurEntries.Add(new ItemEntry(i, BAD_NUMBER, null));
					PRO_iCurPos++;
					PRO_iLeftToParse--;
					break;
				case 0:
					// do nothing
					break;
				default:
					// you should NEVER EVER see this because it's mod 4.
					break;
			}
		}

		/// <summary>
		/// Action: decodeEntries decodes the current entries setup in
		/// decodeIndicators.
		/// Number: OMCompact-16
		///		
		/// @param oNm OMNM to unpack into. 			-- <BR>
		/// </summary>
		protected internal void decodeEntries(OMNM oNm)
		{
			int iNumEntries = PRO_oCurEntries.Count;

			int iCnt = 0;
			object[] aoUtil = null;
			if (iNumEntries > 0)
			{
				aoUtil = new object[iNumEntries];
				PRO_oCurEntries.CopyTo(aoUtil, 0);
			}

			for (; iCnt < iNumEntries; iCnt++)
			{
				ItemEntry oEntry = (ItemEntry)aoUtil[iCnt];

				// if it's new numbers, decode number
				//
				if (oEntry.PRO_iBitVal == 0)
				{
					OMByteBuffer oData = null;

					// decode the field index
					int iFldIdx;
					int iFldNum;

					// A 0 code starts a new value. The next code picks the form: another 0 means a
					// raw field number follows, and 1 to 3 means an index into PRO_aiCurFlds
					// follows. A sequence cut short raises an error.
					iCnt++;
					if (iCnt >= iNumEntries)
						throw OMErrors.OMcreate(6, this, "decodeEntries");
					oEntry = (ItemEntry)aoUtil[iCnt];
					// sending the actual index
					if (oEntry.PRO_iBitVal == 0)
					{
						iCnt++;
						if (iCnt >= iNumEntries)
							throw OMErrors.OMcreate(6, this, "decodeEntries");
						oEntry = (ItemEntry)aoUtil[iCnt];
						// The raw field id is registered in PRO_aiCurFlds so that later values can
						// use its short index. addFld does the same when packing.
						iFldNum = decodeNum(oEntry.PRO_iBitVal);
						// PRO_aiFldIndices has 65535 slots, so field ids run from 0 to 65534.
						if (iFldNum >= PRO_aiFldIndices.Length)
							throw OMErrors.OMcreate(6, this, "decodeEntries");
						addFldToIndex(iFldNum);
					}
						// sending the pointer
					else
					{
						// This is a short index into the fields registered so far, not a field id.
						iFldIdx = decodeNum(oEntry.PRO_iBitVal);
						if (iFldIdx >= PRO_iNumCurFlds)
							throw OMErrors.OMcreate(6, this, "decodeEntries");
						iFldNum = PRO_aiCurFlds[iFldIdx];
					}
					iCnt++;
					if (iCnt >= iNumEntries)
						throw OMErrors.OMcreate(6, this, "decodeEntries");
					oEntry = (ItemEntry)aoUtil[iCnt];

					// getting length of data packed
					int iDataLen = decodeNum(oEntry.PRO_iBitVal);

					// The data length cannot run past the end of the unpacked buffer.
					if (iDataLen > PRO_iLeftToParse)
						throw OMErrors.OMcreate(6, this, "decodeEntries");

					if (iDataLen > 0)
					{
						oData = new OMByteBuffer(PRO_ayData, PRO_iCurPos, iDataLen);

						PRO_iCurPos = PRO_iCurPos + iDataLen;
						PRO_iLeftToParse = PRO_iLeftToParse - iDataLen;

						OMField oField = new OMField(iFldNum, oData);
						oNm.OMaddData(oField);
					}
					else
					{
						// A zero-length value adds the field with no data, but it still gets an
						// empty buffer for the dictionary.
						oData = new OMByteBuffer();
						oNm.OMaddField(iFldNum);
					}
					// Every new value joins the dictionary, including empty ones, so the list
					// index given here matches the one the packer gave.
					addToDict(iFldNum, oData);
				}
				else
				{
					// A hit code is the byte width of the list index of a value seen earlier. The
					// stored field goes into oNm as is.
					int iListIdx = decodeNum(oEntry.PRO_iBitVal);
					DictEntry oDictEntry = updateDict(iListIdx);
					oNm.OMaddData(oDictEntry.PRO_oFld);
				}
			}
		}


		//=========================================================================
		// Internal DICT management and database subroutines.
		//=========================================================================
		/// <summary>
		/// Action: addFld adds a field to the internal LRU dictionary.
		/// Number: OMCompact-20
		///
		/// @param oFld (I) the field to add.  Note it is OMField because this
		///         is the the only field which that has a set data in
		///         rapiplus units.
		/// </summary>
		protected internal void addFld(OMField oFld)
		{
			// Checking whether item is in dictionary
			DictEntry oDictEntry = (DictEntry)PRO_oDict[oFld];

			// A new value is encoded as 0, then an optional second 0 with the raw field id, or
			// else the short index, then the length and the data. For example, the first value for
			// field 300 with 5 bytes has codes 0, 0, 2, 1 and writes 01 2C 05 followed by the
			// data.
			if (oDictEntry == null)
			{
				// not in dictionary, encode new item
				int iFldId = oFld.OMgetFieldId();
				// The field must carry a data buffer, since its length is read unconditionally.
				OMByteBuffer oData = oFld.OMgetData();
				int iDataLen = oData.OMgetCurLen();

				// encode the least significant bit for the item as new or not
				PRO_oCurEntries.Add(new ItemEntry(0, BAD_NUMBER, null));

				// check the index positions to encode the number of bits
				int iFldIdx;
				int iUpdIdx;
				// The field id indexes PRO_aiFldIndices, so it must be from 0 to 65534.
				if ((iFldIdx = PRO_aiFldIndices[iFldId]) == NO_INDEX)
				{
					// encode that the index pointer is new and send the
					// actual field number.
					addFldToIndex(iFldId);
					PRO_oCurEntries.Add(new ItemEntry(0, BAD_NUMBER, null));
					iUpdIdx = iFldId;
				}
				else
				{
					iUpdIdx = iFldIdx;
				}

				// encode the number of bits for the field index
				// encode the field data length entry
				PRO_oCurEntries.Add(new ItemEntry(numBits(iUpdIdx), iUpdIdx, null));
				// This entry carries the data bytes. Its code is the byte width of the length.
				PRO_oCurEntries.Add(new ItemEntry(numBits(iDataLen), iDataLen, oData));

				// maintain the LRU structures
				addToDict(iFldId, oData);
			}
			else
			{
				// update the dictionary and list
				PRO_oCurEntries.Add(new ItemEntry(numBits(oDictEntry.PRO_iListIndex), oDictEntry.PRO_iListIndex, null));
				// On a hit, only the list index is encoded. The hit counts feed trimDict.
				updateDict(oDictEntry);
			}
		}

		/// <summary>
		/// Action: addFldToIndex adds a Field to the current PRO_aiCurFlds ArrayList,
		/// considering about the length of the array.
		/// Number: OMCompact-21
		///
		/// @param iFldId (I) Empty if it's a new field, otherwise the index number.
		/// @return the index the field is stored at.
		/// </summary>
		protected int addFldToIndex(int iFldId)
		{
			// The array grows by INCREMENT, for example from 4 to 8 to 12 slots. Slots up to
			// PRO_iNumCurFlds are kept.
			if (PRO_iNumCurFlds == PRO_iMaxCurFlds)
			{
				// allocate new array size of INCREMENT + current
				// size, and initialize to NO_INDEX
				//
				int[] aiUtil = new int[PRO_iMaxCurFlds + INCREMENT];
				for (int i = 0; i < PRO_iMaxCurFlds; i++)
					aiUtil[i] = PRO_aiCurFlds[i];
				for (int i = 0; i < INCREMENT; i++)
					aiUtil[PRO_iMaxCurFlds + i] = NO_INDEX;

				PRO_iMaxCurFlds = PRO_iMaxCurFlds + INCREMENT;
				PRO_aiCurFlds = aiUtil;
			}

			PRO_aiCurFlds[PRO_iNumCurFlds] = iFldId;
			// This reverse map lets addFld find the short index of a field id without a search.
			PRO_aiFldIndices[iFldId] = PRO_iNumCurFlds;
			PRO_iNumCurFlds++;

			return (PRO_iNumCurFlds - 1);
		}

		/// <summary>
		/// Action: addToDict adds an item to the internal LRU dictionary.
		/// Number: OMCompact-22
		///
		/// @param iFldId (I) the FldId to add to the dictionary.
		/// @param oData (I) the value of the FldId to add to the dictionary.
		/// </summary>
		protected internal void addToDict(int iFldId, OMByteBuffer oData)
		{
			// New values take the next list position, so indices follow insertion order, which
			// both sides reproduce.
			int iListIdx = PRO_oItems.Count;
			// Once the list holds 16777215 items, new values are no longer stored, but
			// PRO_lUpdates still rises. The highest index, 16777214, fits in 3 bytes.
			if (iListIdx < MAX_DICT_SIZE)
			{
				DictEntry oDictEntry = new DictEntry(iFldId, oData);

				// The field is kept in the entry so that it need not be
				// created again on each hit.
				OMField oFld = new OMField(iFldId, oData);

				oDictEntry.PRO_iListIndex = iListIdx;
				oDictEntry.PRO_oFld = oFld;
				// The key is a new OMField built here rather than the caller's field object.
				PRO_oDict[oFld] = oDictEntry;
				PRO_oItems.Add(oDictEntry);

				// A new entry counts as one hit. If it is never reused before the next trim,
				// trimDict drops it.
				oDictEntry.PRO_iHits++;
				oDictEntry.PRO_iHitsSince++;
			}
			PRO_lUpdates++;
		}


		/// <summary>
		/// Action: trimDict refreshes the LRU dictionary.
		/// Number: OMCompact-23
		/// </summary>
		protected internal void trimDict()
		{
			int iTrimmedCnt = 0;
			int iNewIdx = 0;

			// trimming turned off
			//
			if (!PRO_bTrim)
				return;

			// Update the fldinfo array.
			//
			for (int i = 0; i < PRO_iNumCurFlds; i++)
				PRO_aiFldIndices[PRO_aiCurFlds[i]] = NO_INDEX;


			// create new dictionary
			System.Collections.IDictionary oNewDict = new System.Collections.Hashtable(DEF_DICT_SIZE);
			System.Collections.IList oNewList = new System.Collections.ArrayList(DEF_DICT_SIZE);

			// Short field indices are rebuilt from the surviving values in list order. Fields with
			// no survivors are sent by raw id again.
			PRO_iNumCurFlds = 0;

			object[] aoItemArray = null;
			int iListSize = PRO_oItems.Count;
			if (iListSize > 0)
			{
				aoItemArray = new object[iListSize];
				PRO_oItems.CopyTo(aoItemArray, 0);
			}

			for (int i = 0; i < iListSize; i++)
			{
				DictEntry oEntry = (DictEntry)aoItemArray[i];

				// Entries hit only once since the last trim are dropped, and the rest are
				// renumbered in their old order. For example, hits of 1, 3, 1, 2 keep old indices
				// 1 and 3 as new indices 0 and 1.
				if (oEntry.PRO_iHits == 1)
					iTrimmedCnt++;
				else
				{
					oEntry.PRO_iListIndex = iNewIdx;

					// reset the hits in the current data entry
					oEntry.PRO_iHits = 1;
					// Survivors restart at one hit, so a survivor not hit again before the next
					// trim is dropped then.
					oEntry.PRO_iHitsSince = 1;

					// add to the field indices and update the current ones if neccesary
					if (PRO_aiFldIndices[oEntry.PRO_iFldId] == NO_INDEX)
						addFldToIndex(oEntry.PRO_iFldId);

					oNewDict[oEntry.PRO_oFld] = oEntry;
					oNewList.Add(oEntry);

					iNewIdx++;
				}
			}

			PRO_oDict = oNewDict;
			PRO_oItems = oNewList;
			// The count restarts, so the next trim comes after another PRO_iTrimFreq additions.
			PRO_lUpdates = 0;
		}


		/// <summary>
		/// Action: updateDict updates the hit counters of an entry on a hit.	-- <BR>
		///
		/// @param oEntry DictEntry.		
		/// </summary>
		internal void updateDict(DictEntry oEntry)
		{
			oEntry.PRO_iHits++;
			oEntry.PRO_iHitsSince++;
		}

		/// <summary>
		/// Action: updateDict updates the hit counters of the entry stored at
		///         the index on a hit.		-- <BR>
		///
		/// throw OMErrorException - if iIndex is bad.	
		///
		/// @param iIndex the index into the dictionary to the DictEntry.		
		/// @return The DictEntry stored at the index.
		/// </summary>
		internal DictEntry updateDict(int iIndex)
		{
			DictEntry oDictEntry = null;

			// The index comes from the stream, so a value beyond the list is treated as corrupt
			// data.
			if (iIndex > (PRO_oItems.Count - 1))
				throw OMErrors.OMcreate(6, this, "updateDict");

			oDictEntry = (DictEntry)PRO_oItems[iIndex];

			oDictEntry.PRO_iHits++;
			oDictEntry.PRO_iHitsSince++;

			return oDictEntry;
		}


		//=========================================================================
		// Encoding and decoding of numbers
		//=========================================================================
		/// <summary>
		/// Action: encodeNum sends byte(s) corresponding to the number iNum.
		/// Number: OMCompact-30
		///
		/// @param iBytes (I) byte size of number.  Must be 1, 2, or 3.
		/// @param iNum (I) the number to send.
		/// @param oBuf (IO) the storage area to append to.
		/// </summary>
		protected internal void encodeNum(int iBytes, int iNum, OMByteBuffer oBuf)
		{
			// The number is written high byte first, keeping only the low 8 × iBytes bits. numBits
			// picks a width that holds the value. For example, 300 in 3 bytes is 00 01 2C.
			byte[] ayBytes = new byte[3];
			int iNumBytes = 0;

			switch (iBytes)
			{
				case 3:
					ayBytes[2] = ((byte)(iNum % (1 << (8 * 1))));
					iNum = iNum >> 8;

					ayBytes[1] = ((byte)(iNum % (1 << (8 * 1))));
					iNum = iNum >> 8;

					ayBytes[0] = ((byte)iNum);
					iNumBytes = 3;
					break;

				case 2:
					ayBytes[1] = ((byte)(iNum % (1 << (8 * 1))));
					iNum = iNum >> 8;

					ayBytes[0] = ((byte)iNum);
					iNumBytes = 2;
					break;

				case 1:
					ayBytes[0] = ((byte)iNum);
					iNumBytes = 1;
					break;

				// Escape codes map here, so nothing is written for them.
				case 0:
					iNumBytes = 0;
					break;
				default:
					// should never get here.
					break;
			}

			if (iNumBytes > 0)
				oBuf.OMappend(ayBytes, iNumBytes);
		}


		/// <summary>
		/// Action: decodeNum decodes a byte stream into an integer.
		/// Number: OMCompact-31
		///
		/// throw OMErrorException - if iLeftToParse is less
		///                        than the number of bytes to decode
		///
		/// @param iBytes the number of bytes
		/// @return Decoded number.
		/// </summary>
		protected internal int decodeNum(int iBytes)
		{
			// This mirrors encodeNum. A width of 0 is an error here because callers deal with
			// escape codes before calling.
			int iNum = 0;
			switch (iBytes)
			{
				case 3:
					if (PRO_iLeftToParse < 3)
						throw OMErrors.OMcreate(6, this, "decodeNum");

					iNum = (PRO_ayData[PRO_iCurPos] + 256) % 256;
					iNum = iNum << 8;
					iNum += (PRO_ayData[PRO_iCurPos + 1] + 256) % 256;
					iNum = iNum << 8;
					iNum += (PRO_ayData[PRO_iCurPos + 2] + 256) % 256;
					PRO_iCurPos += 3;
					PRO_iLeftToParse -= 3;
					break;

				case 2:
					if (PRO_iLeftToParse < 2)
						throw OMErrors.OMcreate(6, this, "decodeNum");

					iNum = (PRO_ayData[PRO_iCurPos] + 256) % 256;
					iNum = iNum << 8;
					iNum += (PRO_ayData[PRO_iCurPos + 1] + 256) % 256;
					PRO_iCurPos += 2;
					PRO_iLeftToParse -= 2;
					break;

				case 1:
					if (PRO_iLeftToParse < 1)
						throw OMErrors.OMcreate(6, this, "decodeNum");

					iNum = (PRO_ayData[PRO_iCurPos] + 256) % 256;
					PRO_iCurPos++;
					PRO_iLeftToParse--;
					break;

				case 0:
				default:
					// error!
					throw OMErrors.OMcreate(6, this, "decodeNum");
			}
			return iNum;
		}

		/// <summary>
		/// Action: Determines the number of bits needed to encode the number.
		/// Number: OMCompact-32
		///
		/// @param iNum the number to encode.
		/// 		
		/// throw OMErrorException - if the number is too large to encode.
		///
		/// @return Number of bytes needed to encode the number.
		/// </summary>
		protected internal int numBits(int iNum)
		{
			// The result is a byte width from 1 to 3, not a bit count. For example, 255 gives 1,
			// 256 gives 2, and 65536 gives 3. Values above 16777215 are rejected.
			if (iNum <= MULTIPLE_BYTE_NUM)
				return 1;
			else if (iNum <= 0xFFFF)
				return 2;
			else if (iNum <= MAX_DICT_SIZE)
				return 3;

			throw OMErrors.OMcreate(11, this, "numBits");
		}


		//=========================================================================
		// Subroutines related to initialization. 
		//=========================================================================
		/// <summary>
		/// Action: initializer for the compact object.
		/// Number: OMCompact-35
		///
		/// @param iHashSize (I) the size of the Java-based hash table.
		/// @param iTrimFreq (I) the number of updates you get before trimming.
		/// </summary>
		protected internal void initOMCompact(int iHashSize, int iTrimFreq)
		{
			if (iHashSize <= 0 || iTrimFreq < 0)
				throw OMErrors.OMcreate(6, this, "initOMCompact");

			// Trimming is turned off when the frequency is 0. This also keeps the modulo checks in
			// OMunpack and OMpack from dividing by zero.
			if (iTrimFreq == 0)
			{
				PRO_bTrim = false;
				PRO_iTrimFreq = 0;
			}
			else
			{
				PRO_bTrim = true;
				PRO_iTrimFreq = iTrimFreq;
			}

			PRO_oDict = new System.Collections.Hashtable(iHashSize);
			PRO_oItems = new System.Collections.ArrayList(DEF_DICT_SIZE);
			PRO_oCurEntries = new System.Collections.ArrayList(DEF_LIST_SIZE);

			// There is one slot per field id, 0 to 65534. Each holds its short index, or NO_INDEX
			// if none.
			PRO_aiFldIndices = new int[65535];
			PRO_aiCurFlds = new int[DEF_FIELD_INDICES];
			PRO_iMaxCurFlds = DEF_FIELD_INDICES;
			PRO_iNumCurFlds = 0;

			for (int i = 0; i < PRO_aiFldIndices.Length; i++)
				PRO_aiFldIndices[i] = NO_INDEX;
		}
	}
}
