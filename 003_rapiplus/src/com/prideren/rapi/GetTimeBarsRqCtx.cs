/*
 * Keeps the arguments of time bar requests so that redo can reissue them. GetTimeBarsRqCtx replays
 * bars between two SSBOE markers. If that call throws an OMException with a nonzero last error, it
 * reports the error through the replay callback in place of a reply. SubTimeBarRqCtx reissues a
 * subscription only when its key is pending on the engine's IhConn. It removes that entry first
 * and turns an OMException into a service-error alert.
 */
using System;
using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
  //---------------------------------------------

  internal class GetTimeBarsRqCtx : BaseRqCtx
  {
    protected internal BaseConn PRO_oConn;

    protected internal string PRO_sExch;
    protected internal string PRO_sSym;
    protected internal Int32 PRO_iStartSsboe;
    protected internal Int32 PRO_iEndSsboe;
    protected internal object PRO_oContext;

    protected internal GetTimeBarsRqCtx( BaseConn oConn, string sExch,
                                         string sSym, Int32 iStartSsboe,
                                         Int32 iEndSsboe, object oContext )
    {
      PRO_oConn = oConn;

      PRO_sExch = sExch;
      PRO_sSym = sSym;
      PRO_iStartSsboe = iStartSsboe;
      PRO_iEndSsboe = iEndSsboe;
      PRO_oContext = oContext;
    }

    /// <summary>
    /// Exceptions other than OMException are not caught here and reach the caller of redo.
    /// </summary>
    protected internal override void redo()
    {
      try
      {
        PRO_oConn.Engine.replayTimeBars( PRO_sExch, PRO_sSym, PRO_iStartSsboe,
                                         PRO_iEndSsboe, PRO_oContext );
      }
      catch ( OMException oEx )
      {
        // A zero last error has no code to report, so the exception is swallowed and no callback
        // is made.
        if ( oEx.OMgetLastError() != 0 )
        {
          TimeBarReplayInfo oInfo = new TimeBarReplayInfo();

          oInfo.Exchange = PRO_sExch;
          oInfo.Symbol = PRO_sSym;
          oInfo.StartSsboe = PRO_iStartSsboe;
          oInfo.EndSsboe = PRO_iEndSsboe;
          oInfo.Context = PRO_oContext;
          oInfo.RpCode = oEx.OMgetLastError();

          PRO_oConn.Engine.invokeTimeBarReplayCb( oInfo );
        }
      }
    }
  }

  //---------------------------------------------

  internal class SubTimeBarRqCtx : BaseRqCtx
  {
    private BaseConn PRI_oConn;
    private string PRI_sExch;
    private string PRI_sSym;
    private object PRI_oUserCtx;

    public SubTimeBarRqCtx( BaseConn oConn, string sExch, string sSym, Object oContext )
    {
      PRI_oConn = oConn;
      PRI_sExch = sExch;
      PRI_sSym = sSym;
      PRI_oUserCtx = oContext;
    }

    protected internal override void redo()
    {
      string sHashCode = Utils.getHash( PRI_sExch, PRI_sSym );
      SubTimeBarRqCtx oCtx = null;

      try
      {
        // The user context passed on comes from the stored entry oCtx, not from this instance, so
        // whichever context was registered under the key wins.
        if ( PRI_oConn.Engine.IhConn.PRO_oPendingTimeBarDict.TryGetValue( sHashCode, out oCtx ) )
        {
          // The entry is removed before subscribing, so a second redo for the same key finds
          // nothing and does nothing.
          PRI_oConn.Engine.IhConn.PRO_oPendingTimeBarDict.Remove( sHashCode );
          PRI_oConn.Engine.subscribeTimeBar( PRI_sExch, PRI_sSym, oCtx.PRI_oUserCtx );
        }
      }
      catch ( OMException oEx )
      {
        AlertInfo oInfo = new AlertInfo();

        oInfo.Exchange = PRI_sExch;
        oInfo.Symbol = PRI_sSym;
        oInfo.AlertType = AlertType.ServiceError;
        oInfo.ConnectionId = PRI_oConn.ConnectionId;
        oInfo.RpCode = oEx.OMgetFirstError();

        // First error 8 gets the short message. Any other code adds that dependent services or
        // data were unavailable.
        if ( oInfo.RpCode == 8 )
          oInfo.Message = "The subscription for time bar data of this instrument has been aborted.";
        else
          oInfo.Message = "The subscription for time bar data of this instrument has been aborted.  Dependent network services and/or data were not available";

        PRI_oConn.Engine.invokeAlertCb( oInfo );
      }
    }
  }
}
