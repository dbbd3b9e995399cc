  using System;
  using System.Net.Sockets;
  using System.Text;
  using System.Collections;

  using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages {
    /// <summary>
    /// This class prints out environment information.
    /// </summary>
    
    class display_env : OMPage {
        /// <summary>
        /// Constructor ... sets the help information for this class.
        /// This include an explanation of optional inputs and outputs for it.
        /// </summary>
        public display_env() {
            // Both fields are optional. The variable is read from field 31100 and the env key from
            // field 24000.
            OMsetHelp("[MNM_ENVIRONMENT_VARIABLE 1 <var>] [MNM_GENERIC_PARAMETER 1 <env_key>]\n");
        }
        
        /// <summary>
        /// Run this page now.
        /// </summary>
        /// <param name="oVerse">the context of this running verse.</param>
        /// <param name="sDeviceName">the name of this device.</param>
        /// <param name="oReadNM">the returned message from a lookup by this page.</param>
        /// <param name="oWriteMsg">the returned message to be filled in by this page.</param>
        /// <param name="sLang">the language this page is to be written in.</param>
        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang) {
            StringBuilder           sData=new StringBuilder(8192);
            OMNM                    oMyWriteNM=new OMNM();
            IDictionary             envset=null;
            IDictionaryEnumerator   iter=null;
            string                  sKey="";
            string                  sVar="";
            string                  sValue="";
            
            if (sLang.CompareTo("english")!=0)
                return;
            
            sKey=OMPage.getOptParam(oReadNM,24000);
            sVar=OMPage.getOptParam(oReadNM,31100);
            
            // With no variable, the whole set is printed: the one returned without a key, or the
            // one for sKey.
            if (empty(sVar)) {
                if (empty(sKey)) {
                    envset=OMMisc.OMgetEnvSet();
                }
                else {
                    envset=OMMisc.OMgetEnvSet(sKey);
                }
                // Entries print as var=value in the dictionary's own enumeration order. Keys and
                // values must be strings.
                IEnumerator               iterate=envset.GetEnumerator();
                iter=(IDictionaryEnumerator)iterate;
                while (iter.MoveNext()) {
                    sVar=(string)iter.Key;
                    sValue=(string)iter.Value;
                    sData.Append(sVar+"="+sValue+"\n");
                }
            }
            else if (empty(sKey)) {
                // A variable without a key is looked up without an env key. A missing variable
                // throws error 7.
                if ((sValue=OMMisc.OMgetEnv(sVar))==null) {
                    throw OMErrors.OMcreate(
                        7,
                        this,
                        "display_env");
                }
                sData.Append(sVar+"="+sValue+"\n");
            }
            else {
                // With both given, the variable is looked up in the set for sKey. A missing
                // variable throws error 7.
                if ((sValue=OMMisc.OMgetEnv(sKey,sVar))==null) {
                    throw OMErrors.OMcreate(
                        7,
                        this,
                        "display_env");
                }
                sData.Append(sVar+"="+sValue+"\n");
            }
            
            OMPage.appendText(oWriteMsg, oMyWriteNM, sData.ToString ());
        }
        
    }
}
