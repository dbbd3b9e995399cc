using System;
using System.Collections;
using System.Text;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// OMNM represents an internal OMNM structure in an OMEVerse.
	/// OMNM contains an array of attribute-value pairs indexed using OMField.
	///
	/// OMNM can be used to:
	/// (1) create messages to be sent to other participants
	/// (2) parse messages received from other participants
	/// </summary>
	internal class OMNM : OMPrimal
	{

		public const int MIN_FIELD_ID = 0;
		public const int MAX_FIELD_ID = 65534;
		public const int MNM_INDEX_FIELD = 53005, MNM_GENERIC_PARAMETER = 24000, MNM_FILE_NAME = 10020;

		/** The length in octets of the message type. * */
		protected internal const int MESSAGE_TYPE_HEADER_LEN = 2;
		/** The length in octets of the number of fields. * */
		protected internal const int FIELD_COUNT_HEADER_LEN = 4;
		/** The length in octets of the field ID. * */
		protected internal const int FIELD_HEADER_LEN = 2;
		/** The length in octets of the data length. * */
		protected internal const int DATA_HEADER_LEN = 4;

		/// <summary>
		/// setMsg - Sets the message that will be parsed by OMNM
		/// </summary>
		/// <param name="oMsgToParse">Message to parse</param>
		protected internal virtual void setMsg(OMMessage oMsgToParse)
		{
			initOMNM(false);
			PRO_oMsgToParse = oMsgToParse;
			PRO_oBufToParse = PRO_oMsgToParse.OMgetBuffer();
			PRO_ayMsg = PRO_oMsgToParse.OMgetData();
			PRO_lMsgLength = PRO_oMsgToParse.OMgetMsgLen();

			if (!OMnext())
			{
				throw OMErrors.OMcreate(6, this, "setMsg");
			}
		}
		/// <summary>
		/// setBuf - Sets the buffer that will be parsed by OMNM
		/// </summary>
		/// <param name="oBufToParse">Buffer to parse</param>
		/// <exception cref="OMException">if the buffer cannot be parsed</exception>
		protected internal virtual void setBuf(OMByteBuffer oBufToParse)
		{
			initOMNM(false);
			PRO_oMsgToParse = null;
			PRO_oBufToParse = oBufToParse;
			PRO_ayMsg = PRO_oBufToParse.OMgetData();
			PRO_lMsgLength = PRO_oBufToParse.OMgetCurLen();

			if (!OMnext())
			{
				throw OMErrors.OMcreate(6, this, "setBuf");
			}
		}
		/// <summary>
		/// OMNM - Constructor
		/// </summary>
		public OMNM()
		{
			initOMNM(true);
		}
		/// <summary>
		/// OMNM - Constructor to be used to parse a received message
		/// </summary>
		/// <param name="oMsgToParse">message to be parsed</param>
		/// <exception cref="OMException">if the message is null or empty</exception>
		public OMNM(OMMessage oMsgToParse)
		{
			if (oMsgToParse == null)
			{
				throw OMErrors.OMcreate(11, this, "OMNM");
			}
			if (oMsgToParse.OMgetMsgLen() == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMNM");
			}

			setMsg(oMsgToParse);
		}
		/// <summary>
		/// OMNM - Constructor to be used to parse a buffer
		/// </summary>
		/// <param name="oBufToParse">buffer to be parsed</param>
		/// <exception cref="OMException">if the buffer is null, or empty.</exception>
		public OMNM(OMByteBuffer oBufToParse)
		{
			if (oBufToParse == null)
			{
				throw OMErrors.OMcreate(11, this, "OMNM");
			}
			if (oBufToParse.OMgetCurLen() == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMNM");
			}

			setBuf(oBufToParse);
		}
		/// <summary>
		/// OMNM - Constructor to create OMNM from string input of type Space delimited field
		/// Id followed by number of values followed by the values
		/// </summary>
		/// <param name="sMsg">the fields as text</param>
		/// <exception cref="OMException">if any illegal formatted data is encountered.</exception>
		public OMNM(String sMsg)
		{
			initOMNM(true);
			OMaddAll(sMsg);
		}
		/// <summary>
		/// OMmore - this will check to see of the index pointer
		///          is behind that maximum buffer poistion
		/// </summary>
		/// <returns>true or false</returns>

		public virtual bool OMmore()
		{

			if (PRO_iCurPtr < PRO_lMsgLength)
				return true;
			else
				return false;
		}
		/// <summary>
		/// OMnext - this is used when walking is enabled to parse the next
		///          message in the buffer. OMnext will move the index
		///          pointer.
		/// </summary>
		/// <returns>true or false if a message was parsed</returns>
		public virtual bool OMnext()
		{
			if (!(PRO_bWalkEnabled))
			{
				return false;
			}

			if (OMmore() == false)
			{
				return false;
			}

			resetAll(false);
			checkID();
			PRO_lNumFields = getFieldCount();

			if (PRO_oStore == null)
			{
				int iBuckets;

				if (PRO_lNumFields < 32)
					iBuckets = 47;
				else if (PRO_lNumFields < 64)
					iBuckets = 101;
				else if (PRO_lNumFields < 256)
					iBuckets = 499;
				else
					iBuckets = 1009;

				PRO_oStore = new OMList(iBuckets);
			}

			while ((PRO_lCurFields + PRO_lDelFields) < PRO_lNumFields)
			{
				parseField();
			}

			PRO_lTotalMessages++;
			return true;
		}
		/// <summary>
		/// This method is defined to accommodate the walking of a NM
		/// to get a field at a time.
		/// </summary>
		/// <returns>always true</returns>
		public virtual Boolean OMfirst()
		{
			return true;
		}
		/// <summary>
		/// OMsetMsg - Sets the message that will be parsed by OMNM
		/// </summary>
		/// <param name="oMsgToParse">message to parse</param>
		/// <exception cref="OMException">if the message is null or empty</exception>
		public virtual void OMsetMsg(OMMessage oMsgToParse)
		{
			if (oMsgToParse == null)
			{
				throw OMErrors.OMcreate(11, this, "OMsetMsg");
			}
			if (oMsgToParse.OMgetMsgLen() == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMsetMsg");
			}

			setMsg(oMsgToParse);
		}
		/// <summary>
		/// OMsetBuf - Sets the buffer that will be parsed by OMNM
		/// </summary>
		/// <param name="oBufToParse">buffer to parse</param>
		/// <exception cref="OMException">if the buffer is null, or zero in size</exception>
		public virtual void OMsetBuf(OMByteBuffer oBufToParse)
		{
			if (oBufToParse == null)
			{
				throw OMErrors.OMcreate(11, this, "OMsetBuf");
			}
			if (oBufToParse.OMgetCurLen() == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMsetBuf");
			}

			setBuf(oBufToParse);
		}
		/// <summary>
		/// OMaddAll - Takes a String input of Space delimited FieldId followed
		/// by the size of the field (n>=0) followed by the value/s (If size = 0/no value)
		/// thus the input could be X D A1 A2 ... Ad X D A1 A2 ... Ad ... 
		/// thus a tokenized string will fall into one of these three cases
		///
		/// Case 1 - FieldId Size(=0) Next_FieldId...
		///
		/// Case 2 - FieldId Size(>0) (Value)*Size Next_FieldId
		///
		/// Case 3 - FieldId Size(&lt;0) -- Illegal
		/// </summary>
		/// <param name="sInput">contents as per the description above</param>
		/// <exception cref="OMException">if the input is null or not well formed</exception>
		public virtual void OMaddAll(String sInput)
		{
			Int32 iFieldId = 0, iFieldSize = 0;
			String sFieldId, sFieldSize;

			if (sInput == null)
			{
				throw OMErrors.OMcreate(11, this, "OMaddAll");
			}

			OMTokenizer oToken = new OMTokenizer(sInput);
			while (oToken.OMhasMoreTokens())
			{
				sFieldId = oToken.OMgetNextToken();
				try
				{
					iFieldId = Int32.Parse(sFieldId);
				}
				catch (FormatException)
				{
					throw OMErrors.OMcreate(6, this, "OMaddAll");
				}
				if (!oToken.OMhasMoreTokens())
				{
					throw OMErrors.OMcreate(6, this, "OMaddAll");
				}
				sFieldSize = oToken.OMgetNextToken();

				try
				{
					iFieldSize = Int32.Parse(sFieldSize);
				}
				catch (FormatException)
				{
					throw OMErrors.OMcreate(6, this, "OMaddAll");
				}
				if (iFieldSize > 0)
				{
					for (int i = 0; i < iFieldSize; ++i)
					{
						if (!oToken.OMhasMoreTokens())
						{
							throw OMErrors.OMcreate(6, this, "OMaddAll");
						}
						String sData = oToken.OMgetNextToken();
						OMaddData(iFieldId, sData);
					}
				}
				else if (iFieldSize == 0)
				{
					OMaddField(iFieldId);
				}
				else
				{
					throw OMErrors.OMcreate(6, this, "OMaddAll");
				}
			}
		}
		/// <summary>
		/// OMaddField - Adds an empty field (i.e. byte length of zero) to the NM
		/// </summary>
		/// <param name="iFieldId">field to add</param>
		/// <exception cref="OMException">if the field cannot be created</exception>
		public virtual void OMaddField(int iFieldId)
		{
			OMField oField;

			try
			{
				oField = new OMField(iFieldId);

			}

			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1004, this, "OMaddField");
			}

			insertField(oField);
		}
		/// <summary>
		/// OMcopyField - Copy all occurrences of a field from one NM to another.
		/// </summary>
		/// <param name="oToNM">the NM to copy the field into</param>
		/// <param name="iField">the field to copy</param>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534)</exception>
		public virtual void OMcopyField(OMNM oToNM, int iField)
		{
			IList alList = OMgetFieldItems(iField);
			int iCount = alList.Count;
			for (int i = 0; i < iCount; i++)
			{
				oToNM.OMaddData((OMField)alList[i]);
			}
		}
		/// <summary>
		/// OMaddData - Add data
		/// </summary>
		/// <param name="iFieldId">field id of the field to add data</param>
		/// <param name="ayData">the data to add</param>
		/// <exception cref="OMException">if the field cannot be created</exception>
		public virtual void OMaddData(int iFieldId, byte[] ayData)
		{
			OMField oField;

			try
			{
				oField = new OMField(iFieldId, ayData);
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1004, this, "OMaddData");
			}

			insertField(oField);
		}
		/// <summary>
		/// OMaddData - Add data to a NM as a String. A call to this method will create a new
		///              field in the NM, independent of any existing fields with the same
		///              ID.
		/// </summary>
		/// <param name="iFieldId">the id of the field to add</param>
		/// <param name="sData">the data to add</param>
		/// <exception cref="OMException">if the field cannot be created</exception>
		public virtual void OMaddData(int iFieldId, String sData)
		{
			OMField oField;

			try
			{
				oField = new OMField(iFieldId, sData);
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1004, this, "OMaddData");
			}

			insertField(oField);
		}

		/// <summary>
		/// OMaddData - Adds an existing field to the NM.
		/// </summary>
		/// <param name="oField">the field to add</param>
		/// <exception cref="OMException">if the field is null</exception>
		public virtual void OMaddData(OMField oField)
		{
			if (oField == null)
			{
				throw OMErrors.OMcreate(11, this, "OMaddData");
			}

			insertField(oField);
		}
		/// <summary>
		/// OMaddData - Add data from a buffer. This manifests a new array of bytes to use in
		///             storing the data
		/// </summary>
		/// <param name="iField">the field id of the field to add</param>
		/// <param name="oBuf">the buffer to create the data from</param>
		/// <exception cref="OMException">if the buffer is empty or the field cannot be created</exception>
		public virtual void OMaddData(int iField, OMByteBuffer oBuf)
		{
			if (oBuf.OMgetCurLen() == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMaddData");
			}

			byte[] ayData = oBuf.OMgetData();
			byte[] ayNewData = new byte[oBuf.OMgetCurLen()];

			for (int i = 0, n = oBuf.OMgetCurLen(); i < n; i++)
			{
				ayNewData[i] = ayData[i];
			}

			OMaddData(iField, ayNewData);
		}
		/// <summary>
		/// OMdeleteField - Deletes all data whose field ID is <em>iFieldId</em>.
		/// </summary>
		/// <param name="iFieldId">the id of the field to delete</param>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534)</exception>
		public virtual void OMdeleteField(int iFieldId)
		{
			if (iFieldId < 0 || iFieldId > MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(6, this, "OMdeleteField");
			}

			int iField = iFieldId;
			OMField oField = (OMField)PRO_oStore.OMgetFirstKeyedItem(iField);
			while (oField != null)
			{
				PRO_lTotalDataBytes -= oField.OMgetCurLen();
				oField = (OMField)PRO_oStore.OMgetNextKeyedItem();
			}
			PRO_lCurFields -= PRO_oStore.OMgetCount(iField);
			PRO_oStore.OMremoveKey(iField);

			PRO_oSeqList = null;
		}
		/// <summary>
		/// OMdeleteData - Deletes the data whose  field ID is <EM>iFieldId</EM>,
		///                 and index is <EM>iIndex</EM>.
		/// </summary>
		/// <param name="iFieldId">the field id of the field to delete</param>
		/// <param name="iIndex">the index of the field to delete</param>
		/// <returns>the data as it exited the NM as an OMField</returns>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534) or the index is negative</exception>
		/// <exception cref="OMException">if no data matches <EM>iIndex</EM></exception>
		public virtual OMField OMdeleteData(int iFieldId, int iIndex)
		{
			OMField oField = null;

			if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMdeleteData");
			}

			int iField = iFieldId;
			if ((oField = (OMField)PRO_oStore.OMremove(iField, iIndex)) != null)
			{
				PRO_lTotalDataBytes -= oField.OMgetCurLen();
				PRO_lCurFields--;
			}
			else
			{
				throw OMErrors.OMcreate(7, this, "OMdeleteData");
			}

			PRO_oSeqList = null;
			return oField;
		}
		/// <summary>
		/// OMdeleteData - Delete the data whose  field ID is <EM>iFieldId</EM>
		///                 and whose <EM>Equals()</EM> returns true for
		///                 the field that's stored in the NM.
		/// </summary>
		/// <param name="oFld">the OMField to try to remove from the NM</param>
		/// <returns>true if the OMField was successfully removed from the NM, false otherwise.</returns>
		/// <exception cref="OMException">if <EM>oFld</EM> is null</exception>
		public virtual bool OMdeleteData(OMField oFld)
		{
			if (oFld == null)
			{
				throw OMErrors.OMcreate(11, this, "OMdeleteData");
			}

			int iField = oFld.OMgetFieldId();
			int iCount = OMgetFieldCount(iField);
			for (int i = 0; i < iCount; i++)
			{
				if (OMgetData(iField, i).Equals(oFld))
				{
					OMdeleteData(iField, i);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// OMgetData - Retrieves data from the message.
		/// </summary>
		/// <param name="iFieldId">field to retrieve</param>
		/// <param name="iIndex">index to retrieve</param>
		/// <returns>the retrieved data as an OMField</returns>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534) or the index is negative</exception>
		/// <exception cref="OMException">if no field matches the <EM>iIndex</EM> and <EM>iFieldId</EM></exception>
		public virtual OMField OMgetData(int iFieldId, int iIndex)
		{
			OMField oField = null;

			if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMgetData");
			}

			int iField = iFieldId;

			if ((oField = (OMField)PRO_oStore.OMget(iField, iIndex)) != null)
			{
				return oField;
			}
			else
			{
				throw OMErrors.OMcreate(7, this, "OMgetData");
			}
		}
		/// <summary>
		/// OMreplaceData - Finds an occurance of <EM>OMField</EM> (n) based on <EM>iFieldId</EM>
		///                  and <EM>iIndex</EM>, and replaces it with <EM>OMField</EM> (r).
		/// </summary>
		/// <param name="iFieldId">id of the field to replace </param>
		/// <param name="iIndex">index of the field to replace</param>
		/// <param name="oFld">OMField to replace existing with</param>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534) or the index is negative</exception>
		/// <exception cref="OMException">if no field matches the <EM>iIndex</EM> and <EM>iFieldId</EM></exception>
		public virtual void OMreplaceData(int iFieldId, int iIndex, OMField oFld)
		{
			OMField oField = null;

			if (iFieldId < 0 || iFieldId > MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMreplaceData");
			}

			int iField = iFieldId;

			if ((oField = (OMField)PRO_oStore.OMremove(iField, iIndex)) != null)
			{
				PRO_lTotalDataBytes -= oField.OMgetCurLen();
			}
			else
			{
				throw OMErrors.OMcreate(7, this, "OMreplaceData");
			}

			PRO_oStore.OMaddAt(iField, oFld, iIndex);
			PRO_lTotalDataBytes += oFld.OMgetCurLen();
			PRO_oSeqList = null;
		}
		/// <summary>
		/// OMgetFieldCount - Returns the number of fields with the corresponding field id.
		/// </summary>
		/// <param name="iField">field id of the fields to look for</param>
		/// <returns>
		/// the number of fields with the corresponding field id
		/// </returns>
		/// <exception cref="OMException">if the id of the field is not valid (0 - 65534)</exception>
		public virtual int OMgetFieldCount(int iField)
		{
			if (iField < 0 || iField > OMNM.MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(6, this, "OMgetFieldCount");
			}

			return PRO_oStore.OMgetCount(iField);
		}
		/// <summary>
		/// Method OMgetFieldItems - Returns a copy of the list of fields with the given id.
		/// </summary>
		/// <param name="iField">field id of the fields to look for</param>
		/// <returns>the list of the fields, empty if there are none</returns>
		public virtual IList OMgetFieldItems(int iField)
		{
			if (iField < 0 || iField > OMNM.MAX_FIELD_ID)
			{
				throw OMErrors.OMcreate(6, this, "OMgetFieldItems");
			}

			IList alList = PRO_oStore.OMgetKeyedList(iField);

			if (alList == null)
				return new ArrayList();

			return new ArrayList(alList);
		}
		/// <summary>
		/// OMgetFieldList - This method returns a list of all the field ids in an
		///                   NM
		/// </summary>
		/// <returns>the list of the field ids</returns>
		public virtual IList OMgetFieldList()
		{
			return PRO_oStore.OMgetKeyList();
		}
		/// <summary>
		/// OMgetDataString - Returns the data of a field as a String.
		/// </summary>
		/// <param name="iField">field id</param>
		/// <param name="iIndex">index of the field</param>
		/// <returns>the data as a String, or null if there is no such field</returns>
		public virtual String OMgetDataString(int iField)
		{
			return OMgetDataString(iField, 0);
		}
		public virtual String OMgetDataString(int iField, int iIndex)
		{
			OMField oField = null;
			String sData = null;

			if (iField < 0 || iField > OMNM.MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMgetDataString");
			}

			int iField1 = iField;

			if ((oField = (OMField)PRO_oStore.OMget(iField1, iIndex)) != null)
			{
				sData = oField.OMgetDataString();
			}

			return sData;
		}
		/// <summary>
		/// OMgetDataItem - Returns the data of a field as a buffer.
		/// </summary>
		/// <param name="iField">field id</param>
		/// <param name="iIndex">index of the field</param>
		/// <returns>the data as a buffer, or null if there is no such field</returns>
		public virtual OMByteBuffer OMgetDataItem(int iField, int iIndex)
		{
			OMField oField = null;
			OMByteBuffer oBuf = null;

			if (iField < 0 || iField > OMNM.MAX_FIELD_ID || iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMgetDataItem");
			}

			int iField1 = iField;

			if ((oField = (OMField)PRO_oStore.OMget(iField1, iIndex)) != null)
			{
				oBuf = oField.OMgetData();
			}

			return oBuf;
		}
		/// <summary>
		/// OMwriteMsg - Writes the OMNM into a message
		/// </summary>
		/// <returns>the created message</returns>
		/// <exception cref="OMException">if the fields cannot be written or the message cannot be created</exception>
		public virtual OMMessage OMwriteMsg()
		{
			OMByteBuffer oBuf = new OMByteBuffer();
			byte[] ayHeader = new byte[OMNM.FIELD_COUNT_HEADER_LEN + OMNM.MESSAGE_TYPE_HEADER_LEN];
			byte[] ayFieldHeader = new byte[FIELD_HEADER_LEN + DATA_HEADER_LEN];
			OMField oField;

			//append message header and field count
			writeID(ayHeader, 0);
			writeUInt(PRO_lCurFields, ayHeader, OMNM.MESSAGE_TYPE_HEADER_LEN);
			oBuf.OMappend(ayHeader);

			//append fields
			try
			{
				for (oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
				{
					writeFieldId(ayFieldHeader, 0, oField.OMgetFieldId());
					writeUInt(oField.OMgetCurLen(), ayFieldHeader, FIELD_HEADER_LEN);
					oBuf.OMappend(ayFieldHeader);
					if (oField.OMgetCurLen() > 0)
					{
						oField.OMappend(oBuf);
					}
				}
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1011, this, "OMwriteMsg");
			}

			//create and return message
			OMMessage oMsg;

			try
			{
				oMsg = new OMMessage(oBuf, false);

				oMsg.OMsetType(15);
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1004, this, "OMwriteMsg");
			}

			return oMsg;
		}
		/// <summary>
		/// OMwriteBuf - Writes the NM into a buffer.
		/// </summary>
		/// <returns>the created buffer</returns>
		/// <exception cref="OMException">if the fields cannot be written</exception>
		public virtual OMByteBuffer OMwriteBuf()
		{
			OMByteBuffer oBuf = new OMByteBuffer();
			byte[] ayHeader = new byte[OMNM.FIELD_COUNT_HEADER_LEN + OMNM.MESSAGE_TYPE_HEADER_LEN];
			byte[] ayFieldHeader = new byte[OMNM.FIELD_HEADER_LEN + OMNM.DATA_HEADER_LEN];

			//append message header and field count
			writeID(ayHeader, 0);
			writeUInt(PRO_lCurFields, ayHeader, OMNM.MESSAGE_TYPE_HEADER_LEN);
			oBuf.OMappend(ayHeader);

			//append fields
			try
			{
				for (OMField oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
				{
					writeFieldId(ayFieldHeader, 0, oField.OMgetFieldId());
					writeUInt(oField.OMgetCurLen(), ayFieldHeader, FIELD_HEADER_LEN);
					oBuf.OMappend(ayFieldHeader);
					if (oField.OMgetCurLen() > 0)
					{
						oField.OMappend(oBuf);
					}
				}
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1011, this, "OMwriteBuf");
			}

			return oBuf;
		}
		/// <summary>
		/// OMcopy - Copies the fields of the NM into a new NM, and returns the copy.
		/// </summary>
		/// <returns>the copied NM</returns>
		/// <exception cref="OMException">if the copy cannot be created</exception>
		public virtual OMNM OMcopy()
		{
			OMNM oNM;

			try
			{
				oNM = new OMNM();
				for (OMField oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
				{
					oNM.OMaddData(oField);
				}
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1011, this, "OMcopy");
			}

			return oNM;
		}

		public void OMmerge(OMNM oNewNm)
		{
			IList	alNMKeys = oNewNm.OMgetFieldList();
			for (int	i = 0, n = alNMKeys.Count;i < n;i++)
			{
				int			iMessageFieldId = System.Convert.ToInt32((int)alNMKeys[i]);
				int			iMessageNumFields = OMgetFieldCount(iMessageFieldId);
			
				int			iRequestNumFields = oNewNm.OMgetFieldCount(iMessageFieldId);
			
				int			iMaxFields = (iRequestNumFields < iMessageNumFields) ? iRequestNumFields : iMessageNumFields;
				int			iExtraFields = iRequestNumFields - iMaxFields;
			
				for (int j = 0; j < iMaxFields; j++)
				{
					OMField requestField = oNewNm.OMgetData(iMessageFieldId,j);
					OMreplaceData(iMessageFieldId,j,requestField);
				}
			
				for (int j = 0; j < iExtraFields; j++)
				{
					OMField requestField = oNewNm.OMgetData(iMessageFieldId,j+iMaxFields);
					OMaddData(requestField);
				}
			}
		}

		/// <summary>
		/// OMgetNumberOfFields - Returns the number of fields in the NM
		/// </summary>
		/// <returns>the number of fields in the NM</returns>
		public virtual long OMgetNumberOfFields()
		{
			return PRO_lCurFields;
		}
		/// <summary>
		/// OMgetNumberOfDelFields - Returns the number of delete fields
		///                           in the NM.
		/// </summary>
		/// <returns>the number of delete the fields in the NM</returns>
		public virtual long OMgetNumberOfDelFields()
		{
			return PRO_lDelFields;
		}
		/// <summary>
		/// OMgetTotalDataBytes - Returns the total number of bytes contained exclusively in fields
		/// </summary>
		/// <returns>the total number of bytes</returns>
		public virtual long OMgetTotalDataBytes()
		{
			return PRO_lTotalDataBytes;
		}
		/// <summary>
		/// OMgetCurMsgLen - This is the number of octets in the message the NM represent.
		///                   include header + (field + length) + octets of all data
		/// </summary>
		/// <returns>the message length of the NM</returns>
		public virtual long OMgetCurMsgLen()
		{
			return OMNM.FIELD_COUNT_HEADER_LEN + OMNM.MESSAGE_TYPE_HEADER_LEN + ((OMNM.FIELD_HEADER_LEN + OMNM.DATA_HEADER_LEN) * PRO_lCurFields) + PRO_lTotalDataBytes;
		}
		/// <summary>
		/// OMgetFirstField - Returns the first field in the NM. If a sequential list has been
		///                    enabled, this
		///                    will use this list.
		/// </summary>
		/// <returns>the first field</returns>
		public virtual OMField OMgetFirstField()
		{
			if (PRO_oSeqList != null)
			{
				PRO_iSeqCount = PRO_oSeqList.Count;
				PRO_iCurItem = 0;
				return OMgetNextField();
			}

			return (OMField)PRO_oStore.OMgetFirstItem();
		}
		/// <summary>
		/// OMgetNextField - Returns the next field in the NM. If a sequential list has been
		///                   enabled, this
		///                   will use this list.
		/// </summary>
		/// <returns>the next field</returns>
		public virtual OMField OMgetNextField()
		{
			if (PRO_oSeqList != null)
			{
				if (PRO_iCurItem < PRO_iSeqCount)
				{
					return (OMField)PRO_oSeqList[PRO_iCurItem++];
				}
				else
				{
					return null;
				}
			}

			return (OMField)PRO_oStore.OMgetNextItem();
		}
		/// <summary>
		/// OMreset - This will clear out the internal storage for the
		///           fields, and reset the index pointer back to 0.
		/// </summary>
		public virtual void OMreset()
		{
			resetAll(true);
		}
		/// <summary>
		/// OMenableWalk - Turns OMNM into walker mode.
		/// </summary>
		public virtual void OMenableWalk()
		{
			PRO_bWalkEnabled = true;
		}
		/// <summary>
		/// OMdisableWalk - Diables the walker mode of the OMNM.
		/// </summary>
		public virtual void OMdisableWalk()
		{
			PRO_bWalkEnabled = false;
		}
		/// <summary>
		/// OMenableSeqAccess - Toggles sequential access of all fields
		/// </summary>
		/// <param name="bSeqAccess">true to enable, false to disable</param>
		public virtual void OMenableSeqAccess(bool bSeqAccess)
		{
			if (bSeqAccess)
			{
				if (!PRO_bSeqAccess)
				{
					PRO_oSeqList = new ArrayList();
					for (OMField oFld = PRO_oStore == null ? null : (OMField)PRO_oStore.OMgetFirstItem(); oFld != null; oFld = (OMField)PRO_oStore.OMgetNextItem())
						PRO_oSeqList.Add(oFld);
					PRO_bSeqAccess = true;
				}
			}
			else
			{
				if (PRO_bSeqAccess)
				{
					PRO_oSeqList = null;
					PRO_bSeqAccess = false;
				}
			}
		}
		/// <summary>
		/// OMgetSeqFldList - returns the list representing the seqential fieldlist
		///                    if it has been enabled.
		/// </summary>
		/// <returns>the sequential field list, or null</returns>
		public virtual IList OMgetSeqFldList()
		{
			return PRO_oSeqList;
		}
		/// <summary>
		/// OMtoString - Converts the NM to a dump style String
		/// </summary>
		/// <returns>the dump style String</returns>
		public override string ToString()
		{
			StringBuilder strBfr = new StringBuilder();

			try
			{
				OMdump(strBfr);
			}
			catch (Exception)
			{ }

			return strBfr.ToString();
		}
		/// <summary>
		/// OMdump - Creates Dump style String representation of an NM.
		///           This gets sent to the trace.
		/// </summary>
		public virtual void OMdump()
		{
			StringBuilder strBfr = new StringBuilder();
			OMdump(strBfr);

			OMMisc.OMtrace(strBfr.ToString());
		}
		/// <summary>
		/// OMdump - Creates Dump style String representation of an NM.
		/// </summary>
		/// <param name="oBuf">the builder to append the dump to</param>
		public virtual void OMdump(StringBuilder oBuf)
		{
			for (OMField oField = OMgetFirstField(); oField != null; oField = OMgetNextField())
			{
				oBuf.Append(" " + oField.OMgetFieldId());
				if (oField.OMgetCurLen() > 0)
				{
					oBuf.Append(" 1 ");

					String sThis;
					sThis = oField.OMgetDataString();

					oBuf.Append(sThis);

				}
				else
				{
					oBuf.Append(" 0 ");
				}
			}

			oBuf.Append("\n");
		}
		/// <summary>
		/// writeID - Writes the Id into the message
		/// </summary>
		/// <param name="ayData">data of message</param>
		/// <param name="iIndex">Index to start writing</param>
		protected internal virtual void writeID(byte[] ayData, int iIndex)
		{
			ayData[iIndex] = PRO_ayID[0];
			ayData[iIndex + 1] = PRO_ayID[1];
		}
		/// <summary>
		/// writeFieldId - Wirtes the field Id into the message
		/// </summary>
		/// <param name="ayData">data of message</param>
		/// <param name="iIndex">Index to start writing</param>
		/// <param name="iFieldId">Field Id</param>
		protected internal virtual void writeFieldId(byte[] ayData, int iIndex, int iFieldId)
		{
			OMMisc.OMconvertUShortToBytes(ayData, iIndex, iFieldId);
		}
		/// <summary>
		/// writeUInt - Writes the unsigned int into the message
		/// </summary>
		/// <param name="lValue">Value to write into message</param>
		/// <param name="ayData">Byte array of data</param>
		/// <param name="iIndex">Index to start writing at</param>
		protected internal virtual void writeUInt(long lValue, byte[] ayData, int iIndex)
		{
			OMMisc.OMconvertUIntToBytes(ayData, iIndex, lValue);
		}
		/// <summary>
		/// parseField - reads a field from the message
		/// </summary>
		/// <exception cref="OMException">if the message cannot be parsed</exception>
		/// <exception cref="OMException">if the data length is too large</exception>
		protected internal virtual void parseField()
		{
			if (PRO_lMsgLength < (FIELD_HEADER_LEN + PRO_iCurPtr))
			{
				throw OMErrors.OMcreate(6, this, "parseField");
			}

			// get the fieldID

			int iFieldId = OMMisc.OMconvertBytesToUShort(PRO_ayMsg, PRO_iCurPtr);

			PRO_iCurPtr += FIELD_HEADER_LEN;

			if (PRO_lMsgLength < (DATA_HEADER_LEN + PRO_iCurPtr))
			{
				throw OMErrors.OMcreate(6, this, "parseField");
			}

			// get the number of data bytes
			long lNumBytes = OMMisc.OMconvertBytesToUInt(PRO_ayMsg, PRO_iCurPtr);

			PRO_iCurPtr += DATA_HEADER_LEN;

			if (lNumBytes < 0 || lNumBytes > PRO_lMsgLength - PRO_iCurPtr)
			{
				throw OMErrors.OMcreate(6, this, "parseField");
			}

			if ((int)lNumBytes < 0)
			{
				throw OMErrors.OMcreate(1005, this, "parseField");
			}
			OMField oField;

			try
			{
				oField = new OMField(iFieldId, PRO_ayMsg, (int)lNumBytes, PRO_iCurPtr);
			}
			catch (OMException e)
			{
				throw OMErrors.OMappend(e, 1004, this, "parseField");
			}

			PRO_iCurPtr += (int)lNumBytes;

			if (iFieldId != 65535)
			{
				insertField(oField);
			}
			else
			{
				PRO_lDelFields++;
			}
		}
		/// <summary>
		/// insertField - Adds a field into the storage
		/// </summary>
		/// <param name="oField">Field to insert into storage</param>
		protected internal virtual void insertField(OMField oField)
		{
			//add it to the hash table
			int iField = oField.OMgetFieldId();
			PRO_oStore.OMadd(iField, oField);

			//add it to the sequential list if it's been enabled
			if (PRO_oSeqList != null)
			{
				PRO_oSeqList.Add(oField);
			}

			//increment stuff
			PRO_lCurFields++;

			PRO_lTotalDataBytes += oField.OMgetCurLen();
		}
		/// <summary>
		/// checkID - Checks for the message identifier
		/// </summary>
		/// <exception cref="OMException">if the current message is not valid</exception>
		protected internal virtual void checkID()
		{
			if (PRO_lMsgLength < (MESSAGE_TYPE_HEADER_LEN + PRO_iCurPtr))
			{
				throw OMErrors.OMcreate(6, this, "checkID");
			}

			if (PRO_ayMsg[PRO_iCurPtr] != PRO_ayID[0] || PRO_ayMsg[PRO_iCurPtr + 1] != PRO_ayID[1])
			{
				throw OMErrors.OMcreate(6, this, "checkID");
			}

			PRO_iCurPtr += MESSAGE_TYPE_HEADER_LEN;
		}
		/// <summary>
		/// getFieldCount - Get the count of fields in the message
		/// </summary>
		/// <exception cref="OMException">if the message is invalid</exception>
		protected internal virtual long getFieldCount()
		{
			if (PRO_lMsgLength < (FIELD_COUNT_HEADER_LEN + PRO_iCurPtr))
			{
				throw OMErrors.OMcreate(6, this, "getFieldCount");
			}

			long lNumFields = OMMisc.OMconvertBytesToUInt(PRO_ayMsg, PRO_iCurPtr);

			if (lNumFields < 0)
			{
				throw OMErrors.OMcreate(6, this, "getFieldCount");
			}

			if (lNumFields > int.MaxValue)
			{
				throw OMErrors.OMcreate(6, this, "getFieldCount");
			}

			PRO_iCurPtr += FIELD_COUNT_HEADER_LEN;

			return lNumFields;
		}
		/// <summary>
		/// resetAll - Clears out storage when <code>OMnext</code> is called. It also resets the index pointers.
		/// </summary>
		/// <param name="bResetPtr">should the reset point be moved</param>
		protected internal virtual void resetAll(bool bResetPtr)
		{
			if (PRO_oStore != null)
			{
				PRO_oStore.OMreset();
			}
			if (PRO_oSeqList != null)
			{
				PRO_oSeqList.Clear();
			}
			else if (PRO_bSeqAccess)
			{
				PRO_oSeqList = new ArrayList();
			}

			if (bResetPtr)
			{
				PRO_iCurPtr = 0;
				PRO_lMsgLength = 0;
			}

			PRO_lNumFields = 0;
			PRO_lCurFields = 0;
			PRO_lDelFields = 0;
			PRO_lTotalDataBytes = 0;
		}
		/// <summary>
		/// initOMNM - the intenal storage "hash table" is only
		///             created if bCreateHash is true.
		/// </summary>
		/// <param name="bCreateHash">whether to create the internal storage</param>
		protected internal virtual void initOMNM(bool bCreateHash)
		{
			PRO_ayID = new byte[2];
			PRO_ayID[0] = (byte)'B';
			PRO_ayID[1] = (byte)'B';

			if (bCreateHash)
			{
				PRO_oStore = new OMList(47);
			}
			else
			{
				PRO_oStore = null;
			}

			PRO_oMsgToParse = null;
			PRO_oBufToParse = null;
			PRO_ayMsg = null;
			PRO_lMsgLength = 0;
			PRO_lNumFields = 0;
			PRO_lCurFields = 0;
			PRO_lDelFields = 0;
			PRO_lTotalDataBytes = 0;
			PRO_lTotalMessages = 0;
			PRO_iCurPtr = 0;
			PRO_bWalkEnabled = true;
		}
		//*********************************** INTERNAL VARIABLES ***********************************
		
		/** The storage for the attributes. * */
		protected internal OMList PRO_oStore;

		/** The msg to parse. * */
		protected internal OMMessage PRO_oMsgToParse;

		/** The buf to parse. * */
		protected internal OMByteBuffer PRO_oBufToParse;

		/** The msg length. * */
		protected internal long PRO_lMsgLength;

		/** The num fields. * */
		protected internal long PRO_lNumFields;

		/** The cur fields. * */
		protected internal long PRO_lCurFields;

		/** The del fields. * */
		protected internal long PRO_lDelFields;

		/** The total data bytes. * */
		protected internal long PRO_lTotalDataBytes;

		/** The total messages. * */
		protected internal long PRO_lTotalMessages;

		/** The cur ptr. * */
		protected internal int PRO_iCurPtr;

		/** The msg. * */
		protected internal byte[] PRO_ayMsg;

		/** The id. * */
		protected internal byte[] PRO_ayID;

		/** The walk enabled. * */
		protected internal bool PRO_bWalkEnabled;

		/** The seq access. * */
		protected internal bool PRO_bSeqAccess;

		/** The seq list. * */
		protected internal System.Collections.IList PRO_oSeqList;

		/** The seq count. * */
		protected internal int PRO_iSeqCount;

		/** The cur item. * */
		protected internal int PRO_iCurItem;
	}
}
