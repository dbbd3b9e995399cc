/*
 * Turns an accepted socket into a server-side TLS stream: it loads the server certificate from
 * sCertFile, runs the handshake, then sets up encoding and the raw reader/writer. For auth flags 7
 * and 8, the client's first message is checked against the allowed names and answered with a
 * positive or negative auth response. Failures close the stream, and OM errors are rethrown with
 * code 1011 appended.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace com.prideren.zenberix.om {
internal class OMSslServerStream : OMServerStream {
    protected internal X509Certificate PRO_oCert;
    /// <summary>
    /// Uses flag 9 with no names, so no auth exchange follows the handshake.
    /// </summary>
    public OMSslServerStream(Socket oSock,string sName,string sCertFile,int iEncoding) {
        if (oSock == null) {
 {
                throw OMErrors.OMcreate(11,this,"OMSslServerStream");
            }
        }
        this.initSslServerStream(oSock,null,sName,9,sCertFile,iEncoding);
    }
    public OMSslServerStream(Socket oSock,string[] asAuthNames,string sName,int iAuthFlag,string sCertFile,int iEncoding) {
        if (sName == null) {
 {
                throw OMErrors.OMcreate(11,this,"OMSslServerStream");
            }
        }
        // Flags 7 and 8 need at least one allowed name, flag 9 needs none, and any other flag is
        // rejected with code 6.
        if ((iAuthFlag == 7) || (iAuthFlag == 8)) {
            if ((asAuthNames == null) || (asAuthNames.Length == 0)) {
 {
                    throw OMErrors.OMcreate(11,this,"OMSslServerStream");
                }
            }
        }
        else if (iAuthFlag != 9) {
 {
                throw OMErrors.OMcreate(6,this,"OMSslServerStream");
            }
        }
        this.initSslServerStream(oSock,asAuthNames,sName,iAuthFlag,sCertFile,iEncoding);
    }
///<summary>
///<para>Initialize the SSL server stream.</para>
///</summary>
    protected internal virtual void initSslServerStream(Socket oSock,string[] asAuthNames,string sName,int iAuthFlag,string sCertFile,int iEncoding) {
        SslStream oStrm=null;
        string[] hostNames=null;
        try {
            this.PRO_oSocket=oSock;
            this.PRO_oCert=new X509Certificate2(sCertFile,"",X509KeyStorageFlags.UserKeySet);
            // No validation callback is given, and AuthenticateAsServer is called without asking
            // for a client certificate.
            oStrm=new SslStream(new NetworkStream(this.PRO_oSocket),false);
            oStrm.AuthenticateAsServer(this.PRO_oCert);
            this.OMsetName(sName);
            if ((iEncoding != 1) && (iEncoding != 2) && (iEncoding != 3)) {
 {
                    throw OMErrors.OMcreate(6,this,"initServerStream");
                }
            }
            this.initEncoding(iEncoding);
            this.initOMRawStream(new StreamReader(oStrm),new StreamWriter(oStrm));
            setAddresses((IPEndPoint)(this.PRO_oSocket.LocalEndPoint),(IPEndPoint)(this.PRO_oSocket.RemoteEndPoint));
            int iPort=((IPEndPoint)(this.PRO_oSocket.LocalEndPoint)).Port;
            if (iAuthFlag != 9) {
                // Flag 8 appends this host's name and address, each with the local port. Example:
                // names {a, b} on port 5000 give {a, b, hostname:5000, address:5000}.
                if (iAuthFlag == 8) {
                    int i,iLen;
                    iLen=asAuthNames.Length;
                    hostNames=new string[iLen + 2];
                    for (i=0;i < iLen;++i) {
                        hostNames[i]=asAuthNames[i];
                    }
                    hostNames[iLen]=OMMisc.OMgetHostName() + ":" + iPort.ToString();
                    hostNames[iLen + 1]=OMMisc.OMgetHostAddress() + ":" + iPort.ToString();
                }
                else if (iAuthFlag == 7) {
                    hostNames=asAuthNames;
                }
                if (OMMisc.OMverifyAuthRequest(OMgetMessage(),hostNames)) {
                    OMputMessage(OMMisc.OMcreateAuthResponse(true));
                }
                else {
                    OMputMessage(OMMisc.OMcreateAuthResponse(false));
                    extinguish();
 {
                        throw OMErrors.OMcreate(1002,this,"initSslServerStream");
                    }
                }
            }
        }
        catch (ArgumentException){
            extinguish();
            throw OMErrors.OMcreate(1001,this,"initSslServerStream");
        }
        catch (IOException){
            extinguish();
            throw OMErrors.OMcreate(1001,this,"initSslServerStream");
        }
        catch (OMException oe) {
            // On an auth failure, a negative response is sent before closing, provided the socket
            // is still set.
            if (oe.OMgetFirstError() == 1002 && this.PRO_oSocket != null) {
                OMputMessage(OMMisc.OMcreateAuthResponse(false));
            }
            extinguish();
 {
                throw OMErrors.OMappend(oe,1011,this,"initSslServerStream");
            }
        }
    }
}
}
