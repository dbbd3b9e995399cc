using System.Globalization;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	/// <summary>
	/// This class definition represents a request callback that can be
	/// invoked after a quote is submitted.
	/// </summary>
	internal class SubmitQuoteRqCb : DontStoreRqCb
	{
		/// <summary>
		/// Constructs an instance of SubmitQuoteRqCb.
		/// </summary>
		/// <param name="oConn">The connection associated with the request</param>
		public SubmitQuoteRqCb ( BaseConn oConn ) : base ( oConn )
		{
		}

		/// <summary>
		/// Not used.
		/// </summary>
		/// <param name="oRq">The request for which a response has arrived.</param>
		/// <param name="oNM">The OMNM containing the response.  If the response is
		/// from a cached request - this will be null.</param>
		/// <param name="oContext">Contextual information that was provided at the
		/// time of the request.</param>
		protected override void prepareForRp ( OMRequest oRq, OMNM oNM, object oContext )
		{
			// This method does not need to do anything.
		}

		/// <summary>
		/// This method represents a request callback that can be invoked after a request
		/// has been processed.
		/// </summary>
		/// <param name="oRq">The OMRequest containing the request.</param>
		/// <param name="oNM">The OMNM containing the response.  If the response is from
		/// a cached request this will be null.</param>
		/// <param name="oContext">Contextual information that you optionally provided when
		/// you made the request.</param>
		/// <param name="iRpCode">The response code of the request.</param>
		protected internal override void processRp ( OMRequest oRq, OMNM oNM,
													object oContext, int iRpCode )
		{
			// Without a context there is nothing to report. This return also skips removeRq below.
			if ( oContext == null )
			{
				return;
			}

			// SubmitQuoteRqCtx has all of the parameters used for the original request.
			SubmitQuoteRqCtx oCtx = ((SubmitQuoteRqCtx) oContext);

			// RP code is non-zero, indicating a rejection of some sort
			if ( iRpCode != 0 )
			{
				string sUserMsg = "submit_quote request failed with error : "
					+ iRpCode.ToString ( CultureInfo.InvariantCulture );

				int iTsSsboe;
				int iTsNsecs;
				// The timestamp is taken once, so every report for this rejection carries the same
				// time.
				Utils.getTimestamp ( out iTsSsboe, out iTsNsecs );

				// create a QuoteReport for each instrument in the request
				foreach ( QuoteParams oQp in oCtx.PRO_oList )
				{
					QuoteReport qr = new QuoteReport ();
					qr.extract ( oQp, sUserMsg, iTsSsboe, iTsNsecs );

					PRO_oConn.Engine.invokeQuoteCb ( qr );
				}
			}
			// This runs for accepted and rejected responses alike.
			removeRq ( oRq );
		}

		/// <summary>
		/// This method represents a request callback that can be invoked after a request
		/// is sent to the ORS host.
		/// </summary>
		/// <param name="oRq">The OMRequest containing the request.</param>
		/// <param name="oNM">The OMNM containing the response.  If the response is from a
		/// cached request this will be null.</param>
		/// <param name="oContext">Contextual information that you optionally provided when
		/// you made the request.</param>
		protected internal override void processRqHndl ( OMRequest oRq, OMNM oNM, object oContext )
		{
			if ( oContext == null )
			{
				return;
			}

			SubmitQuoteRqCtx oCtx = ((SubmitQuoteRqCtx) oContext);

			// Create QuoteInfo for each quote id
			int iCount = oNM.OMgetFieldCount ( 10135 );
			// The count is not capped by the list size. PRO_oList needs at least as many entries
			// as quote ids before the first empty one.
			for ( int i = 0; i < iCount; i++ )
			{
				string sQuoteId = oNM.OMgetDataString ( 10135, i );
				// The first null or empty id ends the loop, so ids after it are never reported.
				if ( string.IsNullOrEmpty ( sQuoteId ) == true )
				{
					break;
				}

				QuoteInfo quoteInfo = new QuoteInfo ();
				quoteInfo.QuoteId = sQuoteId;

				// The message and both time fields are read at index 0, so every quote in this
				// response shares them.
				quoteInfo.UserMsg = oNM.OMgetDataString ( 54347, 0 );

				int ssboe;
				Utils.extractInt32 ( oNM, 50100, 0, 0, out ssboe );
				quoteInfo.Ssboe = ssboe;

				Utils.extractInt32 ( oNM, 50101, 0, 0, out ssboe );
				quoteInfo.Usecs = ssboe;

				// Account always comes from the first entry. Exchange and symbol are matched to
				// the quote id by position.
				quoteInfo.Account = oCtx.PRO_oList[0].Account;
				quoteInfo.Exchange = oCtx.PRO_oList[i].Exchange;
				quoteInfo.Symbol = oCtx.PRO_oList[i].Symbol;

				quoteInfo.CallbackType = CallbackType.Update;

				PRO_oEngine.invokeQuoteCb ( quoteInfo );
			}
		}
	} // end - SubmitQuoteRqCb
}
