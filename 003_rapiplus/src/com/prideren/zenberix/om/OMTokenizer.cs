using System;
namespace com.prideren.zenberix.om
{
	
	/// <summary> OMTokenizer - This type of an object is used for basic text parsing.  A stream
	/// of data is passed into it (a string or character array).  The other parameters
	/// (whitespace, token markers, etc.) may be modified.  Calls act as iterators.
	/// </summary>
	internal class OMTokenizer
	:OMPrimal
	{
	    
	    /// <summary>
	    /// Default quote character, copied into each instance at initialisation. Because this
	    /// static is writable, changing it affects only tokenizers initialised afterwards.
	    /// </summary>
	    public static char DEF_TOKEN_MARKER = '\'';
	
	    // Well known paramaters
	    // White space DEF_WHITE_SPACE = % = "space" & TAB & CR & LF
	    public const System.String DEF_WHITE_SPACE = " \t\n\r";
	    
	    
	    /* STATE INFORMATION */
	    /// <summary> None - This is the default state.  Before start is called</summary>
	    protected internal const int STATE_NONE = 0;
	    
	    /// <summary> Start - indicates that tokenizer has started and is looking for whitespace or a token</summary>
	    protected internal const int STATE_START = 1;
	    
	    /// <summary> In White Space - Indicates the tokenizer is currently in a string of white space</summary>
	    protected internal const int STATE_IN_WHITE_SPACE = 2;
	    
	    /// <summary> In Token - The tokenizer is currently in the middle of  string</summary>
	    protected internal const int STATE_IN_TOKEN = 3;
	    
	    /// <summary> Start Quoted Token - The tokenizer is looking for a start quoted token
	    /// character (empty string support)
	    /// </summary>
	    protected internal const int STATE_START_QUOTED_TOKEN = 4;
	    
	    /// <summary> In Quoted Token - The parser is currently inside of a string</summary>
	    protected internal const int STATE_IN_QUOTED_TOKEN = 5;
	    
	    /// <summary> End Quoted Token - The parser is looking for an end quoted token
	    /// character (empty string support)
	    /// </summary>
	    protected internal const int STATE_END_QUOTED_TOKEN = 6;
	    
	    /// <summary> End - The end of the string has been reached.</summary>
	    protected internal const int STATE_END = 7;

        /* CLASS VARIABLES */
        // Buffer used for parsing
        protected internal char[] PRO_acStream;
		// Where to split the string at
		protected internal char[] PRO_acWhiteSpace;
		
		// Stream information
		protected internal int PRO_iCurPtr;
		/// <summary>
		/// Inclusive bounds of the token being cut, as indexes into PRO_acStream.
		/// </summary>
		protected internal int PRO_iTokenStart;
		protected internal int PRO_iTokenEnd;
		protected internal int PRO_iState;
		/// <summary>
		/// Counts tokens returned by OMgetNextToken; peeks and lookahead do not add to it.
		/// </summary>
		protected internal long PRO_lNumTokens;
		
		// Token parsing
		protected internal char PRO_cTknMarker;
		// Returned token
		protected internal System.String PRO_sNextToken;
		
		// Used for lookahead parsing
		protected internal bool PRO_bGotToken;
		
		// To distinguish if the token has been served up or not
		protected internal bool PRO_bCurToken;
		
		
		/// <summary> OMTokenizer - Initializer for tokenizer.  Sets up all of the flags
		/// with their default conditions.  The user must then call setStream(),
		/// which opens the tokenzier for reading.  The user uses nextToken()
		/// and moreTokens to iterate the object.
		/// </summary>
		public OMTokenizer()
		{
			// Initialize the object
			initOMTokenizer();
		}
		
		/// <summary> OMTokenizer - Initializer for tokenizer.  Sets up all of the flags
		/// with their default conditions.  The user must then call setStream(),
		/// which opens the tokenzier for reading.  The user uses nextToken()
		/// and moreTokens to iterate the object.
		/// </summary>
		public OMTokenizer(char[] acStream)
		{
			// Initialize the object
			initOMTokenizer();
			
			OMsetStream(acStream);
		}
		
		/// <summary> OMTokenizer - Constructor for those users who like to use strings over
		/// char[] buffers.
		/// </summary>
		public OMTokenizer(System.String sStream)
		{
			// Initialize the object
			initOMTokenizer();
			
			OMsetStream(sStream);
		}
		
		
		/// <summary> OMsetStream() - This method sets the character[] buffer used for parsing.
		/// It is the data that the tokenizer will pull tokens from.
		/// </summary>
		public virtual void  OMsetStream(char[] acStream)
		{
			if (acStream == null)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_INVALID_ARGUMENTS, this, "OMsetStream");
			}
			
			PRO_acStream = acStream;
			
			// Reset the stream
			PRO_iState = STATE_NONE;
			// STATE_NONE makes the next parse restart from index 0 with reset token bounds.
			PRO_iCurPtr = 0;
			PRO_lNumTokens = 0;
		}
		
		/// <summary> OMsetStream() - This method does the same thing as setStream(char[]).  It
		/// has been provided because many users find strings easier to deal with.
		/// 
		/// </summary>
		/// <seealso cref="OMsetStream">
		/// </seealso>
		public virtual void  OMsetStream(System.String sStream)
		{
			if (sStream == null)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_INVALID_ARGUMENTS, this, "OMsetStream");
			}
			
			PRO_acStream = sStream.ToCharArray();
			
			// Reset the stream
			PRO_iState = STATE_NONE;
			PRO_iCurPtr = 0;
			PRO_lNumTokens = 0;
		}
		
		/// <summary> OMsetWhiteSpace() - This sets the characters that are considered to be
		/// white space (default is space, tab, cr, lf)
		/// </summary>
		public virtual void  OMsetWhiteSpace(System.String sWhiteSpace)
		{
			if (sWhiteSpace == null)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_INVALID_ARGUMENTS, this, "OMsetWhiteSpace");
			}
			
			// An empty string leaves only the quote character to split tokens.
			PRO_acWhiteSpace = sWhiteSpace.ToCharArray();
		}
		
		/// <summary> OMsetQuote() - Method to change the flag for tokenizing.</summary>
		public virtual void  OMsetQuote(char cQuote)
		{
			// Any char is accepted. White space is tested first, so a quote that is also a
			// white-space character is never treated as a quote.
			PRO_cTknMarker = cQuote;
		}
		
		
		
		/// <summary> OMgetTokenCount() - This method returns the number of tokens that have
		/// currently been given to the user.
		/// </summary>
		public virtual long OMgetTokenCount()
		{
			return PRO_lNumTokens;
		}
		
		/// <summary> OMhasMoreTokens() - This method indicates to the user whether or not
		/// there are more tokens available from the string.
		/// </summary>
		public virtual bool OMhasMoreTokens()
		{
			// PRO_bCurToken means a token has been parsed and held but not yet returned. While it
			// is set, this answers true without parsing further, so repeated calls consume
			// nothing.
			if (PRO_bCurToken == true)
			{
				return true;
			}
			
			if (moreToParse() == true)
			{
				getNextToken();
				
				if (PRO_bGotToken == true)
				{
					PRO_bCurToken = true;
					return true;
				}
				else
				{
					// Only white space, or a lone opening quote, remained.
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		
		/// <summary> OMgetNextToken() - This method returns the next token in the stream to
		/// the user.  Calls act as iterators (that is they are not peeks).  If
		/// a call is made and there are no more tokens, MissingResourceException is
		/// thown to the user.
		/// </summary>
		public virtual System.String OMgetNextToken()
		{
			// A held token, whether from OMhasMoreTokens or a peek, is returned now and the hold
			// is cleared.
			if (PRO_bCurToken == true)
			{
				PRO_bCurToken = false;
			}
			else if (OMhasMoreTokens() == false)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_NO_MORE_ELEMENTS, this, "OMgetNextToken");
			}
			else
			{
				// OMhasMoreTokens has just parsed and held a token; clearing the hold hands it
				// out.
				PRO_bCurToken = false;
			}
			
			PRO_lNumTokens++;
			
			return PRO_sNextToken;
		}
		
		/// <summary> OMpeekNextToken() - This method looks ahead at the next token, but
		/// does not increments the token pointer. If there is an error,
		/// an OMException will be called.
		/// </summary>
		public virtual System.String OMpeekNextToken()
		{
			// Parses ahead if needed but keeps the token held, so the following OMgetNextToken
			// returns the same string.
			if (PRO_bCurToken == true)
			{
				return PRO_sNextToken;
			}
			else if (OMhasMoreTokens() == false)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_NO_MORE_ELEMENTS, this, "OMgetNextToken");
			}
			else
			{
				return PRO_sNextToken;
			}
		}
		
		/// <summary> getNextToken() - This method is called when there are no more tokens left.  It
		/// restarts the index and sets the finished flag to true.
		/// 
		/// This version of the call returns a new string.
		/// </summary>
		protected internal virtual void  getNextToken()
		{
			
			// Clears the result first. A call that finds only white space leaves PRO_sNextToken
			// null and PRO_bGotToken false.
			PRO_sNextToken = null;
			
			PRO_bGotToken = false;
			
			if (PRO_acStream == null)
			{
                throw OMErrors.OMcreate(OMErrors.ERROR_INVALID_ARGUMENTS, this, "OMgetNextToken");
			}
			
			if (PRO_iState == STATE_NONE)
			{
				PRO_iCurPtr = 0;
				PRO_iTokenStart = 0;
				PRO_iTokenEnd = 0;
				PRO_iState = STATE_START;
			}
			
			// Just banging on the parameters of the string
			while ((PRO_bGotToken == false) && (PRO_iCurPtr < PRO_acStream.Length))
			{
				// Check for a white space character
				if (isWhiteSpace(PRO_acStream[PRO_iCurPtr]) == true)
				{
					// A quoted token has no case here, so white space inside quotes stays in the
					// token: 'a b' yields "a b".
					switch (PRO_iState)
					{
						
						case STATE_START: 
							PRO_iState = STATE_IN_WHITE_SPACE;
							break;
						
						case STATE_IN_TOKEN: 
							PRO_iTokenEnd = PRO_iCurPtr - 1;
							PRO_bGotToken = true;
							PRO_iState = STATE_IN_WHITE_SPACE;
							// The end index is inclusive, hence the +1: for "ab cd", start 0 and
							// end 1 give "ab".
							PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
							break;
						
						case STATE_START_QUOTED_TOKEN: 
							PRO_iTokenStart = PRO_iCurPtr;
							PRO_iState = STATE_IN_QUOTED_TOKEN;
							break;
						
						case STATE_END_QUOTED_TOKEN: 
							PRO_iTokenEnd = PRO_iCurPtr - 2;
							PRO_bGotToken = true;
							PRO_iState = STATE_IN_WHITE_SPACE;
							PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
							break;
						
						case STATE_END: 
							// That's the end folks
							break;
						}
					
					// A token ended on white space: stay on this character
					if (PRO_bGotToken == true)
					{
						break;
					}
				}
				// Now check for quoting
				else if (PRO_acStream[PRO_iCurPtr] == PRO_cTknMarker)
				{
					switch (PRO_iState)
					{
						
						case STATE_END: 
							// All done
							break;
						
						case STATE_START: 
						case STATE_IN_WHITE_SPACE: 
							PRO_iState = STATE_START_QUOTED_TOKEN;
							break;
						
						case STATE_IN_TOKEN: 
							PRO_iTokenEnd = PRO_iCurPtr - 1;
							PRO_bGotToken = true;
							PRO_iState = STATE_START_QUOTED_TOKEN;
							PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
							break;
						
						// Two quotes in a row. The token is marked found, with its start just past
						// the second quote, and the cleanup below cuts an empty string from these
						// bounds.
						case STATE_START_QUOTED_TOKEN: 
							PRO_iTokenStart = PRO_iCurPtr;
							PRO_bGotToken = true;
							PRO_iState = STATE_END_QUOTED_TOKEN;
							break;
						
						// The string cut here is replaced by the cleanup below, which recomputes
						// the end once PRO_iCurPtr has moved past the closing quote.
						case STATE_IN_QUOTED_TOKEN: 
							PRO_iTokenEnd = PRO_iCurPtr - 2;
							PRO_bGotToken = true;
							PRO_iState = STATE_END_QUOTED_TOKEN;
							PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
							break;
						
						
						case STATE_END_QUOTED_TOKEN: 
							PRO_iState = STATE_START_QUOTED_TOKEN;
							break;
						}
				}
				else
				{
					switch (PRO_iState)
					{
						
						case STATE_START: 
						case STATE_IN_WHITE_SPACE: 
							PRO_iTokenStart = PRO_iCurPtr;
							PRO_iState = STATE_IN_TOKEN;
							break;
						
						case STATE_START_QUOTED_TOKEN: 
							PRO_iTokenStart = PRO_iCurPtr;
							PRO_iState = STATE_IN_QUOTED_TOKEN;
							break;
						
						case STATE_END_QUOTED_TOKEN: 
							PRO_iTokenEnd = PRO_iCurPtr - 2;
							PRO_bGotToken = true;
							PRO_iTokenStart = PRO_iCurPtr;
							PRO_iState = STATE_IN_TOKEN;
							PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
							break;
						
						case STATE_END: 
							// Jump out here
							break;
						}
				}
				
				PRO_iCurPtr++;
			} // End of while !got token
			
			// Now do a little bit of cleanup if we're at the end.
			switch (PRO_iState)
			{
				
				// Data ended inside an unquoted token, so the token runs to the last character.
				case STATE_IN_TOKEN: 
					PRO_iTokenEnd = PRO_iCurPtr - 1;
					PRO_bGotToken = true;
					PRO_iState = STATE_START;
					PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
					break;
				
				case STATE_IN_QUOTED_TOKEN: 
                    // An opening quote followed by text but no closing quote before the end
                    // throws. A lone opening quote at the very end yields no token instead.
                    throw OMErrors.OMcreate(OMErrors.ERROR_BAD_STATE, this, "OMgetNextToken");
				
				case STATE_END_QUOTED_TOKEN: 
					// PRO_iCurPtr is now one past the closing quote, so minus 2 is the last quoted
					// character. For 'ab' at indexes 0 to 3, the pointer is 4 and the token is
					// indexes 1 to 2, "ab".
					PRO_iTokenEnd = PRO_iCurPtr - 2;
					PRO_iState = STATE_START;
					PRO_sNextToken = new System.String(PRO_acStream, PRO_iTokenStart, PRO_iTokenEnd - PRO_iTokenStart + 1);
					break;
				
				case STATE_START: 
				case STATE_IN_WHITE_SPACE: 
				case STATE_END: 
					// No apparent cleanup required
					break;
				}
			
			// Once the data is exhausted, the state becomes STATE_END and moreToParse reports
			// false.
			if (PRO_iCurPtr >= PRO_acStream.Length)
			{
				PRO_iState = STATE_END;
			}
		}
		
		/// <summary> moreToParse() - Internal method for retrieving if there is data left
		/// that needs parsing or not.
		/// </summary>
		protected internal virtual bool moreToParse()
		{
			// Only the pointer position counts, so trailing white space still reports data to
			// parse.
			if (PRO_iCurPtr < PRO_acStream.Length)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary> initOMTokenizer() - This method performs all of the initialization
		/// for the object.
		/// </summary>
		protected internal virtual void  initOMTokenizer()
		{
			PRO_acStream = null;
			
			// Stream information
			PRO_iCurPtr = 0;
			PRO_iTokenStart = 0;
			PRO_iTokenEnd = 0;
			PRO_iState = STATE_NONE;
			PRO_lNumTokens = 0;
			
			// Token parsing
			PRO_cTknMarker = DEF_TOKEN_MARKER;
			
			// Each instance gets its own copy of the default white-space characters.
			PRO_acWhiteSpace = DEF_WHITE_SPACE.ToCharArray();
			
			// Returned token
			PRO_sNextToken = null;
			
			
			// Used for lookahead parsing
			PRO_bGotToken = false;
			
			// To distinguish if the token has been served up or not
			PRO_bCurToken = false;
		}
		
		
		/// <summary> isWhiteSpace() - This method is called to see if a character is
		/// considered to be white space or not.  This method has been
		/// factored out in an effort to make using wildcards in character
		/// recognition in the future simpler.
		/// </summary>
		protected internal virtual bool isWhiteSpace(char cChar)
		{
			bool bIsWhite = false;
			
			for (int cnt = 0; cnt < PRO_acWhiteSpace.Length; cnt++)
			{
				if (cChar == PRO_acWhiteSpace[cnt])
				{
					bIsWhite = true;
					break;
				}
			}
			return bIsWhite;
		}
	}
}
