/*
 * Extends OrderReport with fill details (fill type, liquidity indicator, settlement date and
 * currency, and trade date), all kept as strings. The extract method first lets the base class
 * read its shared fields from the OMNM message, then reads each fill field from index 0 of its own
 * field. Dump appends the base report and then one labelled line per fill field.
 */
using System;
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderFillReport : OrderReport
  {
    string          PRI_sFillType;
    string          PRI_sLiquidityIndicator;
    string          PRI_sSettlementDate;
    string          PRI_sSettlementCurrency;
    string          PRI_sTradeDate;
    /**
      * Order fill type.
      */
    public string FillType
    {
      get { return PRI_sFillType; }
      set { PRI_sFillType = value; }
    }
    /**
      * Is this a passive or an aggressive order.
      */
    public string LiquidityIndicator
     {
      get { return PRI_sLiquidityIndicator; }
      set { PRI_sLiquidityIndicator = value; }
    }
    /**
      * This field indicates settlement date as per FIX 5.0
      */
    public string SettlementDate
    {
      get { return PRI_sSettlementDate; }
      set { PRI_sSettlementDate = value; }
    }
    /**
      * The currency of the settlement.
      */
    public string SettlementCurrency
    {
      get { return PRI_sSettlementCurrency; }
      set { PRI_sSettlementCurrency = value; }
    }
    /**
      * The trade date of the order. Also used to indicate Submitted Local Date.  
      */
    public string TradeDate
    {
      get { return PRI_sTradeDate; }
      set { PRI_sTradeDate = value; }
    }
    /// <summary>
    /// Every fill field starts as null, so until extract runs, Dump prints blanks for them.
    /// </summary>
    public OrderFillReport() : base()
    {
      PRI_sFillType             = null;
      PRI_sSettlementDate       = null;
      PRI_sSettlementCurrency   = null;
      PRI_sTradeDate            = null;
    }
    public override void Dump(StringBuilder sb)
    {
      // The base output comes first, so the fill lines always follow the shared report lines.
      base.Dump(sb);
      sb.AppendFormat("      OrderFillReport : \n");
      sb.AppendFormat("            Fill Type : {0}\n", FillType);
      sb.AppendFormat("      Settlement Date : {0}\n", SettlementDate);
      sb.AppendFormat("  Settlement Currency : {0}\n", SettlementCurrency);
      sb.AppendFormat("           Trade Date : {0}\n", TradeDate);
      // Liquidity indicator is printed last, although extract reads it second.
      sb.AppendFormat("  Liquidity Indicator : {0}\n", LiquidityIndicator);
    }
    internal override void extract(REngine oEngine, OMNM oNM, int iType)
    {
      // The base fields are read first, so the ReportId assigned on the next line replaces any
      // value the base class set.
      base.extract(oEngine, oNM, iType);
      ReportId                  = oNM.OMgetDataString(10311, 0);
      // A field that is missing from the message is stored as whatever OMgetDataString returns for
      // it.
      PRI_sFillType             = oNM.OMgetDataString(54054, 0);
      PRI_sLiquidityIndicator   = oNM.OMgetDataString(54572, 0);
      PRI_sSettlementDate       = oNM.OMgetDataString(54132, 0);
      PRI_sSettlementCurrency   = oNM.OMgetDataString(54143, 0);
      PRI_sTradeDate            = oNM.OMgetDataString(16, 0);
    }
  }
}
