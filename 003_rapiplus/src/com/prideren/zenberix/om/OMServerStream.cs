/*
 * Wraps an accepted server-side socket as an OM stream. The constructors check their arguments and
 * then call initServerStream. It opens a network stream on the socket, sets the encoding and raw
 * reader and writer, and records the local and remote endpoints. When authentication is requested,
 * it reads the first message from the peer and checks it against the allowed authority names. It
 * then answers with a positive or negative auth response. Any failure during setup closes the
 * socket and is rethrown as an OM error.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace com.prideren.zenberix.om {
	internal class OMServerStream : OMStream {
		protected internal Socket PRO_oSocket;

		/// <summary>
		/// Accepts a socket with no authentication; a null socket is rejected here, before any
		/// setup.
		/// </summary>
		public OMServerStream(Socket oSock ,String sName ,int iEncoding) {
			if (oSock == null) {
				throw OMErrors.OMcreate(OMErrors.OM_BAD_ARG, this, "OMServerStream");
			}
			initServerStream(oSock, null, sName, OMTags.OM_AUTH_FLAG_NONE, iEncoding);
		}

		public OMServerStream(Socket oSock, String[] asAuthNames ,String sName ,int iAuthFlag ,int iEncoding) {
			if (sName == null) {
				throw OMErrors.OMcreate(OMErrors.OM_BAD_ARG, this, "OMServerStream");
			}
			// An auth mode that requires names must be given at least one; any mode other than the
			// three known flags is rejected.
			if (iAuthFlag == OMTags.OM_AUTH_FLAG_YES || iAuthFlag == OMTags.OM_AUTH_FLAG_YES_EXT) {
				if (asAuthNames == null || asAuthNames.Length == 0) {
					throw OMErrors.OMcreate(OMErrors.OM_BAD_ARG, this, "OMServerStream");
				}
			}
			else if (iAuthFlag != OMTags.OM_AUTH_FLAG_NONE) {
				throw OMErrors.OMcreate(6, this, "OMServerStream");
			}

			initServerStream(oSock, asAuthNames, sName, iAuthFlag, iEncoding);
		}

		/// <summary>
		/// Lets subclasses build the object first and call initServerStream themselves.
		/// </summary>
		protected internal OMServerStream() {
		}
		

		public Socket getSocket() {
			return PRO_oSocket;
		}

		/// <summary>
		/// Nulling the socket after closing makes a second close a no-op.
		/// </summary>
		public override void OMcloseStream() {
			try {
				if (PRO_oSocket != null) {
					PRO_oSocket.Close();
					PRO_oSocket = null;
				}
			}
			catch (System.IO.IOException) {
				throw OMErrors.OMcreate(OMErrors.OM_IO_ERROR, this, "OMcloseStream");
			}
		}

		protected internal virtual void initServerStream(Socket oSock, String[] asAuthNames, String sName, int iAuthFlag, int iEncoding) {
			NetworkStream oTCPStream = null;
			string[] authorities = null;
			IPEndPoint oEndPoint = null;

			try {
				PRO_oSocket = oSock;
				oTCPStream = new NetworkStream(PRO_oSocket);
				OMsetName(sName);
				// Only XML, ZLC and ZL encodings are accepted; the check runs before any data is
				// exchanged.
				if (iEncoding != OMEncoding.OM_ENCODE_XML && iEncoding != OMEncoding.OM_ENCODE_ZLC && iEncoding != OMEncoding.OM_ENCODE_ZL) {
					throw OMErrors.OMcreate(6, this, "initServerStream");
				}

				initEncoding(iEncoding);
				initOMRawStream(new StreamReader(oTCPStream), new StreamWriter(oTCPStream));
				setAddresses((IPEndPoint) PRO_oSocket.LocalEndPoint, (IPEndPoint) PRO_oSocket.RemoteEndPoint);

				oEndPoint = (IPEndPoint) PRO_oSocket.LocalEndPoint;
				int iPort = oEndPoint.Port;
				if (iAuthFlag != OMTags.OM_AUTH_FLAG_NONE) {
					if (iAuthFlag == OMTags.OM_AUTH_FLAG_YES_EXT) {
						int iLen = asAuthNames.Length;
						// Extended auth also accepts this host's name and addresses with the local
						// port. Example: two given names and port 5000 give five entries, with the
						// last three being host name:5000, endpoint address:5000 and host
						// address:5000.
						authorities = new string[iLen + 3];
						for (int i = 0; i < iLen; i++) {
							authorities[i] = asAuthNames[i];
						}
						authorities[iLen] = OMMisc.OMgetHostName() + ":" + iPort;
						authorities[iLen + 1] = oEndPoint.Address.ToString() + ":" + iPort;
						authorities[iLen + 2] = OMMisc.OMgetHostAddress() + ":" + iPort;
					}
					else if (iAuthFlag == OMTags.OM_AUTH_FLAG_YES) {
						authorities = asAuthNames;
					}

					// The handshake needs the peer's first message to be an auth request; the
					// reply is sent before the constructor returns.
					if (OMMisc.OMverifyAuthRequest(OMgetMessage(), authorities)) {
						OMputMessage(OMMisc.OMcreateAuthResponse(true));
					}
					else {
						OMputMessage(OMMisc.OMcreateAuthResponse(false));
						// Closing here nulls PRO_oSocket, so the OMException handler below sees
						// null and does not send a second negative reply.
						extinguish();
						throw OMErrors.OMcreate(OMErrors.OM_AUTH_FAILED, this, "initServerStream");
					}
				}
			}
			catch (System.ArgumentException) {
				extinguish();
				throw OMErrors.OMcreate(OMErrors.OM_IO_ERROR, this, "initServerStream");
			}
			catch (System.IO.IOException) {
				extinguish();
				throw OMErrors.OMcreate(OMErrors.OM_IO_ERROR, this, "initServerStream");
			}
			catch (OMException oEx) {
				// For an auth failure raised elsewhere with the socket still open, the peer is
				// told it was rejected before the stream is closed.
				if (oEx.OMgetFirstError() == OMErrors.OM_AUTH_FAILED && PRO_oSocket != null) {
					OMputMessage(OMMisc.OMcreateAuthResponse(false));
				}
				extinguish();
				throw OMErrors.OMappend(oEx, 1011, this, "initServerStream");
			}
		}

		/// <summary>
		/// Closes without letting close errors hide the error that caused the cleanup.
		/// </summary>
		protected internal virtual void extinguish() {
			try {
				OMcloseStream();
			}
			catch (System.Exception) {
			}
		}
	}
}
