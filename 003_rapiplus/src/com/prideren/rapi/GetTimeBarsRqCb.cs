/*
 * Handles replies to a time bar replay request. Each intermediate message is scaled into a
 * TimeBarInfo for the instrument it names and passed to the engine's time bar callback. The reply
 * with a response code becomes a TimeBarReplayInfo for the replay callback, and then the request
 * is removed.
 */
using System;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
  internal class GetTimeBarsRqCb : DontStoreRqCb
  {
    public GetTimeBarsRqCb( BaseConn oConn )
      : base( oConn )
    {
    }

    protected override void prepareForRp( OMRequest oRq, OMNM oNM,
                                          Object oContext )
    {
    }

    protected internal override void processRp( OMRequest oRq, OMNM oNM,
                                                Object oContext, int iRpCode )
    {
      if ( oContext == null )
        return;

      GetTimeBarsRqCtx oRqCtx = (GetTimeBarsRqCtx) oContext;
      TimeBarReplayInfo oInfo = new TimeBarReplayInfo( oRqCtx, iRpCode );

      PRO_oEngine.invokeTimeBarReplayCb( oInfo );
      // Removal comes after the replay callback, so the request is still registered while the user
      // is notified.
      removeRq( oRq );
    }

    protected internal override void processRqHndl( OMRequest oRq, OMNM oNM,
                                                    Object oContext )
    {
      if ( oContext == null )
        return;

      GetTimeBarsRqCtx oRqCtx = (GetTimeBarsRqCtx) oContext;
      PriceRefData oPrd = null;

      // Attempt to locate the PriceRefData instance.

      string sExch = oNM.OMgetDataString( 10101, 0 );
      string sSym = oNM.OMgetDataString( 10100, 0 );

      // Exchange then symbol, the same key order SubTimeBarRqCtx uses for its pending lookup.
      String sKey = Utils.getHash( sExch, sSym );

      // A bar for an instrument with no PriceRefData is dropped without notice, because
      // TimeBarInfo needs that data to scale prices.
      if ( !PRO_oEngine.TryGetPrd( sKey, out oPrd ) )
        return;

      // Extract and dispatch the time bar info.

      TimeBarInfo oInfo = new TimeBarInfo( oNM, oPrd );

      // Each bar carries the context given to the replay request.
      oInfo.Context = oRqCtx.PRO_oContext;

      PRO_oEngine.invokeTimeBarCb( oInfo );
    }

  }
}
