using System.Text;


namespace com.prideren.rapi
{
  /// <summary>
  /// An object of the TimeBarReplayInfo type is passed as input to the
  /// PRO_oEngine.replayTimeBars method.
  /// </summary>
  public class TimeBarReplayInfo
  {
    // Basic properties to identify the time bar data.

    /// <summary>
    /// Exchange code corresponding to the instrument for which data is requested.
    /// </summary>
    public string Exchange
    {
      get { return PRI_sExchange; }
      set { PRI_sExchange = value; }
    }

    /// <summary>
    /// Symbol corresponding to the instrument for which data is requested.
    /// </summary>
    public string Symbol
    {
      get { return PRI_sSymbol; }
      set { PRI_sSymbol = value; }
    }

    /// <summary>
    /// Starting SSBOE time marker of the bar.
    /// </summary>
    public int StartSsboe
    {
      // Both markers are copied from the request, so the callback reports the range asked for.
      get { return PRI_iStartSsboe; }
      set { PRI_iStartSsboe = value; }
    }

    /// <summary>
    /// Ending SSBOE time marker of the bar.
    /// </summary>
    public int EndSsboe
    {
      get { return PRI_iEndSsboe; }
      set { PRI_iEndSsboe = value; }
    }

    /// <summary>
    /// Response code of the reply query.
    /// </summary>
    public int RpCode
    {
      // Either the reply code from processRp or the last OMException error from a failed resend.
      // On the resend path it is only reported when nonzero.
      get { return PRI_iRpCode; }
      set { PRI_iRpCode = value; }
    }

    /// <summary>
    /// Returned to the user, originally passed to PRO_oEngine.replayTimeBars as a parameter.
    /// </summary>
    public object Context
    {
      get { return PRI_oUserCtx; }
      set { PRI_oUserCtx = value; }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public TimeBarReplayInfo()
    {
    }

    /// <summary>
    /// Dump this object to a string builder.
    /// </summary>
    /// <param name="sb">string builder to receive dump text.</param>
    public void Dump( StringBuilder sb )
    {
        // Written in this order: symbol, exchange, range, context and then rp code.
        sb.AppendFormat(" TimeBarReplayInfo : \n");
        sb.AppendFormat("            symbol : {0}\n", PRI_sSymbol);
        sb.AppendFormat("          exchange : {0}\n", PRI_sExchange);
        sb.AppendFormat("       start ssboe : {0}\n", PRI_iStartSsboe);
        sb.AppendFormat("         end ssboe : {0}\n", PRI_iEndSsboe);
        sb.AppendFormat("           context : {0}\n", PRI_oUserCtx);
        sb.AppendFormat("           rp code : {0}\n", PRI_iRpCode);
    }

    // Fields --------------------------------------------------------

    private string PRI_sExchange;
    private string PRI_sSymbol;
    private int PRI_iStartSsboe;
    private int PRI_iEndSsboe;
    private object PRI_oUserCtx;
    private int PRI_iRpCode;

    #region Internal ----------------------------------------------

    /// <summary>
    /// Every field except the code is copied from the request context, so a reply reports exactly
    /// what was requested, including the user context.
    /// </summary>
    internal TimeBarReplayInfo( GetTimeBarsRqCtx oCtx, int iRpCode )
    {
      PRI_sSymbol = oCtx.PRO_sSym;
      PRI_sExchange = oCtx.PRO_sExch;
      PRI_iStartSsboe = oCtx.PRO_iStartSsboe;
      PRI_iEndSsboe = oCtx.PRO_iEndSsboe;
      PRI_oUserCtx = oCtx.PRO_oContext;
      PRI_iRpCode = iRpCode;
    }

    #endregion ---------------------------------------------------
  }
}
