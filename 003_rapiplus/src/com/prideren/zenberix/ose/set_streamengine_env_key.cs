/*

ZenberixStreamEngine Shell Commands

*/

namespace com.prideren.zenberix.ose {
   using com.prideren.zenberix.om ;

   /// <summary>
   /// Shell command that sets the named engine's env key from the generic parameter.
   /// </summary>
   class set_streamengine_env_key : ZenberixStreamEnginePage {

      public set_streamengine_env_key () {

         OMsetHelp ("MNM_OMNESTREAMENGINE_NAME 1 <engine>" +
            " MNM_GENERIC_PARAMETER 1 <env_key>" +
                  " + \n") ;

      }

      public override void OMrunPage (
            ZENBERIXVerse   oVerse,
            string      sDeviceName,
            OMNM        oReadNM,
            OMMessage   oWriteMsg,
            string      sLang) {

         ZenberixStreamEngine   oSe ;
         string             sEnv ;

         oSe = getEngine (oVerse, oReadNM) ;

         // Read with getParam rather than getOptParam, because the env key is required.
         sEnv  = OMPage.getParam (oReadNM, OMNM.MNM_GENERIC_PARAMETER );

         oSe.setEnvKey (sEnv);

      }
   }

}
