/*
 * Remembers a market-data subscribe request so that redo can issue it again. Under the MdConn
 * lock, redo removes the pending entry keyed by the exchange and symbol hash. It subscribes again
 * only if that entry existed, using the entry's flags and context rather than its own. An
 * OMException becomes a service-error alert.
 */
using System.Collections.Generic;
using com.prideren.zenberix.om;


namespace com.prideren.rapi
{
	internal class SubscribeRqCtx : BaseRqCtx
	{
		private BaseConn PRI_oConn;
		private string PRI_sExch;
		private string PRI_sSym;
		private SubscriptionFlags PRI_eFlags;
		private object PRI_oUserCtx;
		
		public SubscribeRqCtx ( BaseConn oConn, string sExch, string sSym, SubscriptionFlags eFlags, object oContext ) : base ()
		{
			PRI_oConn = oConn;
			PRI_sExch = sExch;
			PRI_sSym = sSym;
			PRI_eFlags = eFlags;
			PRI_oUserCtx = oContext;
		}

		protected internal override void redo ()
		{
			string sHash = Utils.getHash ( PRI_sExch, PRI_sSym );
			SubscribeRqCtx oCtx = null;

			try
			{
				lock ( PRI_oConn.Engine.MdConn )
				{
					if ( PRI_oConn.Engine.MdConn.PRO_oPendingSymDict.TryGetValue (
							sHash, out oCtx ) == true )
					{
						PRI_oConn.Engine.MdConn.PRO_oPendingSymDict.Remove ( sHash );
					}
				}

				if ( oCtx != null )
				{
					PRI_oConn.Engine.subscribe ( PRI_sExch, PRI_sSym,
										oCtx.PRI_eFlags, oCtx.PRI_oUserCtx );
				}
			}
			catch ( OMException e )
			{
				AlertInfo oAi = new AlertInfo ();
				oAi.Exchange = PRI_sExch;
				oAi.Symbol = PRI_sSym;
				oAi.ConnectionId = PRI_oConn.ConnectionId;
				oAi.AlertType = AlertType.ServiceError;
				oAi.RpCode = e.OMgetFirstError ();
				
				// Code 8 gets the short abort message; other codes also say that dependent
				// services or data were not available.
				if ( oAi.RpCode == 8 )
				{
					oAi.Message = "The subscription to this instrument"
							+ " has been aborted.";
				}
				else
				{
					oAi.Message = "The subscription to this instrument"
						+ " has been aborted.  Dependent network services"
						+ " and/or data were not available";
				}
				
				PRI_oConn.Engine.invokeAlertCb ( oAi );
			}
		}
	}
}
