/*
 * Holds the products, combo products and tick size tables gathered while one response is handled,
 * each keyed by the item's Key, plus a flag. prepareForRp empties them all so nothing carries over
 * from one response to the next.
 */
using System.Collections.Generic;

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
//-------------------------------------------------------------------------- //

internal class BasePrdRqCtx : BaseRqCtx
{
   protected internal Dictionary<string, PriceRefData> PRO_oPrdDict;
   protected internal Dictionary<string, PriceRefData> PRO_oPrdComboDict;
   protected internal Dictionary<string, TickSizeTable> PRO_oTstDict;
   /// <summary>
   /// Starts false and is reset to false by prepareForRp.
   /// </summary>
   protected internal bool PRO_bJustGatherPrdInfo;

   protected internal BasePrdRqCtx() : base()
   {
      PRO_oPrdDict = new Dictionary<string, PriceRefData>();
      PRO_oPrdComboDict = new Dictionary<string, PriceRefData>();
      PRO_oTstDict = new Dictionary<string,TickSizeTable>();
      PRO_bJustGatherPrdInfo = false;
   }

   /// <summary>
   /// Called through BasePrdRqCb.prepareForRp before a response's messages are processed; the
   /// request and the message are not consulted.
   /// </summary>
   protected internal void prepareForRp(
      OMRequest oRq,
      OMNM      oNM )
   {
      PRO_oPrdDict.Clear();
      PRO_oPrdComboDict.Clear();
      PRO_oTstDict.Clear();
      PRO_bJustGatherPrdInfo = false;
   }
}
}
