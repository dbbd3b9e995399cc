/*
 * Reports the outcome of a trade replay request. The internal constructor copies symbol, exchange,
 * start and end values and the user context from a RothTradeRqCtx and pairs them with the reply
 * code, while the public setters allow building one by hand. Dump prints the fields as labelled
 * lines.
 */
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{                
    public class TradeReplayInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        /// <summary>
        /// Start and end are stored as given; nothing here checks that start is not after end.
        /// </summary>
        private int PRI_iStartSsboe;
        private int PRI_iEndSsboe;
        private object PRI_oUserCtx;
        private int PRI_iRpCode;

        // STANDARD METHODS...
        //
        public string Exchange
        {
            get
            {
                return PRI_sExchange;
            }

            set
            {
                PRI_sExchange = value;
            }
        }

        public string Symbol
        {
            get
            {
                return PRI_sSymbol;
            }

            set
            {
                PRI_sSymbol = value;
            }
        }

        public int StartSsboe
        {
            get
            {
                return PRI_iStartSsboe;
            }

            set
            {
                PRI_iStartSsboe = value;
            }
        }

        public int EndSsboe
        {
            get
            {
                return PRI_iEndSsboe;
            }

            set
            {
                PRI_iEndSsboe = value;
            }
        }

        public int RpCode
        {
            get
            {
                return PRI_iRpCode;
            }

            set
            {
                PRI_iRpCode = value;
            }
        }

        public object Context
        {
            get
            {
                return PRI_oUserCtx;
            }

            set
            {
                PRI_oUserCtx = value;
            }
        }

        /// <summary>
        /// Gives null strings, zero start, end and rp code, and a null context.
        /// </summary>
        public TradeReplayInfo()
        {
        }

        internal TradeReplayInfo(
            RothTradeRqCtx oCtx,
            int iRpCode)
        {
            // Reads the request context's fields directly, so oCtx must not be null. Later changes
            // to the request context do not reach the value fields copied here, while the user
            // context is the same object reference.
            PRI_sSymbol = oCtx.PRO_sSym;
            PRI_sExchange = oCtx.PRO_sExch;
            PRI_iStartSsboe = oCtx.PRO_iStartSsboe;
            PRI_iEndSsboe = oCtx.PRO_iEndSsboe;
            PRI_oUserCtx = oCtx.PRO_oContext;                        
            PRI_iRpCode = iRpCode;
        }
        
        /// <summary>
        /// Reads the private fields directly rather than through the properties, with the same
        /// result.
        /// </summary>
        public void Dump(StringBuilder sb)            
        {
            sb.AppendFormat(" TradeReplayInfo : \n");
            sb.AppendFormat("          symbol : {0}\n", PRI_sSymbol);
            sb.AppendFormat("        exchange : {0}\n", PRI_sExchange);
            sb.AppendFormat("     start ssboe : {0}\n", PRI_iStartSsboe);
            sb.AppendFormat("       end ssboe : {0}\n", PRI_iEndSsboe);
            sb.AppendFormat("         context : {0}\n", PRI_oUserCtx);
            sb.AppendFormat("         rp code : {0}\n", PRI_iRpCode);                                    
        }
    }

    
}
