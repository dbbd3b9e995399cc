using System;
using com.prideren.zenberix.om;


namespace com.prideren.zenberix.pages
{
	///<summary>
	///View: The set_env view
	///</summary>
	internal class set_env : OMPage
	{
        ///Ennesimo tentativo di:  set_env <var> <value> { <env_key> }.<remarks>
        ///<remarks>Permette di modificare le variabili d'ambiente. Attende il nome della
        ///variabile, il valore da associarle e opzionalmente l'indicazione dell'
        ///ambiente di lavoro a cui associarla. Nel caso in cui non gli venga fornita e'
        ///da intentendersi che la variabile e' indirizzata al tool chiamante.</remarks>

        public set_env() : base()
		{
			OMsetHelp("MNM_ENVIRONMENT_VARIABLE 1 <var> MNM_ENVIRONMENT_VALUE 1 <value> [MNM_GENERIC_PARAMETER 1 <env_key>]\n");
		}
        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string varKey;
			string varVal;
			string envKey;


			envKey = getOptParam(oReadNM, OMTags.MNM_GENERIC_PARAMETER);
			varKey = getParam(oReadNM, OMTags.MNM_ENVIRONMENT_VARIABLE);
			varVal = getParam(oReadNM, OMTags.MNM_ENVIRONMENT_VALUE);

			if(empty(envKey))
				OMMisc.OMsetEnv(varKey, varVal);
			else
				OMMisc.OMsetEnv(envKey, varKey, varVal);
		}
	}
}
