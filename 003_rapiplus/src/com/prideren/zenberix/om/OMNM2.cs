/*
 * Stores a parsed or built message as one list of fields per field id, so repeated ids keep their
 * order, and looks ids up through a 65536-slot id-to-list index. OMnext walks the bound buffer one
 * message at a time, clearing the store with resetAll(false) and then parsing fields into it. The
 * add, delete and replace calls edit the same lists and keep PRO_lCurFields and
 * PRO_lTotalDataBytes in step. Writing hands back one of three things: the original bytes
 * untouched, the incrementally built buffer, or a full rebuild by buildBuf when an edit set
 * PRO_bNeedToWrite. buildBuf reuses the OMgetFirstField/OMgetNextField cursor, so building during
 * a caller's iteration restarts that iteration.
 */
using System;

namespace com.prideren.zenberix.om{
	using System.Collections;
	class OMNM2 : OMNM
	{
		public OMNM2(int iExtra) {
			OMsetExtraSpace(iExtra);
		}

		public OMNM2() {
		}

		public OMNM2(OMMessage oMsgToParse):base(oMsgToParse) {
		}

		public OMNM2(OMByteBuffer oBufToParse):base(oBufToParse) {
		}

		/// <summary>
		/// Returns false when walking is off or no bytes remain. Fields are parsed until the parsed
		/// count plus the deleted count reaches the count read from the header.
		/// </summary>
		public override bool OMnext(){
			if(!PRO_bWalkEnabled)
				return false;
			if(!OMmore())
				return false;
			// resetAll(false) keeps the buffer and moves PRO_iStartPtr to the current pointer, so
			// this message's bytes start there.
			resetAll(false);
			checkID();
			PRO_lNumFields = getFieldCount();
			while(PRO_lCurFields + PRO_lDelFields < PRO_lNumFields) {
				parseField();
			}
			PRO_lTotalMessages++;
			return true;
		}

		/// <summary>
		/// insertField runs first, so the counts already include the new field when either build
		/// path runs. If a built buffer exists and has room for the 6-byte field header plus the
		/// data, only this field is appended; for example, 10 data bytes need 16 free bytes.
		/// Otherwise the whole message is rebuilt, and the rebuild also writes the new field.
		/// </summary>
		public override void OMaddData(int iFieldId, byte[] ayData){
			OMField oFld0 = new OMField(iFieldId, ayData, ayData.Length, 0);
			insertField(oFld0);
			if(PRO_bHaveBuilt) {
				if(PRO_oBuildBuf.OMgetAvailable() >= (6 + oFld0.OMgetCurLen()))
					buildFld(oFld0);
				else {
					PRO_oBuildBuf = buildBuf(true);
					PRO_bHaveBuilt = true;
					PRO_bNeedToWrite = false;
				}
			}
			else {
				PRO_oBuildBuf = buildBuf(true);
				PRO_bHaveBuilt = true;
				PRO_bNeedToWrite = false;
			}
		}

		/// <summary>
		/// Converts the string with OMMisc.OMtoBytes and takes the byte-array path.
		/// </summary>
		public override void OMaddData(int iFieldId, String sData){
			byte[] ay;
			ay = OMMisc.OMtoBytes(sData);
			OMaddData(iFieldId, ay);
		}

		/// <summary>
		/// Same build logic as the byte-array overload, but stores the caller's field object
		/// itself.
		/// </summary>
		public override void OMaddData(OMField oField){
			insertField(oField);
			if(PRO_bHaveBuilt) {
				if(PRO_oBuildBuf.OMgetAvailable() >= (6 + oField.OMgetCurLen()))
					buildFld(oField);
				else {
					PRO_oBuildBuf = buildBuf(true);
					PRO_bHaveBuilt = true;
					PRO_bNeedToWrite = false;
				}
			}
			else {
				PRO_oBuildBuf = buildBuf(true);
				PRO_bHaveBuilt = true;
				PRO_bNeedToWrite = false;
			}
		}

		/// <summary>
		/// Removes every occurrence of the id but keeps its slot in the index, so OMgetFieldCount
		/// then returns 0 and OMgetFieldList skips the id.
		/// </summary>
		public override void OMdeleteField(int iFieldId){
			OMField oFld = null;
			int iList;
			if(iFieldId < 0 || iFieldId > MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMdeleteField");
			}
			iList = PRO_aiFldIndex[iFieldId];
			if(iList == NO_INDEX)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMdeleteField");
			}
			IList oList;

			oList = (IList) PRO_oFldList[iList];
			int iCount;
			int iLimit;
			// Takes each field's length out of the byte total and each field out of the field
			// count before the list is emptied.
			for(iCount = 0, iLimit = oList.Count; iCount < iLimit; iCount++) {
				oFld = (OMField) oList[iCount];
				PRO_lTotalDataBytes -= oFld.OMgetCurLen();
				PRO_lCurFields--;
			}
			// Clear the old List
			oList.Clear();
			// Marks the message for a full rebuild and drops the sequence list, so iteration falls
			// back to id order.
			PRO_bNeedToWrite = true;
			PRO_oSeqList = null;
		}

		/// <summary>
		/// Removes one occurrence and returns it; later occurrences of the same id shift down one
		/// index. An unknown id or an index past the end raises OM_INDEX_OUT_OF_BOUNDS.
		/// </summary>
		public override OMField OMdeleteData(int iFieldId, int iIndex){
			OMField oFld = null;
			int iList;
			if(iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMdeleteData");
			}
			iList = PRO_aiFldIndex[iFieldId];
			if(iList == NO_INDEX)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMdeleteData");
			}
			IList oList;

			oList = (IList) PRO_oFldList[iList];
			// If the Field exists and the list is large enough
			// then delete the field and clean up
			if(oList.Count >= iIndex+1) {
				oFld = (OMField) oList[iIndex];
				PRO_lTotalDataBytes -= oFld.OMgetCurLen();
				PRO_lCurFields--;
				PRO_bNeedToWrite = true;
				PRO_oSeqList = null;
				oList.RemoveAt(iIndex);
				oFld.OMgetDataString();
				return oFld;
			}
			else {
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMdeleteData");
			}
		}

		/// <summary>
		/// Returns the stored field object itself; an unknown id or a short list throws rather than
		/// returning null.
		/// </summary>
		public override OMField OMgetData(int iFieldId, int iIndex){
			int iList;
			if(iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetData");
			}
			iList = PRO_aiFldIndex[iFieldId];
			if(iList == NO_INDEX)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMgetData");
			}
			IList oList;

			oList = (IList) PRO_oFldList[iList];
			// If the Field exists and the list is large enough
			// then get the field
			if(oList.Count >= iIndex+1) {
				return (OMField) oList[iIndex];
			}
			throw OMErrors.OMcreate(
				OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
				this, 
				"OMgetData");
		}

		/// <summary>
		/// Puts the new field in the same position. The field count stays the same and only the
		/// byte total moves by the length difference; replacing 8 bytes with 20 adds 12.
		/// </summary>
		public override void OMreplaceData(int iFieldId, int iIndex, OMField oFld){
			OMField oOld = null;
			int iList;
			if(iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMreplaceData");
			}
			iList = PRO_aiFldIndex[iFieldId];
			if(iList == NO_INDEX)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMreplaceData");
			}
			IList oList;

			oList = (IList) PRO_oFldList[iList];
			if(oList.Count < iIndex+1) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INDEX_OUT_OF_BOUNDS, 
					this, 
					"OMreplaceData");
			}
			oOld = (OMField) oList[iIndex];
			oList.RemoveAt(iIndex);
			oList.Insert(iIndex, oFld);
			PRO_lTotalDataBytes -= oOld.OMgetCurLen();
			PRO_lTotalDataBytes += oFld.OMgetCurLen();
			PRO_bNeedToWrite = true;
			PRO_oSeqList = null;
		}

		/// <summary>
		/// Unknown ids give 0 instead of throwing.
		/// </summary>
		public override int OMgetFieldCount(int iField){
			int iList;
			if(iField < 0 || iField > MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetFieldCount");
			}
			iList = PRO_aiFldIndex[iField];
			if(iList == NO_INDEX)
				return 0;
			return ((IList) PRO_oFldList[iList]).Count;
		}

		/// <summary>
		/// Returns a new ArrayList holding the same field objects, so adding to or removing from
		/// the result leaves the store unchanged.
		/// </summary>
		public override IList OMgetFieldItems(int iField){
			int iList;
			if(iField < 0 || iField > MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetFieldItems");
			}
			iList = PRO_aiFldIndex[iField];
			if(iList == NO_INDEX)
				return new ArrayList();
			return new ArrayList(((IList) PRO_oFldList[iList]));
		}

		/// <summary>
		/// Lists ids in the order each was first inserted since the last reset; ids whose lists
		/// were emptied by deletion are left out.
		/// </summary>
		public override IList OMgetFieldList(){
			IList oRetList = new ArrayList();
			int iCount;
			int iLimit;
			IList oList;
			OMField oFld;
			for(iCount = 0, iLimit = PRO_oFldList.Count; iCount < iLimit; iCount++) {
				oList = (IList) PRO_oFldList[iCount];
				if(oList.Count>0) {
					oFld = (OMField) oList[0];
					oRetList.Add((int)oFld.OMgetFieldId());
				}
			}
			return oRetList;
		}

		/// <summary>
		/// Returns null for an unknown id or a missing index, unlike OMgetData.
		/// </summary>
		public override String OMgetDataString(int iField, int iIndex){
			int iList;
			if(iField < 0 || iField > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetDataString");
			}
			iList = PRO_aiFldIndex[iField];
			if(iList == NO_INDEX)
				return null;
			IList oList;
			oList = (IList) PRO_oFldList[iList];
			if(oList.Count < iIndex+1)
				return null;
			return ((OMField) oList[iIndex]).OMgetDataString();
		}

		public override OMByteBuffer OMgetDataItem(int iField, int iIndex){
			int iList;
			if(iField < 0 || iField > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetDataItem");
			}
			iList = PRO_aiFldIndex[iField];
			if(iList == NO_INDEX)
				return null;
			IList oList;
			oList = (IList) PRO_oFldList[iList];
			if(oList.Count < iIndex+1)
				return null;
			return ((OMField) oList[iIndex]).OMgetData();
		}

		public override void OMreset(){
			resetAll(true);
		}

		public override void OMsetMsg(OMMessage oMsgToParse){
			if(oMsgToParse == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMsetMsg");
			}
			if(oMsgToParse.OMgetMsgLen() == 0) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_DATA, 
					this, 
					"OMsetMsg");
			}
			setMsg(oMsgToParse);
		}

		public override void OMsetBuf(OMByteBuffer oBufToParse){
			if(oBufToParse == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMsetBuf");
			}
			if(oBufToParse.OMgetCurLen() == 0) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_DATA, 
					this, 
					"OMsetBuf");
			}
			setBuf(oBufToParse);
		}

		/// <summary>
		/// There are three cases. If nothing changed and nothing was built, the original bytes from
		/// PRO_iStartPtr to PRO_iCurPtr are wrapped. If a build is current, it is reused. If an
		/// edit is pending, the buffer is rebuilt first.
		/// </summary>
		public override OMMessage OMwriteMsg(){
			if(!PRO_bNeedToWrite) {
				if(!PRO_bHaveBuilt)
					return new OMMessage(
						new OMByteBuffer(
							PRO_ayMsg, 
							PRO_iStartPtr, 
							PRO_iCurPtr-PRO_iStartPtr),false);
				return new OMMessage(PRO_oBuildBuf,true);
			}
			else {
				PRO_oBuildBuf = buildBuf(true);
				PRO_bHaveBuilt = true;
				PRO_bNeedToWrite = false;
				return new OMMessage(PRO_oBuildBuf,true);
			}
		}

		/// <summary>
		/// Same three cases as OMwriteMsg, returning a buffer instead of a message.
		/// </summary>
		public override OMByteBuffer OMwriteBuf(){
			if(!PRO_bNeedToWrite) {
				if(!PRO_bHaveBuilt)
					return new OMByteBuffer(PRO_ayMsg, PRO_iStartPtr, PRO_iCurPtr-PRO_iStartPtr);
				return new OMByteBuffer(PRO_oBuildBuf);
			}
			else {
				PRO_oBuildBuf = buildBuf(true);
				PRO_bHaveBuilt = true;
				PRO_bNeedToWrite = false;
				return new OMByteBuffer(PRO_oBuildBuf);
			}
		}

		/// <summary>
		/// Resets the shared iteration cursor. With a sequence list the fields come back in
		/// insertion order; otherwise the id lists are visited in the order they were created.
		/// </summary>
		public override OMField OMgetFirstField(){
			if(PRO_oSeqList != null) {
				// We have inserted fields that are not indexed
				PRO_iSeqCount = PRO_oSeqList.Count;
				PRO_iCurItem = 0;
				return OMgetNextField();
			}
			if(PRO_lCurFields == 0)
				return null;
			PRO_iFldCount = PRO_oFldList.Count;
			if(PRO_iFldCount == 0)
				return null;
			PRO_iCurFldIndex = 0;
			PRO_oCurItemList = (IList) PRO_oFldList[PRO_iCurFldIndex];
			PRO_iItemCount = PRO_oCurItemList.Count;
			PRO_iCurItemIndex = 0;
			return OMgetNextField();
		}

		/// <summary>
		/// When the current id's list is used up, moves to the next non-empty list; null marks the
		/// end.
		/// </summary>
		public override OMField OMgetNextField(){
			if(PRO_oSeqList != null) {
				//return item from the SEQ list
				if(PRO_iCurItem < PRO_iSeqCount)
					return (OMField) PRO_oSeqList[PRO_iCurItem++];
				return null;
			}
			if(PRO_iCurItemIndex == PRO_iItemCount) {
				bool notFound = false;
				if(PRO_iCurFldIndex == PRO_iFldCount - 1)
					return null;
				while(!notFound) {
					PRO_iCurFldIndex++;
					PRO_oCurItemList = (IList) PRO_oFldList[PRO_iCurFldIndex];
					PRO_iItemCount = PRO_oCurItemList.Count;
					PRO_iCurItemIndex = 0;
					if(PRO_iItemCount > 0)
						notFound = true;
					if(PRO_iCurFldIndex == PRO_iFldCount - 1)
						break;
				}
				if(!notFound)
					return null; // We have no more items
			}
			return (OMField) PRO_oCurItemList[PRO_iCurItemIndex++];
		}

		/// <summary>
		/// Sets the slack added to each rebuilt buffer so that later OMaddData calls can append in
		/// place; negative values are rejected.
		/// </summary>
		public virtual void OMsetExtraSpace(int iExtra){
			if(iExtra < 0)
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMsetExtraSpace");
			PRO_iExtraSpace = iExtra;
		}

		/// <summary>
		/// Sizes the buffer as a 6-byte header, 6 bytes per field and all data bytes, plus the
		/// extra space; 3 fields with 100 data bytes and the default 512 give 636 bytes. The id
		/// goes at offset 0 and the field count at 2. Fields follow from offset 6, each written as
		/// a 2-byte id, a 4-byte length, then the data.
		/// </summary>
		protected internal virtual OMByteBuffer buildBuf(bool bResetFlds)
		{
			OMByteBuffer oBuf = new OMByteBuffer(
				6 + (int)(PRO_lCurFields * 6) + 
				(int)PRO_lTotalDataBytes + PRO_iExtraSpace);
			byte[] ayDat = oBuf.OMgetData();
			int iOffSet = 6;
			writeID(ayDat, 0);
			writeUInt(PRO_lCurFields, ayDat, 2);
			OMField oFld;
			for(oFld = OMgetFirstField();
				oFld != null;
				oFld = OMgetNextField()) {
				writeFieldId(ayDat, iOffSet, oFld.OMgetFieldId());
				iOffSet += 2;
				writeUInt(oFld.OMgetCurLen(), ayDat, iOffSet);
				iOffSet+=4;
				oBuf.OMsetCurLen(iOffSet);
				if(oFld.OMgetCurLen() > 0)
					oFld.OMappend(oBuf);
				// Repoints each field at its copy in the new array, so later reads see the built
				// bytes.
				if(bResetFlds) {
					oFld.PRO_ayData = ayDat;
					oFld.PRO_iOffSet = iOffSet;
				}
				iOffSet+=oFld.PRO_iLen;
			}
			return oBuf;
		}

		/// <summary>
		/// Appends one field at the buffer's current length, then rewrites the count at offset 2,
		/// which insertField has already incremented.
		/// </summary>
		protected internal virtual void buildFld(OMField oFld){
			byte[] ayDat = PRO_oBuildBuf.OMgetData();
			int iOffSet = PRO_oBuildBuf.OMgetCurLen();
			writeFieldId(ayDat, iOffSet, oFld.OMgetFieldId());
			iOffSet+=2;
			writeUInt(oFld.OMgetCurLen(), ayDat, iOffSet);
			iOffSet+=4;
			PRO_oBuildBuf.OMsetCurLen(iOffSet);
			if(oFld.OMgetCurLen() > 0)
				oFld.OMappend(PRO_oBuildBuf);
			oFld.PRO_ayData = ayDat;
			oFld.PRO_iOffSet = iOffSet;
			writeUInt(
				PRO_lCurFields,
				ayDat,
				2);
		}

		/// <summary>
		/// The first time an id is seen, a new list is appended and the id is recorded in
		/// PRO_aiFldsInUse, so resetAll can clear only the used index slots instead of all 65536.
		/// </summary>
		protected internal override void insertField(OMField oField) {
			int iFldId = oField.OMgetFieldId();
			int iFieldIndex = PRO_aiFldIndex[iFldId];
			IList oList;
			if(iFieldIndex == NO_INDEX) {
				// This creates the vector in our List of Vectors
				iFieldIndex = PRO_oFldList.Count;
				oList = new ArrayList(4);
				PRO_oFldList.Add(oList);
				PRO_aiFldIndex[iFldId] = iFieldIndex;
				PRO_aiFldsInUse[PRO_iNumFldsInUse] = iFldId;
				PRO_iNumFldsInUse++;
			}
			else
				oList = (IList) PRO_oFldList[iFieldIndex];
			oList.Add(oField);
			//Only add to the SeqList if we are not homogeneous
			if(PRO_oSeqList != null) {
				PRO_oSeqList.Add(oField);
			}
			PRO_lCurFields++;
			PRO_lTotalDataBytes += oField.OMgetCurLen();
		}

		/// <summary>
		/// Besides the base reset, empties the field lists, clears the index slots of used ids,
		/// drops the built buffer and moves PRO_iStartPtr to the current read position.
		/// </summary>
		protected internal override void resetAll(bool bResetPtr){
			int iCount;
			base.resetAll(bResetPtr);
			PRO_oFldList.Clear();
			for(iCount = 0; iCount < PRO_iNumFldsInUse; iCount++) {
				int iFld = PRO_aiFldsInUse[iCount];
				PRO_aiFldIndex[iFld] = NO_INDEX;
			}
			PRO_iNumFldsInUse = 0;
			PRO_oBuildBuf = null;
			PRO_iStartPtr = PRO_iCurPtr;
			PRO_bHaveBuilt = false;
			PRO_bNeedToWrite = false;
			PRO_oCurItemList = null;
			PRO_iCurItemIndex = NO_INDEX;
			PRO_iCurFldIndex = NO_INDEX;
			PRO_iItemCount = 0;
			PRO_iFldCount = 0;
		}

		/// <summary>
		/// Allocates the lists and index arrays only once; later calls keep them. Every slot starts
		/// at -1, the same value as NO_INDEX. The argument is not passed on, because the base is
		/// always called with false.
		/// </summary>
		protected internal override void initOMNM(bool bCreateStore){
			base.initOMNM(false);
			if(PRO_aiFldIndex == null) {
				PRO_oFldList = new ArrayList(2000);
				PRO_aiFldIndex = new int[FIELD_ARRAY_SIZE];
				PRO_aiFldsInUse = new int[FIELD_ARRAY_SIZE];
				PRO_iNumFldsInUse = 0;
				PRO_iExtraSpace = EXTRA_SPACE;
				for(int iCount = 0; iCount < FIELD_ARRAY_SIZE; iCount++) {
					PRO_aiFldIndex[iCount] = -1;
				}
			}
			PRO_iStartPtr = PRO_iCurPtr;
		}
		/// <summary>
		/// One index slot for each value a 2-byte field id can hold.
		/// </summary>
		protected internal const int FIELD_ARRAY_SIZE = 65536;
		protected internal const int NO_INDEX = -1;
		protected internal const int EXTRA_SPACE = 512;

		protected OMByteBuffer PRO_oBuildBuf;
		protected IList PRO_oFldList;

		protected int[] PRO_aiFldIndex;
		protected int[] PRO_aiFldsInUse;
		protected int PRO_iNumFldsInUse;

		//PRO_iStartPtr is the memory pointer for the start
		//of the current m message that has been parsed.
		protected int PRO_iStartPtr;

		//Flag for if we have built the message
		protected bool PRO_bHaveBuilt;

		//Flag for if we need to rebuild the message
		protected bool PRO_bNeedToWrite;

		//Items to keep track of Iteration across the field list
		protected IList PRO_oCurItemList;
		protected int PRO_iCurItemIndex;
		protected int PRO_iCurFldIndex;
		protected int PRO_iItemCount;
		protected int PRO_iFldCount;

		//Extra space value for how much buffer space to allocate when
		//we need to rebuild a message
		protected int PRO_iExtraSpace;
	}
}
