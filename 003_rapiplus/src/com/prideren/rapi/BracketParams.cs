using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Use this structure to specify new Bracket information for an Order that is
    /// being submitted.
    /// </summary>
    public class BracketParams
    {
        /// <summary>
        /// BracketType decides which of the target and stop members validate checks.
        /// OrderOperationType is required only for the two target-and-stop types.
        /// </summary>
        private String PRI_sBracketType;
        private String PRI_sOrderOperationType;

        private String PRI_sTargetsToMarketWhenTouched;
        private Boolean PRI_bTargetsToMarketAt;
        private int PRI_iTargetsToMarketAtSsboe;
        private int PRI_iTargetsToMarketAtUsecs;
        private Boolean PRI_bTargetsToMarketAfterPartialFillInSeconds;
        private int PRI_iTargetsToMarketAfterPartialFillInSeconds;

        private String PRI_sStopsToMarketOnReject;
        private Boolean PRI_bStopsToMarketAt;
        private int PRI_iStopsToMarketAtSsboe;
        private int PRI_iStopsToMarketAtUsecs;
        private Boolean PRI_bTrailingStop;
        private int PRI_iTrailByPriceId;
        private Boolean PRI_bTrailingStopTriggerTicks;
        private int PRI_iTrailingStopTriggerTicks;

        /// <summary>
        /// Created in the constructor and never replaced. Callers add tiers through the Targets and
        /// Stops wrappers, which write into these lists.
        /// </summary>
        private List<BracketTier> PRI_oTargets;
        private List<BracketTier> PRI_oStops;

        /// <summary>
        /// Get or Set the Type of bracket that you are submitting with the Order.
        /// Examples are:
        /// 
        /// BRACKET_TYPE_TARGET_AND_STOP
        /// BRACKET_TYPE_TARGET_AND_STOP_STATIC
        /// BRACKET_TYPE_TARGET_ONLY
        /// BRACKET_TYPE_TARGET_ONLY_STATIC
        /// BRACKET_TYPE_STOP_ONLY
        /// BRACKET_TYPE_STOP_ONLY_STATIC
        /// </summary>
        public String BracketType
        {
            get { return PRI_sBracketType; }
            set { PRI_sBracketType = value; }
        }

        /// <summary>
        /// Get or Set the type of target and stop order
        /// Examples are:
        /// 
        /// ENTRY_NEW_ORDER
        /// ENTRY_AND_LEAVE_REST_WORKING
        /// BUY_TO_COVER_OFFSET_AT_BEST_AND_REVERSE
        /// SELL_MINUS_OFFSET_AT_BEST_AND_REVERSE
        /// </summary>
        public String OrderOperationType
        {
            get { return PRI_sOrderOperationType; }
            set { PRI_sOrderOperationType = value; }
        }

        /// <summary>
        /// Get or Set the array used to indicate the Targets to be Released when the
        /// Price Level or Price is traded through.
        /// </summary>
        public String TargetsToMarketWhenTouched
        {
            get { return PRI_sTargetsToMarketWhenTouched; }
            set { PRI_sTargetsToMarketWhenTouched = value; }
        }

        /// <summary>
        /// Get or Set a flag that controls if the Targets are to be released at the set time.
        /// Set this flag to true to enable the realease of the Targets at the set time.
        /// </summary>
        public bool TargetsToMarketAt
        {
            get { return PRI_bTargetsToMarketAt; }
            set { PRI_bTargetsToMarketAt = value; }
        }

        /// <summary>
        /// Get or Set the Seconds see the epoch to release the Targets on.
        /// </summary>
        public int TargetsToMarketAtSsboe
        {
            get { return PRI_iTargetsToMarketAtSsboe; }
            set { PRI_iTargetsToMarketAtSsboe = value; }
        }

         /// <summary>
        /// Get or Set the microseconds within the second to release the Targets on.
        /// </summary>
        public int TargetsToMarketAtUsecs
        {
            get { return PRI_iTargetsToMarketAtUsecs; }
            set { PRI_iTargetsToMarketAtUsecs = value; }
        }

         /// <summary>
        /// Get or Set a flag that controls if the Targets are to be released
        /// after the Order has been partially filled for a given number of seconds.
        /// Set this flag totrue to enable the realease of the Targets after the defined
        /// number of seconds.
        /// </summary>
        public bool TargetsToMarketAfterPartialFillInSecondsFlag
        {
            get { return PRI_bTargetsToMarketAfterPartialFillInSeconds; }
            set { PRI_bTargetsToMarketAfterPartialFillInSeconds = value; }
        }

        /// <summary>
        /// Get or Set the Seconds after the Order has been partially filled to delay the
        /// release of the Targets.
        /// </summary>
        public int TargetsToMarketAfterPartialFillInSeconds
        {
            get { return PRI_iTargetsToMarketAfterPartialFillInSeconds; }
            set { PRI_iTargetsToMarketAfterPartialFillInSeconds = value; }
        }


        /// <summary>
        /// Get or Set the array used to indicate the Stops that will be released
        /// upon the rejection of the initial Order sent to the exchange.
        /// </summary>
        public String StopsToMarketOnReject
        {
            get { return PRI_sStopsToMarketOnReject; }
            set { PRI_sStopsToMarketOnReject = value; }
        }

         /// <summary>
        /// Get or Set a flag that controls if the Stops are to be released at the set time.
        /// Set this flag to true to enable the realease of the Stops at the set time.
        /// </summary>
        public bool StopsToMarketAt
        {
            get { return PRI_bStopsToMarketAt; }
            set { PRI_bStopsToMarketAt = value; }
        }

        /// <summary>
        /// Get or Set the Seconds see the epoch to release the Stops on.
        /// </summary>
        public int StopsToMarketAtSsboe
        {
            get { return PRI_iStopsToMarketAtSsboe; }
            set { PRI_iStopsToMarketAtSsboe = value; }
        }

         /// <summary>
        /// Get or Set the microseconds within the second to release the Stops on.
        /// </summary>
        public int StopsToMarketAtUsecs
        {
            get { return PRI_iStopsToMarketAtUsecs; }
            set { PRI_iStopsToMarketAtUsecs = value; }
        }

         /// <summary>
        /// Get or Set the flag that controls if Trailing Stop Management is in effect or not.
        /// Set to <c>true</c> to enable Trailing Stop Management.
        /// </summary>
        public bool TrailingStop
        {
            get { return PRI_bTrailingStop; }
            set { PRI_bTrailingStop = value; }
        }

         /// <summary>
        /// Get or Set the Price ID that is used for Trailing Stops.
        /// </summary>
        public int TrailByPriceId
        {
            get { return PRI_iTrailByPriceId; }
            set { PRI_iTrailByPriceId = value; }
        }

        /// <summary>
        /// Get or Set the flag that indicates the ticks trigger for Trailing stops.
        /// Set to <c>true</c> to enable ticks trigger for Trailing Stops
        /// </summary>
        public bool TrailingStopTriggerTicksFlag
        {
            get { return PRI_bTrailingStopTriggerTicks; }
            set { PRI_bTrailingStopTriggerTicks = value; }
        }

         /// <summary>
        /// Get or Set the Number of Ticks until Trailing Stops triggers.
        /// </summary>
        public int TrailingStopTriggerTicks
        {
            get { return PRI_iTrailingStopTriggerTicks; }
            set { PRI_iTrailingStopTriggerTicks = value; }
        }

        /// <summary>
        /// Get a reference to the Collection of Targets for this Bracket.
        /// </summary>
        public Collection<BracketTier> Targets
        {
            // Wraps the list rather than copying it, so Targets.Add is how a caller adds a tier to
            // these params.
            get { return new Collection<BracketTier> (PRI_oTargets); }
        }
        
        /// <summary>
        /// Get a reference to the Collection of Stops for this Bracket.
        /// </summary>
        public Collection<BracketTier> Stops
        {
            get { return new Collection<BracketTier> (PRI_oStops); }
        }


         /// <summary>
        /// Constructor for BracketParams.
        /// </summary>
        public BracketParams ()
        {
            PRI_oTargets = new List<BracketTier> ();
            PRI_oStops = new List<BracketTier> ();
        }

        /// <summary>
        /// Returns false at the first failed rule instead of throwing. lEntryQty must be positive.
        /// Only the six bracket type constants bring in the target or stop checks.
        /// </summary>
        internal Boolean validate (long lEntryQty)
        {
            if (lEntryQty <= 0)
                return false;

            if (String.IsNullOrEmpty(BracketType))
                return false;
            
            if ((BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP) || (BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP_STATIC))
            {
                if (String.IsNullOrEmpty(OrderOperationType))
                    return false;
            }

            // Target types need non-negative release time parts when that time is enabled. They
            // also need a non-negative partial-fill delay when its flag is set, and at least one
            // tier.
            if ((BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP) || (BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP_STATIC) ||
                (BracketType == Constants.BRACKET_TYPE_TARGET_ONLY) || (BracketType == Constants.BRACKET_TYPE_TARGET_ONLY_STATIC))
            {
                if (TargetsToMarketAt)
                {
                    if (TargetsToMarketAtSsboe < 0)
                        return false;

                    if (TargetsToMarketAtUsecs < 0)
                        return false;
                }

                if (TargetsToMarketAfterPartialFillInSecondsFlag && (TargetsToMarketAfterPartialFillInSeconds < 0))
                    return false;
                
                if ((Targets == null) || (Targets.Count <= 0))
                    return false;

                // The target tiers must cover the whole entry. With lEntryQty 5, tiers of 2 and 2
                // sum to 4 and fail, while 3 and 3 sum to 6 and pass. A total above the entry is
                // accepted.
                long lTargetQty = 0;
                foreach (BracketTier oTier in Targets)
                    lTargetQty += oTier.Qty;

                if (lTargetQty < lEntryQty)
                    return false;
            }
            
            // Stop types apply the same release time and coverage rules to Stops.
            if ((BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP) || (BracketType == Constants.BRACKET_TYPE_TARGET_AND_STOP_STATIC) ||
                (BracketType == Constants.BRACKET_TYPE_STOP_ONLY) || (BracketType == Constants.BRACKET_TYPE_STOP_ONLY_STATIC))
            {
                if (StopsToMarketAt)
                {
                    if (StopsToMarketAtSsboe < 0)
                        return false;

                    if (StopsToMarketAtUsecs < 0)
                        return false;
                }

                if (TrailingStop)
                {
                    // With trailing on, TrailByPriceId must be non-negative and must not be an ID
                    // that OMMisc.OMisReservedField reports as reserved.
                    if (TrailByPriceId < 0)
                        return false;

                    if (OMMisc.OMisReservedField (TrailByPriceId))
                        return false;
                }

                // The trigger ticks setting is accepted only together with TrailingStop.
                if (TrailingStopTriggerTicksFlag && !TrailingStop)
                    return false;
                
                if ((Stops == null) || (Stops.Count <= 0))
                    return false;

                // The stop tiers must add up to at least lEntryQty, the same rule as for targets.
                long lStopQty = 0;
                foreach (BracketTier oTier in Stops)
                    lStopQty += oTier.Qty;

                if (lStopQty < lEntryQty)
                    return false;
            }

            return true;
        }
    }
}
