using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;

namespace com.prideren.zenberix.om
{
	/// <summary>Provides methods to support the creation of the DotNET implementation
	/// of an client-side virtual circuit.
	/// <p>
	/// <code>OMClientStream</code> is used internally; it is not meant to be used
	/// directly by end users.
	/// </summary>
	/// <seealso cref="OMStream">
	/// </seealso>
	internal class OMClientStream:OMStream
	{
		/// <summary>The Socket to be used when connecting to a client.</summary>
		/// <seealso cref="System.Net.Sockets.Socket">
		/// </seealso>
		protected internal System.Net.Sockets.Socket PRO_oSocket;
		
		/// <summary>Create a new instance of <code>OMClientStream</code> with the
		/// specified stream name and encoding type, and establishes an anonymous
		/// session using the Socket provided.
		/// </summary>
		/// <param name="">oSocket</param> the Socket through which the stream should flow
		/// <param name="">sName</param> the name of the stream
		/// <param name="">iEncoding</param> one of {
		/// <see cref="OMStream.ENCODING_STRINGLINE">ENCODING_STRINGLINE</see>
		/// , 
		/// <see cref="OMStream.ENCODING_XML">ENCODING_XML</see>
		/// ,
		/// or 
		/// <see cref="OMStream.ENCODING_OBINARY">ENCODING_OBINARY</see>
		/// }
		/// <exception cref="OMException">if some parameter is <code>null</code>
		/// , or
		/// one or more parameters is out of range, or if the underlying system can
		/// not deliver the requested Socket</exception>
		public OMClientStream(System.Net.Sockets.Socket oSock, System.String sName, int iEncoding)
		{
			if (oSock == null || sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
			}
			
			// Anonymous session with no authentication name.
			initClientStream(oSock, sName, null, AUTH_TYPE_TCP_ANON, iEncoding);
		}
		
		/// <summary>Create a new instance of <code>OMClientStream</code> with the
		/// specified stream name, authentication name, authentication type and
		/// encoding type, and establishes a session using the Socket provided.
		/// Typically there is <b>no</b> authentication name not authentication
		/// (or authentication) pair of parameters.
		/// </summary>
		/// <param name="">oSocket</param> the Socket through which the stream should flow
		/// <param name="">sName</param> the name of the stream
		/// <param name="">sAuthName</param> the name represented in the requested authentication type
		/// <param name="">iAuthFlag</param> one of {
		/// <see cref="OMStream.AUTH_TYPE_TCP_ANON">AUTH_TYPE_TCP_ANON</see>
		/// ,
		/// <see cref="OMStream.AUTH_TYPE_TCP_CLEARTEXT">AUTH_TYPE_TCP_CLEARTEXT</see>
		/// }
		/// <param name="">iEncoding</param> one of {
		/// <see cref="OMStream.ENCODING_STRINGLINE">ENCODING_STRINGLINE</see>
		/// ,
		/// <see cref="OMStream.ENCODING_XML">ENCODING_XML</see>
		/// ,
		/// or 
		/// <see cref="OMStream.ENCODING_OBINARY">ENCODING_OBINARY</see>
		/// }
		/// <exception cref="OMException">if some parameter is <code>null</code>
		/// , or
		/// one or more parameters is out of range, or if the underlying system can
		/// not deliver the requested Socket</exception>
		public OMClientStream(System.Net.Sockets.Socket oSock, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
		{
			if (oSock == null || sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
			}
			// Cleartext needs an authentication name, anonymous accepts a null one, and any other
			// flag is rejected.
			if (iAuthFlag == AUTH_TYPE_TCP_CLEARTEXT)
			{
				if (sAuthName == null)
				{
					throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
				}
			}
			else if (iAuthFlag != AUTH_TYPE_TCP_ANON)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTSTREAM);
			}
			
			initClientStream(oSock, sName, sAuthName, iAuthFlag, iEncoding);
		}
		
		/// <summary>Create a new instance of <code>OMClientStream</code> with the
		/// specified destination host name, destination port number, stream name
		/// and encoding type, and establishes an anonymous session over a new socket.
		/// </summary>
		/// <param name="">sHostName</param> the destination host name.
		/// <param name="">iPort</param> a positive integer destination port number.
		/// <param name="">sName</param> the name of the stream.
		/// <param name="">iEncoding</param> one of {
		/// <see cref="OMStream.ENCODING_STRINGLINE">ENCODING_STRINGLINE</see>
		/// , 
		/// <see cref="OMStream.ENCODING_XML">ENCODING_XML</see>
		/// ,
		/// or
		/// <see cref="OMStream.ENCODING_OBINARY">ENCODING_OBINARY</see>
		/// }.
		/// <exception cref="OMException">if some parameter is <code>null</code> or one
		/// or more parameters is out of range, or establishment of the new socket
		/// or session fails</exception>
		public OMClientStream(System.String sHostName, int iPort, System.String sName, int iEncoding)
		{
			if (sHostName == null || sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
			}
			// The range is inclusive: 0 and 65535 pass, 65536 fails.
			if (!(iPort >= 0 && iPort <= 65535))
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTSTREAM);
			}
			
			// A null proxy host means a direct connection, so the proxy port of 0 is never used.
			initClientStream(sHostName, iPort, null, 0, sName, null, OMStream.AUTH_TYPE_TCP_ANON, iEncoding);
		}
		
		/// <summary>Create a new instance of <code>OMClientStream</code> with the
		/// specified destination host name, destination port number, stream name,
		/// authentication name, authentication type, and encoding type, and
		/// establishes a session over a new socket.
		/// </summary>
		/// <param name="">sHost</param> the destination host name.
		/// <param name="">iPort</param> a positive integer destination port number.
		/// <param name="">sProxyHost</param> the proxy host name.
		/// <param name="">iProxyPort</param> a positive integer proxy port number.
		/// <param name="">sName</param> the name of the stream.
		/// <param name="">sAuthName</param> the name represented in the requested authentication type.
		/// <param name="">iAuthFlag</param> one of {
		/// <see cref="OMStream.AUTH_TYPE_TCP_ANON">AUTH_TYPE_TCP_ANON</see>
		/// ,
		/// <see cref="OMStream.AUTH_TYPE_TCP_CLEARTEXT">AUTH_TYPE_TCP_CLEARTEXT</see>
		/// }.
		/// <param name="">iEncoding</param> one of {
		/// <see cref="OMStream.ENCODING_STRINGLINE">ENCODING_STRINGLINE</see>
		/// ,
		/// <see cref="OMStream.ENCODING_XML">ENCODING_XML</see>
		/// ,
		/// or 
		/// <see cref="OMStream.ENCODING_OBINARY">ENCODING_OBINARY</see>
		/// }.
		/// <exception cref="OMException">if some parameter is <code>null</code>, or one
		/// or more parameters is out of range, or establishment of the new socket
		/// or session fails.
		/// </exception>
		public OMClientStream(System.String sHostName, int iPort, System.String sProxyHost, int iProxyPort, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
		{
			if (sHostName == null || sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
			}
			if (!(iPort >= 0 && iPort <= 65535))
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTSTREAM);
			}
			// The proxy port is checked only when a proxy host is given.
			if (sProxyHost != null)
			{
				if (!(iProxyPort >= 0 && iProxyPort <= 65535))
				{
					throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTSTREAM);
				}
			}
			if (iAuthFlag == AUTH_TYPE_TCP_CLEARTEXT)
			{
				if (sAuthName == null)
				{
					throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTSTREAM);
				}
			}
			else if (iAuthFlag != AUTH_TYPE_TCP_ANON)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTSTREAM);
			}
			
			initClientStream(sHostName, iPort, sProxyHost, iProxyPort, sName, sAuthName, iAuthFlag, iEncoding);
		}
		
		/// <summary>Close the stream by closing the underlying socket.
		/// </summary>
		/// <exception cref="OMException">if closing the socket fails</exception>
		public override void  OMcloseStream()
		{
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Close();
                    // Clearing the field makes a second close, or a later stop call, do nothing.
                    PRO_oSocket = null;
                }
            }
            catch (System.Net.Sockets.SocketException ex1)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMCLOSESTREAM);
            }
            catch (System.ObjectDisposedException ex2)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMCLOSESTREAM);
            }
		}
		
		/// <summary> Shut down the receiving side of the socket without altering the
		/// sending side.
		/// </summary>
		/// <exception cref="OMException">if the shutdown fails</exception>
		public virtual void  OMstopInput()
		{
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Shutdown(System.Net.Sockets.SocketShutdown.Receive);
                }
            }
            catch (System.Net.Sockets.SocketException ex1)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMSTOPINPUT);
            }
            catch (System.ObjectDisposedException ex2)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMSTOPINPUT);
            }
		}
		
		/// <summary> Shut down the sending side of the socket without altering the
		/// receiving side.
		/// </summary>
		/// <exception cref="OMException">if the shutdown fails</exception>
		public virtual void  OMstopOutput()
		{
            try
            {
                if (PRO_oSocket != null)
                {
                    PRO_oSocket.Shutdown(SocketShutdown.Send);
                }
            }
            catch (System.Net.Sockets.SocketException ex1)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMSTOPOUTPUT);
			}
            catch (System.ObjectDisposedException ex2)
            {
                throw OMErrors.OMcreate(1001, this, METH_OMSTOPOUTPUT);
            }
		}

		/// <summary>All constructors essentially perform the same functionality.
		/// They are provided with a common method to remove duplication of the
		/// same code.  All receive parameter validation before being subsumed by
		/// this method.
		/// </summary>
		/// <seealso cref="OMClientStream(String, int, String, int)">
		/// </seealso>
		/// <seealso cref="OMClientStream(String, int, String, int, String, String, int, int)">
		/// </seealso>
		protected internal virtual void  initClientStream(System.String sHostName, int iPort, System.String sProxyHost, int iProxyPort, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
		{
            try
            {
                // A positive timeout runs the connect on a worker thread; otherwise the connect
                // blocks this thread.
                long lTimeOut = timeOutRequired();
                if (lTimeOut > 0)
                {
                    // A host that timed out earlier is refused at once, with no new connection
                    // attempt.
                    if (OMMisc.OMisInHostsBlackList(sHostName))
                    {
                        throw OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, CTOR_INITCLIENTSTREAM);
                    }

                    CnnctTask cnnctTask = new CnnctTask(sHostName, iPort, sProxyHost, iProxyPort, this);
                    PRO_oSocket = cnnctTask.runTask(lTimeOut);

                    // A null socket with no exception means the task did not deliver one, for
                    // example because it timed out.
                    if (PRO_oSocket == null)
                    {
                        if (cnnctTask.timedOut())
                        {
                            // Only a timeout puts the host on the list; a refused connection does
                            // not.
                            OMMisc.OMaddToHostsBlackList(sHostName);
                        }
                        throw OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, CTOR_INITCLIENTSTREAM);
                    }
                } 
                else
                {
                    PRO_oSocket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    if (sProxyHost != null)
                    {
                        PRO_oSocket.Connect(sProxyHost, iProxyPort);
                        // The tunnel must be set up after the TCP connect to the proxy and before
                        // the streams are built, so the streams carry only target traffic.
                        connectProxy(sHostName, iPort);
                    }
                    else
                    {
                        PRO_oSocket.Connect(sHostName, iPort);
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex1)
            {
                // Closes any partly opened socket before the OMException is thrown.
                extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, CTOR_INITCLIENTSTREAM);
            }
            catch (System.ArgumentNullException ex2)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_INITCLIENTSTREAM);
            }
            catch (System.ArgumentException ex3)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_INITCLIENTSTREAM);
            }
            catch (System.ObjectDisposedException ex4)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, CTOR_INITCLIENTSTREAM);
            }
            catch (System.IO.IOException ex5)
            {
                extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, CTOR_INITCLIENTSTREAM);
			}
			catch (System.Security.SecurityException ex6)
			{
				extinguish();
                throw OMErrors.OMcreate(OMErrors.OM_SECURITY, this, CTOR_INITCLIENTSTREAM);
			}

            // Both paths reach here with PRO_oSocket connected to the target or to the tunnel.
            initClientStream(PRO_oSocket, sName, sAuthName, iAuthFlag, iEncoding);
        }
		
		/// <summary>All constructors essentially perform the same functionality.
		/// They are provided with a common method to remove duplication of the
		/// same code.  All receive parameter validation before being subsumed by
		/// this method.
		/// </summary>
		/// <seealso cref="OMClientStream(Socket, String, int)">
		/// </seealso>
		/// <seealso cref="OMClientStream(Socket, String, String, int, int)">
		/// </seealso>
		protected internal virtual void  initClientStream(System.Net.Sockets.Socket oSock, System.String sName, System.String sAuthName, int iAuthFlag, int iEncoding)
		{
			System.Net.Sockets.NetworkStream oOSR = null;

			// The encoding is checked before the socket is touched, so a bad value throws without
			// closing the socket passed in.
			switch (iEncoding)
			{
			
				case OMStream.ENCODING_STRINGLINE:
				case OMStream.ENCODING_XML: 
				case OMStream.ENCODING_OBINARY: 
					break;
				
				default: 
					throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_INITCLIENTSTREAM);
				
			}

			initEncoding(iEncoding);
			
			try 
			{
				PRO_oSocket = oSock;
				// The reader and the writer share one NetworkStream over the socket.
				oOSR = new System.Net.Sockets.NetworkStream(PRO_oSocket);
				OMsetName(sName);
				initOMRawStream(new System.IO.StreamReader(oOSR), new System.IO.StreamWriter(oOSR));
				
				// Needs a connected IP socket; both endpoints are recorded.
				setAddresses((System.Net.IPEndPoint)PRO_oSocket.LocalEndPoint, (System.Net.IPEndPoint)PRO_oSocket.RemoteEndPoint);
				
				if (iAuthFlag == OMStream.AUTH_TYPE_TCP_CLEARTEXT)
				{
					// Binary encoding uses the NoLoc calls and the others use the message calls;
					// the handshake is one request followed by one response.
					if (iEncoding == OMStream.ENCODING_OBINARY)
					{
						putMsgNoLoc(OMMisc.OMcreateAuthRequest(sAuthName));
						if (!OMMisc.OMverifyAuthResponse(getMsgNoLoc()))
						{
							// Thrown inside the try, so the OMException catch below closes the
							// socket first.
							throw OMErrors.OMcreate(OMErrors.OM_HSHAKECORRUPT, this, CTOR_INITCLIENTSTREAM);
						}
					}
					else
					{
						OMputMessage(OMMisc.OMcreateAuthRequest(sAuthName));
						if (!OMMisc.OMverifyAuthResponse(OMgetMessage()))
						{
							throw OMErrors.OMcreate(OMErrors.OM_HSHAKECORRUPT, this, CTOR_INITCLIENTSTREAM);
						}
					}
				}
			}
			catch (System.ArgumentException e)
			{
				extinguish();
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTSTREAM);
			}
			catch (System.IO.IOException e)
			{
				extinguish();
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTSTREAM);
			}
			catch (OMException e)
			{
				// The OMException is thrown again after cleanup, so the caller sees the original
				// code.
				extinguish();
				throw e;
			}
		}
		
		/// <summary>
        /// Connect to the specified host using an http proxy.  The socket must
		/// already be open on the proxy host/port pair before calling this method.
        /// </summary>
        /// <param name="sHost">the ultimate target host</param>
		/// <param name="iPort">the ultimate target port</param>
		/// <exception cref="System.IO.IOException">
		/// if the proxy refuses the connection or the underlying streams fail</exception>
		protected internal void  connectProxy(System.String sHost, int iPort)
		{
			OMHttp oHttp = new OMHttp();
			// Starts at 128 bytes and grows by 128 each time it fills: 128, 256, 384 and so on.
			OMByteBuffer o10kbuf = new OMByteBuffer(128); // Start with 128 and grow if needed
			System.String sHelo = oHttp.OMgetProxyRqHdr(sHost, iPort);

            System.IO.Stream outputStream = new System.Net.Sockets.NetworkStream(PRO_oSocket);
            // One byte per char; the cast keeps only the low 8 bits of each char.
            byte[] heloData = new byte[sHelo.Length];
            
            for(int i = 0, len = sHelo.Length; i < len; i++)
			{
                heloData[i]=(byte) sHelo[i];
            }

            outputStream.Write(heloData, 0, heloData.Length);

			int curLen, physLen, iNumBytes; 
			System.String sContent, sVal;
			
            do
			{
				curLen = o10kbuf.OMgetCurLen();
				physLen = o10kbuf.OMgetPhysLen();

                if(curLen == physLen)
				{
					o10kbuf.OMgrow(128);
					physLen = o10kbuf.OMgetPhysLen();
				}

    			iNumBytes = outputStream.Read(o10kbuf.OMgetData(), curLen, physLen - curLen);

				// Read returns 0 when the proxy closes the connection, and that counts as failure.
				if(iNumBytes <= 0)
				{
					throw new IOException();
				}

				o10kbuf.OMsetCurLen((curLen + iNumBytes));

				sContent = o10kbuf.OMgetDataString();

				// Once the full reply is accepted, the socket carries the target's traffic.
				if (oHttp.OMcheckProxyRp(sContent) == true)
				{
					return ;
				}

				sVal = oHttp.OMgetCode();

			}
			while(sVal == null || sVal.CompareTo("200") == 0);

			// Any status other than "200" means the proxy refused the tunnel.
			throw new System.IO.IOException();
        }

		/// <summary>This is an internal method that attempts to free the side effects of a
		/// constructor when an exception is thrown from inside the constructor.
		/// It simply calls close and returns no relevant code to the constructor,
		/// which should have the OMException to throw. The overhead of wasting
		/// a level of the stack and reduced clarity in the constructor is worth it
		/// in many cases.
		/// </summary>
		protected internal virtual void  extinguish()
		{
			try
			{
				// Failures are swallowed so that the constructor's own OMException is what
				// propagates.
				OMcloseStream();
			}
			catch (System.Exception ex)
			{
				return ;
			}
		}
	}
	
}
