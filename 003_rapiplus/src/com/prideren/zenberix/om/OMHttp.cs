namespace com.prideren.zenberix.om
{
	using System;
	using System.Collections;
	using System.Text;
	
	
    /// <summary> Implements OMP restrictions on standard http
    /// </summary>
internal class OMHttp:OMPrimal
    {
		public const String METHOD = "POST";
		public const String PROXY_METHOD = "CONNECT";
		public const String VERSION = "HTTP/1.1";
        public const String VERSION_OLD = "HTTP/1.0";
        public const String URI = "/ZENBERIX_TUNNEL/";
		public const String URI_TYPE = "http://";
		public const String RP_CODE = "200";
		public const String RP_PHRASE = "all is well";
		public const String EOL = "\r\n";
		public const String CONTENT_LENGTH_HDR = "Content-Length:";
		public const String CACHE_CONTROL_HDR = "Cache-Control:";
		public const String CONTENT_TYPE_HDR = "Content-Type:";
		public const String ACCEPT_HDR = "Accept:";
		public const String CONNECTION_HDR = "Connection:";
		public const String HOST_HDR = "Host:";
		public const String NO_CACHE = "no-cache";
		public const String ZENBERIX_CONTENT_TYPE = "binary/zenberix-tunnel";
		public const String KEEP_ALIVE = "Keep-Alive";

		protected internal StringBuilder PRO_oRpHdr;
		protected internal StringBuilder PRO_oRqHdr;
		
		protected internal String
			PRO_sRqHdr;
		protected internal String
			PRO_sRpHdr;
		protected internal byte[] PRO_ayHdrToParse;
		protected internal String
			PRO_sMethod;
		protected internal String
			PRO_sVersion;
		protected internal String
			PRO_sUri;
		protected internal String
			PRO_sPeer;
		protected internal String
			PRO_sCode;
		protected internal Hashtable
			PRO_oRqTokens;
		protected internal Hashtable
			PRO_oRpTokens;
		protected internal Hashtable
			PRO_oParsedTokens;
		
		protected internal bool
			PRO_bNeedToBuildRp;
		protected internal bool
			PRO_bNeedToBuildRq;
		protected internal bool
			PRO_bGotEnd;
		
		protected internal int
			PRO_iLineBeg;
		protected internal int
			PRO_iLineEnd;
		protected internal int
			PRO_iWordBeg;
		protected internal int
			PRO_iWordEnd;
		protected internal int
			PRO_iEolEnd;
		/// <summary>looking for a line terminating with CRLF </summary>
		protected internal virtual bool Line
		{
			get
			{
				int iStart = PRO_iEolEnd;
				int iEnd = PRO_iEolEnd;
				bool bFoundEol = false;
				
				for (int i = iStart; i < PRO_ayHdrToParse.Length; i++)
				{
					if (PRO_ayHdrToParse[i] == (byte) EOL[0])
					{
						if (i < (PRO_ayHdrToParse.Length - 1))
						{
							if (PRO_ayHdrToParse[i + 1] == (byte) EOL[1])
							{
								bFoundEol = true;
								iEnd = i;
								break;
							}
						}
					}
				}
				
				if (bFoundEol)
				{
					PRO_iLineBeg = iStart;
					PRO_iLineEnd = iEnd;
					PRO_iEolEnd = iEnd + 2;
					PRO_iWordBeg = iStart;
					PRO_iWordEnd = iStart;
					return true;
				}
				
				return false;
			}
			
		}
		/// <summary>looking for the next word </summary>
		protected internal virtual String Word
		{
			get
			{
				int iStart = PRO_iWordEnd;
				int iEnd = PRO_iWordEnd;
				bool bFoundWord = false;
				bool bFoundFirstWord = false;
				
				for (int i = iStart; i < PRO_iLineEnd; i++)
				{
					if ((PRO_ayHdrToParse[i] != 32) && (PRO_ayHdrToParse[i] != 9))
					{
						if (!bFoundWord)
						{
							bFoundWord = true;
							iStart = i;
							iEnd = i;
							bFoundFirstWord = true;
						}
						else
						{
							iEnd = i;
						}
					}
					else
					{
						if (bFoundWord)
						{
							bFoundWord = false;
							iEnd = i;
							break;
						}
					}
				}
				
				if (bFoundFirstWord)
				{
					PRO_iWordBeg = iStart;
					if (bFoundWord)
					{
						PRO_iWordEnd = iEnd + 1;
					}
					else
					{
						PRO_iWordEnd = iEnd;
					}
					return OMMisc.OMtoString(PRO_ayHdrToParse, PRO_iWordBeg, PRO_iWordEnd - PRO_iWordBeg);
				}
				
				return null;
			}
			
		}
		/// <summary>Creates a default instance of an HTTP connection object </summary>
		public OMHttp():base()
		{
			initHttp();
		}
		
		/// <summary>Creates an HTTP connection object communicating with a specific peer.
		/// This sets up the HTTP headers to reflect the peer name
		/// (given as an address) 
		/// 
		/// </summary>
		/// <param name="">sPeer
		/// </param>
		/// <summary>        a possibly qualified peer name, eg. www.peer.com
		/// </summary>
		public OMHttp(String sPeer):base()
		{
			initHttp();
			OMsetPeer(sPeer);
		}
		
		/// <summary>Returns true iff the parameter is a valid OMP request. This
		/// means that it must contain the mandatory HTTP reference and
		/// content type - with the content type forced to be the OMP reserved<BR>
		/// content type of "binary/zenberix-tunnel"
		/// 
		/// </summary>
		/// <param name="">sHdr
		/// </param>
		/// <summary>        a full http header (with line and word breaks
		/// as set by http standards)
		/// </summary>
		public virtual bool OMcheckRq(String sHdr)
		{
			bool foundIt = false;
			
			if (!OMparseRq(sHdr))
			{
				return false;
			}
			
			if ((OMgetMethod().CompareTo(METHOD) != 0) || (OMgetUri().CompareTo(URI) != 0) || !checkVersion())
			{
				return false;
			}
			
			IEnumerator keys = PRO_oParsedTokens.Keys.GetEnumerator();
			IEnumerator values = PRO_oParsedTokens.Values.GetEnumerator();
			
			while (keys.MoveNext() && values.MoveNext())
			{
				String key = (String) keys.Current;
				String value_Renamed = (String) values.Current;
				
				if (key.CompareTo(ACCEPT_HDR) == 0 && value_Renamed.CompareTo(ZENBERIX_CONTENT_TYPE) == 0)
				{
					foundIt = true;
					break;
				}
			}
			
			if (!foundIt)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>Returns true iff the parameter is a valid OMP response. This
		/// means that it must contain the mandatory HTTP response code,
		/// no-cache control and content type - with the content type
		/// forced to be "binary/zenberix-tunnel".
		/// 
		/// </summary>
		/// <param name="">sHdr
		/// </param>
		/// <summary>        a full http header (with line and word breaks
		/// as set by http standards)
		/// </summary>
		public virtual bool OMcheckRp(String sHdr)
		{
			bool foundContentType = false;
			bool foundCacheControl = false;
			
			if (!OMparseRp(sHdr))
			{
				return false;
			}
			
			if ((!checkVersion()) || (OMgetCode().CompareTo(RP_CODE) != 0))
			{
				return false;
			}
			
			IEnumerator keys = PRO_oParsedTokens.Keys.GetEnumerator();
			IEnumerator values = PRO_oParsedTokens.Values.GetEnumerator();
			
			while (keys.MoveNext() && values.MoveNext())
			{
				String key = (String) keys.Current;
				String value_Renamed = (String) values.Current;
				
				if (!foundCacheControl && key.CompareTo(CACHE_CONTROL_HDR) == 0)
				{
					if (value_Renamed.CompareTo(NO_CACHE) == 0)
					{
						foundCacheControl = true;
					}
				}
				else if (!foundContentType && key.CompareTo(CONTENT_TYPE_HDR) == 0 && value_Renamed.CompareTo(ZENBERIX_CONTENT_TYPE) == 0)
				{
					foundContentType = true;
				}
			}
			
			if (foundCacheControl && foundContentType)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>Returns true iff the parameter is a valid response back
		/// from an http/1.1 proxy.
		/// 
		/// </summary>
		/// <param name="">sHdr
		/// </param>
		/// <summary>        a full http header (with line and word breaks
		/// as set by http standards)
		/// </summary>
		public bool OMcheckProxyRp(String sHdr)
		{
			OMsetCode(null);
			
			if (!OMparseRp(sHdr))
			{
				return false;
			}
			
			if ((!checkVersion()) || (OMgetCode().CompareTo(RP_CODE) != 0))
			{
				return false;
			}
			
			
			return true;
		}
		
		/// <summary>Returns true iff the parameter can be parsed as an HTTP request header.
		/// Although this header may not be valid for use by OMP.<BR>
		/// and the parameter is parseable<BR>
		/// This method will return true and the following accessors will <BR>
		/// return valid information.<BR>
		/// <BR>
		/// OMgetRqTokens()<BR>
		/// OMgetParsedTokens()<BR>
		/// OMgetMethod()<BR>
		/// OMgetUri()<BR>
		/// OMgetVersion()<BR>
		/// 
		/// </summary>
		/// <param name="">sHdr
		/// </param>
		/// <summary>        a full http header (with line and word breaks
		/// as set by http standards)
		/// </summary>
		public virtual bool OMparseRq(String sHdr)
		{
			return OMparseRq(OMMisc.OMtoBytes(sHdr));
		}
		
		/// <summary>Returns true iff the parameter can be parsed as an HTTP response header.
		/// Although this header may not be valid for use by OMP, and the
		/// parameter is parseable, this method will return true and the following
		/// accessors will return valid information......<BR>
		/// <BR>
		/// OMgetRpTokens()<BR>
		/// OMgetParsedTokens()<BR>
		/// OMgetCode()<BR>
		/// OMgetVersion()<BR>
		/// 
		/// </summary>
		/// <param name="">sHdr
		/// </param>
		/// <summary>        a full http header (with line and word breaks
		/// as set by http standards)
		/// </summary>
		public virtual bool OMparseRp(String sHdr)
		{
			return OMparseRp(OMMisc.OMtoBytes(sHdr));
		}
		
		/// <summary>Returns true iff the parameter can be parsed as an HTTP request header.
		/// Although this header may not be valid for use by OMP.<BR>
		/// and the parameter is parseable<BR>
		/// This method will return true and the following accessors will <BR>
		/// return valid information.<BR>
		/// <BR>
		/// OMgetRqTokens()<BR>
		/// OMgetParsedTokens()<BR>
		/// OMgetMethod()<BR>
		/// OMgetUri()<BR>
		/// OMgetVersion()<BR>
		/// 
		/// </summary>
		/// <param name="">ayHdr
		/// </param>
		/// <summary>        a byte[] with exactly an HTTP header (with line and word breaks
		/// as set by http standards) with no extra bytes
		/// </summary>
		public virtual bool OMparseRq(byte[] ayHdr)
		{
			
			PRO_ayHdrToParse = ayHdr;
			
			
			PRO_iLineBeg = 0;
			PRO_iLineEnd = 0;
			PRO_iWordBeg = 0;
			PRO_iWordEnd = 0;
			PRO_iEolEnd = 0;
			
			clearParsedTokens();
			
			
			if (!parseRq())
			{
				return false;
			}
			
			if (!parseTokens(PRO_oParsedTokens))
			{
				return false;
			}
			
			
			return true;
		}
		
		/// <summary>Returns true iff the parameter can be parsed as an HTTP response header.
		/// Although this header may not be valid for use by OMP, and the
		/// parameter is parseable, this method will return true and the following
		/// accessors will return valid information......<BR>
		/// <BR>
		/// OMgetRpTokens()<BR>
		/// OMgetParsedTokens()<BR>
		/// OMgetCode()<BR>
		/// OMgetVersion()<BR>
		/// 
		/// </summary>
		/// <param name="">ayHdr
		/// </param>
		/// <summary>        a byte[] with exactly an HTTP header (with line and word breaks
		/// as set by http standards) with no extra bytes
		/// </summary>
		public virtual bool OMparseRp(byte[] ayHdr)
		{
			
			PRO_ayHdrToParse = ayHdr;
			
			
			PRO_iLineBeg = 0;
			PRO_iLineEnd = 0;
			PRO_iWordBeg = 0;
			PRO_iWordEnd = 0;
			PRO_iEolEnd = 0;
			
			clearParsedTokens();
			
			if (!parseRp())
			{
				return false;
			}
			
			if (!parseTokens(PRO_oParsedTokens))
			{
				return false;
			}
			
			
			return true;
		}
		

		/// <summary>Returns an HTTP request as a String in which the
		/// request is fully assembled with appropriate newlines and newword
		/// conventions as well as line termination. The request may then be used
		/// as a header to be sent
		/// to the specified peer.<BR>
		/// Note: the standard content length header is filled with the value of
		/// of the parameter<BR>
		/// in the event that the user applied his own content length to the request.
		/// 
		/// </summary>
		/// <param name="">iContentLength
		/// </param>
		/// <summary>        an integer content length of an impending body/information
		/// that the http request indensifies...
		/// </summary>
		public virtual String OMgetRqHdr(int iContentLength)
		{
			OMremoveRqToken(CONTENT_LENGTH_HDR);
			OMaddRqToken(CONTENT_LENGTH_HDR, System.Convert.ToString(iContentLength));
			
			if (PRO_bNeedToBuildRq)
			{
				
				PRO_oRqHdr = new StringBuilder();
				PRO_oRqHdr.Append(PRO_sMethod + " http://" + PRO_sPeer + PRO_sUri + " " + PRO_sVersion + EOL);
                
                
				IEnumerator keys = PRO_oRqTokens.Keys.GetEnumerator();
				IEnumerator values = PRO_oRqTokens.Values.GetEnumerator();
				
				while (keys.MoveNext() && values.MoveNext())
				{
					PRO_oRqHdr.Append((String) keys.Current + " " + (String) values.Current + EOL);
				}
                
				PRO_oRqHdr.Append(EOL);
				PRO_sRqHdr = PRO_oRqHdr.ToString();
				PRO_bNeedToBuildRq = false;
			}
			
			return PRO_sRqHdr;
		}
		/// <summary>Returns an HTTP response as a String in which the
		/// response is fully assembled with appropriate newlines and newword
		/// conventions as well as line termination. The request may then be used
		/// as a header to be sent
		/// back to the calling client.<BR>
		/// 
		/// </summary>
		public virtual String OMgetRpHdr()
		{
			if (PRO_bNeedToBuildRp)
			{
				PRO_oRpHdr = new StringBuilder();
				PRO_oRpHdr.Append(PRO_sVersion + " " + PRO_sCode + " all is well" + EOL);
				
				
				IEnumerator keys = PRO_oRpTokens.Keys.GetEnumerator();
				IEnumerator values = PRO_oRpTokens.Values.GetEnumerator();
				
				while (keys.MoveNext() && values.MoveNext())
				{
					PRO_oRpHdr.Append((String) keys.Current + " " + (String) values.Current + EOL);
				}
                
				PRO_oRpHdr.Append(EOL);
				PRO_sRpHdr = PRO_oRpHdr.ToString();
				PRO_bNeedToBuildRp = false;
			}
			
			return PRO_sRpHdr;
		}
		
		/// <summary>Returns an HTTP request as a String in which the
		/// request is fully assembled with appropriate newlines and newword
		/// conventions as well as line termination. The request may then be used
		/// as a header to send
		/// to a proxy server.<BR>
		/// 
		/// </summary>
		/// <param name="sHostName">the host to initialize an HTTP connection to
		/// </param>
		/// <param name="iPort">the port number to connect to on the host
		/// </param>
		public String OMgetProxyRqHdr(String sHostName, int iPort)
		{
			OMremoveRqToken(HOST_HDR);
			OMremoveRqToken(CONNECTION_HDR);
			OMremoveRqToken(ACCEPT_HDR);
			
			OMremoveRpToken(CACHE_CONTROL_HDR);
			OMremoveRpToken(CONTENT_TYPE_HDR);
			
			OMsetMethod(PROXY_METHOD);
			
			OMaddRqToken(HOST_HDR, sHostName + ":" + iPort.ToString());
			
			StringBuilder buf = new StringBuilder();
			buf.Append(PRO_sMethod + " " + sHostName + ":" + iPort.ToString() + " " + PRO_sVersion + EOL);
			
			IEnumerator keys = PRO_oRqTokens.Keys.GetEnumerator();
			IEnumerator values = PRO_oRqTokens.Values.GetEnumerator();
			
			while (keys.MoveNext() && values.MoveNext())
			{
				buf.Append((String) keys.Current + " " + (String) values.Current + EOL);
			}
			
			buf.Append(EOL);
			
			return buf.ToString();
		}
		
		/// <summary>resets HTTP object to default state i.e. that of the default constructor </summary>
		public virtual void OMclear()
		{
			initHttp();
		}
		
		/// <summary>sets the target for an HTTP connection
		/// specifically: this sets the host name or fully qualified
		/// host name for the http "HOST" - header - which is required for
		/// the HTTP 1.1 protocol<BR>
		/// 
		/// </summary>
		/// <param name="sPeer">a possibly qualified peer name, eg. www.peer.com
		/// 
		/// </param>
		public virtual void OMsetPeer(String sPeer)
		{
			PRO_sPeer = sPeer;
			
			OMremoveRqToken(HOST_HDR);
			OMaddRqToken(HOST_HDR, PRO_sPeer);
		}
		
		/// <summary>sets the method verb on which to use OMP: default is POST </summary>
		public virtual void OMsetMethod(String sMethod)
		{
			PRO_sMethod = sMethod;
			PRO_bNeedToBuildRq = true;
		}
		
		/// <summary>sets the response code on which to use OMP: default is ALL IS WELL</summary>
		public virtual void OMsetCode(String sCode)
		{
			PRO_sCode = sCode;
			PRO_bNeedToBuildRp = true;
		}
		
		/// <summary>sets the uri to use to use OMP: default is the official ZENBERIX URI </summary>
		public virtual void OMsetUri(String sUri)
		{
			PRO_sUri = sUri;
			PRO_bNeedToBuildRp = true;
		}
		
		/// <summary>appends a token to the HTTP request (outgoing) header table.
		/// Any custom/standard http request header loaded into this object
		/// does not count against the standard HTTP headers that are needed to
		/// be in place in order for the OMP channel to function
		/// 
		/// </summary>
		/// <param name="">sToken
		/// </param>
		/// <summary>        the token string to load
		/// 
		/// </summary>
		/// <param name="">sValue
		/// </param>
		/// <summary>        the value string for the token
		/// </summary>
		public virtual void OMaddRqToken(String sToken, String sValue)
		{
			PRO_oRqTokens[sToken] = sValue;
			PRO_bNeedToBuildRq = true;
		}
		
		/// <summary>clears a token from the HTTP request (outgoing) header table
		/// Any standard headers required by OMP in the response cannot be
		/// cleared - they will be created when the request header is requested
		/// 
		/// </summary>
		/// <param name="">sToken
		/// </param>
		/// <summary>        the token string to clear
		/// </summary>
		public virtual void OMremoveRqToken(String sToken)
		{
			PRO_oRqTokens.Remove(sToken);
			PRO_bNeedToBuildRq = true;
		}
		
		/// <summary>appends a token to the HTTP response (incoming) header table.
		/// Any custom/standard http response header loaded into this object
		/// does not count against the standard HTTP headers that are needed to
		/// be in place in order for the OMP channel to function
		/// 
		/// </summary>
		/// <param name="">sToken
		/// </param>
		/// <summary>        the token string to load
		/// 
		/// </summary>
		/// <param name="">sValue
		/// </param>
		/// <summary>        the value string for the token
		/// </summary>
		public virtual void OMaddRpToken(String sToken, String sValue)
		{
			PRO_oRpTokens.Add(sToken, sValue);
			PRO_bNeedToBuildRp = true;
		}
		
		/// <summary>clears a token from the HTTP response (incoming) header table
		/// Any standard headers required by OMP in the response cannot be
		/// cleared - they will be created when the response header is requested
		/// 
		/// </summary>
		/// <param name="">sToken
		/// </param>
		/// <summary>        the token string to clear
		/// </summary>
		public virtual void OMremoveRpToken(String sToken)
		{
			PRO_oRpTokens.Remove(sToken);
			PRO_bNeedToBuildRp = true;
		}
		
		/// <summary>returns the current HTTP request method </summary>
		public virtual String OMgetMethod()
		{
			return PRO_sMethod;
		}
		
		/// <summary>returns the current version qualifier on
		/// request/response headers
		/// </summary>
		public virtual String OMgetVersion()
		{
			return PRO_sVersion;
		}
		
		/// <summary>returns the current URI (No leading slash due to RFC
		/// formatting) 
		/// </summary>
		public virtual String OMgetUri()
		{
			return PRO_sUri;
		}
		
		/// <summary>returns the current Response code </summary>
		public virtual String OMgetCode()
		{
			return PRO_sCode;
		}
		
		/// <summary>returns a reference to the current request header mapping
		/// table<BR>
		/// Note: This may not hold ALL the tokens for the
		/// request header but at least will hold what the user qualified it as.
		/// The other half of the mapping table for the request header
		/// are internal OMP request items i.e. CONTENT_LENGTH...<BR>
		/// AN INTERNALLY MAINTAINED REFERENCE - DO NOT MODIFY DIRECTLY<BR>
		/// 
		/// </summary>
		/// <returns>an IDictionary instance
		/// </returns>
		public virtual IDictionary OMgetRqTokens()
		{
			return PRO_oRqTokens;
		}
		
		/// <summary>returns a reference to the current response header mapping
		/// table<BR>
		/// Note: This may not hold ALL the tokens for the
		/// response header but at least will hold what the user qualified it as.
		/// The other half of the mapping table for the response header
		/// are internal OMP response items i.e. CONTENT_LENGTH...
		/// AN INTERNALLY MAINTAINED REFERENCE - DO NOT MODIFY DIRECTLY<BR>
		/// 
		/// </summary>
		/// <returns>an IDictionary instance
		/// </returns>
		public virtual IDictionary OMgetRpTokens()
		{
			return PRO_oRpTokens;
		}
		
		/// <summary>returns a reference to the currently parsed http header <BR>
		/// this may be either the curent request header or the response header but
		/// it will always reflect the last HTTP header handled by one of the
		/// protocol methods <BR>
		/// 
		/// AN INTERNALLY MAINTAINED REFERENCE - DO NOT MODIFY DIRECTLY
		/// </summary>
		/// <returns>an IDictionary instance
		/// </returns>
		public virtual IDictionary OMgetParsedTokens()
		{
			return PRO_oParsedTokens;
		}
		
		
		/// <summary>parses a request - version, uri, method<BR>
		/// Note: all assumes a valid State for indeces etc
		/// 
		/// </summary>
		/// <returns> true iff the request line could be parsed
		/// </returns>
		protected internal virtual bool parseRq()
		{
			PRO_bNeedToBuildRq = true;
			PRO_bNeedToBuildRp = true;
			
			if (!Line)
			{
				return false;
			}
			
			if ((PRO_sMethod = Word) == null)
			{
				return false;
			}
			
			if ((PRO_sUri = Word) == null)
			{
				return false;
			}
			
			if ((PRO_sVersion = Word) == null)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>removes all tokens, clears internal state related to parsing tokens for request
		/// and response.
		/// </summary>
		protected internal virtual void clearParsedTokens()
		{
			PRO_oParsedTokens.Clear();
			PRO_bGotEnd = false;
		}
		
		/// <summary>parses a response - version, code, "all is well"<BR>
		/// Note: all assumes a valid state
		/// 
		/// </summary>
		/// <returns>  true iff the response line could be parsed
		/// </returns>
		protected internal virtual bool parseRp()
		{
			PRO_bNeedToBuildRq = true;
			PRO_bNeedToBuildRp = true;
			
			if (!Line)
			{
				return false;
			}
			
			if ((PRO_sVersion = Word) == null)
			{
				return false;
			}
			
			if ((PRO_sCode = Word) == null)
			{
				return false;
			}
			
			
			return true;
		}
		
		
		/// <summary>parses name value pairs in the current header
		/// This should only be called after parseRq or parseRp has been
		/// run on the current header.
		/// 
		/// </summary>
		/// <returns>  true iff the tokens could be parsed off the current
		/// HTTP header
		/// </returns>
		protected internal virtual bool parseTokens(IDictionary oTokens)
		{
			while (Line)
			{
				if (PRO_iLineBeg == PRO_iLineEnd)
				{
					// a line with a CRLF only - eol token
					
					// note: the HTTP standard says there are some PUT and other web
					// stuff that might not allow a trailing CRLF after the last header
					// but we dont intend to support any of that
					
					PRO_bGotEnd = true;
				}
				
				String sToken;
				
				if ((sToken = Word) != null)
				{
					String sValue;
					
					if ((sValue = Word) == null)
					{
						return false;
					}
					
					oTokens[sToken] = sValue;
				}
				
				// this implies a trailing CR LF for a valid header
				
			}
			
			if (PRO_bGotEnd)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>utility to validate HTTP version <BR>
		/// 
		/// </summary>
		/// <returns> true iff the version seems to be valid
		/// </returns>
		protected internal bool checkVersion()
		{
			if (PRO_sVersion == null)
			{
				return false;
			}
			
			if (PRO_sVersion.CompareTo(VERSION) == 0)
			{
				return true;
			}
			
			if (PRO_sVersion.CompareTo(VERSION_OLD) == 0)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>*********************************************************<BR>
		/// **************** CONSTRUCTOR SUPPORT ********************<BR>
		/// *********************************************************<BR>
		/// 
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
			
			PRO_oRqTokens = new Hashtable();
			PRO_oRpTokens = new Hashtable();
			PRO_oParsedTokens = new Hashtable();
			
			OMaddRqToken(HOST_HDR, PRO_sPeer);
			OMaddRqToken(CONNECTION_HDR, KEEP_ALIVE);
			OMaddRqToken(ACCEPT_HDR, ZENBERIX_CONTENT_TYPE);
			
			OMaddRpToken(CACHE_CONTROL_HDR, NO_CACHE);
			OMaddRpToken(CONTENT_TYPE_HDR, ZENBERIX_CONTENT_TYPE);
		}
	}
}
