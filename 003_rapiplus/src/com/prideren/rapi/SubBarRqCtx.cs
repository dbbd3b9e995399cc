/*
 * Holds the connection and bar parameters of one bar-data subscription so that redo can subscribe
 * again through the engine; an OMException from that call is turned into a service-error alert.
 */
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	internal class SubBarRqCtx : BaseRqCtx
	{
		private BaseConn PRI_oConn;
		private BarParams PRI_oParams;

		public SubBarRqCtx ( BaseConn oConn, BarParams oParams ) : base ()
		{
			PRI_oConn = oConn;
			PRI_oParams = oParams;
		}

		protected internal override void redo ()
		{
			try
			{
				PRI_oConn.Engine.subscribeBar ( PRI_oParams );
			}
			catch ( OMException e )
			{
				AlertInfo oAi = new AlertInfo ();
				oAi.Exchange = PRI_oParams.Exchange;
				oAi.Symbol = PRI_oParams.Symbol;
				oAi.AlertType = AlertType.ServiceError;
				oAi.ConnectionId = PRI_oConn.ConnectionId;
				// The alert's return code is the first error code carried by the exception.
				oAi.RpCode = e.OMgetFirstError ();
				oAi.Message = "The subscription for bar data of this instrument has been aborted.";
				
				PRI_oConn.Engine.invokeAlertCb ( oAi );
			}
		}
	}
}
