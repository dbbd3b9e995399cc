/*
 * Turns each bracket watch message into a BracketInfo with at most one tier, on the side chosen at
 * construction, and hands it to the engine's bracket update callback.
 */
using System;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    internal class BracketWatchCb : BaseWatchCb
    {
        private Boolean PRI_bTarget;

        public BracketWatchCb (BaseConn oConn, Boolean bTarget) : base (oConn)
        {
            PRI_bTarget = bTarget;
        }

        protected internal override void protectedNotify (OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            BracketInfo oInfo = new BracketInfo ();
            oInfo.extract (oNM, true, PRI_bTarget);

            // Stays true only if every tier has zero Qty and positive QtyReleased; with no tiers
            // it also stays true, and nothing is sent.
            Boolean bEmptyTiers = true;
            foreach (BracketTier oTier in oInfo.Targets)
            {
                if ((oTier.Qty != 0) || (oTier.QtyReleased <= 0))
                    bEmptyTiers = false;
            }
            foreach (BracketTier oTier in oInfo.Stops)
            {
                if ((oTier.Qty != 0) || (oTier.QtyReleased <= 0))
                    bEmptyTiers = false;
            }
            if (!bEmptyTiers)
            {
                PRO_oEngine.invokeBracketUpdateCb (oInfo);
            }
        }
    }
}
