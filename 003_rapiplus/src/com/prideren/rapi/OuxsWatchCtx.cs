/*
 * Watch context for a subscription by underlying. It keeps one SubSymCtx per symbol code in a
 * dictionary, locked on itself while entries are added or looked up: addSymCtx registers a symbol
 * and rejects duplicates, findSymCtx looks one up, and connBroken resets every entry. undo pulls
 * the underlying symbol, exchange and contract date out of the key data and asks the engine to
 * unsubscribe by underlying. buildErrorMsg builds the message text reported when the subscription
 * fails.
 */
using com.prideren.zenberix.om;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.prideren.rapi
{
    internal class OuxsWatchCtx : NewWatchCtx
    {
        /// <summary>
        /// Static, so every instance shares one array. It is filled on the first get while null, as
        /// a copy of MdConn.PRO_aiOuxsKeyFlds, so later changes to that source array are not seen.
        /// </summary>
        private static int[] PRI_aiKeyFlds = null;
        private Dictionary<String, SubSymCtx> PRI_oSymDict;

        public override int[] KeyFlds
        {
            get
            {
                if (PRI_aiKeyFlds == null)
                {
                    PRI_aiKeyFlds = new int[MdConn.PRO_aiOuxsKeyFlds.Length];

                    for (int i = 0; i < MdConn.PRO_aiOuxsKeyFlds.Length; i++)
                    {
                        PRI_aiKeyFlds[i] = MdConn.PRO_aiOuxsKeyFlds[i];
                    }
                }
                return PRI_aiKeyFlds;
            }
        }

        public override void connBroken()
        {
            // Every symbol context is reset in place, and the dictionary keeps its entries.
            foreach (KeyValuePair<String, SubSymCtx> oKvp in PRI_oSymDict)
            {
                oKvp.Value.reset();
            }
        }

        public OuxsWatchCtx(String[] asKeyData, SubscriptionFlags eFlags, Object oUserCtx) : base(asKeyData, eFlags, oUserCtx)
        {
            PRI_oSymDict = new Dictionary<String, SubSymCtx>();
        }

        public override SubSymCtx addSymCtx(OMNM oNM)
        {
            String sUndSymCode = oNM.OMgetDataString((int)Field.SYMBOL_CODE, 0);
            // A message without a symbol code raises an invalid-argument OMException before
            // anything is stored.
            if (String.IsNullOrEmpty(sUndSymCode))
                throw OMErrors.OMcreate(OMErrors.OM_ERR_INVALID_ARG, this, "addSymCtx");

            SubSymCtx oSymCtx = new SubSymCtx();
            SubSymCtx oSymCtx2 = null;

            lock (PRI_oSymDict)
            {
                // A symbol code already present raises key-exists, and the SubSymCtx built above
                // is discarded.
                if (PRI_oSymDict.TryGetValue(sUndSymCode, out oSymCtx2))
                    throw OMErrors.OMcreate(OMErrors.OM_ERR_KEY_EXISTS, this, "addSymCtx");

                PRI_oSymDict.Add(sUndSymCode, oSymCtx);
            }

            return oSymCtx;
        }

        public override SubSymCtx findSymCtx(OMNM oNM)
        {
            SubSymCtx oSymCtx = null;
            String sUndSymCode = oNM.OMgetDataString((int)Field.SYMBOL_CODE, 0);

            // A missing symbol code and an unknown symbol both return null, so callers cannot tell
            // the two cases apart.
            if (String.IsNullOrEmpty(sUndSymCode))
                return null;

            lock (PRI_oSymDict)
            {
                if (PRI_oSymDict.TryGetValue(sUndSymCode, out oSymCtx))
                {
                    return oSymCtx;
                }
            }

            return null;
        }

        protected internal override String buildErrorMsg(int iRpCode)
        {
            String sUlinkError = "The subscription by underlying has been aborted.  Dependent network services and/or data were not available.";

            // With no watch attached, the message is an empty string.
            if (Watch == null)
                return String.Empty;

            OMRequest oRq = Watch.getRqObj();
            com.prideren.zenberix.ose.RqInfo oNM = Watch.getRqInfo();

            String sClientError = new OMNM(oRq.OMgetRqMsg()).OMgetDataString(0, 0);

            // The code is formatted with the invariant culture. Example: rp code 13 gives " (X
            // error : 13)", where X is the first string field of the request message.
            String sCodeError = " (" + sClientError + " error : " + iRpCode.ToString(CultureInfo.InvariantCulture) + ")";

            return sUlinkError + sCodeError;
        }

        protected internal override void undo(REngine oEngine, OMNM oNM, int iType)
        {
            String sUndSymCode = String.Empty;
            String sUndExchId = String.Empty;
            String sUndContrDate = String.Empty;

            // KeyData and KeyFlds are matched by position, so KeyFlds must be at least as long as
            // KeyData. Any of the three values not found stays an empty string when passed to the
            // engine.
            for (int i = 0; i < KeyData.Length; i++)
            {
                if (KeyFlds[i] == (int)Field.UNDLY_SYMBOL_CODE)
                {
                    sUndSymCode = KeyData[i];
                }
                else if (KeyFlds[i] == (int)Field.EXCH_ID)
                {
                    sUndExchId = KeyData[i];
                }
                else if (KeyFlds[i] == (int)Field.CONTR_DATE)
                {
                    sUndContrDate = KeyData[i];
                }
            }

            oEngine.unsubscribeByUnderlying(sUndSymCode, sUndExchId, sUndContrDate);
        }
    }
}
