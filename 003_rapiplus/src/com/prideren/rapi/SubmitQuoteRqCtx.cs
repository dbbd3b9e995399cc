using System;
using System.Collections.Generic;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	/// <summary>
	/// This class definition represents a request context that can be
	/// used to submit a quote. 
	/// It contains and manages all of the information that is used in both the sending
	/// of and the processing of a SubmitQuote request.
	/// </summary>
	internal class SubmitQuoteRqCtx : BaseRqCtx
	{
		#region internal members

		internal protected BaseConn PRO_oConn;

		internal protected List<QuoteParams> PRO_oList;
		#endregion internal members


		#region non-public constructors
		/// <summary>
		/// Constructs an instance of SubmitQuoteRqCtx.
		/// </summary>
		/// <param name="oConn">The BaseConn to associate with the request</param>
		/// <param name="oList">The quote parameters of the request</param>
		internal protected SubmitQuoteRqCtx ( BaseConn oConn, System.Collections.ObjectModel.ReadOnlyCollection<QuoteParams> oList )
		{
			PRO_oConn = oConn;
			PRO_oList = new List<QuoteParams> ( oList.Count );

			// Create a copy of the QuoteParams, so that the caller cannot change
			// the parameters before the quote is processed.
			foreach ( QuoteParams oQuoteParams in oList )
			{
				QuoteParams oQuoteParamsCopy = new QuoteParams ( oQuoteParams );
				PRO_oList.Add ( oQuoteParamsCopy );
			}
		}
		#endregion non-public constructors

		#region protected internal methods

		/// <summary>
		/// Redoes the submitQuote request stored in this context.
		/// </summary>
		protected internal override void redo ()
		{
			try
			{
				PRO_oConn.Engine.log ( "redo submitQuoteList", System.Diagnostics.TraceEventType.Information );
				
				PRO_oConn.Engine.submitQuoteList ( PRO_oList.AsReadOnly() );
			}
			catch ( OMException e )
			{
				int first = e.OMgetLastError ();
				string sUserMsg = "Cached submit quote request failed with error : "
									+ first.ToString ( System.Globalization.CultureInfo.InvariantCulture );

				int iTsSsboe;
				int iTsNsecs;
				Utils.getTimestamp ( out iTsSsboe, out iTsNsecs );

				foreach ( QuoteParams oQp in PRO_oList )
				{
					QuoteReport qr = new QuoteReport ();
					qr.extract ( oQp, sUserMsg, iTsSsboe, iTsNsecs );

					PRO_oConn.Engine.invokeQuoteCb ( qr );
				}
			}
		}
		#endregion protected internal methods
	} // end - SubmitQuoteRqCtx
}
