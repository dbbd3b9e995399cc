using System;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.pages{
    internal class unset_env : OMPage
    {
        /**
         * Constructor
         */
        public unset_env() 
        {
            OMsetHelp("MNM_ENVIRONMENT_VARIABLE 1 <var> [MNM_GENERIC_PARAMETER 1 <env_key>\n");
        }
	
        /**
         * Executes the unset environment variable page. If "var" is not
         * in the environment this is not an error. If "var" is in the
         * environment, it is deleted.
         *
         * @param oVerse the area containing the current contexts
         * @param sCurDevice the current device
         * @param oReadNM the action message being processed
         * @param oWriteMsg the reply message to be sent to the user
         * @param sLang the language used in the request
         */
        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice,
                                       OMNM oReadNM, OMMessage oWriteMsg, 
                                       string sLang)

        {
            string sEnvKey = "";
            string sEnvVarName = "";

            //
            // Only english requests are handled
            //
            if (sLang.CompareTo("english") != 0)
                return;

            // The key is optional. When it is empty, the variable is removed through the
            // single-argument overload instead of the keyed one.
            sEnvKey = OMPage.getOptParam(oReadNM,OMTags.MNM_GENERIC_PARAMETER);
            sEnvVarName = OMPage.getParam(oReadNM, OMTags.MNM_ENVIRONMENT_VARIABLE);

            if (OMPage.empty(sEnvKey))
            {
                // A variable that is not present is not treated as an error here.
                OMMisc.OMunsetEnv(sEnvVarName);
            } 
            else 
            {
                OMMisc.OMunsetEnv(sEnvKey, sEnvVarName);
            }
        }
    }
}
