using System;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EndQuoteInfo provides end quote information for a select exchange and symbol. 
    /// </summary>
    public class EndQuoteInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private UpdateType PRI_eUpdateType;
        private CallbackType PRI_eCallbackType;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        private object PRI_oUserCtx;

        /// <summary>
        /// CallbackType property.
        /// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }

            set { PRI_eCallbackType = value; }
        }

        /// <summary>
        /// Exchange property. 
        /// </summary>
        public string Exchange
        {
            get { return PRI_sExchange; }

            set { PRI_sExchange = value; }
        }

        /// <summary>
        /// Symbol property.
        /// </summary>
        public string Symbol
        {
            get { return PRI_sSymbol; }

            set { PRI_sSymbol = value; }
        }

        /// <summary>
        /// Update type property.
        /// </summary>
        public UpdateType UpdateType
        {
            get { return PRI_eUpdateType; }

            set { PRI_eUpdateType = value; }            
        }

        /// <summary>
        /// Timestamp seconds property.
        /// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }

            set { PRI_iSsboe = value; }       
        }

        /// <summary>
        /// Timestamp microseconds property.
        /// </summary>
        public int Usecs
        {
            get { return PRI_iUsecs;  }

            set { PRI_iUsecs = value; }          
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
        /// The EndQuoteInfo constructor.
        /// </summary>
        public EndQuoteInfo()
        {
            // Defaults: empty strings, Undefined enums, a zero timestamp and a null context.
            PRI_sExchange = string.Empty;
            PRI_sSymbol = string.Empty;
            PRI_eUpdateType = UpdateType.Undefined;
            PRI_eCallbackType = CallbackType.Undefined;
            PRI_iSsboe = 0;
            PRI_iUsecs = 0;
            PRI_oUserCtx = null;
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("  EndQuoteInfo : \n");
            sb.AppendFormat("        symbol : {0}\n", Symbol);
            sb.AppendFormat("      exchange : {0}\n", Exchange);
            sb.AppendFormat("   update type : {0}\n", this.UpdateType);
            sb.AppendFormat(" callback type : {0}\n", this.CallbackType);
            sb.AppendFormat("       context : {0}\n", this.Context);
            // The microseconds are zero-padded to six digits. For example, Ssboe 1000 and Usecs 5
            // print as "1000.000005".
            sb.AppendFormat("     timestamp : {0}.{1:000000}\n", this.Ssboe, this.Usecs);
        }

        /// <summary>
        /// Constructor internal use only.
        /// </summary>
        /// <param name="oNM">The OMNM response.</param>
        internal EndQuoteInfo(OMNM oNM)
        {
            // extract throws on a null message, so construction fails rather than leaving a blank
            // instance.
            extract(oNM);
        }

        /// <summary>
        /// Internal method.
        /// </summary>
        /// <param name="oNM">The OMNM response.</param>
        internal void extract(OMNM oNM)
        {
            if (oNM == null)
            {
                // Only a null message is rejected. Unlike EasyToBorrowInfo, no field here is
                // mandatory.
                throw OMErrors.OMcreate(6, this, "extract");
            }
        
            // extract exchange
            PRI_sExchange = oNM.OMgetDataString(10101, 0);                // IM_DESC_EXCHANGE ("xch") 
    
            // extract symbol
            PRI_sSymbol = oNM.OMgetDataString(10100, 0);                         // IM_DESC_SYMBOL ("sym")
                
            // extract update type
            string sStatus = oNM.OMgetDataString(57608, 0);                    // IR_DESC_STATUS ("s")
            // This uses the same status mapping as isMatch, so an instance built from a matched
            // message has UpdateType.End.
            PRI_eUpdateType = Utils.getUpdateType(sStatus);

            // extract timestamp seconds and microseconds
            Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);      // IM_DESC_SSBOE ("ssboe" )
            // Both timestamp parts default to 0 when absent.
            Utils.extractInt32(oNM, 50101, 0, 0, out PRI_iUsecs);                // IM_DESC_USECS ("usecs")
        }

        /// <summary>
        /// Internal method.
        /// </summary>
        /// <param name="oNM">The OMNM response.</param>
        /// <returns>True for match.</returns>
        internal static bool isMatch(OMNM oNM)
        {
            // Filter for end quote
            if(Utils.getUpdateType(oNM.OMgetDataString(57608, 0)) != UpdateType.End)
            {
                // A message qualifies only when its status maps to End and it carries neither of
                // the two excluded fields. oNM must not be null, because it is read without a
                // check.
                return false;
            }
            
            // Filter for NOT depth updates.
            if (oNM.OMgetFieldCount(54284) > 0)
            {
                return false;
            }

            // Filter out 'Last' updates
            if (oNM.OMgetFieldCount(54282) > 0)
            {
                return false;
            }
            // Reached only when all three filters pass.
            return true;
        }
    }
}
