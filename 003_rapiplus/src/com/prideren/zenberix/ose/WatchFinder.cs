/*

ZenberixStreamEngine

Watch Finder

*/

namespace com.prideren.zenberix.ose {

   using System ;
   using System.Text ;
   using System.Collections ;
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Searches an engine's watches for those matching the subscription messages added here, and
   /// keeps counts of queries run and watches found.
   /// </summary>
   internal class WatchFinder : OMPrimal {

      private int PRI_iType;
      private RqInfo PRI_oInfo;
      /// <summary>
      /// One OMNM per addSubscription call, and all of them must match a watch for it to be
      /// returned.
      /// </summary>
      private IList PRI_oMsgList;
      /// <summary>
      /// Every WatchInfo whose mark was changed during the current search, possibly more than once,
      /// so each mark can be reset afterwards.
      /// </summary>
      private IList PRI_oMarkList;
      private long PRI_lQueries;
      private long PRI_lWatchesFound;

      /// <summary>
      /// Shows the watch type, the request info dump, each subscription message, and both counters.
      /// </summary>
      public override string ToString () {

         StringBuilder b = new StringBuilder () ;

         b.Append ( "  <WatchFinder> (" + GetHashCode () + ")\n\n") ;

         if (PRI_iType == WatchInfo.TYP_IMAGE) {
            b.Append ( "Type : image" + "\n" ) ;
         } else if (PRI_iType == WatchInfo.TYP_UPDATE) {
            b.Append ( "Type : updates" + "\n" ) ;
         } else if (PRI_iType == WatchInfo.TYP_BOTH) {
            b.Append ( "Type : image and updates" + "\n" ) ;
         } else {
            b.Append ( "Type : unknown" + "\n" ) ;
         }

         if (PRI_oInfo != null) {
            b.Append ( "\n <Request Info>\n\n" ) ;
            PRI_oInfo.OMdump (b) ;
         }

         b.Append ( "\n <Match Criteria>\n\n" ) ;

         for (int i = 0; i < PRI_oMsgList.Count; i++) {
            ((OMNM)PRI_oMsgList[i]).OMdump (b);
         }
         b.Append ( "\n" ) ;

         b.Append ( "Queries : " + PRI_lQueries.ToString () + "\n");
         b.Append ( "  Found : " + PRI_lWatchesFound.ToString () + "\n");

         return b.ToString () ;

      }

      protected internal WatchFinder ( int iType, RqInfo oInfo ) {

         PRI_iType = iType ;
         PRI_oInfo = oInfo ;
         PRI_oMsgList = new ArrayList () ;
         PRI_oMarkList = new ArrayList () ;

      }

      /// <summary>
      /// Checks fields with the same rules as RqInfo, then adds one message to the criteria. A null
      /// data entry adds a field with no value.
      /// </summary>
      public void addSubscription ( int[] aiFlds, string[] asData ) {

         int   i, j ;

         if (aiFlds == null || asData == null) {
            throw OMErrors.OMcreate (OME.OME_U_NULL_ARG, this, "addSubscription");
         }

         if (aiFlds.Length != asData.Length ) {
            throw OMErrors.OMcreate (OME.OME_USER_INVALID_PARAMETER, this, "addSubscription");
         }

         for (i = 0; i < aiFlds.Length; i++) {

            if ((aiFlds[i] < 0) || (aiFlds[i] > RqInfo.MAX_FIELDS)) {
               throw OMErrors.OMcreate (OME.OME_USER_INVALID_PARAMETER, this, "addSubscription");
            }

            if ((aiFlds[i] >= RqInfo.MNM_RSVD_MIN) &&
                  (aiFlds[i] <= RqInfo.MNM_RSVD_MAX)) {
               throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER,
                  this, "addSubscription" ) ;
            }

            for (j = 0; j < RqInfo.PRO_aiRsvd.Length; j++) {

               if (aiFlds[i] == RqInfo.PRO_aiRsvd[j]) {
                  throw OMErrors.OMcreate ( OME.OME_USER_INVALID_PARAMETER,
                     this, "addSubscription" ) ;
               }

            }

         }

         OMNM     oMsg = new OMNM () ;
         for (int k = 0; k < asData.Length; k++) {
            if (asData[k] != null) {
               oMsg.OMaddData (aiFlds[k], asData[k]);
            } else {
               oMsg.OMaddField (aiFlds[k]);
            }
         }
         PRI_oMsgList.Add (oMsg);

      }

      /// <summary>
      /// With no subscriptions added, returns the engine's watches whose type and request info both
      /// equal this finder's. Otherwise, returns watches matched by every subscription message.
      /// </summary>
      public IList findWatches (ZenberixStreamEngine oSe) {

         IList    oList = new ArrayList();

         // Starts each search with an empty mark list, so marks from earlier searches are not
         // reset again.
         PRI_oMarkList.Clear();

         // The marks are counters stored on WatchInfo objects owned by the engine, so marking,
         // collecting and resetting all run under the engine's lock.
         lock (oSe) {

            if (PRI_oMsgList.Count > 0) {

               try {

                  for (int i1 = 0, len = PRI_oMsgList.Count; i1 < len; i1++) {
                     markWatches (oSe, (OMNM)PRI_oMsgList[i1]) ;
                  }

               } catch (Exception) {

                  // Resets every mark touched so far when marking fails partway through.
                  clearMarked (oSe) ;

               }

               addMarked (oSe, oList);

               // Returns each touched watch's mark to 0, so the next search starts from zero.
               clearMarked (oSe) ;

            } else {

               for (int i1 = 0, len = oSe.PRO_oWatches.Count; i1 < len; i1++) {

                  WatchInfo oWi = (WatchInfo)oSe.PRO_oWatches[i1] ;

                  if (oWi.PRO_iType == PRI_iType && oWi.PRO_oRqInfo == PRI_oInfo) {
                     oList.Add (oWi);
                  }

               }

            }

         }

         // Counts this query and adds the number of watches returned.
         PRI_lQueries++;
         PRI_lWatchesFound += oList.Count;

         return oList ;

      }

      /// <summary>
      /// Adds 1 to the mark of each watch matched by the message through the engine's
      /// subscriptions. Subtracts 1 for each watch reached through a matching filter.
      /// </summary>
      private void markWatches ( ZenberixStreamEngine oSe, OMNM oNm ) {

         IList oLists ;

         // Filter matching runs only when the engine has at least one filter.
         if (oSe.PRO_oFilters.Count > 0) {

            oLists = oSe.PRO_oFilterSubs.OMmatch(oNm);

            for (int i1 = 0, len = oLists.Count; i1 < len; i1++) {

               IList oFilterList = (IList)oLists[i1] ;

               for (int i2 = 0, len2 = oFilterList.Count; i2 < len2; i2++) {

                  IList oWatchList = ((FilterInfo)oFilterList[i2]).PRO_oWatchList ;

                  for (int i3 = 0, len3 = oWatchList.Count; i3 < len3; i3++) {
                     ((WatchInfo)oWatchList[i3]).PRO_iFindMark-- ;

                     PRI_oMarkList.Add (oWatchList[i3]);
                  }

               }

            }

         }

         oLists = oSe.PRO_oSubs.OMmatch(oNm);

         for (int i1 = 0; i1 < oLists.Count; i1++) {

            IList oList = (IList)oLists[i1] ;

            for (int i2 = 0; i2 < oList.Count; i2++) {

               WatchInfo oWi = (WatchInfo)oList[i2] ;

               oWi.PRO_iFindMark++ ;

               PRI_oMarkList.Add (oWi);

            }

         }

      }

      /// <summary>
      /// A watch qualifies only when its mark equals the number of messages. With two messages
      /// matching a watch and no filter, the mark is 2 and the watch is kept. If one filter match
      /// subtracts 1, the mark becomes 1 and the watch is left out.
      /// </summary>
      private void addMarked ( ZenberixStreamEngine oSe, IList oList ) {

         int nMsg = PRI_oMsgList.Count;
         for (int i1 = 0, len = PRI_oMarkList.Count; i1 < len; i1++) {

            WatchInfo oWi = (WatchInfo)PRI_oMarkList[i1] ;

            if (oWi.PRO_iFindMark == nMsg) {

               // The mark list can name a watch more than once, so this keeps each watch to a
               // single entry in the result.
               if (!oList.Contains(oWi)) {
                  oList.Add (oWi);
               }

            }

         }

      }

      private void clearMarked ( ZenberixStreamEngine oSe ) {

         for ( int i = 0, len = PRI_oMarkList.Count; i < len; i++) {
            ((WatchInfo)PRI_oMarkList[i]).PRO_iFindMark = 0 ;
         }

      }

   }

}
