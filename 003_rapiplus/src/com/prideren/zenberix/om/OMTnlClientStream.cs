using System;
using System.Net.Sockets;

namespace com.prideren.zenberix.om{
	/// <summary>
	/// <p><strong> Summary: </strong>
	/// * +++++++++++++++++++
	/// * OMTnlClientStream
	/// * +++++++++++++++++++
	/// *
	/// * The OMTnlClientStream class extends OMClientStream to provide Http tunnel client
	/// * Functionality.  OMClientStream object provides a mechanism for OMDE entities to establish
	/// * connections and exchange messages with peer OMServerStream objects byte wrapping.
	/// </p>
	/// <p><strong> Description: </strong>
	/// * Outgoing messages are prefixed with an http request header.  The first
	/// * incoming data is scanned for the http response header before messages are read.
	/// </p>
	/// </summary>
	/// <seealso cref="OMClientStream">
	/// </seealso>
	/// <seealso cref="OMByteBuffer">
	/// </seealso>
	/// <seealso cref="OMErrors">
	/// </seealso>
	internal class OMTnlClientStream:OMClientStream
	{
		
		///
		// Constants and Fields
		//
		protected internal const int HTTP_TUNNEL_HEADER_MAX_LEN = 4096;
		protected internal const int HTTP_TUNNEL_HEADER_MIN_LEN = 18;
		protected internal const int HTTP_TYPE_SERVER = 1;
		protected internal const int HTTP_TYPE_CLIENT = 2;
		/// <summary>
		/// Field initializers run before the base constructor, so values set by initClientStream
		/// during base construction are not reset by these defaults.
		/// </summary>
		protected internal OMByteBuffer PRO_oBuffer = null;
		internal OMHttp PRO_oHttpHdr = null;
		protected internal byte[] PRO_ayHttpTnlHeader = null;
		protected internal bool PRO_bFirst;

		
		
		/// <summary> OMTnlClientStream - A communication object for OMDE clients.</summary>
		/// <param name="oSock">- client-side communication socket</param>
		/// <param name="sName">- user friendly name for stream</param>
		public OMTnlClientStream(System.Net.Sockets.Socket oSock, System.String sName):base(oSock, sName, 1)
		{
		}
		
		/// <summary> OMTnlClientStream - A communication object for OMDE Authenticating clients.</summary>
		/// <param name="oSock">- client-side communication socket</param>
		/// <param name="sName">- user friendly name for stream</param>
		/// <param name="sAuthName">- authorized tcp stream service
		/// </param>
		/// <param name="iAuthFlag">- flag to be used in auth response message
		/// </param>
		public OMTnlClientStream(System.Net.Sockets.Socket oSock, System.String sName, System.String sAuthName, int iAuthFlag):base(oSock, sName, sAuthName, iAuthFlag, 1)
		{
		}
		
		/// <summary> OMTnlClientStream - A communication object for OMDE clients.</summary>
		/// <param name="sHostName">- name of the host to connect to.</param>
		/// <param name="iPort">- port number of the peer listenning for incomming connections.</param>
		/// <param name="sName">- user footly name for stream
		/// </param>
		/// <throws>  OMException CODE_OP_FAILED if connection fails. </throws>
		public OMTnlClientStream(System.String sHostName, int iPort, System.String sName):base(sHostName, iPort, sName, 1)
		{
		}
		
		/// <summary> OMTnlClientStream - A communication object for OMDE Authenticating Clients.</summary>
		/// <param name="sHostName">- name of the host to connect to.</param>
		/// <param name="iPort">- port number of the peer listenning for incomming connections.
		/// </param>
		/// <param name="sName">- user footly name for stream
		/// </param>
		/// <param name="sAuthName">- authorized tcp stream service
		/// </param>
		/// <param name="iAuthFlag">- flag to be used in auth response message
		/// </param>
		/// <throws>  OMException CODE_OP_FAILED if connection fails. </throws>
		public OMTnlClientStream(System.String sHostName, int iPort, System.String sName, System.String sAuthName, System.Int32 iAuthFlag):base(sHostName, iPort, null, 0, sName, sAuthName, iAuthFlag, 1)
		{
		}

		/// <param name="oMsg">- message to be wrapped
		/// </param>
		/// <returns> byte wrapped message
		/// </returns>
		/// <summary> *
		/// * @internal
		/// </summary>
		protected internal override OMByteBuffer wrapMessage(OMMessage oMsg)
		{
			OMByteBuffer oBuf = null;
			System.String sHdr = null;
			
			
			// PRO_bFirst is cleared only by unwrapMessage, so the peer is set on every send until
			// the first read.
			if (PRO_bFirst)
			{
				PRO_oHttpHdr.OMsetPeer(PRO_oMeters.OMgetPeerAddress().OMgetHost() + ":" + PRO_oMeters.OMgetPeerAddress().OMgetPort());
			}
			oBuf = base.wrapMessage(oMsg);
			// The header length describes the base-wrapped bytes, so the base wrap must happen
			// before the header is built and placed in front.
			sHdr = PRO_oHttpHdr.OMgetRqHdr(oBuf.OMgetCurLen());
			OMByteBuffer oNewBuf = new OMByteBuffer();
			oNewBuf.OMappend(sHdr);
			oNewBuf.OMappend(oBuf);
			return oNewBuf;
		}
		
		
		/// <summary> * unwrapMessage -
		/// * @internal
		/// </summary>
		/// <returns> 
		/// </returns>
		protected internal override OMByteBuffer unwrapMessage()
		{
			bool yRet = false;
			PRO_oBuffer.OMreset();
			if (PRO_bFirst)
			{
				// The response header is scanned one byte at a time so that no message bytes after
				// it are consumed, capped at HTTP_TUNNEL_HEADER_MAX_LEN - 1 = 4095 bytes.
				for (int i = 1; i < PRO_ayHeader.Length; i++)
				{
					if (!OMreadBuffered(PRO_ayHeader, 1))
					{
						// PRO_bFirst is still true here, so the next call restarts the scan from
						// an empty buffer.
						return null;
					}
					PRO_oBuffer.OMappend(PRO_ayHeader, 1);
					if (PRO_oHttpHdr.OMcheckRp(PRO_oBuffer.OMgetDataString()))
					{
						yRet = true;
						break;
					}
				}
				// This is cleared even when no header matched. The code 6 below is thrown once,
				// and later reads skip the scan.
				PRO_bFirst = false;
			}
			else
			{
				yRet = true;
			}
			if (yRet)
			{
				return base.unwrapMessage();
			}
			else
			{
				throw OMErrors.OMcreate(6, this, "unwrapMessage");
			}
		}
		
		/// <summary>
		/// * @internal
		/// * Initializes OMClientStream instance using a Socket instance.
		/// </summary>
		/// <param name="oSock">- client-side communication socket</param>
		/// <param name="sName">- user friendly name for stream</param>
		/// <param name="sAuthName">- authorized tcp stream service
		/// </param>
		/// <param name="iAuthFlag">- flag to be used in auth response message
		/// 
		/// </param>
		protected internal override void  initClientStream(System.Net.Sockets.Socket oSock, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
		{
			// This sizes PRO_ayHeader to the tunnel maximum, which bounds the first-read header
			// scan.
			PRO_ayHeader = new byte[HTTP_TUNNEL_HEADER_MAX_LEN];
			PRO_oBuffer = new OMByteBuffer(HTTP_TUNNEL_HEADER_MAX_LEN);
			PRO_oHttpHdr= new OMHttp();
			PRO_bFirst = true;
			base.initClientStream(oSock, sName, sAuthName, iAuthFlag, iEncoding);
		}
		
		
		
		
	}
}
