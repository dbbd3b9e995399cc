/*
 * Base callback for engine requests. notify first checks that the connection may proceed and reads
 * the status of the message. It then lets the subclass reset its context, passes each message of
 * the first response to processRqHndl, and finally calls processRp with the status. Errors in
 * notify are logged rather than thrown back to the engine, and OM_ERROR_UNINITIALIZED passes
 * silently. Helpers raise service-error alerts through the connection, remove a request from the
 * stream engine, and replay a stored response through notify.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
internal abstract class BaseRqCb : RqCb
{
   /// <summary>
   /// Set once in the constructor; the engine is taken from the connection, so oConn must be
   /// non-null.
   /// </summary>
   protected internal BaseConn PRO_oConn;
   protected internal REngine  PRO_oEngine;

   // Extra parameter is provided by the extended class that is sent with
   // the request. This can be used to set up extra criteria for the request
   // like setting the master id and such before the API setups in remaining
   // params.
   // The extra param is for convenience purposes.
   protected internal abstract void processRp(
      OMRequest            oRq,
      OMNM                 oNM,
      object               oContext,
      int                  iRpCode );

   // this method allows responses to be handled at a lower level, just after
   // request callback, but before the response callback.
   protected internal abstract void processRqHndl(
      OMRequest       oRq,
      OMNM            oNM,
      object          oContext );

   protected internal BaseRqCb( BaseConn oConn )
   {
      PRO_oConn = oConn;
      PRO_oEngine = PRO_oConn.Engine;
   }

   /// <summary>
   /// Explicit interface implementation, so it is reached only through an RqCb reference, which is
   /// why renotify casts.
   /// </summary>
   void RqCb.notify(
      OMRequest      oRq,
      OMNM           oNM,
      object         oContext )
   {
      int iRpCode = 0;
      try
      {
         // A false result logs the code and drops the response, while an exception from the check
         // is only logged and processing goes on as if it were allowed.
         if( !PRO_oConn.okToProceed( false, false, out iRpCode ) )
         {
            PRO_oEngine.log( "BaseRqCb::notify() : " +
                             oRq.OMgetRequest() +
                             " !okToProceed() : " +
                             iRpCode,
                             TraceEventType.Information );
            return;
         }
      }
      catch( OMException e )
      {
         PRO_oEngine.log( "BaseRqCb::notify() : " +
                          "okToProceed() : " +
                          "OMException : " +
                          e.OMgetLastError(),
                          TraceEventType.Error );
      }
      catch( Exception e )
      {
         PRO_oEngine.log( "BaseRqCb::notify() : " +
                          "okToProceed() : " +
                          "Exception : " +
                          e.GetType() + " " + e.StackTrace,
                          TraceEventType.Error );
      }

      try
      {
         // A request with no responses is logged and dropped; otherwise only the first response is
         // used.
         int iRpCount = oRq.OMgetRpCount();
         if( iRpCount <= 0 )
         {
            PRO_oEngine.log( "BaseRqCb::notify() : " +
                             "iRpCount : " +
                             iRpCount,
                             TraceEventType.Error );
            return;
         }

         OMResponse oRp = oRq.OMgetRp( 0 );

         // The status read here is what processRp receives; it overwrites the code set by
         // okToProceed.
         Utils.extractInt32(
            oNM,
            Fields.COMMON_USE_RESPONSE_STATUS,
            0,
            0,
            out iRpCode );

         // The context is reset before processRqHndl sees any message, so per-response state
         // begins empty.
         prepareForRp( oRq, oNM, oContext );

         IList nMsgList = oRp.OMgetRpMsgs();

         for( int i = 0; i < nMsgList.Count; i++ )
         {
            OMNM oNMRp = (OMNM)nMsgList[i];
            processRqHndl(
                oRq,
                oNMRp,
                oContext );
         }

         processRp( oRq, oNM, oContext, iRpCode );
      }
      catch (OMException e)
      {
         // OM_ERROR_UNINITIALIZED is swallowed without logging; every other OMException code is
         // logged.
         if (e.OMgetLastError() != OMErrors.OM_ERROR_UNINITIALIZED)
         {
            PRO_oEngine.log("BaseRqCb::notify() : " +
                             "OMException : " +
                             e.OMgetLastError(),
                             TraceEventType.Error);
         }
      }
      catch (Exception e)
      {
         PRO_oEngine.log( "BaseRqCb::notify() : " +
                          "Exception : " +
                          e.GetType() + " " + e.StackTrace,
                          TraceEventType.Error );
      }
   }

   protected virtual void prepareForRp(
      OMRequest oRq,
      OMNM      oNM,
      object    oContext )
   {
   }

   /// <summary>
   /// Builds a ServiceError alert from the original request's request id, exchange and symbol. For
   /// example, request id "X" with code 7 gives the message "X error : 7".
   /// </summary>
   protected internal void processServiceError(
      OMRequest oRq,
      int       iRpCode )
   {
      OMNM oNMRq = oRq.OMgetRqNM();
      string sServiceName = oNMRq.OMgetDataString(
                                 Fields.COMMON_USE_REQUEST_ID,
                                 0 );
      string sExch = oNMRq.OMgetDataString(
                                 Fields.EXCHANGE,
                                 0 );
      string sProduct = oNMRq.OMgetDataString(
                                 Fields.SYMBOL,
                                 0 );

      AlertInfo oAlertInfo = new AlertInfo();
      oAlertInfo.ConnectionId = PRO_oConn.ConnectionId;
      oAlertInfo.AlertType = AlertType.ServiceError;
      oAlertInfo.Message = sServiceName + " error : " +
                           iRpCode;
      oAlertInfo.Exchange = sExch;
      oAlertInfo.Symbol = sProduct;
      oAlertInfo.RpCode = iRpCode;

      PRO_oConn.invokeAlertCb( oAlertInfo );
   }

   protected internal virtual void removeRq( OMRequest oRq )
   {
      // With no stream engine there is nothing to remove. An unknown request id is ignored, and
      // other OMException codes are rethrown.
      ZenberixStreamEngine oOSE = PRO_oConn.Ose;
      if( oOSE != null )
      {
         try
         {
            oOSE.removeRq( oRq );
         }
         catch (OMException e)
         {
            if (e.OMgetLastError() != OMErrors.OM_ERROR_RQIDUNKNOWN)
            {
               throw;
            }
         }
      }
   }

   protected internal virtual void renotify(
      OMRequest oRq,
      object    oContext )
   {
      // Replays the first response through notify, passing its response-code message as the
      // message whose status is read; a request with no responses is ignored.
      if( oRq.OMgetRpCount() <= 0 ){ return; }

      int iRespIndex = 0;
      OMResponse oRp = oRq.OMgetRp( iRespIndex );
      OMNM oRpNM = oRp.OMgetRpCodeMsg();

      ((RqCb)this).notify(
         oRq,
         oRpNM,
         oContext );
   }
}
}
