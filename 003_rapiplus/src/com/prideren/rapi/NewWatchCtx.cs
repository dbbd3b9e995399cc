using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // context of a market data ("mrv"/"ouxs") watch: its key, subscription flags and user context
    internal abstract class NewWatchCtx
    {
        private string[] PRI_asKeyData;
        private SubscriptionFlags PRI_eFlags;
        private object PRI_oUserCtx;
        private WatchInfo PRI_oWatch;
        private RqInfo PRI_oRqInfo;

        protected NewWatchCtx(string[] asKeyData, SubscriptionFlags eFlags, object oUserCtx)
        {
            PRI_asKeyData = asKeyData;
            PRI_eFlags = eFlags;
            PRI_oUserCtx = oUserCtx;
        }

        public abstract int[] KeyFlds { get; }

        public string[] KeyData
        {
            get { return PRI_asKeyData; }
        }

        public SubscriptionFlags Flags
        {
            get { return PRI_eFlags; }
        }

        public object Context
        {
            get { return PRI_oUserCtx; }
        }

        public WatchInfo Watch
        {
            get { return PRI_oWatch; }
            set { PRI_oWatch = value; }
        }

        public RqInfo RqInfo
        {
            get { return PRI_oRqInfo; }
            set { PRI_oRqInfo = value; }
        }

        // the key value of field iFld, empty if the key has no such field
        public string getKeyData(int iFld)
        {
            for (int i = 0; i < KeyFlds.Length && i < PRI_asKeyData.Length; i++)
            {
                if (KeyFlds[i] == iFld)
                {
                    return PRI_asKeyData[i];
                }
            }
            return string.Empty;
        }

        public virtual void connBroken()
        {
        }

        protected internal virtual string buildErrorMsg(int iRpCode)
        {
            return string.Empty;
        }

        protected internal virtual void undo(REngine oEngine, OMNM oNM, int iType)
        {
        }

        public virtual SubSymCtx findSymCtx(OMNM oNM)
        {
            return null;
        }

        public virtual SubSymCtx addSymCtx(OMNM oNM)
        {
            return null;
        }
    }
}
