/*
 * Opens a client TLS connection. A TCP socket is connected to the host, either directly or through
 * a proxy. An optional client certificate is loaded, and the socket is wrapped in an SslStream
 * whose server certificate is judged by validate against the names in PRO_sSubject. After the
 * handshake the encoding and raw reader/writer are set up, and for auth flag 6 an auth request is
 * exchanged. When timeOutRequired gives a positive value, socket creation runs on a background
 * SslCnnctTask thread; hosts whose connect timed out are blacklisted and refused on later
 * attempts. createSocket must fill PRO_oSocket and PRO_oCerts before initSslClientStream reads
 * them.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace com.prideren.zenberix.om {
internal class OMSslClientStream : OMStream {
    /// <summary>
    /// Assigned by the constructor from createSocket, either inline or via SslCnnctTask.
    /// OMcloseStream sets it back to null, so later close and shutdown calls on a closed stream do
    /// nothing.
    /// </summary>
    protected internal Socket PRO_oSocket;
    /// <summary>
    /// Created by createSocket even when no certificate file is given, in which case it is empty;
    /// it is handed to AuthenticateAsClient as the client certificates.
    /// </summary>
    protected internal X509CertificateCollection PRO_oCerts;
    /// <summary>
    /// Comma-separated list of acceptable server names; the whole string is also passed as the
    /// target host to AuthenticateAsClient.
    /// </summary>
    protected internal string PRO_sSubject;
    /// <summary>
    /// Checks arguments, then connects, then runs the TLS handshake; any OMException from the
    /// connect or handshake is rethrown with code 1004 appended.
    /// </summary>
    public OMSslClientStream(string sHostName,int iPort,string sProxyHost,int iProxyPort,string sName,string sAuthName,int iAuthFlag,int iEncoding,string sCertFile,string sCertName) {
        // Host, stream name and certificate name are required; the certificate name becomes the
        // expected server subject.
        if ((sHostName == null) || (sName == null) || (sCertName == null)) {
 {
                throw OMErrors.OMcreate(11,this,"OMSslClientStream");
            }
        }
        if ((iPort < 0) || (iPort > 65535)) {
 {
                throw OMErrors.OMcreate(6,this,"OMSslClientStream");
            }
        }
        // The proxy port is range-checked only when a proxy host is given; without one, iProxyPort
        // is ignored.
        if (sProxyHost != null) {
            if ((iProxyPort < 0) || (iProxyPort > 65535)) {
 {
                    throw OMErrors.OMcreate(6,this,"OMSslClientStream");
                }
            }
        }
        // Flag 6 needs an auth name for the exchange in initSslClientStream, flag 9 needs none,
        // and any other flag is rejected with code 6.
        if (iAuthFlag == 6) {
            if (sAuthName == null) {
 {
                    throw OMErrors.OMcreate(11,this,"OMSslClientStream");
                }
            }
        }
        else {
            if (iAuthFlag != 9) {
 {
                    throw OMErrors.OMcreate(6,this,"OMSslClientStream");
                }
            }
        }
        PRO_sSubject=sCertName;
        try {
            long lTime;
            // A positive timeout bounds the connect by running it on a worker thread; otherwise
            // createSocket runs inline and blocks as long as the socket connect does.
            if ((lTime=this.timeOutRequired()) > 0) {
                // A host that timed out before is refused at once rather than waiting out another
                // timeout.
                if (OMMisc.OMisInHostsBlackList(sHostName)) {
 {
                        throw OMErrors.OMcreate(1,this,"OMSslClientStream");
                    }
                }
                SslCnnctTask oTask=new SslCnnctTask(sHostName,iPort,sProxyHost,iProxyPort,sCertFile,this);
                PRO_oSocket=oTask.runTask(lTime);
                // A null socket always ends in code 1, but only a timed-out connect also
                // blacklists the host, so other failures can be retried.
                if (PRO_oSocket == null) {
                    if (oTask.timedOut()) {
                        OMMisc.OMaddToHostsBlackList(sHostName);
                    }
 {
                        throw OMErrors.OMcreate(1,this,"initClientStream");
                    }
                }
            }
            else {
                PRO_oSocket=this.createSocket(sHostName,iPort,sProxyHost,iProxyPort,sCertFile);
            }
            this.initSslClientStream(sName,sAuthName,iAuthFlag,iEncoding);
        }
        catch (OMException e) {
 {
                throw OMErrors.OMappend(e,1004,this,"OMSslClientStream");
            }
        }
    }
///<summary>
///<para>Closes this stream.</para>
///</summary>
///<exception>ONTL Exception</exception>
    public override void OMcloseStream() {
        // Nulling the field after Close makes a second call, such as the one from extinguish, do
        // nothing; socket and disposal errors become code 1001.
        try {
            if (PRO_oSocket != null) {
                PRO_oSocket.Close();
                PRO_oSocket=null;
            }
        }
        catch (SocketException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMcloseStream");
            }
        }
        catch (ObjectDisposedException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMcloseStream");
            }
        }
    }
///<summary>
///<para>Stops receiving data on this stream.</para>
///</summary>
///<exception>ONTL Exception</exception>
    public virtual void OMstopInput() {
        try {
            if (PRO_oSocket != null) {
                // Half-closes only the receiving side; the socket stays usable for sending until
                // OMcloseStream.
                PRO_oSocket.Shutdown(SocketShutdown.Receive);
            }
        }
        catch (SocketException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMstopInput");
            }
        }
        catch (ObjectDisposedException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMstopInput");
            }
        }
    }
///<summary>
///<para>Stops sending data on this stream.</para>
///</summary>
///<exception>ONTL Exception</exception>
    public virtual void OMstopOutput() {
        try {
            if (PRO_oSocket != null) {
                PRO_oSocket.Shutdown(SocketShutdown.Send);
            }
        }
        catch (SocketException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMstopOutput");
            }
        }
        catch (ObjectDisposedException) {
 {
                throw OMErrors.OMcreate(1001,this,"OMstopOutput");
            }
        }
    }
    /// <summary>
    /// Sends the proxy request header for the target host and port, then reads until OMcheckProxyRp
    /// accepts the buffered text. End of stream before that, or a parsed status other than 200,
    /// raises IOException, which createSocket maps to code 1.
    /// </summary>
    protected void connectProxy(Socket oSocket,string sHost,int iPort) {
        OMHttp oHttp=new OMHttp();
        OMByteBuffer oBB=new OMByteBuffer(128);
        string sReq=oHttp.OMgetProxyRqHdr(sHost,iPort);
        Stream oNetStream=new NetworkStream(oSocket);
        // Each char is cast to one byte, so chars above 255 lose their upper bits.
        byte[] abByte=new byte[sReq.Length];
        int i,iLen;
        for (i=0,iLen=sReq.Length;i < iLen;++i) {
            abByte[i]=(byte)sReq[i];
        }
        oNetStream.Write(abByte,0,abByte.Length);
        for (; ; ) {
            int iCurLen,iPhysLen,iRead;
            iCurLen=oBB.OMgetCurLen();
            iPhysLen=oBB.OMgetPhysLen();
            if (iCurLen == iPhysLen) {
                oBB.OMgrow(128);
            }
            iRead=oNetStream.Read(oBB.OMgetData(),iCurLen,iPhysLen - iCurLen);
            if (iRead == 0)  {
                throw new IOException();
            }
            oBB.OMsetCurLen(iCurLen + iRead);
            // The whole buffer is re-parsed after every read, so a reply split across reads is
            // recognised once its last part arrives.
            string sData=oBB.OMgetDataString();
            if (oHttp.OMcheckProxyRp(sData)) {
                return;
            }
            string sStatus=oHttp.OMgetCode();
            if ((sStatus != null) && (sStatus.CompareTo("200") != 0)) {
                throw new IOException();
            }
        }
    }
///<summary>
///<para>Create a socket and specify the SSL certificate.</para>
///</summary>
    protected internal virtual Socket createSocket(string sHost,int iPort,string sProxy,int iProxyPort,string sCertFile) {
        // Connect errors close the stream through extinguish and are mapped to OM codes:
        // ArgumentException to 6, and socket, disposal and IO errors to 1.
        Socket oSocket=null;
        try {
            oSocket=new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
            // With a proxy, the TCP connect goes to the proxy, and connectProxy asks it for the
            // real host and port before TLS starts on the same socket.
            if (sProxy != null) {
                oSocket.Connect(sProxy,iProxyPort);
                connectProxy(oSocket,sHost,iPort);
            }
            else {
                oSocket.Connect(sHost,iPort);
            }
        }
        catch (SocketException){
            extinguish();
            throw OMErrors.OMcreate(1,this,"initClientStream");
        }
        catch (ArgumentException){
            extinguish();
            throw OMErrors.OMcreate(6,this,"initClientStream");
        }
        catch (ObjectDisposedException){
            extinguish();
            throw OMErrors.OMcreate(1,this,"initClientStream");
        }
        catch (IOException){
            extinguish();
            throw OMErrors.OMcreate(1,this,"initClientStream");
        }
        try {
            PRO_oCerts=new X509CertificateCollection();
            if (sCertFile != null){
                // Loaded into the user key set; a bad file gives code 6 and a null argument gives
                // code 11.
                X509Certificate2 oCert=new X509Certificate2(sCertFile,"",X509KeyStorageFlags.UserKeySet);
                string sSubject=oCert.Subject;
                string[] fieldValuePairs=sSubject.Split(new char[] {','});
                string[] fieldValue=fieldValuePairs[0].Split(new char[] {'='});
                PRO_oCerts.Add(oCert);
            }
        }        catch (System.Security.Cryptography.CryptographicException){
            throw OMErrors.OMcreate(6,this,"createSocket");
        }
        catch (ArgumentNullException){
            throw OMErrors.OMcreate(11,this,"createSocket");
        }        catch (IOException){
            extinguish();
            throw OMErrors.OMcreate(6,this,"createSocket");
        }
        return oSocket;
    }
///<summary>
///<para>Initialize the SSL client stream.</para>
///</summary>
    protected internal virtual void initSslClientStream(string sName,string sAuthName,int iAuthFlag,int iEncoding) {
        SslStream oStrm=null;
        SslProtocols protocol=SslProtocols.None;
        try {
            // validate is installed as the certificate callback, so its result alone decides
            // whether the server certificate is accepted.
            oStrm=new SslStream(new NetworkStream(this.PRO_oSocket),false,new RemoteCertificateValidationCallback(validate));
            // PRO_sSubject is the target host, PRO_oCerts the client certificates; protocol None
            // lets the platform pick the TLS version, and true requests a revocation check.
            oStrm.AuthenticateAsClient(PRO_sSubject,PRO_oCerts,protocol, true);
            this.OMsetName(sName);
            // The encoding is checked only after the handshake; a bad value still closes the
            // stream through the OMException catch below.
            if ((iEncoding != 1) && (iEncoding != 2) && (iEncoding != 3)) {
 {
                    throw OMErrors.OMcreate(6,this,"initSslClientStream");
                }
            }
            initEncoding(iEncoding);
            initOMRawStream(new StreamReader(oStrm),new StreamWriter(oStrm));
            setAddresses((IPEndPoint)(this.PRO_oSocket.LocalEndPoint),(IPEndPoint)(this.PRO_oSocket.RemoteEndPoint));
            // The reply must verify or code 1002 is thrown; encoding 3 uses the NoLoc message
            // calls, while encodings 1 and 2 use the OM message calls.
            if (iAuthFlag == 6) {
                if (iEncoding == 3) {
                    putMsgNoLoc(OMMisc.OMcreateAuthRequest(sAuthName));
                    if (!OMMisc.OMverifyAuthResponse(getMsgNoLoc())) {
 {
                            throw OMErrors.OMcreate(1002,this,"initClientStream");
                        }
                    }
                }
                else {
                    OMputMessage(OMMisc.OMcreateAuthRequest(sAuthName));
                    if (!OMMisc.OMverifyAuthResponse(OMgetMessage())) {
 {
                            throw OMErrors.OMcreate(1002,this,"initClientStream");
                        }
                    }
                }
            }
        }
        catch (ArgumentException){
            extinguish();
            throw OMErrors.OMcreate(1001,this,"OMSslClientStream");
        }
        catch (IOException){
            extinguish();
            throw OMErrors.OMcreate(1001,this,"OMSslClientStream");
        }        catch (AuthenticationException){
            extinguish();
            throw OMErrors.OMcreate(1002,this,"OMSslClientStream");
        }
        catch (OMException oe) {
            extinguish();
            throw oe;
        }
    }
///<summary>
///<para>Validate the server's certificate.</para>
///</summary>
    protected internal bool validate(object oSender,X509Certificate oCert,X509Chain oChain,SslPolicyErrors oErrors) {
        char[] chSep=new char[] {','};
        string[] subjectPairs=oCert.Subject.Split(chSep);
        string[] certSubjectPairs=this.PRO_sSubject.Split(chSep);

        if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
            OMMisc.OMtrace("\n<Certificate>\n" + oCert);
            OMMisc.OMtrace("\nCert chain\n");
            dumpChain(oChain);
            OMMisc.OMtrace("\nPolicy errors -> " + oErrors.ToString());
        }
        if ((certSubjectPairs == null) || (certSubjectPairs.Length == 0)) {
            certSubjectPairs=new string[] {this.PRO_sSubject};
        }
        bool subjectMatch=false;
        for (int i=0; i < certSubjectPairs.Length; i++) {
            // The comparison is exact and names are not trimmed, so a list "hostA, hostB" looks
            // for "CN= hostB".
            if (("CN=" + certSubjectPairs[i]).CompareTo(subjectPairs[0]) == 0) {
                if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
                    OMMisc.OMtrace("subject " + certSubjectPairs[i] + " matches");
                }
                subjectMatch=true;
                break;
            }
        }
        if (subjectMatch == false) {
            if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
                OMMisc.OMtrace("subject does not match cert CN " + subjectPairs[0]);
            }
            return false;
        }
        // A bare name mismatch is accepted since the CN was already matched above; every other
        // error value, alone or combined, falls through.
        if ((oErrors == SslPolicyErrors.None) || (oErrors == SslPolicyErrors.RemoteCertificateNameMismatch)) {
            return true;
        }
        else if (OMMisc.OMisEnvYes("MML_SSL_IGNORE_REVOCATION_CHECK") && oErrors == SslPolicyErrors.RemoteCertificateChainErrors && oChain.ChainPolicy.RevocationMode != X509RevocationMode.Offline) {
            if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
                OMMisc.OMtrace("attempting to build trust chain without revocation check...");
            }
            X509Certificate2 client =new X509Certificate2(oCert);

            // The new chain keeps the default policy except that unknown revocation status for
            // end, CA and root certificates is ignored; other chain faults still make Build fail.
            X509Chain chain = new X509Chain();
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreEndRevocationUnknown;
            chain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
            chain.ChainPolicy.VerificationFlags |= X509VerificationFlags.IgnoreRootRevocationUnknown;
			bool chainIsValid = chain.Build(client);
            if (chainIsValid) {
                if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
                    OMMisc.OMtrace("succeeded to build trust chain");
                }
                return true;
            }
            else {
                if (OMMisc.OMisEnvYes("MML_TRACE_CERT_VALIDATION")) {
                    OMMisc.OMtrace("failed to build trust chain");
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Traces chain policy settings and, for each element, issuer, expiry, validity and status
    /// count; individual status entries are listed only when the whole chain has more than one
    /// status.
    /// </summary>
    protected internal void dumpChain(X509Chain ch) {
        OMMisc.OMtrace("         Chain revocation flag : " + ch.ChainPolicy.RevocationFlag.ToString());
        OMMisc.OMtrace("         Chain revocation mode : " + ch.ChainPolicy.RevocationMode.ToString());
        OMMisc.OMtrace("       Chain verification flag : " + ch.ChainPolicy.VerificationFlags.ToString());
        OMMisc.OMtrace("       Chain verification time : " + ch.ChainPolicy.VerificationTime.ToString());
        OMMisc.OMtrace("           Chain status length : " + ch.ChainStatus.Length.ToString());
        OMMisc.OMtrace("Chain application policy count : " + ch.ChainPolicy.ApplicationPolicy.Count.ToString());
        OMMisc.OMtrace("Chain certificate policy count : " + ch.ChainPolicy.CertificatePolicy.Count.ToString());
        OMMisc.OMtrace("Chain Element Information");
        OMMisc.OMtrace("      Number of chain elements : " + ch.ChainElements.Count.ToString());
        foreach(X509ChainElement element in ch.ChainElements) {
            OMMisc.OMtrace("            Element issuer name : " + element.Certificate.Issuer);
            OMMisc.OMtrace("Element certificate valid until : " + element.Certificate.NotAfter.ToString());
            OMMisc.OMtrace("   Element certificate is valid : " + element.Certificate.Verify().ToString());
            OMMisc.OMtrace("    Element error status length : " + element.ChainElementStatus.Length.ToString());

            OMMisc.OMtrace("            Element information : " + element.Information);
            OMMisc.OMtrace("   Number of element extensions : " + element.Certificate.Extensions.Count.ToString());
            if (ch.ChainStatus.Length > 1) {
                for (int index=0; index < element.ChainElementStatus.Length; index++) {
                    OMMisc.OMtrace(element.ChainElementStatus[index].Status.ToString());
                    OMMisc.OMtrace(element.ChainElementStatus[index].StatusInformation);
                } // for
            } // if
        } // foreach
    } // method dumpChain
///<summary>
///<para>Close stream if there was an exception.</para>
///</summary>
    protected internal virtual void extinguish() {
        try {
            this.OMcloseStream();
        }
        catch (Exception){
            return;
        }
    } // method extinguish
} // class OMSslClientStream
/// <summary>
/// Runs createSocket for an OMSslClientStream on a background thread so the constructor can stop
/// waiting after a timeout; the socket comes back through oSock and the oRvd rendezvous.
/// </summary>
internal class SslCnnctTask {
    private string sHost;
    private string sProxyHost;
    private int iPort;
    private int iProxyPort;
    private OMRendezvous oRvd;
    private string sCertFile;
    /// <summary>
    /// Written by the worker thread and read by runTask after the wait; after a timeout it may
    /// still be null.
    /// </summary>
    private Socket oSock;
    private OMException oEx;
    private OMSslClientStream oStr;
    private bool bTimedOut;
    internal SslCnnctTask(string sHost,int iPort,string sProxyHost,int iProxyPort,string sCertFile,OMSslClientStream oStr){
        this.sHost=sHost;
        this.iPort=iPort;
        this.sProxyHost=sProxyHost;
        this.iProxyPort=iProxyPort;
        this.sCertFile=sCertFile;
        this.oStr=oStr;
        this.oRvd=new OMRendezvous();
        this.bTimedOut=false;
    }
    public bool timedOut() {
        return this.bTimedOut;
    }
    /// <summary>
    /// The thread is marked background so an abandoned connect does not keep the process alive. A
    /// positive timeout waits at most that long and sets bTimedOut if no signal came; otherwise the
    /// untimed OMsignal wait is used.
    /// </summary>
    public Socket runTask(long lTimeOut) {
        Thread oThread=new Thread(new ThreadStart(this.Run));
        oThread.Name="connect task";
        OMMisc.OMaddToProcGroup(oThread);
        oThread.Priority=OMTags.DEFAULT_PRIORITY;
        oThread.IsBackground=true;
        oThread.Start();
        if (lTimeOut > 0) {
            if (!this.oRvd.OMsignalTimed(1,0,false,lTimeOut)) {
                this.bTimedOut=true;
            }
        }
        else {
            this.oRvd.OMsignal(1,0,false);
        }
        if (this.oEx != null) {
 {
                throw this.oEx;
            }
        }
        return this.oSock;
    }
    /// <summary>
    /// The finally block signals oRvd on every path, success or failure, so runTask wakes
    /// regardless of createSocket's outcome; the thread also leaves the process group there.
    /// </summary>
    internal void Run(){
        OMException oExLocal=null;
        if (this.oStr.PRO_bTrace) {
            OMMisc.OMtrace("running connect task for " + this.sHost + ":" + this.iPort.ToString());
        }
        try {
            this.oSock=this.oStr.createSocket(this.sHost,this.iPort,this.sProxyHost,this.iProxyPort,this.sCertFile);
            if (this.oStr.PRO_bTrace) {
                OMMisc.OMtrace("connect task for " + this.sHost + ":" + this.iPort.ToString() + " complete");
            }
        }
        catch (OMException e) {
            oExLocal=e;
        }
        catch (SocketException){
            oExLocal=OMErrors.OMcreate(1,this,"Run");
        }
        catch (ArgumentNullException){
            oExLocal=OMErrors.OMcreate(6,this,"Run");
        }
        catch (ArgumentException){
            oExLocal=OMErrors.OMcreate(6,this,"Run");
        }
        catch (ObjectDisposedException){
            oExLocal=OMErrors.OMcreate(1,this,"Run");
        }
        catch (IOException){
            oExLocal=OMErrors.OMcreate(1,this,"Run");
        }
        finally {
            this.oRvd.OMsignal(0,1,true);
            if (this.oStr.PRO_bTrace) {
                OMMisc.OMtrace("finished connect task for " + this.sHost + ":" + this.iPort.ToString() + ((oExLocal != null)?"\n" + oExLocal + "\n":"\n"));
            }
            OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
        }
    }
}
}
