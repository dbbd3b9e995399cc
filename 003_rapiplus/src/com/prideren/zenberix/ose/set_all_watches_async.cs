/*

ZenberixStreamEngine Shell Commands

*/

namespace com.prideren.zenberix.ose {

   using System.Collections ;
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Shell command that switches every watch in the named engine to asynchronous mode.
   /// </summary>
   class set_all_watches_async : ZenberixStreamEnginePage {

      public set_all_watches_async () {}

      public override void OMrunPage (
            ZENBERIXVerse   oVerse,
            string      sDeviceName,
            OMNM        oReadNM,
            OMMessage   oWriteMsg,
            string      sLang) {

         IList              oWatches ;
         ZenberixStreamEngine   oSe ;

         oSe = getEngine (oVerse, oReadNM) ;

         oWatches = oSe.getWatchList () ;

         // Calls setAsync on each WatchInfo directly rather than through the engine's setAsync.
         for (int i = 0; i < oWatches.Count; i++) {
            ((WatchInfo)oWatches[i]).setAsync () ;
         }

      }

   }

}
