/*
 * Holds the shared parse state for a field-list message reader and writer, and leaves the storage
 * of fields to subclasses such as OMNM2. Input arrives through OMsetMsg or OMsetBuf, which lead to
 * setBuf; setBuf clears all per-message state with resetAll before pointing the parser at the new
 * bytes. checkID then reads each message header, pulling off an optional signature block before
 * the real message id. Field access, iteration and writing are abstract, and a subclass walking
 * messages calls resetAll, then checkID, then insertField for each parsed field.
 */
namespace com.prideren.zenberix.om{
	using System;
	abstract class OMNM : OMErrorStatus
	{

		protected internal OMNM(){
		}
		/// <summary>
		/// Calls the abstract OMsetMsg, so the subclass override runs before the subclass
		/// constructor body does.
		/// </summary>
		protected internal OMNM(OMMessage oMsgToParse){
			OMsetMsg(oMsgToParse);
		}
		protected internal OMNM(OMByteBuffer oBufToParse){
			OMsetBuf(oBufToParse);
		}
		public abstract bool OMnext();

		public abstract void OMaddData(int iFieldId, byte[] ayData);

		public abstract void OMaddData(int iFieldId, System.String sData);

		public abstract void OMaddData(OMField oField);

		public abstract void OMdeleteField(int iFieldId);

		public abstract OMField OMdeleteData(int iFieldId, int iIndex);

		public abstract OMField OMgetData(int iFieldId, int iIndex);

		public abstract void OMreplaceData(int iFieldId, int iIndex, OMField oFld);

		public abstract int OMgetFieldCount(int iField);

		public abstract System.Collections.IList OMgetFieldItems(int iField);

		public abstract System.Collections.IList OMgetFieldList();

		public abstract System.String OMgetDataString(int iField, int iIndex);

		public abstract OMByteBuffer OMgetDataItem(int iField, int iIndex);

		public abstract void OMreset();

		public abstract void OMsetMsg(OMMessage oMsgToParse);

		public abstract void OMsetBuf(OMByteBuffer oBufToParse);

		public abstract OMMessage OMwriteMsg();

		public abstract OMByteBuffer OMwriteBuf();

		public abstract OMField OMgetFirstField();

		public abstract OMField OMgetNextField();

		/// <summary>
		/// Signature block kept by checkID when a message starts with MSG_ID_SIG; setMsg and
		/// resetAll clear it.
		/// </summary>
		internal OMByteBuffer PRO_oSigData;
		internal int PRO_iSigCount;
		internal bool PRO_bHasSignature;
		internal System.Collections.IList PRO_oSeqList;

		/// <summary>
		/// Cursor into PRO_oSeqList and its size, used by OMNM2's field iteration while the
		/// sequence list is active.
		/// </summary>
		internal int PRO_iCurItem;
		internal int PRO_iSeqCount;

		/// <summary>
		/// Reads the next message id, skipping a leading signature block: if the id is MSG_ID_SIG,
		/// its data is kept in PRO_oSigData and the following id is read instead. reParse is
		/// skipped only when both the id and the field count read next match the previous message;
		/// a change in either one calls reParse.
		/// </summary>
		protected internal virtual void checkID(){
			int iMsgId = PRO_iMsgId;
			PRO_iMsgId = readID();
			if(PRO_iMsgId == MSG_ID_SIG) {
				PRO_bHasSignature = true;
				PRO_oSigData = readData();
				PRO_iSigCount = 0;
				PRO_iMsgId = readID();
			}
			if(iMsgId == PRO_iMsgId)
			{
				int iCurFields = PRO_iCurFields;
				PRO_iCurFields = (int) readUInt();
				if(iCurFields != PRO_iCurFields)
				{
					reParse();
				}
			}
			else
			{
				reParse();
			}
		}

		protected internal abstract void insertField(OMField oField);

		protected internal virtual void setMsg(OMMessage oMsgToParse){
			PRO_oSigData = null;
			PRO_iSigCount = 0;
			PRO_bHasSignature = false;
			if(PRO_oCurMsg != oMsgToParse) {
				PRO_oCurMsg = oMsgToParse;
			}
			setBuf(PRO_oCurMsg.OMgetBuffer());
		}

		protected internal virtual void setBuf(OMByteBuffer oBufToParse){
			checkForError();
			resetAll(true);
			 // Always reset PRO_oCurMsg, null or not null
			PRO_oCurMsg = null;
			if(PRO_oCurBuf != oBufToParse) {
				PRO_oCurBuf = oBufToParse;
				PRO_ayMsg = PRO_oCurBuf.OMgetData();
			}
			 // This way we save an array copy.
			 // If the customer needs to get the message before using it
			 // there is a function for creating a shallow message copy that is based on
			 // the buffer - NOT on a full array copy.
			PRO_iMsgLen = PRO_oCurBuf.OMgetCurLen();
			PRO_iCurPtr = PRO_oCurBuf.OMgetCurPtr();
		}

		/// <summary>
		/// Zeros every numeric scratch value and drops the current field, signature and sequence
		/// list; only when bResetPtr is true are the message and buffer references dropped too,
		/// which lets OMnext move on within the same buffer.
		/// </summary>
		protected internal virtual void resetAll(bool bResetPtr){
			PRO_iCurFields = 0;
			PRO_iNextField = 0;
			PRO_lWhole = 0;
			PRO_lDecimal = 0;
			PRO_lTypeLong = 0;
			PRO_dTypeDouble = 0;
			PRO_fTypeFloat = 0.0f;
			PRO_dQuo = 0;
			PRO_dQuoTemp = 0;
			PRO_lShiftCount = 0;
			PRO_iOffSet = 0;
			PRO_lDataLen = 0;
			PRO_strDataBuf = "";
			PRO_oCurField = null;
			PRO_oSigData = null;
			PRO_iSigCount = 0;
			PRO_bHasSignature = false;
			PRO_oSeqList = null;
			PRO_iTypeConversion = 0;
			if(bResetPtr) {
				PRO_oCurMsg = null;
				PRO_oCurBuf = null;
			}
		}

		/// <summary>
		/// Only a reader without its own store initializes the error status here.
		/// </summary>
		protected internal virtual void initOMNM(bool bCreateStore){
			PRO_bCreateStore = bCreateStore;
			PRO_bWalkEnabled = true;
			if(!bCreateStore)
				initErrorStatus();
		}

		public static int OM_SIGNATURE = -1990;

		/// <summary>
		/// Codes kept in PRO_iTypeConversion; resetAll returns it to OM_NO_CONVERSION.
		/// </summary>
		public static int OM_NO_CONVERSION = 0;
		public static int OM_FLOAT_TO_INT = 1;
		public static int OM_DOUBLE_TO_INT = 2;
		public static int OM_FLOAT_TO_DOUBLE = 3;
		public static int OM_INT_TO_DOUBLE = 4;
		public static int OM_INT_TO_FLOAT = 5;

		public static int OM_ERR_TYPE_CONVERSION = 1;
		public static int OM_ERR_REAL_OVERFLOW = 2;
	}
}
