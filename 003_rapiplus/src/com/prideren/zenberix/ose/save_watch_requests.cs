/*

ZenberixStreamEngine Shell Commands

*/

namespace com.prideren.zenberix.ose {

   using System ;
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Shell command that has the named engine save its watches of one type to a file.
   /// </summary>
   class save_watch_requests : ZenberixStreamEnginePage {

      public save_watch_requests () {

         OMsetHelp ("MNM_OMNESTREAMENGINE_NAME 1 <stream_engine>" +
            " MNM_FILE_NAME 1 <file>" +
               " [MNM_GENERIC_PARAMETER 1 <image|updates|both>]" +
                  " + \n") ;

      }

      public override void OMrunPage (
            ZENBERIXVerse   oVerse,
            string      sDeviceName,
            OMNM        oReadNM,
            OMMessage   oWriteMsg,
            string      sLang) {

         ZenberixStreamEngine  oSe ;
         string            sFile ;
         string            sType ;
         int               iType ;

         oSe       = getEngine (oVerse, oReadNM) ;

         sFile     =  OMPage.getParam (oReadNM, OMNM.MNM_FILE_NAME) ;
         sType     = OMPage.getOptParam (oReadNM, OMNM.MNM_GENERIC_PARAMETER);

         // The type must equal "image", "updates" or "both". Any other value throws
         // OME_USER_INVALID_PARAMETER before anything is saved.
         if (sType.CompareTo ("image") == 0)                   iType = WatchInfo.TYP_IMAGE ;
         else if (sType.CompareTo ("updates") == 0)            iType = WatchInfo.TYP_UPDATE ;
         else if (sType.CompareTo ("both") == 0)               iType = WatchInfo.TYP_BOTH ;
         else throw OMErrors.OMcreate (OME.OME_USER_INVALID_PARAMETER, this, "save_watch_requests") ;

         // Passes the file name and the chosen type constant to the engine.
         oSe.saveWatches (sFile, iType);

      }

   }

}
