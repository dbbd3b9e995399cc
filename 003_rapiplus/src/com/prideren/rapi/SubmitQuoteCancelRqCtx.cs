using System;
using System.Collections.Generic;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	/// <summary>
	/// This class definition represents a request context that can be
	/// used to cancel a quote. 
	/// It contains and manages all of the information that is used in both the sending
	/// of and the processing of a SubmitQuoteCancel request.
	/// </summary>
	internal class SubmitQuoteCancelRqCtx : BaseRqCtx
	{
		#region internal members

		internal protected BaseConn PRO_oConn;

		internal protected List<QuoteCancelParams> PRO_oList;
		#endregion internal members


		#region non-public constructors
		/// <summary>
		/// Constructs an instance of SubmitQuoteCancelRqCtx.
		/// </summary>
		/// <param name="oConn">The BaseConn to associate with the request</param>
		/// <param name="oList">The quote cancel parameters of the request</param>
		internal protected SubmitQuoteCancelRqCtx ( BaseConn oConn, System.Collections.ObjectModel.ReadOnlyCollection<QuoteCancelParams> oList )
		{
			PRO_oConn = oConn;
			PRO_oList = new List<QuoteCancelParams> ( oList.Count );

			// Create a copy of the QuoteCancelParams, so that the caller cannot change
			// the parameters before the quote is cancelled.
			foreach ( QuoteCancelParams oQuoteCancelParams in oList )
			{
				QuoteCancelParams oQuoteCancelParamsCopy = new QuoteCancelParams ( oQuoteCancelParams );
				PRO_oList.Add ( oQuoteCancelParamsCopy );
			}
		}
		#endregion non-public constructors

		#region protected internal methods

		/// <summary>
		/// Redoes the quote cancel request stored in this context.
		/// </summary>
		protected internal override void redo ()
		{
			try
			{
				PRO_oConn.Engine.log ( "redo submitQuoteCancelList", System.Diagnostics.TraceEventType.Information );
				
				PRO_oConn.Engine.cancelQuoteList ( PRO_oList.AsReadOnly() );
			}
			catch ( OMException e )
			{
				int first = e.OMgetLastError ();
				string sUserMsg = "Cached submit quote cancel request failed with error : "
									+ first.ToString ( System.Globalization.CultureInfo.InvariantCulture );

				int iTsSsboe;
				int iTsNsecs;
				Utils.getTimestamp ( out iTsSsboe, out iTsNsecs );

				foreach ( QuoteCancelParams oQp in PRO_oList )
				{
					QuoteReport qr = new QuoteReport ();
					qr.extract ( oQp, sUserMsg, iTsSsboe, iTsNsecs );

					PRO_oConn.Engine.invokeQuoteCb ( qr );
				}
			}
		}
		#endregion protected internal methods
	} // end - SubmitQuoteCancelRqCtx
}
