using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Use this structure to store information about a BracketTier.
    /// BracketTier is used in both BracketParams and BracketInfo.
    /// </summary>
    public class BracketTier
    {
        /// <summary>
        /// BracketInfo.extract records a tier only when Ticks is non-zero. Qty is the amount that
        /// BracketParams.validate sums against the entry quantity.
        /// </summary>
        private int PRI_iTicks;
        private long PRI_lQty;
        private long PRI_lQtyReleased;

        /// <summary>
        /// Get or Set the Bracket Tier quantity.
        /// </summary>
        public long Qty
        {
            get { return PRI_lQty; }
            set { PRI_lQty = value; }
        }

         /// <summary>
        /// Get or Set the Bracket Tier quantity released.
        /// </summary>
        public long QtyReleased
        {
            get { return PRI_lQtyReleased; }
            set { PRI_lQtyReleased = value; }
        }

        /// <summary>
        /// Get or Set the Bracket Tier Tick offset.
        /// </summary>
        public int Ticks
        {
            get { return PRI_iTicks; }
            set { PRI_iTicks = value; }
        }
    }
}
