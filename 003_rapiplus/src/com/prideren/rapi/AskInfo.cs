namespace com.prideren.rapi
{
using OMNM = com.prideren.zenberix.om.OMNM;

// ========================================================================= //
public class AskInfo
{
   private string PRI_sExchange;
   private string PRI_sSymbol;
   private double PRI_dPrice;
   private long PRI_lSize;
   private long PRI_lImpliedSize;
   private int PRI_iNumOrders;
   private double PRI_dLeanPrice;
   private UpdateType PRI_eUpdateType;
   private CallbackType PRI_eCallbackType;
   private int PRI_iSsboe;
   private int PRI_iUsecs;

   private object PRI_oUserCtx;

   public CallbackType CallbackType
   {
      get { return PRI_eCallbackType; }
      set { PRI_eCallbackType = value; }
   }

   public string Exchange
   {
      get { return PRI_sExchange; }
      set { PRI_sExchange = value; }
   }

   public long ImpliedSize
   {
      get { return PRI_lImpliedSize; }
      set { PRI_lImpliedSize = value; }
   }

   public double LeanPrice
   {
      get { return PRI_dLeanPrice; }
      set { PRI_dLeanPrice = value; }
   }

   public int NumOrders
   {
      get { return PRI_iNumOrders; }
      set { PRI_iNumOrders = value; }
   }

   public double Price
   {
      get { return PRI_dPrice; }
      set { PRI_dPrice = value; }
   }

   public long Size
   {
      get { return PRI_lSize; }
      set { PRI_lSize = value; }
   }

   public string Symbol
   {
      get { return PRI_sSymbol; }
      set { PRI_sSymbol = value; }
   }

   public UpdateType UpdateType
   {
      get { return PRI_eUpdateType; }
      set { PRI_eUpdateType = value; }
   }

   public int Ssboe
   {
      get { return PRI_iSsboe; }
      set { PRI_iSsboe = value; }
   }

   public int Usecs
   {
      get { return PRI_iUsecs; }
      set { PRI_iUsecs = value; }
   }

   public object Context
   {
      get { return PRI_oUserCtx; }
      set { PRI_oUserCtx = value; }
   }
   
   public AskInfo()
   {}

   internal AskInfo( OMNM oNM, PriceRefData oPrd, bool bDepth )
   {
      extract( oNM, oPrd, bDepth );
   }

   internal void extract( OMNM oNM, PriceRefData oPrd, bool bDepth )
   {
      if (oNM == null || oPrd == null)
      {
         throw com.prideren.zenberix.om.OMErrors.OMcreate(
               com.prideren.zenberix.om.OMErrors.OM_ERROR_ILLEGAL,
               this,
               "extract");
      }

      if (double.IsNaN(oPrd.FtoqPrice))
      {
         throw com.prideren.zenberix.om.OMErrors.OMcreate(
                 11,
                 this,
                 "extract");
      }

      int iTodayLastFid;
      int iTodaySizeTradedFid;
      int iTradedImpliedSize;
      int iTodayNumTradesFid;

      if ( !bDepth )
      {
         iTodayLastFid = com.prideren.rapi.Fields.BEST_ASK_PRICE;
         iTodaySizeTradedFid = com.prideren.rapi.Fields.BEST_ASK_SIZE;
         iTradedImpliedSize = com.prideren.rapi.Fields.COMBINED_ASK_IMPLIED_SIZE;
         iTodayNumTradesFid = com.prideren.rapi.Fields.ASK_NUM_ORDERS;
      }
      else
      {
         iTodayLastFid = com.prideren.rapi.Fields.BEST_ASK_PRICE;
         iTodaySizeTradedFid = com.prideren.rapi.Fields.BEST_ASK_SIZE;
         iTradedImpliedSize = com.prideren.rapi.Fields.COMBINED_ASK_IMPLIED_SIZE;
         iTodayNumTradesFid = com.prideren.rapi.Fields.ASK_NUM_ORDERS;
      }

      PRI_sExchange = oNM.OMgetDataString( com.prideren.rapi.Fields.EXCHANGE, 0 );
      PRI_sSymbol = oNM.OMgetDataString( com.prideren.rapi.Fields.SYMBOL, 0 );

      double dPrice;

      rapi.Utils.extractDouble(
            oNM,
            iTodayLastFid,
            0,
            out dPrice );

      if ( System.Double.IsNaN( dPrice ) )
      {
         if ( bDepth )
         {
            throw com.prideren.zenberix.om.OMErrors.OMcreate(
                     com.prideren.zenberix.om.OMErrors.OM_ERROR_ILLEGAL,
                     this,
                     "extract" );
         }

         PRI_dPrice = System.Double.NaN;
      }
      else
      {
         PRI_dPrice = dPrice * oPrd.FtoqPrice;
      }

      if (!bDepth)
      {
         rapi.Utils.extractDouble(
                  oNM,
                  com.prideren.rapi.Fields.LEAN_PRICE,
                  0,
                  out dPrice );
         if( System.Double.IsNaN( dPrice ) )
         {
            PRI_dLeanPrice = System.Double.NaN;
         }
         else
         {
            PRI_dLeanPrice = dPrice * oPrd.FtoqPrice;
         }
      }

      if ( bDepth )
      {
         string sUpdateType = oNM.OMgetDataString(
                              com.prideren.rapi.Fields.UPDATE_TYPE,
                              0 );

         PRI_eUpdateType = com.prideren.rapi.Utils.getUpdateType(
                              sUpdateType );
      }
      else
      {
         PRI_eUpdateType = com.prideren.rapi.UpdateType.Undefined;
      }

      rapi.Utils.extractInt64(
                  oNM,
                  iTodaySizeTradedFid,
                  0,
                  0,
                  out PRI_lSize );

      rapi.Utils.extractInt64(
                  oNM,
                  iTradedImpliedSize,
                  0,
                  0,
                  out PRI_lImpliedSize );

      rapi.Utils.extractInt32(
                  oNM,
                  iTodayNumTradesFid,
                  0,
                  0,
                  out PRI_iNumOrders );

      rapi.Utils.extractInt32(
                  oNM,
                  com.prideren.rapi.Fields.SSBOE,
                  0,
                  0,
                  out PRI_iSsboe );

      rapi.Utils.extractInt32(
                  oNM,
                  com.prideren.rapi.Fields.USECS,
                  0,
                  0,
                  out PRI_iUsecs );
   }
  
   internal static bool isMatch(
      OMNM oNM,
      bool bDepth )
   {
      int iTodayLastFid;
      int iTodaySizeTradedFid;

      if( bDepth )
      {
         if( oNM.OMgetFieldCount( Fields.UPDATE_TYPE ) <= 0 )
         {
            return false;
         }

         iTodayLastFid = Fields.BEST_ASK_PRICE;
         iTodaySizeTradedFid = Fields.BEST_ASK_SIZE;
      }
      else
      {
         iTodayLastFid = Fields.BEST_ASK_PRICE;
         iTodaySizeTradedFid = Fields.BEST_ASK_SIZE;
      }

      if (oNM.OMgetFieldCount(iTodayLastFid) <= 0)
      {
         return false;
      }

      if (oNM.OMgetFieldCount(iTodaySizeTradedFid) <= 0)
      {
         return false;
      }

      return true;
   }
}
}
