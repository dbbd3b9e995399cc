namespace com.prideren.zenberix.om
{
	/*============================================================================*/
	/* OMMESSAGE.CS                                                               */
	/*============================================================================*/

	/// <summary>
	/// The OMMessage class is a general packet, which is the basis
	/// for all messages sent to/from other technologies.
	/// </summary>
	/// <since>6.0(mk3)</since>
	/// <version>6.3.0</version>
	internal class OMMessage : OMPrimal
	{
		/// <summary>
		/// Set to 14 by every constructor except the copy constructor, which takes the source's
		/// type.
		/// </summary>
		protected internal int PRO_iType;

		/// <summary>
		/// The PRO_oData variable stores the specified data associated
		/// with the message.
		/// This data can be any arbitrary byte array.
		/// </summary>
		protected internal OMByteBuffer PRO_oData;

		/// <summary>
		/// This constructor creates an empty <code>OMMessage</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		public OMMessage()
		{
			PRO_iType = 14;
			PRO_oData = new OMByteBuffer();
		}

		/// <summary>
		/// This constructor creates a <code>OMMessage</code> object
		/// containing specified data.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="ayData">
		/// The data to place in a new <code>OMMessage</code> object.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if ayData is null (error 11).
		/// </exception>
		public OMMessage(byte[] ayData)
		{
			// Null data is error 11, not an empty message.
			if (ayData == null)
			{
				throw OMErrors.OMcreate(11, this, "OMMessage");
			}
			PRO_iType = 14;
			PRO_oData = new OMByteBuffer(ayData); // we could avoid copying
		}

		/// <summary>
		/// This constructor creates a <code>OMMessage</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <param name="oData">
		/// The data to place in a new <code>OMMessage</code> object.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <param name="bCopy">
		/// If true the <code>OMByteBuffer</code> object referenced
		/// by oData will be copied.
		/// If false the reference will be used instead of creating a new copy.
		/// </param>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if oData is null (error 11).
		/// </exception>
		public OMMessage(OMByteBuffer oData, bool bCopy)
		{
			// With bCopy false the buffer is shared with the caller, so later changes through
			// either reference show in both.
			initOMMessage(oData, bCopy);
		}

		/// <summary>
		/// This constructor creates a <code>OMMessage</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="oData">
		/// The data to place in a new <code>OMMessage</code> object.
		/// This must be non-null or an error is thrown.
		/// The <code>OMByteBuffer</code> object referenced
		/// by oData will be copied.
		/// </param>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if oData is null (error 11).
		/// </exception>
		public OMMessage(OMByteBuffer oData)
		{
			initOMMessage(oData, true);
		}

		/// <summary>
		/// This constructor creates a <code>OMMessage</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="oMsg">
		/// The data to place in a new <code>OMMessage</code> object.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if oMsg is null (error 11).
		/// </exception>
		public OMMessage(OMMessage oMsg)
		{
			if (oMsg == null)
			{
				throw OMErrors.OMcreate(11, this, "OMMessage");
			}
			// Keeps the source's type; for example, a message marked by OMcancel stays type 19 in
			// the copy.
			PRO_iType = oMsg.OMgetType();
			// Uses the same OMByteBuffer constructor that initOMMessage uses when bCopy is true,
			// so the copy gets its own buffer.
			PRO_oData = new OMByteBuffer(oMsg.OMgetBuffer());
		}

		/// <summary>
		/// This function appends a data that is specified
		/// in a byte buffer to the <code>OMMessage</code> object.
		/// The destination of this append is the data byte array.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="oBuffer">
		/// The byte buffer from which the data will be appended.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if oBuffer is null (error 11).
		/// </exception>
		public virtual void OMappendBuf(OMByteBuffer oBuffer)
		{
			if (oBuffer == null)
			{
				throw OMErrors.OMcreate(11, this, "OMappend");
			}
			// Appends in place and leaves the message type unchanged.
			PRO_oData.OMappend(oBuffer);
		}

		/// <summary>
		/// This function appends a data that is specified
		/// in an <code>OMMessage</code> object.
		/// The destination of this append is the data byte array.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="oMsg">
		/// The <code>OMMessage</code> object from which the data will be appended.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if oMsg is null (error 11).
		/// </exception>
		public virtual void OMappendMsg(OMMessage oMsg)
		{
			if (oMsg == null)
			{
				throw OMErrors.OMcreate(11, this, "OMappendMsg");
			}
			// Appends only the other message's data; its type is ignored.
			PRO_oData.OMappend(oMsg.OMgetBuffer());
		}

		/// <summary>
		/// This function sets the message type.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="iType">
		/// The message type to set, defined in <c>OMEnum</c>:
		/// <list type="table">
		/// <item><term>OMEnum.MSG_TYPE_RAW</term><description>Raw</description></item>
		/// <item><term>OMEnum.MSG_TYPE_OMNM</term> <description>OMNM</description></item>
		/// <item><term>OMEnum.MSG_TYPE_PING</term><description>OMping</description></item>
		/// <item><term>OMEnum.MSG_TYPE_END</term> <description>OMend</description></item>
		/// <item><term>OMEnum.MSG_TYPE_CANCEL</term><description>OMcancel</description></item>
		/// <item><term>OMEnum.MSG_TYPE_SUSPEND</term><description>OMsuspend</description></item>
		/// </list>
		/// </param>
		public virtual void OMsetType(int iType)
		{
			// Not validated; any int is stored as given.
			PRO_iType = iType;
		}

		/// <summary>
		/// This function gets the message type.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The message type, defined in <c>OMEnum</c>:
		/// One of:
		/// <list type="table">
		/// <item><term>OMEnum.MSG_TYPE_RAW</term><description>Raw</description></item>
		/// <item><term>OMEnum.MSG_TYPE_OMNM</term> <description>OMNM</description></item>
		/// <item><term>OMEnum.MSG_TYPE_PING</term><description>OMping</description></item>
		/// <item><term>OMEnum.MSG_TYPE_END</term> <description>OMend</description></item>
		/// <item><term>OMEnum.MSG_TYPE_CANCEL</term><description>OMcancel</description></item>
		/// <item><term>OMEnum.MSG_TYPE_SUSPEND</term><description>OMsuspend</description></item>
		/// </list>
		/// </returns>
		public virtual int OMgetType()
		{
			return PRO_iType;
		}

		/// <summary>
		/// This function gets the current length for the data element.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The message length.
		/// </returns>
		public virtual int OMgetMsgLen()
		{
			// Returns the current length, which OMclear sets to zero, not the buffer's size.
			return PRO_oData.OMgetCurLen();
		}



		/// <summary>
		/// This function gets the data element that is stored
		/// in <code>OMMessage</code>.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The data byte array.
		/// </returns>
		public virtual byte[] OMgetData()
		{
			return PRO_oData.OMgetData();
		}

		/// <summary>
		/// This function gets the data element as a buffer
		/// that is stored in <code>OMMessage</code>.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <returns>
		/// The data byte buffer.
		/// </returns>
		public virtual OMByteBuffer OMgetBuffer()
		{
			// Returns the live buffer, not a copy, so writes through it change this message.
			return PRO_oData;
		}

		/// <summary>
		/// This function clears the data element of its contents.
		/// Its length and position are both set to zero,
		/// but the size is unchanged.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public virtual void OMclear()
		{
			// Only the length is reset; the message type stays as it was.
			PRO_oData.OMsetCurLen(0);
		}

		/// <summary>
		/// This function marks this message as an OMcancel message.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public virtual void OMcancel()
		{
			// Overwrites any earlier type, including one set by OMsuspend.
			PRO_iType = 19;
		}

		/// <summary>
		/// This function marks this message as an OMsuspend message.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		public virtual void OMsuspend()
		{
			PRO_iType = 20;
		}

		/// <summary>
		/// This function initializes a <code>OMMessage</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		/// <version>6.3.0</version>
		///
		/// <param name="oData">
		/// The data to place in the <code>OMMessage</code> object.
		/// This must be non-null or an error is thrown.
		/// </param>
		///
		/// <param name="bCopy">
		/// If true the <code>OMByteBuffer</code> object referenced
		/// by oData will be copied.
		/// If false the reference will be used instead of creating a new copy.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if oData is null (error 11).
		/// </exception>
		protected internal virtual void initOMMessage(OMByteBuffer oData, bool bCopy)
		{
			if (oData == null)
			{
				throw OMErrors.OMcreate(11, this, "initOMMessage");
			}
			// Resets the type to 14 even when reinitialising a message that had another type.
			PRO_iType = 14;
			if (bCopy)
			{
				PRO_oData = new OMByteBuffer(oData);
			}
			else
			{
				PRO_oData = oData;
			}
		}
	}
}
