/*
 * Carries whole messages over UDP, one message per datagram, each prefixed with a 4-byte length.
 * OMputMessage builds the datagram in a reusable buffer and sends it. OMgetMessage receives one
 * datagram, checks the prefix against the bytes received and copies the message into a new buffer.
 * Both update the OMStreamMeters counters, and PRO_iType stops a decoder from sending and an
 * encoder from receiving.
 */
using System;

namespace com.prideren.zenberix.om{
	using System.Net;
	using System.Net.Sockets;

	class OMPacketStream : OMPrimal
	{
		public OMPacketStream() {
			initOMPacketStream();
		}

		public virtual string OMgetName() {
			return PRO_sName;
		}

		public virtual void OMsetName(string sName) {
			PRO_sName = sName;
		}

		public virtual OMStreamMeters OMgetMeters() {
			return PRO_oMeters;
		}

		public virtual void OMresetMeters() {
			PRO_oMeters.OMreset();
		}

		public virtual void OMsetPacketStream(UdpClient oSocket) {
			if(oSocket == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMsetPacketStream");
			}
			PRO_oDatagramSocket = oSocket;
		}

		/// <summary>
		/// Accepts only the three stream type constants; any other value raises
		/// OM_INVALID_PARAMETER.
		/// </summary>
		public virtual void OMsetType(int iType) {
			if((iType != OMxmlStream.OM_ENCODER_DECODER) && (iType != OMxmlStream.OM_ENCODER)
				&& (iType != OMxmlStream.OM_DECODER)) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMsetType");
			}
		}

		/// <summary>
		/// Messages over MAX_DATAGRAM_LEN are refused before any bytes are built.
		/// </summary>
		public virtual void OMputMessage(OMMessage oMsg) {
			int iMsgLen = 0;
			byte[] ayLenBuf = null;
			if(PRO_oDatagramSocket == null || oMsg == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMputMessage");
			}
			if(oMsg.OMgetMsgLen() > MAX_DATAGRAM_LEN) {
				throw OMErrors.OMcreate(
					OMErrors.OM_MESSAGE_TOO_LARGE, 
					this, 
					"OMputMessage");
			}
			if(PRO_iType == OMxmlStream.OM_DECODER) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMputMessage");
			}
			if(oMsg == null){
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMputMessage");
			}
			iMsgLen = oMsg.OMgetMsgLen();
			ayLenBuf = OMMisc.OMconvertIntToBytes(iMsgLen);
			// The shared buffer is reset on each call, so the datagram holds only the prefix and
			// this message.
			PRO_oBuffer.OMreset();
			PRO_oBuffer.OMappend(ayLenBuf);
			PRO_oBuffer.OMappend(oMsg.OMgetBuffer());
			try {
				PRO_oDatagramSocket.Send(PRO_oBuffer.OMgetData(), PRO_oBuffer.OMgetCurLen());
			} catch(ArgumentException) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMputMessage");
			} catch(ObjectDisposedException) {
			} catch(InvalidOperationException) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INCORRECT_STREAM_ID,
					this,
					"OMputMessage");
			} catch(SocketException) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INCORRECT_STREAM_ID,
					this,
					"OMputMessage");
			}
			// Logical meters count the message alone, while physical meters include the prefix; a
			// 100-byte message records 100 and 104.
			if(iMsgLen > PRO_oMeters.OMgetLargestLogicalSent()) {
				PRO_oMeters.OMsetLargestLogicalSent(iMsgLen);
			}
			if(PRO_oBuffer.OMgetCurLen() > PRO_oMeters.OMgetLargestPhysicalSent()) {
				PRO_oMeters.OMsetLargestPhysicalSent(PRO_oBuffer.OMgetCurLen());
			}
			PRO_oMeters.OMincBytesSent((long) PRO_oBuffer.OMgetCurLen());
			PRO_oMeters.OMincLogicalWrites();
			PRO_oMeters.OMincPhysicalWrites();
		}

		public virtual UdpClient OMgetPacketStream() {
			return PRO_oDatagramSocket;
		}

		/// <summary>
		/// Blocks in Receive until a datagram arrives from any sender.
		/// </summary>
		public virtual OMMessage OMgetMessage() {
			long lMsgLen = 0;
			byte[] ayLenBuf = null;
			OMMessage oMsg = null;
			if(PRO_oDatagramSocket == null) {
				throw OMErrors.OMcreate(
					OMErrors.OM_NULL_DATA_STRUCTURE, 
					this, 
					"OMgetMessage");
			}
			if(PRO_iType == OMxmlStream.OM_ENCODER) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER, 
					this, 
					"OMgetMessage");
			}
			PRO_oBuffer.OMreset();
			try {
				PRO_oBuffer.OMgetData();
				IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
				PRO_oBuffer.OMappend(PRO_oDatagramSocket.Receive(ref endPoint));
			} catch(System.IO.IOException) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INCORRECT_STREAM_ID,
					this,
					"OMgetMessage");
			}
			if(PRO_oBuffer.OMgetData().Length < 4) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_DATA,
					this,
					"OMgetMessage");
			}
			// The first 4 bytes give the message length. It must be positive, no more than
			// MAX_DATAGRAM_LEN, and fit in the data after the prefix; each failed check raises its
			// own error.
			ayLenBuf = new byte[4];
			Array.Copy(PRO_oBuffer.OMgetData(), 0, ayLenBuf, 0, 4);
			lMsgLen = OMMisc.OMconvertBytesToUInt(ayLenBuf);
			if(lMsgLen <= 0) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_PARAMETER,
					this,
					"OMgetMessage");
			}
			if(lMsgLen > MAX_DATAGRAM_LEN) {
				throw OMErrors.OMcreate(
					OMErrors.OM_MESSAGE_TOO_LARGE, 
					this, 
					"OMgetMessage");
			}
			if(lMsgLen > PRO_oBuffer.OMgetData().Length - 4) {
				throw OMErrors.OMcreate(
					OMErrors.OM_INVALID_DATA,
					this,
					"OMgetMessage");
			}
			if(lMsgLen > PRO_oMeters.OMgetLargestLogicalRcvd()) {
				PRO_oMeters.OMsetLargestLogicalRcvd(lMsgLen);
			}
			try {
				// Copies the message bytes that follow the 4-byte prefix into a buffer sized to
				// the message.
				OMByteBuffer oBuf = new OMByteBuffer((Int32)lMsgLen);
				oBuf.OMappend(PRO_oBuffer.OMgetData(), (Int32)lMsgLen, 4);
				oMsg = new OMMessage(oBuf, false);
			} catch(OMException) {
				throw OMErrors.OMcreate(
					OMErrors.OM_PARSE_ERROR,
					this,
					"OMgetMessage");
			}
			PRO_oMeters.OMincLogicalReads();
			PRO_oMeters.OMincPhysicalReads();
			// Bytes received count the prefix as well as the message.
			PRO_oMeters.OMincBytesRecv(4 + (int)lMsgLen);
			return oMsg;
		}

		protected internal virtual void initOMPacketStream() {
			PRO_oMeters = new OMStreamMeters();
			// Sized for the largest allowed message plus its prefix.
			PRO_oBuffer = new OMByteBuffer(4 + MAX_DATAGRAM_LEN);
		}

		public static int MAX_DATAGRAM_LEN = 32768;
		protected internal UdpClient PRO_oDatagramSocket;
		protected internal OMStreamMeters PRO_oMeters;
		protected internal OMByteBuffer PRO_oBuffer;
		protected internal int PRO_iType;
		protected internal string PRO_sName;
	}
}
