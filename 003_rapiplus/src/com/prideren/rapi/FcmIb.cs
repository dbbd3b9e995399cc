using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Fcm object.
    /// </summary>
    internal class FcmIb
    {
        // Fcm Id.
        private string PRI_sFcmId;
        
        // Ib Id.
        private string PRI_sIbId;

        /// <summary>
        /// Key for dictionary indexed by the FcmIb object.
        /// </summary>
        private string PRI_sKey;

        /// <summary>
        /// This pointer is for the Ib object to keep track of it's
        /// associated trade route watch context.
        /// </summary>
        private TradeRouteWatchCtx PRI_oCtx;

        /// <summary>
        /// Fcm Id property.
        /// </summary>
        public string FcmId
        {
            get { return PRI_sFcmId; }

            set { PRI_sFcmId = value; }
        }

        /// <summary>
        /// Ib Id property.
        /// </summary>
        public string IbId
        {
            get { return PRI_sIbId; }

            set { PRI_sIbId = value; }
        }

        /// <summary>
        /// Key property.
        /// </summary>
        public string Key
        {
            get { return PRI_sKey; }

            set { PRI_sKey = value; }
        }

        /// <summary>
        /// Trade route watch context property.
        /// </summary>
        public TradeRouteWatchCtx TradeRouteWatchCtx
        {
            get { return PRI_oCtx; }

            set { PRI_oCtx = value; }
        }

        /// <summary>
        /// FcmIb constructor.
        /// </summary>
        public FcmIb(string sFcmId, string sIbId)
        {
            // Both ids must be non-empty here, while getHash on its own only rejects null.
            if (string.IsNullOrEmpty(sFcmId) || string.IsNullOrEmpty(sIbId))
            {
                throw OMErrors.OMcreate(6, "com.prideren.com.rapi.FcmIb", "FcmIb");
            }
            PRI_sFcmId = sFcmId;
            PRI_sIbId = sIbId;
            // Key is computed once. Later changes through the FcmId or IbId setters do not update
            // it.
            PRI_sKey = getHash(PRI_sFcmId, PRI_sIbId);
        }

        /// <summary>
        /// Hash string pair. 
        /// </summary>
        internal static string getHash(string sFcmId, string sIbId)
        {
            if (sFcmId == null || sIbId == null)
            {
                throw OMErrors.OMcreate(6, "com.prideren.com.rapi.FcmIb", "getHash");
            }

            // Each id is prefixed by its length, converted to 4 bytes, so the concatenation is
            // unambiguous. ("AB","C") and ("A","BC") both join to "ABC" but get different keys.
            byte[] iFcmIdStrlen = OMMisc.OMconvertIntToBytes(sFcmId.Length);
            byte[] iIbIdStrlen = OMMisc.OMconvertIntToBytes(sIbId.Length);
            return OMMisc.OMtoString(iFcmIdStrlen, 0, 4) + sFcmId + OMMisc.OMtoString(iIbIdStrlen, 0, 4) + sIbId;
        }
    }
}
