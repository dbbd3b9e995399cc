/*
 * Records one dbo subscription (exchange, symbol, price, user context) under a hash key. On redo
 * it resubscribes only if that key is still in the market-data connection's dbo dictionary, and it
 * removes the entry before resubscribing. A failed resubscribe becomes an alert rather than an
 * exception.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	internal class SubDboCtx : BaseRqCtx
	{
		protected internal BaseConn PRO_oConn;

		public string Key
		{
			get { return PRI_sKey; }
			set { PRI_sKey = value; }
		}
		private string PRI_sKey;

		public bool IgnoreRedo
		{
			get { return PRI_bIgnoreRedo; }
			set { PRI_bIgnoreRedo = value; }
		}
		private bool PRI_bIgnoreRedo;

		private string PRI_sExchange;
		private string PRI_sSymbol;
		private double PRI_dPrice;
		private object PRI_oUserCtx;

		public SubDboCtx ( BaseConn oConn, string sExch, string sSym, Double dPriceIn, object oUserCtxIn ) : base ()
		{
			PRO_oConn = oConn;
			
			PRI_sExchange = sExch;
			PRI_sSymbol = sSym;
			PRI_dPrice = dPriceIn;
			PRI_oUserCtx = oUserCtxIn;
			
			PRI_sKey = buildKey ( PRI_sExchange, PRI_sSymbol, PRI_dPrice, PRI_oUserCtx );
			PRI_bIgnoreRedo = false;
		}

		/// <summary>
		/// The key hashes four parts: exchange, symbol, the price formatted with 16 as the
		/// formatDouble argument (an empty part when the price is NaN), and the context's ToString
		/// or the text "null" when there is no context. Two contexts with equal ToString output
		/// therefore give the same key.
		/// </summary>
		public static string buildKey ( string sExch, string sSym, double dPrice, object oUserCtx )
		{
			string[] sKeyElements = { sExch, sSym, string.Empty, string.Empty };
			if ( double.IsNaN ( dPrice ) )
			{
				sKeyElements[2] = string.Empty;
			}
			else
			{
				sKeyElements[2] = Utils.formatDouble ( dPrice, 16 );
			}
			
			if ( oUserCtx == null )
			{
				sKeyElements[3] = "null";
			}
			else
			{
				sKeyElements[3] = oUserCtx.ToString ();
			}
			
			return Utils.getHash(sKeyElements);
		}
	
		protected internal override void redo ()
		{
			if ( PRI_bIgnoreRedo == true )
			{
				return;
			}
			
			try
			{
				SubDboCtx oSubDboCtx = null;
				// The lookup and removal happen under the MdConn lock, but subscribeDbo is called
				// only after the lock is released.
				lock ( PRO_oConn.Engine.MdConn )
				{
					if ( PRO_oConn.Engine.MdConn.PRO_oSubDboDict.TryGetValue ( PRI_sKey, out oSubDboCtx ) )
					{
						PRO_oConn.Engine.MdConn.PRO_oSubDboDict.Remove ( PRI_sKey );
					}
				}
				if ( oSubDboCtx != null )
				{
					PRO_oConn.Engine.subscribeDbo ( PRI_sExchange, PRI_sSymbol, PRI_dPrice, PRI_oUserCtx );
				}
			}
			catch ( OMException e )
			{
				AlertInfo oAi = new AlertInfo ();
				oAi.Exchange = PRI_sExchange;
				oAi.Symbol = PRI_sSymbol;
				oAi.ConnectionId = PRO_oConn.ConnectionId;
				oAi.AlertType = AlertType.ServiceError;
				oAi.RpCode = e.OMgetFirstError ();
				
				// Code 8 gets the short message; any other code adds that dependent services or
				// data were not available.
				if ( oAi.RpCode == 8 )
				{
					oAi.Message = "The subscription (dbo) to this instrument"
							+ " has been aborted.";
				}
				else
				{
					oAi.Message = "The subscription (dbo) to this instrument"
						+ " has been aborted.  Dependent network services"
						+ " and/or data were not available";
				}
				
				PRO_oConn.Engine.invokeAlertCb ( oAi );
			}
		}
	}
}
