using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Server stream for a TCP tunnel. Outgoing frames get an HTTP tunnel header prefix, and
	/// incoming bytes are scanned until a tunnel request header is recognised. Both constructors
	/// pass 1 as the final base argument.
	/// </summary>
	internal class OMTnlServerStream:OMServerStream
	{
		
		/*
		*	OMTnlServerStream
		*
		*	OMTnlServerStream encapsultaes the tasks involved with receiving and
		*	processing ZENBERIX messages from a TCP tunneling socket.
		*
		*/
		
		/*
		* Class Variables
		*/
		/// <summary>The maximum size of the header</summary>
		protected internal const int HTTP_TUNNEL_HEADER_MAX_LEN = 4096;
		/// <summary>Codes used in claculating how many bytes are in a message.  Server means the lenght is based on the server's header.</summary>
		protected internal const int HTTP_TYPE_SERVER = 1;
		protected internal const int HTTP_TYPE_CLIENT = 2;
		protected internal OMByteBuffer PRO_oBuffer; // Memory for temporary dynamic buffers
		internal OMHttp PRO_oHttpHdr; // Encoding commands
		protected internal byte[] PRO_ayHttpTnlHeader; // Byte array version of the HttpTnl header
		protected internal bool PRO_bFirst;
		/*
		* Constructors
		*/
		public OMTnlServerStream(Socket oSock, System.String sName):base(oSock, sName, 1)
		{
		}
		
		/// <summary>OMTnlServerStream Constructor</summary>
		public OMTnlServerStream(Socket oSock, System.String[] asAuthNames, System.String sName, int iAuthFlag):base(oSock, asAuthNames, sName, iAuthFlag, 1)
		{
		}
		
		/*
		* Abstract Methods
		*/
		/// <summary>
		/// wrapMessage() - This method takes a message that is being sent to a client and adds any information
		/// need by the protocol (length, command, escaping, signature, etc).
		/// </summary>
		protected internal override OMByteBuffer wrapMessage(OMMessage oMsg)
		{
			
			OMByteBuffer oRetFrame; // Returning framed message
			
			// Add the http tunnel header onto the message
			// Header only passed on the first message for speed
			OMByteBuffer oFrame; // Frame for a message
			System.String sHeader; // HTTP tunneling header
			
			sHeader = null;
			// Only the first frame written carries the header; later frames get an empty prefix.
			// PRO_bFirst starts true in initServerStream.
			if (PRO_bFirst == true)
			{
				sHeader = PRO_oHttpHdr.OMgetRpHdr();
				PRO_bFirst = false;
			}
			else
			{
				sHeader = "";
			}
			
			// Frame the message
			oFrame = base.wrapMessage(oMsg);
			
			// Tack the Http Tunnel header onto the
			// front of the message just sent
			oRetFrame = new OMByteBuffer();
			oRetFrame.OMappend(sHeader);
			oRetFrame.OMappend(oFrame);
			
			return oRetFrame;
		}
		
		
		/// <summary>unwrapMessage() - This method removes the frame surrounding a message.</summary>
		protected internal override OMByteBuffer unwrapMessage()
		{
			
			// This is a little more complicated in order to strip this stuff off, need to bang on the message
			bool bFoundHeader;
			bFoundHeader = false;
			PRO_oBuffer.OMreset();
			// The candidate header grows one byte at a time and is checked after each byte.
			// Starting at 1, at most 4095 bytes are tried. End of data returns null.
			for (int cnt = 1; cnt < PRO_ayHeader.Length; cnt++)
			{
				// Read in the first byte
				if (OMreadBuffered(PRO_ayHeader, 1) == false)
				{
					return null;
				}
				
				PRO_oBuffer.OMappend(PRO_ayHeader, 1);
				// Check the tunnel header
				if (PRO_oHttpHdr.OMcheckRq(PRO_oBuffer.OMgetDataString()))
				{
					bFoundHeader = true;
					break;
				}
			} // End of for cnt
			// No recognised header within that limit is a state error, not end of data.
			if (bFoundHeader == false)
			{
				throw OMErrors.OMcreate(OMErrors.ERROR_BAD_STATE, this, "unwrapMessage");
			}
			
			// If we're here, it worked.  Unwrap the message normally
			return base.unwrapMessage();
		}
		
		/// <summary> initServerStream() - This performs the allocations required for a server stream and also calls
		/// the base init.
		/// </summary>
		protected internal override void  initServerStream(Socket oSock, System.String[] asAuthNames, System.String sName, int iAuthFlag, int iEncoding)
		{
			
			// Initialize the object
			PRO_ayHeader = new byte[HTTP_TUNNEL_HEADER_MAX_LEN];
			// Sized to the header limit, so the longest candidate header fits.
			PRO_oBuffer = new OMByteBuffer(HTTP_TUNNEL_HEADER_MAX_LEN);
			PRO_bFirst = true;
			PRO_oHttpHdr = new OMHttp();
			
			base.initServerStream(oSock, asAuthNames, sName, iAuthFlag, iEncoding);
			
		}
	}
}
