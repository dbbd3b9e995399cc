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
internal abstract class BaseWatchCb : WatchCb
{
   // Extra parameter is provided by the extended class that is sent with
   // the updates.
   // This can be used to set up callbacks for different purpose
   // Although the extra object contains a pre determined set of objects,
   // (which is also sent in the processYourself method) more
   // can be sent if required. The extra object are for convenience purposes.
   protected internal abstract void protectedNotify(
      OMNM        oNM,
      int         iType,
      WatchInfo   oWatch,
      object      oContext );

   protected internal REngine  PRO_oEngine;
   protected internal BaseConn PRO_oConn;

   public BaseWatchCb( BaseConn oConn )
   {
      if( oConn == null )
      {
         throw OMErrors.OMcreate(
                  OMErrors.OM_ERROR_ILLEGAL,
                  this,
                  "constructor" );
      }

      PRO_oConn = oConn;
      PRO_oEngine = PRO_oConn.Engine;
   }

   public override void notify(
      OMNM        oNM,
      int         iType,
      WatchInfo   oWatch,
      object      oContext )
   {
      int iRpCode = 0;
      if( !PRO_oConn.okToProceed( false, false, out iRpCode ) )
      {
         return;
      }

      try
      {
         protectedNotify( oNM, iType, oWatch, oContext );
      }
      catch( OMException e )
      {
         if (e.OMgetLastError() != OMErrors.OM_ERROR_UNINITIALIZED)
         {
            PRO_oEngine.log("BaseWatchCb::notify() : " +
                             "OMException : " +
                             e.OMgetLastError(),
                             TraceEventType.Error);
         }
      }
      catch( Exception e )
      {
         PRO_oEngine.log( "BaseWatchCb::notify() : " +
                          "Exception : " +
                          e.GetType() + " " + e.StackTrace,
                          TraceEventType.Error );
      }
   }
}
}
