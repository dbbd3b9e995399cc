/*
 * Handles responses to order-submit requests whose context is a SubmitOrderRqCtx. processRqHndl
 * pairs each returned order number with the OrderParams at the same index, stores a context for
 * that number and raises a line update. processRp reports every order as failed on a nonzero code
 * and then removes the request. Both methods return at once when no context is given.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	internal class SubmitOrderRqCb : DontStoreRqCb
	{
		public SubmitOrderRqCb ( BaseConn oConn ) : base ( oConn )
		{
		}

		protected override void prepareForRp ( OMRequest oRq, OMNM oNM, object oContext )
		{
			// This method does not need to do anything.
		}

		protected internal override void processRp ( OMRequest oRq, OMNM oNM, object oContext, int iRpCode )
		{
			if ( oContext == null )
			{
				return;
			}

			SubmitOrderRqCtx oCtx = ((SubmitOrderRqCtx) oContext);

			// For a nonzero code, each OrderParams in list order yields a failure report and then
			// a line update built from that report; code 0 reports nothing.
			if ( iRpCode != 0 )
			{
				foreach ( OrderParams oOp in oCtx.PRO_oList )
				{
					OrderFailureReport oFr = new OrderFailureReport ();
					oFr.extract ( oOp, false, iRpCode );
					PRO_oEngine.invokeFailureReportCb ( oFr );

					LineInfo oLi = new LineInfo ();
					oLi.extract ( oFr, iRpCode );
					PRO_oEngine.invokeLineUpdateCb ( oLi );
				}
			}
			// This runs for success and failure codes alike, but is skipped when the context is
			// null.
			removeRq ( oRq );
		}

		protected internal override void processRqHndl ( OMRequest oRq, OMNM oNM, object oContext )
		{
			if ( oContext == null )
			{
				return;
			}

			OrderNumContext oNumCtx = null;
			SubmitOrderRqCtx oCtx = (SubmitOrderRqCtx) oContext;

			// These three gateway values are read once and shared by every line update raised in
			// the loop.
			int iHostBehindMs;
			Utils.extractInt32 ( oNM, 54318, 0, 0, out iHostBehindMs );
			int iGatewayPktSsboe;
			Utils.extractInt32 ( oNM, 54316, 0, 0, out iGatewayPktSsboe );
			int iGatewayPktUsecs;
			Utils.extractInt32 ( oNM, 54317, 0, 0, out iGatewayPktUsecs );

			int iCount = oNM.OMgetFieldCount ( 10300 );
			for ( int i = 0; i < iCount; i++ )
			{
				object oApiContext = null;
				object oCurCtx = null;
				object oPutCtx = null;

				// In the case of the strategy, the unique_user_order_id will be available.
				String sUuoi = oNM.OMgetDataString ( 54034, i );

				// The unique user order id is looked for first in the reply and then at the same
				// index in the original request message; if found, its pending context is removed
				// from the engine and discarded.
				if ( string.IsNullOrEmpty ( sUuoi ) == false )
				{
					PRO_oEngine.removeRqCtx ( sUuoi, out oNumCtx );
					oNumCtx = null;
				}
				else
				{
					OMNM oRqNM = new OMNM ( oRq.OMgetRqMsg () );
					sUuoi = oRqNM.OMgetDataString ( 54034, i );
					if ( string.IsNullOrEmpty ( sUuoi ) == false )
					{
						PRO_oEngine.removeRqCtx ( sUuoi, out oNumCtx );
						oNumCtx = null;
					}
				}

				String sOrderNum = oNM.OMgetDataString ( 10300, i );
				// The loop stops at the first empty order number or when i runs past the
				// OrderParams list. For example, three numbers returned for two orders produce
				// updates for indexes 0 and 1 only.
				if ( string.IsNullOrEmpty ( sOrderNum ) == true || oCtx.PRO_oList.Count <= i )
				{
					break;
				}
				oApiContext = oCtx.PRO_oList[i].Context;

				oCurCtx = PRO_oEngine.getOrderContext ( sOrderNum );
				// A context the engine already holds for this order number wins over the caller's
				// context; when both are null the engine's mapping is left unchanged.
				if ( oCurCtx != null )
				{
					// The Context was already cached - so use it.
					oPutCtx = oCurCtx;
				}
				else if ( oApiContext != null )
				{
					// User provided a context - so use it.
					oPutCtx = oApiContext;
				}
				else
				{
					// Nothing - use null
					oPutCtx = null;
				}

				if ( oPutCtx != null )
				{
					PRO_oEngine.setOrderContext ( sOrderNum, oPutCtx );
				}

				LineInfo lineInfo = new LineInfo ();
				lineInfo.OrderNum = sOrderNum;
				lineInfo.UserMsg = oNM.OMgetDataString ( 54347, 0 );
				lineInfo.UserTag = oNM.OMgetDataString ( 54119, 0 );
				lineInfo.Tag = oNM.OMgetDataString ( 54120, 0 );
				lineInfo.GatewayBufferBytesBehind = iHostBehindMs;
				lineInfo.GatewaySsboe = iGatewayPktSsboe;
				lineInfo.GatewayUsecs = iGatewayPktUsecs;
				int iSsboe;
				Utils.extractInt32 ( oNM, 50100, 0, 0, out iSsboe );
				lineInfo.Ssboe = iSsboe;
				Utils.extractInt32 ( oNM, 50101, 0, 0, out iSsboe );
				lineInfo.Usecs = iSsboe;

				lineInfo.Context = oPutCtx;

				// Account always comes from the first order, while exchange and symbol come from
				// the order at index i.
				lineInfo.Account = oCtx.PRO_oList[0].Account;
				lineInfo.Exchange = oCtx.PRO_oList[i].Exchange;
				lineInfo.Symbol = oCtx.PRO_oList[i].Symbol;

				lineInfo.CallbackType = CallbackType.Update;

				PRO_oEngine.invokeLineUpdateCb ( lineInfo );
			}
		}
	}
}
