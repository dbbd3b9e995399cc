/*
 * Holds the result of an equity option strategy list query as five string lists (exchange,
 * underlying, strategy type, expiration and symbol), plus a response code and the caller's
 * context. The getters expose each list through a Collection wrapper. clearHandles empties
 * everything for reuse. Dump prints each level either as one value or as a counted list, depending
 * on whether the next level has entries.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EquityOptionStrategyList provides a read-only lists.
    /// </summary>
    public class EquityOptionStrategyListInfo
    {
        /// <summary>
        /// The five lists are created once in the constructor and are only emptied afterwards,
        /// never replaced, so wrappers handed out by the getters stay tied to them.
        /// </summary>
        private List<string> PRI_oExchangeList;
        private List<string> PRI_oUnderlyingList;
        private List<string> PRI_oStrategyTypeList;
        private List<string> PRI_oExpirationList;
        private List<string> PRI_oSymbolList;
        /// <summary>
        /// Response code; clearHandles resets it to 0.
        /// </summary>
        private int PRI_iRpCode;
        private object PRI_oUserCtx;
     
        /// <summary>
        /// List of Exchanges
        /// </summary>
        public Collection<string> Exchanges
        {
            get
            {
                // Collection<T> wraps the list rather than copying it, so the result shows the
                // list's current contents, including any later clearHandles.
                return new Collection<string>(PRI_oExchangeList);
            }
        }
        
        /// <summary>
        /// List of Underlyings.
        /// </summary>
        public Collection<string> Underlyings
        {
            get
            {
                // Same wrapping as Exchanges.
                return new Collection<string>(PRI_oUnderlyingList);
            }
        }

        /// <summary>
        /// List of Strategy Types.
        /// </summary>
        public Collection<string> StrategyTypes
        {
            get
            {
                return new Collection<string>(PRI_oStrategyTypeList);
            }
        }

        /// <summary>
        /// List of Expirations.
        /// </summary>
        public Collection<string> Expirations
        {
            get
            {
                return new Collection<string>(PRI_oExpirationList);
            }
        }

        /// <summary>
        /// List of Strategy Symbols.
        /// </summary>
        public Collection<string> Symbols
        {
            get
            {
                return new Collection<string>(PRI_oSymbolList);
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
        /// Last RpCode.
        /// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }

            set { PRI_iRpCode = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EquityOptionStrategyListInfo()
        {
            // The lists must exist before clearHandles runs, because it calls Clear on each one;
            // calling it first would throw a NullReferenceException.
            PRI_oExchangeList = new List<string>();
            PRI_oUnderlyingList = new List<string>();
            PRI_oStrategyTypeList = new List<string>();
            PRI_oExpirationList = new List<string>();
            PRI_oSymbolList = new List<string>();
            clearHandles();
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" EquityOptionStrategyListInfo : \n");
            sb.AppendFormat("                      Context : {0}\n", PRI_oUserCtx);
            sb.AppendFormat("                      Rp Code : {0}\n", PRI_iRpCode);
            // A level is printed only when it has entries. It prints on one line when it holds
            // exactly one value and the next level is non-empty; otherwise it prints a count
            // header and one line per entry. For example, one exchange with three underlyings
            // prints "Exchange : X", while two exchanges, or one exchange with no underlyings,
            // print "Exchanges : (n)" followed by the list.
            if (PRI_oExchangeList.Count > 0)
            {
                if (PRI_oUnderlyingList.Count == 0 || PRI_oExchangeList.Count > 1)
                {
                    sb.AppendFormat("                    Exchanges : ({0})\n", PRI_oExchangeList.Count);
                    foreach (string s in PRI_oExchangeList)
                    {
                        sb.AppendFormat("                              : {0}\n", s);
                    }
                }
                else
                {
                    // Count is 1 here, so index 0 exists.
                    sb.AppendFormat("                     Exchange : {0}\n", PRI_oExchangeList[0]);
                }
            }
            if (PRI_oUnderlyingList.Count > 0)
            {
                if (PRI_oStrategyTypeList.Count == 0 || PRI_oUnderlyingList.Count > 1)
                {
                    sb.AppendFormat("                  Underlyings : ({0})\n", PRI_oUnderlyingList.Count);
                    foreach (string s in PRI_oUnderlyingList)
                    {
                        sb.AppendFormat("                              : {0}\n", s);
                    }
                }
                else
                {
                    // Same rule one level down: a single underlying with strategy types present
                    // prints on one line.
                    sb.AppendFormat("                  Underlyings : {0}\n", PRI_oUnderlyingList[0]);
                }
            }
            if (PRI_oStrategyTypeList.Count > 0)
            {
                if (PRI_oExpirationList.Count == 0 || PRI_oStrategyTypeList.Count > 1)
                {
                    sb.AppendFormat("               Strategy Types : ({0})\n", PRI_oStrategyTypeList.Count);
                    foreach (string s in PRI_oStrategyTypeList)
                    {
                        sb.AppendFormat("                              : {0}\n", s);
                    }
                }
                else
                {
                    sb.AppendFormat("                Strategy Type : {0}\n", PRI_oStrategyTypeList[0]);
                }
            }
            if (PRI_oExpirationList.Count > 0)
            {
                // Expirations are compared against the symbol list, the last level.
                if (PRI_oSymbolList.Count == 0 || PRI_oExpirationList.Count > 1)
                {
                    sb.AppendFormat("                  Expirations : ({0})\n", PRI_oExpirationList.Count);
                    foreach (string s in PRI_oExpirationList)
                    {
                        sb.AppendFormat("                              : {0}\n", s);
                    }
                }
                else
                {
                    sb.AppendFormat("                   Expiration : {0}\n", PRI_oExpirationList[0]);
                }
            }
            // Symbols have no level below them, so they are always printed as a counted list, even
            // when there is only one.
            if (PRI_oSymbolList.Count > 0)
            {
                sb.AppendFormat("              Strategy Symbol : ({0})\n", PRI_oSymbolList.Count);
                foreach (string s in PRI_oSymbolList)
                {
                    sb.AppendFormat("                              : {0}\n", s);
                }
            }
        }
        
        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void clearHandles()
        {
            // Empties the existing lists in place and resets the response code to 0 and the
            // context to null, readying the object for reuse.
            PRI_oExchangeList.Clear();
            PRI_oUnderlyingList.Clear();
            PRI_oStrategyTypeList.Clear();
            PRI_oExpirationList.Clear();
            PRI_oSymbolList.Clear();
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }
    }
}
