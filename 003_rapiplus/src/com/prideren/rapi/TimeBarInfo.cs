using System;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
  /// <summary>
  /// An object of the TimeBarInfo type is passed to the TimeBarCb callback when real time time bar
  /// data for the subscribed instrument is received.  Use the properties of this
  /// object to extract the desired item of information about a time bar.
  /// </summary>
  public class TimeBarInfo
  {
    // Basic properties to identify the time bar data.

    /// <summary>
    /// Exchange code corresponding to the instrument for which data was received.
    /// </summary>
    public string Exchange
    {
      get { return PRI_sExchange; }
      set { PRI_sExchange = value; }
    }

    /// <summary>
    /// Symbol corresponding to the instrument for which data was received.
    /// </summary>
    public string Symbol
    {
      get { return PRI_sSymbol; }
      set { PRI_sSymbol = value; }
    }

    /// <summary>
    /// SSBOE time marker of the time bar.
    /// </summary>
    public int Ssboe
    {
      // Read from field 19100 for every bar, with or without trades.
      get { return PRI_iSsboe; }
      set { PRI_iSsboe = value; }
    }

    /// <summary>
    /// Period of the bar.
    /// </summary>
    public int Period
    {
      get { return PRI_iPeriod; }
      set { PRI_iPeriod = value; }
    }

    /// <summary>
    /// Volume of the bar, if the bar has ticks.
    /// </summary>
    public int Volume
    {
      // Volume and NumTrades are read even when the bar has no trades.
      get { return PRI_iVolume; }
      set { PRI_iVolume = value; }
    }

    /// <summary>
    /// Number of trades in the bar, if the bar has ticks.
    /// </summary>
    public int NumTrades
    {
      get { return PRI_iNumTrades; }
      set { PRI_iNumTrades = value; }
    }

    /// <summary>
    /// Open trade price in the bar, if the bar has ticks.
    /// </summary>
    public double OpenPrice
    {
      get { return PRI_dOpenPrice; }
      set { PRI_dOpenPrice = value; }
    }

    /// <summary>
    /// Size of the open trade in the bar, if the bar has ticks.
    /// </summary>
    public int OpenSize
    {
      get { return PRI_iOpenSize; }
      set { PRI_iOpenSize = value; }
    }

    /// <summary>
    /// Open best bid price in the bar, if the bar has ticks.
    /// </summary>
    public double OpenBestBidPrice
    {
      // NaN when the message has no parsable open bid. OpenBestBidSize is then not read and keeps
      // its earlier value, which is 0 for a new object. The same rule applies to the other best
      // bid and ask prices.
      get { return PRI_dOpenBestBidPrice; }
      set { PRI_dOpenBestBidPrice = value; }
    }

    /// <summary>
    /// Size of open best bid quote in the bar, if the bar has ticks.
    /// </summary>
    public int OpenBestBidSize
    {
      get { return PRI_iOpenBestBidSize; }
      set { PRI_iOpenBestBidSize = value; }
    }

    /// <summary>
    /// Open best ask price in the bar, if the bar has ticks.
    /// </summary>
    public double OpenBestAskPrice
    {
      get { return PRI_dOpenBestAskPrice; }
      set { PRI_dOpenBestAskPrice = value; }
    }

    /// <summary>
    /// Size of open best ask quote in the bar, if the bar has ticks.
    /// </summary>
    public int OpenBestAskSize
    {
      get { return PRI_iOpenBestAskSize; }
      set { PRI_iOpenBestAskSize = value; }
    }
    /// <summary>
    /// High trade price in the bar, if the bar has ticks.
    /// </summary>
    public double HighPrice
    {
      get { return PRI_dHighPrice; }
      set { PRI_dHighPrice = value; }
    }

    /// <summary>
    /// Volume of the high trade in the bar, if the bar has ticks.
    /// </summary>
    public int HighVolume
    {
      get { return PRI_iHighVolume; }
      set { PRI_iHighVolume = value; }
    }

    /// <summary>
    /// Number of trades of the high trade in the bar, if the bar has ticks.
    /// </summary>
    public int HighNumTrades
    {
      get { return PRI_iHighNumTrades; }
      set { PRI_iHighNumTrades = value; }
    }

    /// <summary>
    /// Low trade price in the bar, if the bar has ticks.
    /// </summary>
    public double LowPrice
    {
      get { return PRI_dLowPrice; }
      set { PRI_dLowPrice = value; }
    }

    /// <summary>
    /// Volume of the low trade in the bar, if the bar has ticks.
    /// </summary>
    public int LowVolume
    {
      get { return PRI_iLowVolume; }
      set { PRI_iLowVolume = value; }
    }

    /// <summary>
    /// Number of trades of the low trade in the bar, if the bar has ticks.
    /// </summary>
    public int LowNumTrades
    {
      get { return PRI_iLowNumTrades; }
      set { PRI_iLowNumTrades = value; }
    }

    /// <summary>
    /// Close trade price in the bar, if the bar has ticks.
    /// </summary>
    public double ClosePrice
    {
      get { return PRI_dClosePrice; }
      set { PRI_dClosePrice = value; }
    }

    /// <summary>
    /// Size of the close trade in the bar, if the bar has ticks.
    /// </summary>
    public int CloseSize
    {
      get { return PRI_iCloseSize; }
      set { PRI_iCloseSize = value; }
    }

    /// <summary>
    /// Close best bid price in the bar, if the bar has ticks.
    /// </summary>
    public double CloseBestBidPrice
    {
      get { return PRI_dCloseBestBidPrice; }
      set { PRI_dCloseBestBidPrice = value; }
    }

    /// <summary>
    /// Size of close best bid quote in the bar, if the bar has ticks.
    /// </summary>
    public int CloseBestBidSize
    {
      get { return PRI_iCloseBestBidSize; }
      set { PRI_iCloseBestBidSize = value; }
    }

    /// <summary>
    /// Close best ask price in the bar, if the bar has ticks.
    /// </summary>
    public double CloseBestAskPrice
    {
      get { return PRI_dCloseBestAskPrice; }
      set { PRI_dCloseBestAskPrice = value; }
    }

    /// <summary>
    /// Size of close best ask quote in the bar, if the bar has ticks.
    /// </summary>
    public int CloseBestAskSize
    {
      get { return PRI_iCloseBestAskSize; }
      set { PRI_iCloseBestAskSize = value; }
    }

    /// <summary>
    /// User provided context passed to the subscription.
    /// </summary>
    public object Context
    {
      // Not set by extract. The callers assign it after construction.
      get { return PRI_oUserCtx; }
      set { PRI_oUserCtx = value; }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public TimeBarInfo()
    {
    }

    /// <summary>
    /// Dump this object to a string builder.
    /// </summary>
    /// <param name="sb">string builder to receive dump text.</param>
    public void Dump( StringBuilder sb )
    {
      // Prices of a bar without trades print as 0, and missing best bid or ask prices print as
      // NaN.
      sb.AppendFormat( "           TimeBarInfo : \n" );
      sb.AppendFormat( "                symbol : {0}\n", PRI_sSymbol );
      sb.AppendFormat( "              exchange : {0}\n", PRI_sExchange );
      sb.AppendFormat( "                marker : {0}\n", PRI_iSsboe );
      sb.AppendFormat( "                period : {0}\n", PRI_iPeriod );
      sb.AppendFormat( "                volume : {0}\n", PRI_iVolume );
      sb.AppendFormat( "            num trades : {0}\n", PRI_iNumTrades );
      sb.AppendFormat( "            open price : {0}\n", PRI_dOpenPrice );
      sb.AppendFormat( "             open size : {0}\n", PRI_iOpenSize );
      sb.AppendFormat( "   open best bid price : {0}\n", PRI_dOpenBestBidPrice );
      sb.AppendFormat( "    open best bid size : {0}\n", PRI_iOpenBestBidSize );
      sb.AppendFormat( "   open best ask price : {0}\n", PRI_dOpenBestAskPrice );
      sb.AppendFormat( "    open best ask size : {0}\n", PRI_iOpenBestAskSize );
      sb.AppendFormat( "            high price : {0}\n", PRI_dHighPrice );
      sb.AppendFormat( "           high volume : {0}\n", PRI_iHighVolume );
      sb.AppendFormat( "       high num trades : {0}\n", PRI_iHighNumTrades );
      sb.AppendFormat( "             low price : {0}\n", PRI_dLowPrice );
      sb.AppendFormat( "            low volume : {0}\n", PRI_iLowVolume );
      sb.AppendFormat( "        low num trades : {0}\n", PRI_iLowNumTrades );
      sb.AppendFormat( "           close price : {0}\n", PRI_dClosePrice );
      sb.AppendFormat( "            close size : {0}\n", PRI_iCloseSize );
      sb.AppendFormat( "  close best bid price : {0}\n", PRI_dCloseBestBidPrice );
      sb.AppendFormat( "   close best bid size : {0}\n", PRI_iCloseBestBidSize );
      sb.AppendFormat( "  close best ask price : {0}\n", PRI_dCloseBestAskPrice );
      sb.AppendFormat( "   close best ask size : {0}\n", PRI_iCloseBestAskSize );
      sb.AppendFormat( "               context : {0}\n", PRI_oUserCtx );
    }

    // Fields --------------------------------------------------------

    private string PRI_sExchange;
    private string PRI_sSymbol;
    private int PRI_iSsboe;
    private int PRI_iPeriod;
    private int PRI_iVolume;
    private int PRI_iNumTrades;
    private double PRI_dOpenPrice;
    private int PRI_iOpenSize;
    private double PRI_dOpenBestBidPrice;
    private int PRI_iOpenBestBidSize;
    private double PRI_dOpenBestAskPrice;
    private int PRI_iOpenBestAskSize;
    private double PRI_dHighPrice;
    private int PRI_iHighVolume;
    private int PRI_iHighNumTrades;
    private double PRI_dLowPrice;
    private int PRI_iLowVolume;
    private int PRI_iLowNumTrades;
    private double PRI_dClosePrice;
    private int PRI_iCloseSize;
    private double PRI_dCloseBestBidPrice;
    private int PRI_iCloseBestBidSize;
    private double PRI_dCloseBestAskPrice;
    private int PRI_iCloseBestAskSize;
    private object PRI_oUserCtx;


    #region Internal ----------------------------------------------

    /// <summary>
    /// Throws through extract when the message is incomplete, so no object reaches a callback in
    /// that case.
    /// </summary>
    internal TimeBarInfo( OMNM oNM, PriceRefData oPrd )
    {
      extract( oNM, oPrd );
    }

    /// <summary>
    /// Both arguments must be non-null (error 6), and FtoqPrice must not be NaN (error 11). These
    /// checks run before any field is written.
    /// </summary>
    internal void extract( OMNM oNM, PriceRefData oPrd )
    {
      if ( (oNM == null) || (oPrd == null) )
        throw OMErrors.OMcreate( 6, this, "extract" );

      if ( Double.IsNaN( oPrd.FtoqPrice ) )
        throw OMErrors.OMcreate( 11, this,
                                 "extract" );

      // See if there are ticks

      Utils.extractInt32( oNM, 19100, 0, 0, out PRI_iSsboe );
      // In these calls the second number selects the occurrence of the field, as in the
      // OMgetDataString calls below.
      Utils.extractInt32( oNM, 19112, 0, 0, out PRI_iPeriod );
      Utils.extractInt32( oNM, 19109, 0, 0, out PRI_iNumTrades );
      Utils.extractInt32( oNM, 19110, 0, 0, out PRI_iVolume );

      // Prices and sizes are only filled when the bar has trades. Otherwise they keep their
      // earlier values, which are zeros for a new object.
      if ( PRI_iNumTrades > 0 )
      {
        // Open

        string sMtext = oNM.OMgetDataString( 19101, 0 );
        double dTickSize;

        // Open, close, high and low trade prices are mandatory once there are trades. A missing or
        // unparsable value throws error 6 and the whole bar is rejected.
        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
          throw OMErrors.OMcreate( 6, this, "extract" );

        // The parsed value is scaled by FtoqPrice. For example, a text of 12345 with an FtoqPrice
        // of 0.25 gives 3086.25.
        PRI_dOpenPrice = dTickSize * oPrd.FtoqPrice;

        Utils.extractInt32( oNM, 19102, 0, 0, out PRI_iOpenSize );

        sMtext = oNM.OMgetDataString( 19103, 0 );

        // Best bid and ask values are optional and never cause a throw.
        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
        {
          PRI_dOpenBestBidPrice = Double.NaN;
        }
        else
        {
          PRI_dOpenBestBidPrice = dTickSize * oPrd.FtoqPrice;
          Utils.extractInt32( oNM, 19104, 0, 0, out PRI_iOpenBestBidSize );
        }

        sMtext = oNM.OMgetDataString( 19105, 0 );

        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
        {
          PRI_dOpenBestAskPrice = Double.NaN;
        }
        else
        {
          PRI_dOpenBestAskPrice = dTickSize * oPrd.FtoqPrice;
          Utils.extractInt32( oNM, 19106, 0, 0, out PRI_iOpenBestAskSize );
        }

        // Close

        sMtext = oNM.OMgetDataString( 19101, 1 );

        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
          throw OMErrors.OMcreate( 6, this, "extract" );

        PRI_dClosePrice = dTickSize * oPrd.FtoqPrice;

        Utils.extractInt32( oNM, 19102, 1, 0, out PRI_iCloseSize );

        sMtext = oNM.OMgetDataString( 19103, 1 );

        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
        {
          PRI_dCloseBestBidPrice = Double.NaN;
        }
        else
        {
          PRI_dCloseBestBidPrice = dTickSize * oPrd.FtoqPrice;
          Utils.extractInt32( oNM, 19104, 1, 0, out PRI_iCloseBestBidSize );
        }

        sMtext = oNM.OMgetDataString( 19105, 1 );

        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
        {
          PRI_dCloseBestAskPrice = Double.NaN;
        }
        else
        {
          PRI_dCloseBestAskPrice = dTickSize * oPrd.FtoqPrice;
          Utils.extractInt32( oNM, 19106, 1, 0, out PRI_iCloseBestAskSize );
        }

        // High

        sMtext = oNM.OMgetDataString( 19101, 2 );
        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
          throw OMErrors.OMcreate( 6, this, "extract" );
        PRI_dHighPrice = dTickSize * oPrd.FtoqPrice;

        // Occurrence 0 of 19109 and 19110 already holds the bar totals, so the high trade uses
        // occurrence 1 and the low trade uses occurrence 2.
        Utils.extractInt32( oNM, 19109, 1, 0, out PRI_iHighNumTrades );
        Utils.extractInt32( oNM, 19110, 1, 0, out PRI_iHighVolume );

        // Low

        sMtext = oNM.OMgetDataString( 19101, 3 );
        if ( String.IsNullOrEmpty( sMtext ) || !Utils.TryParseDouble( sMtext, out dTickSize ) )
          throw OMErrors.OMcreate( 6, this, "extract" );
        PRI_dLowPrice = dTickSize * oPrd.FtoqPrice;

        Utils.extractInt32( oNM, 19109, 2, 0, out PRI_iLowNumTrades );
        Utils.extractInt32( oNM, 19110, 2, 0, out PRI_iLowVolume );
      }

      // Exchange and symbol come from the price reference data, not the message, and are set even
      // for bars without trades.
      PRI_sExchange = oPrd.Exchange;
      PRI_sSymbol = oPrd.Symbol;
    }

    #endregion ---------------------------------------------------
  }
}
