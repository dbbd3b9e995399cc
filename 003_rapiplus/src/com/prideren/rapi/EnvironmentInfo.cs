using System;
using System.Text;
using System.Collections.Generic;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EnvironmentInfo provides current environment and associated environment variables.
    /// </summary>
    public class EnvironmentInfo
    {
        private string PRI_sKey;
        /// <summary>
        /// The dictionary is created once in the constructor and never replaced. Variables hands
        /// out this same instance, and clearHandles empties it in place.
        /// </summary>
        private Dictionary<string, string> PRI_oVariables;
        private object PRI_oUserCtx;

        /// <summary>
        /// Environment key.
        /// </summary>
        /// <remarks>
        /// Note that the environment key can be set.
        /// This is for when the user wants to keep
        /// a list of EnvironmentInfos in a hash
        /// table etc.
        /// </remarks>
        public string Key
        {
            get { return PRI_sKey; }

            set { PRI_sKey = value; }
        }

        /// <summary>
        /// List of environment variables.
        /// </summary>
        public Dictionary<string, string> Variables
        {
            get { return PRI_oVariables; }
        }
 
        /// <summary>
        /// User context. Used to uniquely identify a subscription's callbacks. 
        /// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }

            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EnvironmentInfo()
        {
            // The dictionary must exist before clearHandles runs, because clearHandles calls Clear
            // on it.
            PRI_oVariables = new Dictionary<string, string>();
            clearHandles();
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" EnvironmentInfo : \n");
            sb.AppendFormat("             Key : {0}\n", Key);
            sb.AppendFormat("         Context : {0}\n", Context);
            // Entries are printed in the dictionary's enumeration order, which is not sorted by
            // key.
            foreach (KeyValuePair<string, string> kvp in PRI_oVariables)
            {
                sb.AppendFormat(" {0} : {1}\n", kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void clearHandles()
        {
            // This resets every field so that a single instance can be reused.
            PRI_sKey = "";
            PRI_oVariables.Clear();
            PRI_oUserCtx = null;
        }
    }
}
