/*
 * Holds the result of one exchange list query: the exchange names, the last response code and the
 * caller's context. Dump produces a text listing, and clearHandles resets the object for reuse.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// ExchangeList provides lists for exchanges.
    /// </summary>
    public class ExchangeListInfo
    {
        private List<string> PRI_oExchangeList;
        private int PRI_iRpCode;
        private object PRI_oUserCtx;

        /// <summary>
        /// List of Exchanges
        /// </summary>
        public Collection<string> Exchanges 
        {
            get
            {
                // Wraps the private list without copying, so later changes to the list, such as
                // clearHandles emptying it, show through the returned collection.
                return new Collection<string>(PRI_oExchangeList);
            }       
        }             
                
        
        /// <summary>
        /// User context. Used to uniquely identify subscription's callbacks. 
        /// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }

            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Last RpCode
        /// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }

            set { PRI_iRpCode = value; }            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExchangeListInfo()
        {
            // Created before clearHandles, which calls Clear on it and would otherwise throw.
            PRI_oExchangeList = new List<string>();
            clearHandles();                               
        }


        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" ExchangeListInfo : \n");
            sb.AppendFormat("          Context : {0}\n", PRI_oUserCtx);
            sb.AppendFormat("          Rp Code : {0}\n", PRI_iRpCode);
            // An empty list prints only the header, context and response code lines.
            foreach (string s in PRI_oExchangeList)
            {
                sb.AppendFormat("                  : {0}\n", s);
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void clearHandles()
        {
            // Empties the list in place and zeroes the response code.
            PRI_oExchangeList.Clear();
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }
    }  
}
