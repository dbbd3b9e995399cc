using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EnvironmentList provides a read-only list of available environments.
    /// </summary>
    public class EnvironmentListInfo
    {
        private List<string> PRI_oEnvironmentList;
        private object PRI_oUserCtx;

        /// <summary>
        /// List of environments.
        /// </summary>
        public Collection<string> Environments
        {
            get
            {
                // Each get returns a new Collection wrapper around the list. Compare contents, not
                // references.
                return new Collection<string>(PRI_oEnvironmentList);
            }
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
        public EnvironmentListInfo()
        {
            // The list must be created before clearHandles, because clearHandles clears it rather
            // than allocating a new one.
            PRI_oEnvironmentList = new List<string>();
            clearHandles();
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" EnvironmentListInfo : \n");
            sb.AppendFormat("             Context : {0}\n", PRI_oUserCtx);
            foreach (string s in PRI_oEnvironmentList)
            {
                sb.AppendFormat("                     : {0}\n", s);
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void clearHandles()
        {
            // The list is emptied in place and the context cleared, ready for reuse.
            PRI_oEnvironmentList.Clear();
            PRI_oUserCtx = null;
        }
    }
}
