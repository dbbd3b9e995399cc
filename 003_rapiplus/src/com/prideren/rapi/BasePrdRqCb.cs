/*
 * Adds price-reference-data handling on top of BaseRqCb. For the exchange and symbol in a message,
 * and for a first leg that differs from them, it asks the engine whether price reference data and
 * a tick size table are known, and gathers the new ones into a BasePrdRqCtx. That context is state
 * shared by three steps: prepareForRp empties it when a response arrives, preparePrdRq fills it
 * from a message, and sendPrdRq then chooses the next engine request from which dictionaries were
 * filled. Subclasses call the last two in that order.
 */
using System;
using System.Diagnostics;

using OMErrors = com.prideren.zenberix.om.OMErrors;
using OMException = com.prideren.zenberix.om.OMException;
using OMLogger = com.prideren.zenberix.om.OMLogger;
using OMNM = com.prideren.zenberix.om.OMNM;
using OMRequest = com.prideren.zenberix.om.OMRequest;
using OMResponse = com.prideren.zenberix.om.OMResponse;
using ZenberixStreamEngine = com.prideren.zenberix.ose.ZenberixStreamEngine;
using RqCb = com.prideren.zenberix.ose.RqCb;
using WatchCb = com.prideren.zenberix.ose.WatchCb;
using WatchInfo = com.prideren.zenberix.ose.WatchInfo;

namespace com.prideren.rapi
{
// ------------------------------------------------------------------------- //
internal abstract class BasePrdRqCb : BaseRqCb
{
   protected internal BasePrdRqCb( BaseConn oConn ) : base( oConn ) {}

   /// <summary>
   /// Runs from BaseRqCb.notify before any message of the response is handled, so the dictionaries
   /// start empty for each response. A null context leaves nothing to reset, and a non-null context
   /// must be a BasePrdRqCtx or the cast throws.
   /// </summary>
   protected override void prepareForRp(
      OMRequest oRq,
      OMNM      oNM,
      object    oContext )
   {
      if( null == oContext ){ return; }

      BasePrdRqCtx oCtx = (BasePrdRqCtx)oContext;

      oCtx.prepareForRp( oRq, oNM );
   }

   /// <summary>
   /// Looks up the product named by the message and, if one is given, its first combo leg, and
   /// records each new item in the context. A null context makes this a no-op, and a missing
   /// exchange or symbol only logs and returns before anything is recorded.
   /// </summary>
   protected void preparePrdRq(
      OMNM         oNM,
      BasePrdRqCtx oCtx )
   {
      if( oCtx == null ){ return; }

      PriceRefData     oPrd     = null;
      TickSizeTable    oTst     = null;
      bool             bNewPrd  = false;
      bool             bNewTst  = false;

      string     sExch    = string.Empty;
      string     sProduct = string.Empty;
      int        iRpCode  = 0;

      PriceRefData     oPrdCombo     = null;
      TickSizeTable    oTstCombo     = null;
      bool             bNewPrdCombo  = false;
      bool             bNewTstCombo  = false;

      string     sComboExch    = string.Empty;
      string     sComboProduct = string.Empty;
      int        iComboRpCode  = 0;      
      

      sExch = oNM.OMgetDataString(
                  Fields.EXCHANGE,
                  0 );

      if( string.IsNullOrEmpty( sExch ) )
      {
         PRO_oEngine.log( "BasePrdRdCb::preparePrdRq() : " +
                          "Exchange is empty",
                          TraceEventType.Information );
         return;
      }

      sProduct = oNM.OMgetDataString(
                     Fields.SYMBOL,
                     0 );

      if( string.IsNullOrEmpty( sProduct ) )
      {
         PRO_oEngine.log( "BasePrdRdCb::preparePrdRq() : " +
                          "Symbol is empty",
                          TraceEventType.Information );
         return;
      }

      // verifyPrd reports the product data, its tick size table, a response code and whether each
      // of the two is new; those flags decide which dictionaries are filled below.
      PRO_oEngine.verifyPrd( sExch, sProduct,
                             out oPrd, out oTst, out iRpCode,
                             out bNewPrd, out bNewTst );

      string sComboProductExchange = oNM.OMgetDataString(
                                        Fields.LEG_1_SYMBOL,
                                        0 );

      string sComboLegExchange =  oNM.OMgetDataString(
                                     Fields.LEG_1_EXCHANGE,
                                     0 );

      // The leg is looked up only when both leg fields are present and the leg differs from the
      // main product in symbol or exchange. For example, leg "ABC" on the same exchange as main
      // product "ABC" is skipped, so the combo outputs stay null and their flags stay false.
      if( !string.IsNullOrEmpty( sComboProductExchange )
          && !string.IsNullOrEmpty( sComboLegExchange )
          && ( ( sComboProductExchange != sProduct )
               || ( sComboLegExchange != sExch ) ) )
      {
         PRO_oEngine.verifyPrd( sComboLegExchange,
                                sComboProductExchange,
                                out oPrdCombo,
                                out oTstCombo,
                                out iComboRpCode,
                                out bNewPrdCombo,
                                out bNewTstCombo );
      }

      // When either item is new, the product data goes into the combo dictionary whatever the
      // flags, and into the product and tick size dictionaries only as its own flag says. The
      // ContainsKey checks keep a key added by an earlier message from making Add throw.
      if( bNewPrd || bNewTst )
      {
         if( !oCtx.PRO_oPrdComboDict.ContainsKey( oPrd.Key ) )
         {
            oCtx.PRO_oPrdComboDict.Add( oPrd.Key,
                                        oPrd );
         }

         if( bNewPrd
             && !oCtx.PRO_oPrdDict.ContainsKey( oPrd.Key ) )
         {
            oCtx.PRO_oPrdDict.Add( oPrd.Key,
                                   oPrd );
         }

         if( bNewTst
             && !oCtx.PRO_oTstDict.ContainsKey( oTst.Key ) )
         {
            oCtx.PRO_oTstDict.Add( oTst.Key,
                                   oTst );
         }
      }
      else
      {
         // When nothing is new, a nonzero code from verifyPrd is raised as an OMException, so the
         // leg below is never recorded.
         if( iRpCode != 0 )
         {
            throw OMErrors.OMcreate(
                     iRpCode,
                     this,
                     "preparePrdRq" );
         }
      }

      // Same recording rules for the leg, which writes into the same three dictionaries as the
      // main product.
      if( bNewPrdCombo || bNewTstCombo )
      {
         if( !oCtx.PRO_oPrdComboDict.ContainsKey( oPrdCombo.Key ) )
         {
            oCtx.PRO_oPrdComboDict.Add( oPrdCombo.Key,
                                        oPrdCombo );
         }

         if( bNewPrdCombo
             && !oCtx.PRO_oPrdDict.ContainsKey( oPrdCombo.Key ) )
         {
            oCtx.PRO_oPrdDict.Add( oPrdCombo.Key,
                                   oPrdCombo );
         }

         if( bNewTstCombo
             && !oCtx.PRO_oTstDict.ContainsKey( oTstCombo.Key ) )
         {
            oCtx.PRO_oTstDict.Add( oTstCombo.Key,
                                   oTstCombo );
         }
      }
      else
      {
         if( iComboRpCode != 0 )
         {
            throw OMErrors.OMcreate(
                     iComboRpCode,
                     this,
                     "preparePrdRq" );
         }
      }
   }

   /// <summary>
   /// Chooses the follow-up request from what preparePrdRq collected; all three dictionaries empty
   /// means nothing needs fetching.
   /// </summary>
   protected void sendPrdRq(
      OMRequest    oRq,
      BasePrdRqCtx oCtx )
   {
      if( oCtx.PRO_oPrdDict.Count == 0
          && oCtx.PRO_oPrdComboDict.Count == 0
          && oCtx.PRO_oTstDict.Count == 0 )
      {
         PRO_oEngine.log( "BasePrdRqCb::sendPrdRq() : " +
                          "oCtx.PRO_oPrdDict.Count : " +
                          oCtx.PRO_oPrdDict.Count + " : " +
                          "oCtx.PRO_oPrdComboDict.Count : " +
                          oCtx.PRO_oPrdComboDict.Count + " : " +
                          "oCtx.PRO_oTstDict.Count : " +
                          oCtx.PRO_oTstDict.Count +
                          "attempting redo",
                          TraceEventType.Information );

         // With nothing to fetch, the new context may carry a stored callback, request and
         // context; renotify then reruns that callback's notify on the stored request.
         PriceRefDataRqCtx oPrdCtx = new PriceRefDataRqCtx(
                                        oRq,
                                        this,
                                        oCtx,
                                        oCtx.PRO_oPrdComboDict );
         if( oPrdCtx.PRO_oRedoRpCb != null )
         {
            oPrdCtx.PRO_oRedoRpCb.renotify(
               oPrdCtx.PRO_oRedoRpRq,
               oPrdCtx.PRO_oRedoRpCtx );
         }
      }
      else if( 0 == oCtx.PRO_oPrdDict.Count )
      {
         // Reached when no product data is new but the combo or tick size dictionary is not empty,
         // so only tick size tables are requested.
         TstDefRqCtx oTstCtx = new TstDefRqCtx(
                                 oRq,
                                 this,
                                 oCtx,
                                 oCtx.PRO_oTstDict );
         PRO_oEngine.giveTstypeTbl( oTstCtx );
      }
      else
      {
         // Product data is new, so price reference data is requested for the entries in the combo
         // dictionary.
         PriceRefDataRqCtx oPrdCtx = new PriceRefDataRqCtx(
                                        oRq,
                                        this,
                                        oCtx,
                                        oCtx.PRO_oPrdComboDict );
         PRO_oEngine.priceRefData( oPrdCtx );
      }
   }
}
}
