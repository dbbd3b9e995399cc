/*

ZenberixStreamEngine Shell Commands

*/

namespace com.prideren.zenberix.ose {

   using System.Collections ;
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Shell command that switches one watch, chosen by its index in the engine's watch list, to
   /// polled mode.
   /// </summary>
   class set_watch_polled : ZenberixStreamEnginePage {

      public set_watch_polled () {

         OMsetHelp ("MNM_OMNESTREAMENGINE_NAME 1 data" +
                  " MNM_INDEX_FIELD 1 data" +
                        " + \n") ;

      }

      public override void OMrunPage (
            ZENBERIXVerse   oVerse,
            string      sDeviceName,
            OMNM        oReadNM,
            OMMessage   oWriteMsg,
            string      sLang) {

         int            index ;
         IList          watches ;
         ZenberixStreamEngine oSe ;

         oSe   = getEngine (oVerse, oReadNM) ;

         // The index counts from zero, so index 0 selects the first watch in the engine's watch
         // list.
         index = OMPage.getParamInt (oReadNM, OMNM.MNM_INDEX_FIELD) ;
         watches   = oSe.getWatchList () ;

         // Any index from 0 to Count - 1 is accepted, and anything else throws before the engine
         // is changed.
         if (index < 0 || index >= watches.Count) {
            throw OMErrors.OMcreate (OME.OME_USER_INVALID_PARAMETER, this, "set_watch_polled") ;
         }

         oSe.setPolled ((WatchInfo)watches[index]) ;

      }

   }

}
