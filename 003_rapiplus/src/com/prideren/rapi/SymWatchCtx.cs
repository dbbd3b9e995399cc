/*
 * Tracks one symbol-and-exchange market data watch: the key data passed to the constructor is
 * matched against a shared list of key field ids, and each instance owns one SubSymCtx that price
 * reference data and symbol lookups go through. Watch callbacks reach that helper through
 * findSymCtx, a broken connection resets it, and a not-found response unsubscribes using the
 * symbol and exchange pulled from the key data.
 */
using System.Globalization;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    class SymWatchCtx : NewWatchCtx
    {
        /// <summary>
        /// Built once, on the first read of KeyFlds, and then shared by every instance.
        /// </summary>
        static int[] PRI_aiKeyFlds; // static because all watch contexts use same fields                

        /// <summary>
        /// Assigned only in the constructor, so it is not null on a constructed instance;
        /// connBroken resets it in place.
        /// </summary>
        SubSymCtx PRI_oSymCtx; // sym helper
        
        
        // METHODS...
        //
        public override int[] KeyFlds {
            get
            {                
                // Copies MdConn.PRO_aiSymKeyFlds one element at a time on the first call. Callers
                // get the shared copy itself, so writing into it changes it for every instance.
                if (null == PRI_aiKeyFlds)
                {
                    PRI_aiKeyFlds = new int[MdConn.PRO_aiSymKeyFlds.Length];
                    for (int ii = 0; ii < MdConn.PRO_aiSymKeyFlds.Length; ii++)
                    {
                        PRI_aiKeyFlds[ii] = MdConn.PRO_aiSymKeyFlds[ii];
                    }
                }
                return PRI_aiKeyFlds;
            }
        }

        // ON WATCH
        protected internal override string buildErrorMsg(int iRpCode)
        {            
            string sMsg = string.Empty;
            
            // Rp code 8 gets the short text; any other code adds the note about dependent services
            // and data.
            if (iRpCode == 8)
            {
                sMsg = "The subscription to this instrument has been aborted.";
            }
            else
            {
                sMsg = "The subscription to this instrument has been aborted.  Dependent network services and/or data were not available.";
            }            

            // With no watch, the text built above is dropped and an empty string is returned.
            if (null == Watch)
            {
                return string.Empty;
            }
            
            OMRequest oRq = Watch.getRqObj();
            RqInfo oInf = Watch.getRqInfo();

            OMNM oMsg = new OMNM(oRq.OMgetRqMsg());
            /* SYM_STATUS */
            string sStatus = oMsg.OMgetDataString(0, 0);
            string sError = string.Empty;            

            // Example: rp code 8 yields the short sentence followed by " (", the status text and "
            // error : 8)". The code is formatted with the invariant culture.
            string sCodes = " (" + sStatus + " error : " + iRpCode.ToString(CultureInfo.InvariantCulture)
                + ")";

            sMsg = sMsg + sCodes;
            return sMsg;
        }

        // ON WATCH
        public override void connBroken()
        {            
            PRI_oSymCtx.reset();            
        }

        // ON NOT FOUND
        protected internal override void undo(REngine oEngine, OMNM oNM, int iType)
        {            
            string sSym = string.Empty;
            string sExch = string.Empty;

            // KeyFlds is indexed with KeyData's positions, so KeyData must be no longer than
            // KeyFlds. Key field 10100 fills the symbol and 10101 the exchange; if either is
            // absent, an empty string is passed to unsubscribe.
            for (int ii = 0; ii < KeyData.Length; ii++)
            {
                if (10100 == KeyFlds[ii])
                {
                    sSym = KeyData[ii];
                }
                else if (10101 == KeyFlds[ii])
                {
                    sExch = KeyData[ii];
                }
            }
            
            oEngine.unsubscribe(sExch, sSym);
        }



        // SERVICES...
        //   
        public string Exchange
        {
            get
            {
                return PRI_oSymCtx.Prd.Exchange;
            }
        }

        public string Symbol
        {
            get
            {
                return PRI_oSymCtx.Prd.Symbol;
            }
        }

        public PriceRefData Prd
        {
          get
          {
            return PRI_oSymCtx.Prd;
          }
          set
          {
            PRI_oSymCtx.Prd = value;
          }
        }

        public SubSymCtx SubSymCtx
        {
            get
            {
                return PRI_oSymCtx;
            }
        }    

        // this is here because some watch callbacks only
        // handle one type at a time.  we must have a keyed
        // watchctx in those cases and then find the
        // proper symctx for it        
        public override SubSymCtx findSymCtx(OMNM oNM)
        {
            // The message is ignored because a symbol watch owns exactly one helper.
            return PRI_oSymCtx;
        }        

        // KEY DATA IS SYM AND EXCH FOR SYM WATCHES        
        public SymWatchCtx(
            string[] asKeyData,
            SubscriptionFlags eFlags,
            object oUserCtx)
            : base(
            asKeyData,
            eFlags,
            oUserCtx)
        {            
            // Key data, flags and user context pass to the base class unchanged.
            PRI_oSymCtx = new SubSymCtx();
        }
    
    }
}
