/*
 * Delivers live time bar updates from a watch. The watch context holds the instrument's
 * PriceRefData, the user context and the last time marker seen. Each new marker's message becomes
 * a TimeBarInfo for the engine's time bar callback.
 */
using System;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
  internal class TimeBarWatchCb : BaseWatchCb
  {
    public TimeBarWatchCb( BaseConn oConn )
      : base( oConn )
    {
    }

    protected internal override void protectedNotify( OMNM oNM, int iType,
                                                      WatchInfo oWatch,
                                                      Object oContext )
    {
      if ( oContext == null )
        return;

      TimeBarWatchCtx oCtx = (TimeBarWatchCtx) oContext;
      PriceRefData oPrd = oCtx.PRO_oPrd;

      // Updates that carry no time marker, or the same marker as the most
      // recent one, are discarded.

      string sSsboe = oNM.OMgetDataString( 19100, 0 );

      if ( String.IsNullOrEmpty( sSsboe ) )
        return;

      // Markers are compared as strings. For example, two updates carrying "1000" dispatch once,
      // and a later "1001" passes and replaces it.
      if ( sSsboe == oCtx.PRO_sMostRecentMarker )
        return;

      // The marker is stored before extraction, so if building TimeBarInfo throws, a retry with
      // the same marker is skipped.
      oCtx.PRO_sMostRecentMarker = sSsboe;

      // Extract the time bar from the message.

      TimeBarInfo oInfo = new TimeBarInfo( oNM, oPrd );

      oInfo.Context = oCtx.PRO_oUserCtx;

      PRO_oEngine.invokeTimeBarCb( oInfo );
    }
  }


  internal class TimeBarWatchCtx
  {
    protected internal PriceRefData PRO_oPrd;
    protected internal object PRO_oUserCtx;
    protected internal WatchInfo PRO_oWatch;
    protected internal string PRO_sMostRecentMarker;

    protected internal TimeBarWatchCtx( PriceRefData oPrd, object oUserCtx )
    {
      PRO_oPrd = oPrd;
      PRO_oUserCtx = oUserCtx;
      // Starting from an empty string means the first non-empty marker can never match, so the
      // first update is not skipped as a repeat.
      PRO_sMostRecentMarker = String.Empty;
    }
  }
}
