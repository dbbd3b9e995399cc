/*
 * Builds and parses the plain-text HTTP headers used for tunneling. It can emit a request header
 * (POST by default), a response header or a proxy CONNECT header, and it can parse request or
 * response headers out of byte buffers. Outgoing headers come from the method, URI, version and
 * code fields plus two Hashtables of header tokens. They are cached as strings until a setter
 * marks them stale through the PRO_bNeedToBuild flags. Parsing walks PRO_ayHdrToParse with the
 * Line and Word cursor properties, fills those fields and PRO_oParsedTokens, and the OMcheck
 * methods then compare the results to the expected constants.
 */
namespace com.prideren.zenberix.om;

using System;
using System.Text;
using System.Collections;

internal class PrivHttp {
    // Methods
    public const String METHOD = "POST";
    public const String PROXY_METHOD = "CONNECT";

    // Versions
    public const String VERSION = "HTTP/1.1";
    public const String VERSION_OLD = "HTTP/1.0";

    // Uri
    public const String URI = "/ZENBERIX_TUNNEL/";
    public const String URI_TYPE = "http://";

    // Reply Code and Phrase
    public const String RP_CODE = "200";
    public const String RP_PHRASE = "all is well";

    // End of Line
    public const String EOL = "\r\n";

    // Needed Token's
    public const String CONTENT_LENGTH_HDR = "Content-Length:";
    public const String CACHE_CONTROL_HDR  = "Cache-Control:";
    public const String CONTENT_TYPE_HDR   = "Content-Type:";
    public const String ACCEPT_HDR         = "Accept:";
    
    public const String CONNECTION_HDR     = "Connection:";
    public const String HOST_HDR           = "Host:";

    // Attributes    
    public const String NO_CACHE       = "no-cache";
    public const String ZENBERIX_CONTENT_TYPE = "binary/zenberix-tunnel";
    public const String KEEP_ALIVE        = "Keep-Alive";  

    /// <summary>
    /// These hold the cached request and response header text, which is reused until a setter or
    /// token change raises the matching PRO_bNeedToBuild flag.
    /// </summary>
    protected internal StringBuilder PRO_oRpHdr;
    protected internal StringBuilder PRO_oRqHdr;
    protected internal String        PRO_sRqHdr;
    protected internal String        PRO_sRpHdr;
    /// <summary>
    /// The buffer being parsed; the cursor fields below index into it.
    /// </summary>
    protected internal byte[]        PRO_ayHdrToParse;
    protected internal String        PRO_sMethod;
    protected internal String        PRO_sVersion;
    protected internal String        PRO_sUri;
    protected internal String        PRO_sPeer;
    protected internal String        PRO_sCode;
    
    protected internal Hashtable   PRO_oRqTokens;
    protected internal Hashtable   PRO_oRpTokens;
    protected internal Hashtable   PRO_oParsedTokens;
    
    protected internal bool    PRO_bNeedToBuildRp;
    protected internal bool    PRO_bNeedToBuildRq;
    protected internal bool    PRO_bGotEnd;

    /// <summary>
    /// Parse cursor: PRO_iLineBeg and PRO_iLineEnd bound the current line without its CRLF.
    /// PRO_iEolEnd lies just past the CRLF, where the next Line search starts, and PRO_iWordEnd is
    /// where the next Word search starts.
    /// </summary>
    protected internal int PRO_iLineBeg;
    protected internal int PRO_iLineEnd;
    protected internal int PRO_iWordBeg;
    protected internal int PRO_iWordEnd;
    protected internal int PRO_iEolEnd;

    /// <summary>
    /// Advances to the next CRLF-terminated line and resets the word cursor to its start. A line
    /// without its CRLF is not returned, which is how a partial header is recognized. For "HTTP/1.1
    /// 200 OK\r\n\r\n" the first line spans 0 to 15 and PRO_iEolEnd becomes 17; the second call
    /// gives an empty line with begin and end both at 17.
    /// </summary>
    protected internal virtual bool Line
    {
        get {
            int iStart = PRO_iEolEnd;
            int iEolEnd = PRO_iEolEnd;
            bool bLine = false;

            for (int i=iStart; i < PRO_ayHdrToParse.Length; i++)
            {
                if ((PRO_ayHdrToParse[i] == (byte)EOL[0]) && (i < PRO_ayHdrToParse.Length-1) && (PRO_ayHdrToParse[i+1] == (byte)EOL[1])) {
                    bLine = true;
                    iEolEnd = i;
                    break;
                }
            }
            if (bLine) {
                PRO_iLineBeg = iStart;
                PRO_iLineEnd = iEolEnd;
                PRO_iEolEnd = iEolEnd + EOL.Length;
                PRO_iWordBeg = iStart;
                PRO_iWordEnd = iStart;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Skips spaces and tabs from PRO_iWordEnd and returns the next run of other bytes before the
    /// line end, or null when none is left. On "HTTP/1.1 200 OK", successive calls give "HTTP/1.1",
    /// "200", "OK", then null. Only blanks separate words, so a value containing spaces is split.
    /// </summary>
    protected internal virtual String Word
    {
        get {
            int iStart = PRO_iWordEnd;
            int iWordEnd = PRO_iWordEnd;
            bool bWord = false;
            bool bGotLine = false;

            for (int i=iStart; i < PRO_iLineEnd; i++)
            {
                if (PRO_ayHdrToParse[i] != (byte)' ' && PRO_ayHdrToParse[i] != (byte)'\t') {
                    if (!bWord) {
                        bWord = true;
                        iStart = i;
                        bGotLine = true;
                    }
                    else {
                        iWordEnd = i;
                    }
                }
                else {
                    if (bWord) {
                        bWord = false;
                        iWordEnd = i;
                        break;
                    }
                }
            }
            if (bGotLine) {
                PRO_iWordBeg = iStart;
                if (bWord) {
                    PRO_iWordEnd = iWordEnd+1;
                }
                else {
                    PRO_iWordEnd = iWordEnd;
                }
                return OMMisc.OMtoString(PRO_ayHdrToParse, PRO_iWordBeg, PRO_iWordEnd-PRO_iWordBeg);
            }
            return null;
        }
    }
    public PrivHttp() {
        initHttp();
    }
    public PrivHttp(String sPeer) {
        initHttp();
        OMsetPeer(sPeer);
    }
    
    /// <summary>
    /// A request passes only if it parses completely and uses POST, the tunnel URI and an accepted
    /// version. It must also carry an Accept header equal to the tunnel content type.
    /// </summary>
    public virtual bool OMcheckRq(String sHdr) {
        bool bValidCntType = false;

        if (!OMparseRq(sHdr)) {
            return false;
        }

        if (OMgetMethod().CompareTo(METHOD) != 0)
        {
            return false;
        }
        if (OMgetUri().CompareTo(URI) != 0)
        {
            return false;
        }
        if (!checkVersion())
        {
            return false;
        }

        IEnumerator enumer_key = PRO_oParsedTokens.Keys.GetEnumerator();
        IEnumerator enumer_elem = PRO_oParsedTokens.Values.GetEnumerator();
        while (enumer_key.MoveNext() && enumer_elem.MoveNext())
        {
            String sToken = (String)enumer_key.Current;
            String sData  = (String)enumer_elem.Current;

            if (sToken.CompareTo(ACCEPT_HDR) == 0 && sData.CompareTo(ZENBERIX_CONTENT_TYPE) == 0) {
                bValidCntType = true;
                break;
            }
        }
        if (bValidCntType) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A response passes only if it parses and has an accepted version and code 200. It must also
    /// carry both Cache-Control: no-cache and the tunnel Content-Type.
    /// </summary>
    public virtual bool OMcheckRp(String sHdr)
    {
        bool bValidCntType = false;
        bool bValidCacheCtrl = false;

        if (!OMparseRp(sHdr)) {
            return false;
        }

        if (!checkVersion())
        {
            return false;
        }

        if (OMgetCode().CompareTo(RP_CODE) != 0)
        {
            return false;
        }

        IEnumerator enumer_key = PRO_oParsedTokens.Keys.GetEnumerator();
        IEnumerator enumer_elem = PRO_oParsedTokens.Values.GetEnumerator();
        while (enumer_key.MoveNext() && enumer_elem.MoveNext())
        {
            String sToken = (String)enumer_key.Current;
            String sData = (String)enumer_elem.Current;

            if (!bValidCacheCtrl && sToken.CompareTo(CACHE_CONTROL_HDR) == 0) {
                if (sData.CompareTo(NO_CACHE) == 0) {
                    bValidCacheCtrl = true;
                }
            }
            else if (!bValidCntType && sToken.CompareTo(CONTENT_TYPE_HDR) == 0 && sData.CompareTo(ZENBERIX_CONTENT_TYPE) == 0) {
                bValidCntType = true;
            }
        }
        if ((bValidCacheCtrl & bValidCntType)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The code is cleared first so that, after a false result, OMgetCode shows how far parsing
    /// got. Null means the status line is not yet complete. A code of 200 means the status line
    /// parsed but the check has not passed yet, for example because the blank line has not arrived.
    /// A true result needs a full header, an accepted version and code 200.
    /// </summary>
    public bool OMcheckProxyRp(String sHdr)
    {
        OMsetCode(null);
        if (!OMparseRp(sHdr)) {
            return false;
        }

        if (!checkVersion())
        {
            return false;
        }

        if (OMgetCode().CompareTo(RP_CODE) != 0)
        {
            return false;
        }

        return true;
    }
    public virtual bool OMparseRq(String sHdr) {
        return OMparseRq(OMMisc.OMtoBytes(sHdr));
    }
    public virtual bool OMparseRp(String sHdr) {
        return OMparseRp(OMMisc.OMtoBytes(sHdr));
    }

    /// <summary>
    /// The cursors are reset so each call parses the given buffer from its start, and the parsed
    /// fields replace earlier values.
    /// </summary>
    public virtual bool OMparseRq(byte[] ayHdr) {
        PRO_ayHdrToParse = ayHdr;
        PRO_iLineBeg = 0;
        PRO_iLineEnd = 0;
        PRO_iWordBeg = 0;
        PRO_iWordEnd = 0;
        PRO_iEolEnd = 0;
        clearParsedTokens();
        if (!parseRq()) return false;

        if (!parseTokens(PRO_oParsedTokens)) return false;
        return true;
    }
    public virtual bool OMparseRp(byte[] ayHdr) {
        PRO_ayHdrToParse = ayHdr;
        PRO_iLineBeg = 0;
        PRO_iLineEnd = 0;
        PRO_iWordBeg = 0;
        PRO_iWordEnd = 0;
        PRO_iEolEnd = 0;
        clearParsedTokens();

        if (!parseRp()) return false;

        if (!parseTokens(PRO_oParsedTokens)) return false;
        return true;
    }

    /// <summary>
    /// Content-Length is replaced on every call, which raises the rebuild flag, so the header is
    /// rebuilt each time. Token names include their colon, so a length of 42 gives the line
    /// "Content-Length: 42". Header lines follow Hashtable enumeration order.
    /// </summary>
    public virtual String OMgetRqHdr(int iContentLength)
    {
        String sLen = System.Convert.ToString(iContentLength);
        OMremoveRqToken(CONTENT_LENGTH_HDR);
        OMaddRqToken(CONTENT_LENGTH_HDR, sLen);

        if (PRO_bNeedToBuildRq) {
            PRO_oRqHdr = new StringBuilder();
            PRO_oRqHdr.Append(PRO_sMethod + " " + PRO_sUri + " " + PRO_sVersion + EOL);

            IEnumerator enumer_key  = PRO_oRqTokens.Keys.GetEnumerator();
            IEnumerator enumer_elem = PRO_oRqTokens.Values.GetEnumerator();

            while (enumer_key.MoveNext() && enumer_elem.MoveNext())
            {
                PRO_oRqHdr.Append((String)enumer_key.Current + " " + (String)enumer_elem.Current + EOL);
            }

            PRO_oRqHdr.Append(EOL);
            PRO_sRqHdr = PRO_oRqHdr.ToString();
            PRO_bNeedToBuildRq = false;
        }
        return PRO_sRqHdr;
    }

    /// <summary>
    /// The status line always uses RP_PHRASE, giving "HTTP/1.1 200 all is well" with the defaults.
    /// The text is cached until the flag is raised again.
    /// </summary>
    public virtual String OMgetRpHdr()
    {
        if (PRO_bNeedToBuildRp) {
            PRO_oRpHdr = new StringBuilder();
            PRO_oRpHdr.Append(PRO_sVersion + " " + PRO_sCode + " " + RP_PHRASE + EOL);

            IEnumerator enumer_key  = PRO_oRpTokens.Keys.GetEnumerator();
            IEnumerator enumer_elem = PRO_oRpTokens.Values.GetEnumerator();

            while (enumer_key.MoveNext() && enumer_elem.MoveNext())
            {
                PRO_oRpHdr.Append((String)enumer_key.Current + " " + (String)enumer_elem.Current + EOL);
            }

            PRO_oRpHdr.Append(EOL);
            PRO_sRpHdr = PRO_oRpHdr.ToString();
            PRO_bNeedToBuildRp = false;
        }
        return PRO_sRpHdr;
    }
    
    /// <summary>
    /// Drops the default request and response tokens, switches the method to CONNECT and sets Host
    /// to host:port, then builds a fresh, uncached header. On a fresh instance Host is the only
    /// request token left, so host srv and port 7000 give "CONNECT srv:7000 HTTP/1.1", a Host line
    /// and a blank line. The method stays CONNECT afterwards, so OMgetRqHdr would use it too.
    /// </summary>
    public String OMgetProxyRqHdr(String sHostName, int iPort) {
        OMremoveRqToken(HOST_HDR);
        OMremoveRqToken(CONNECTION_HDR);
        OMremoveRqToken(ACCEPT_HDR);
        OMremoveRpToken(CACHE_CONTROL_HDR);
        OMremoveRpToken(CONTENT_TYPE_HDR);

        OMsetMethod(PROXY_METHOD);
        OMaddRqToken(HOST_HDR, sHostName + ":" + System.Convert.ToString(iPort));

        StringBuilder oRpHdrBld = new StringBuilder();
        oRpHdrBld.Append(PRO_sMethod + " " + sHostName+":"+System.Convert.ToString(iPort) + " " + PRO_sVersion  + EOL);

        IEnumerator enumer_key  = PRO_oRqTokens.Keys.GetEnumerator();
        IEnumerator enumer_elem = PRO_oRqTokens.Values.GetEnumerator();

        while (enumer_key.MoveNext() && enumer_elem.MoveNext())
        {
            oRpHdrBld.Append((String)enumer_key.Current+" "+(String)enumer_elem.Current+EOL);
        }
       oRpHdrBld.Append(EOL);
       return oRpHdrBld.ToString();
    }

    /// <summary>
    /// Restores all defaults; PRO_sPeer is kept, so Host returns to the last peer.
    /// </summary>
    public virtual void OMclear() {
        initHttp();
    }
    public virtual void OMsetPeer(string sPeer) {
        PRO_sPeer = sPeer;

        OMremoveRqToken(HOST_HDR);
        OMaddRqToken(HOST_HDR, PRO_sPeer);
    }
    public virtual void OMsetMethod(string sMethod) {
        PRO_sMethod = sMethod;
        PRO_bNeedToBuildRq = true;
    }
    public virtual void OMsetCode(string sCode) {
        PRO_sCode = sCode;
        PRO_bNeedToBuildRp = true;
    }
    public virtual void OMsetUri(string sUri) {
        PRO_sUri = sUri;
        PRO_bNeedToBuildRp = true;
    }

    /// <summary>
    /// The indexer replaces an existing value, so re-adding a name is allowed.
    /// </summary>
    public virtual void OMaddRqToken(string sToken, string sValue) {
        PRO_oRqTokens[sToken] = sValue;
        PRO_bNeedToBuildRq = true;
    }
    public virtual void OMremoveRqToken(string sToken) {
        PRO_oRqTokens.Remove(sToken);
        PRO_bNeedToBuildRq = true;
    }

    /// <summary>
    /// Hashtable.Add throws ArgumentException for a name already present, so an existing token must
    /// be removed first.
    /// </summary>
    public virtual void OMaddRpToken(string sToken, string sValue) {
        PRO_oRpTokens.Add(sToken,sValue);
        PRO_bNeedToBuildRp = true;
    }
    public virtual void OMremoveRpToken(string sToken) {
        PRO_oRpTokens.Remove(sToken);
        PRO_bNeedToBuildRp = true;
    }
    
    public virtual String OMgetMethod() {
        return PRO_sMethod;
    }
    public virtual String OMgetVersion() {
        return PRO_sVersion;
    }
    public virtual String OMgetUri() {
        return PRO_sUri;
    }
    public virtual String OMgetCode() {
        return PRO_sCode;
    } 
    public virtual IDictionary OMgetRqTokens() {
        return PRO_oRqTokens;
    }
    public virtual IDictionary OMgetRpTokens() {
        return PRO_oRpTokens;
    }
    public virtual IDictionary OMgetParsedTokens() {
        return PRO_oParsedTokens;
    }
    // If return is true, object data is okay, otherwise we don't really know...
    protected internal virtual bool parseRq()
    {
        // Reads the request line's method, URI and version. Both cached headers are marked stale
        // because those fields are overwritten.
        PRO_bNeedToBuildRq = true;
        PRO_bNeedToBuildRp = true;

        if (!Line) return false;

        // the 'Get-like' (or Post-like) top line of http request header
        if ((PRO_sMethod = Word) == null) return false;
        if ((PRO_sUri = Word) == null) return false;
        if ((PRO_sVersion = Word) == null) return false;

        return true;
    }

    protected internal virtual void clearParsedTokens()
    {
        PRO_oParsedTokens.Clear();
        PRO_bGotEnd = false;
    }
    // If return is true, object data is okay...
    protected internal virtual bool parseRp()
    {
        // Reads the status line's version and code; any reason phrase is left unread.
        PRO_bNeedToBuildRq = true;
        PRO_bNeedToBuildRp = true;

        if (!Line) return false;
        if ((PRO_sVersion = Word) == null) return false;
        if ((PRO_sCode = Word) == null) return false;
        return true;
    }

    /// <summary>
    /// Reads the remaining lines. The first two words of a non-empty line become the name and
    /// value, such as "Content-Type:" and the type. A line with a single word, such as "Name:value"
    /// without a space, fails the parse. The result is true only if an empty line was seen, and
    /// CRLF-ended lines after it are still read as tokens.
    /// </summary>
    protected internal virtual bool parseTokens(IDictionary oTokens)
    {
        while (Line) {
            if (PRO_iLineBeg == PRO_iLineEnd) {
                PRO_bGotEnd = true;
            }

            String sToken;

            if ((sToken = Word) != null) {                
                String sValue;
                if ((sValue = Word) == null) {
                    return false;
                }
                oTokens[sToken] = sValue;
            }
        }
        if (PRO_bGotEnd) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Accepts exactly HTTP/1.1 or HTTP/1.0; a null version fails.
    /// </summary>
    protected internal bool checkVersion() {
        if (PRO_sVersion == null) {
            return false;
        }
        if (PRO_sVersion.CompareTo(VERSION) == 0) {
            return true;
        }
        
        // HTTP/1.0 is accepted as well
        if(PRO_sVersion.CompareTo(VERSION_OLD) == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets the fields and tables to the POST tunnel defaults. The Host token takes PRO_sPeer,
    /// which is still null during the first call from either constructor; the one-argument
    /// constructor then replaces it through OMsetPeer.
    /// </summary>
    protected internal virtual void initHttp()
    {
        PRO_bNeedToBuildRp = true;
        PRO_bNeedToBuildRq = true;
        PRO_bGotEnd = false;

        PRO_oRqHdr = null;
        PRO_oRpHdr = null;
        PRO_sRqHdr = null;
        PRO_sRpHdr = null;

        PRO_ayHdrToParse = null;

        PRO_sMethod = METHOD;
        PRO_sVersion = VERSION;
        PRO_sUri = URI;
        PRO_sCode = RP_CODE;

        PRO_oRqTokens     = new Hashtable();
        PRO_oRpTokens     = new Hashtable();
        PRO_oParsedTokens = new Hashtable();

        OMaddRqToken(HOST_HDR, PRO_sPeer);
        OMaddRqToken(CONNECTION_HDR, KEEP_ALIVE);
        OMaddRqToken(ACCEPT_HDR, ZENBERIX_CONTENT_TYPE);

        OMaddRpToken(CACHE_CONTROL_HDR, NO_CACHE);
        OMaddRpToken(CONTENT_TYPE_HDR, ZENBERIX_CONTENT_TYPE);
    }
}
