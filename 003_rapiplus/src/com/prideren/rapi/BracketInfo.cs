using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Use this structure to store information about a Bracket associated with an Order.
    /// </summary>
    public class BracketInfo
    {
        /// <summary>
        /// Starts as an empty AccountInfo, and Dump reads its IDs without a null check. Assigning
        /// null through Account would make Dump throw.
        /// </summary>
        private AccountInfo PRI_oAccount;
        private String PRI_sOrderNum;
        
        /// <summary>
        /// A string member here is only overwritten by a non-empty value, both in extract and in
        /// overlayBracketInfoNoAcctNoTiers.
        /// </summary>
        private String PRI_sTargetsToMarketWhenTouched;
        /// <summary>
        /// Each Boolean below goes with the values after it. extract and the overlay set a flag and
        /// its values together. Dump prints "not enabled" instead of the values when the flag is
        /// false.
        /// </summary>
        private Boolean PRI_bTargetsToMarketAt;
        private Int32 PRI_iTargetsToMarketAtSsboe;
        private Int32 PRI_iTargetsToMarketAtUsecs;
        private Boolean PRI_bTargetsToMarketAfterPartialFillInSeconds;
        private Int32 PRI_iTargetsToMarketAfterPartialFillInSeconds;

        private String PRI_sStopsToMarketOnReject;
        private Boolean PRI_bStopsToMarketAt;
        private Int32 PRI_iStopsToMarketAtSsboe;
        private Int32 PRI_iStopsToMarketAtUsecs;
        private Boolean PRI_bTrailingStop;
        private Int32 PRI_iTrailByPriceId;
        private Boolean PRI_bTrailingStopTriggerTicks;
        private Int32 PRI_iTrailingStopTriggerTicks;

        /// <summary>
        /// Both lists are created in the constructor and never replaced, so Targets and Stops never
        /// wrap null.
        /// </summary>
        private List<BracketTier> PRI_oTargets;
        private List<BracketTier> PRI_oStops;

        /// <summary>
        /// Get or Set the Account for this Bracket.
        /// </summary>
        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }
        
        /// <summary>
        /// Get or Set the Order Number for this Bracket.
        /// </summary>
        public String OrderNum
        {
            get { return PRI_sOrderNum; }
            set { PRI_sOrderNum = value; } 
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
            // Collection<T> built from an IList wraps it rather than copying it. Adding through
            // the returned Collection therefore changes this bracket's tiers. Each access
            // allocates a new wrapper over the same list.
            get { return new Collection<BracketTier> (PRI_oTargets); }
        }
        
        /// <summary>
        /// Get a reference to the Collection of Stops for this Bracket.
        /// </summary>
        public Collection<BracketTier> Stops
        {
            // Wraps PRI_oStops in the same way that Targets wraps PRI_oTargets.
            get { return new Collection<BracketTier> (PRI_oStops); }
        }


        /// <summary>
        /// Constructor for BracketInfo.
        /// </summary>
        public BracketInfo()
        {
            PRI_oAccount = new AccountInfo();
            PRI_oTargets = new List<BracketTier>();
            PRI_oStops = new List<BracketTier>();
        }

        /// <summary>
        /// Helper method that writes the contents of the BracketInfo
        /// into the given StringBuilder so that they can be viewed.
        /// </summary>
        public void Dump (StringBuilder sb)
        {
            sb.AppendFormat("                    BracketInfo : \n");
            sb.AppendFormat("                         FCM ID : {0}\n", Account.FcmId);
            sb.AppendFormat("                          IB ID : {0}\n", Account.IbId);
            sb.AppendFormat("                     Account ID : {0}\n", Account.AccountId);
            sb.AppendFormat("                   Order Number : {0}\n", OrderNum);
            sb.AppendFormat("\n");

            sb.AppendFormat(" Targets To Market When Touched : {0}\n", TargetsToMarketWhenTouched);
            // Microseconds are padded to six digits, so Ssboe 12 with Usecs 5 prints as 12.000005.
            if (!TargetsToMarketAt)
                sb.AppendFormat("           Targets To Market At : not enabled\n");
            else
                sb.AppendFormat("           Targets To Market At : {0}.{1:000000}\n", TargetsToMarketAtSsboe, TargetsToMarketAtUsecs);

            if (!TargetsToMarketAfterPartialFillInSecondsFlag)
                sb.AppendFormat("        Targets To Market After : not enabled\n");
            else
                sb.AppendFormat("        Targets To Market After : {0} seconds once partially filled.\n", TargetsToMarketAfterPartialFillInSeconds);

            // Every access to Targets is a new wrapper over the same list, so Count and the index
            // agree within the loop.
            for (int i = 0; i < Targets.Count; ++i)
            {
                BracketTier oTier = Targets [i];
                sb.AppendFormat("           Target Tier ({0} of {1}) : {2} ticks ({3} of {4} released)\n", i + 1, Targets.Count, oTier.Ticks, oTier.QtyReleased, oTier.Qty);
            }

            sb.AppendFormat("\n");

            sb.AppendFormat("      Stops To Market On Reject : {0}\n", StopsToMarketOnReject);
            if (!StopsToMarketAt) 
                sb.AppendFormat("             Stops To Market At : not enabled\n");
            else
                sb.AppendFormat("             Stops To Market At : {0}.{1:000000}\n", StopsToMarketAtSsboe, StopsToMarketAtUsecs);

            if (!TrailingStop)
                sb.AppendFormat("                 Trailing Stops : not enabled\n");
            else
            {
                // Stays empty when TrailByPriceId matches none of the three price constants. The
                // number itself is still printed.
                String sName = "";
                if (TrailByPriceId == Constants.PRICE_ID_TRADE)
                    sName = "PRICE_ID_TRADE";
                else if (TrailByPriceId == Constants.PRICE_ID_BEST_ASK)
                    sName = "PRICE_ID_BEST_ASK";
                else if (TrailByPriceId == Constants.PRICE_ID_BEST_BID)
                    sName = "PRICE_ID_BEST_BID";
                sb.AppendFormat("                 Trailing Stops : enabled for {0} ({1})\n", TrailByPriceId, sName);
            }

            if (!TrailingStopTriggerTicksFlag)
                sb.AppendFormat("    Trailing Stop Trigger Ticks : not enabled\n");
            else
                sb.AppendFormat("    Trailing Stop Trigger Ticks : start trailing when the last trade price moves {0} ticks into profit.\n", TrailingStopTriggerTicks);

            for (int i = 0; i < Stops.Count; ++i)
            {
                BracketTier oTier = Stops [i];
                sb.AppendFormat("             Stop Tier ({0} of {1}) : {2} ticks ({3} of {4} released)\n", i + 1, Stops.Count, oTier.Ticks, oTier.QtyReleased, oTier.Qty);
            }
        }

        /// <summary>
        /// Reads one bracket message into this object. With bExtractTier set, at most one tier is
        /// added: to Targets when bTarget is true, otherwise to Stops. Values the message lacks
        /// leave the current members alone, so repeated calls on one instance merge several
        /// messages. Every required field is checked, and may throw, before any member is written.
        /// A rejected message therefore leaves the object unchanged.
        /// </summary>
        internal void extract (OMNM oNM, bool bExtractTier, bool bTarget)
        {
            //  Make sure oNM is not null.
            if (oNM == null)
                throw OMErrors.OMcreate (6, this, "extract");

            //  Pick up the Account.
            String sOrderingFcmId = null;
            String sOrderingIbId = null;
            String sOrderingAccountId = null;
            
            // The account IDs are read only when the message has no field 32767. In that case all
            // three must be non-empty or error 17 is thrown. When 32767 is present, the account is
            // left as it is.
            if (oNM.OMgetFieldCount(32767) <= 0)
            {
                sOrderingFcmId = oNM.OMgetDataString(54013, 0);
                if (String.IsNullOrEmpty(sOrderingFcmId))
                    throw OMErrors.OMcreate (17, this, "extract");

                sOrderingIbId = oNM.OMgetDataString(54014, 0);
                if (String.IsNullOrEmpty(sOrderingIbId))
                    throw OMErrors.OMcreate (17, this, "extract");

                sOrderingAccountId = oNM.OMgetDataString(54008, 0);
                if (String.IsNullOrEmpty(sOrderingAccountId))
                    throw OMErrors.OMcreate (17, this, "extract");
            }

            //  Pick up the order number.
            String sOrderNum = oNM.OMgetDataString(10300, 0);
            // A missing or empty order number is always an error, whatever else the message
            // carries.
            if (String.IsNullOrEmpty(sOrderNum))
                throw OMErrors.OMcreate (17, this, "extract");

            // May be null or empty; only a non-empty value is stored below.
            String sStopsToMarketOnReject = oNM.OMgetDataString (54857, 0);

            //  Pick up the exit at epoch sec, usecs values.
            Boolean bExitAtTime = false;
            int iExitAtSsboe = 0;
            int iExitAtUsecs = 0;
            Boolean bFlag = false;
            Boolean bExists = false;
            Boolean bMalformed = false;
            // The stop release time counts only when the seconds field is present, well-formed and
            // positive. Zero or negative seconds leave the time disabled. Microseconds are read
            // only after the seconds pass.
            Utils.extractInt32(oNM, 57147, 0, out bFlag, out bExists, out bMalformed, out iExitAtSsboe);
            if (bFlag && bExists && !bMalformed && (iExitAtSsboe > 0))
            {
                Utils.extractInt32(oNM, 57148, 0, out bFlag, out bExists, out bMalformed, out iExitAtUsecs);
                bExitAtTime = true;
            }

            //  Pick up the trailing stop flag.
            Boolean bTrailingStop = false;
            int iTrailerId = 0;
            // Any present, well-formed value turns trailing on, including 0. The value itself
            // becomes TrailByPriceId.
            Utils.extractInt32(oNM, 57062, 0, out bFlag, out bExists, out bMalformed, out iTrailerId);
            if (bFlag && bExists && !bMalformed)
                bTrailingStop = true;     

            //  Pick up the Stop trail stop price ticks field.
            Int32 iStopTrailingStopPriceTicks = 0;
            Boolean bRcvStopTrailingStopPriceTicks = false;
            Utils.extractInt32(oNM, 57124, 0, out bFlag, out bExists, out bMalformed, out iStopTrailingStopPriceTicks);
            if (bFlag && bExists && !bMalformed)
                bRcvStopTrailingStopPriceTicks = true;  

            // Pick up markets targets when touched field.
            String sTargetMarketWhenPriceTouched = oNM.OMgetDataString(57151, 0);

            // Pick up the target exit at epoch sec, usecs values.
            Boolean bTargetExitAtTime = false;
            Int32 iTargetExitAtSsboe = 0;
            Int32 iTargetExitAtUsecs = 0;
            // Same rule as the stop release time: the seconds must be positive before the
            // microseconds are read.
            Utils.extractInt32(oNM, 57145, 0, out bFlag, out bExists, out bMalformed, out iTargetExitAtSsboe);
            if (bFlag && bExists && !bMalformed && (iTargetExitAtSsboe > 0))
            {
                Utils.extractInt32(oNM, 57146, 0, out bFlag, out bExists, out bMalformed, out iTargetExitAtUsecs);
                bTargetExitAtTime = true;
            }

            // Pick up the target exit seconds after partial fill.
            Int32 iTargetTrailingExitAfterPartialFillInSeconds = 0;
            Boolean bTargetTrailingExitAfterPartialFillInSeconds = false;
            Utils.extractInt32(oNM, 57149, 0, out bFlag, out bExists, out bMalformed, out iTargetTrailingExitAfterPartialFillInSeconds);
            if (bFlag && bExists && !bMalformed)
                bTargetTrailingExitAfterPartialFillInSeconds = true;


            //  Check to see if the current field is a regular field.
            //  If so, save the information appropriately.
            if (bExtractTier)
            {
                int iTierTickOffsetId;
                int iTierQtyToBeReleasedId;
                int iTierQtyReleasedId;
                // Targets and stops use different field IDs for the tick offset, the quantity and
                // the released quantity.
                if (bTarget)
                {
                    iTierTickOffsetId = 54456;
                    iTierQtyToBeReleasedId = 54457;
                    iTierQtyReleasedId = 54460;
                }
                else
                {
                    iTierTickOffsetId = 54458;
                    iTierQtyToBeReleasedId = 54459;
                    iTierQtyReleasedId = 54466;
                }

                int iTickOffset = 0;
                long lQtyToBeReleased = 0;
                long lQtyReleased = 0;
                Utils.extractInt32 (oNM, iTierTickOffsetId, 0, 0, out iTickOffset);
                Utils.extractInt64 (oNM, iTierQtyToBeReleasedId, 0, 0L, out lQtyToBeReleased);
                Utils.extractInt64 (oNM, iTierQtyReleasedId, 0, 0L, out lQtyReleased);

                // A tier is recorded only for a non-zero tick offset. An offset of 0 adds nothing,
                // whatever the quantities are.
                if (iTickOffset != 0)
                {
                    BracketTier oNextTier = new BracketTier ();
                    oNextTier.Ticks = iTickOffset;
                    oNextTier.Qty = lQtyToBeReleased;
                    oNextTier.QtyReleased = lQtyReleased;

                    if (bTarget)
                        PRI_oTargets.Add (oNextTier);
                    else
                        PRI_oStops.Add (oNextTier);
                }
            }


            //  Fill in all of the information we've extracted.
            if (!String.IsNullOrEmpty (sOrderingFcmId))
            {
                // sOrderingFcmId is non-empty only when the account branch above ran. In that case
                // all three IDs passed their checks, so they are replaced together.
                PRI_oAccount.FcmId = sOrderingFcmId;
                PRI_oAccount.IbId = sOrderingIbId;
                PRI_oAccount.AccountId = sOrderingAccountId;
            }

            // Always overwritten, since a non-empty order number was required above.
            PRI_sOrderNum = sOrderNum;

            if (!String.IsNullOrEmpty(sStopsToMarketOnReject))
                PRI_sStopsToMarketOnReject = sStopsToMarketOnReject;

            // Flags are only ever set to true here, never cleared. A time or trailing setting from
            // an earlier message therefore survives a later message that lacks it.
            if (bExitAtTime)
            {
                PRI_bStopsToMarketAt = bExitAtTime;
                PRI_iStopsToMarketAtSsboe = iExitAtSsboe;
                PRI_iStopsToMarketAtUsecs = iExitAtUsecs;
            }

            if (bTrailingStop)
            {
                PRI_bTrailingStop = bTrailingStop;
                PRI_iTrailByPriceId = iTrailerId;
            }

            if (bRcvStopTrailingStopPriceTicks)
            {
                PRI_bTrailingStopTriggerTicks = bRcvStopTrailingStopPriceTicks;
                PRI_iTrailingStopTriggerTicks = iStopTrailingStopPriceTicks;
            }

            if (!String.IsNullOrEmpty(sTargetMarketWhenPriceTouched))
                PRI_sTargetsToMarketWhenTouched = sTargetMarketWhenPriceTouched;

            if (bTargetExitAtTime)
            {
                PRI_bTargetsToMarketAt = bTargetExitAtTime;
                PRI_iTargetsToMarketAtSsboe = iTargetExitAtSsboe;
                PRI_iTargetsToMarketAtUsecs = iTargetExitAtUsecs;
            }

            if (bTargetTrailingExitAfterPartialFillInSeconds)
            {
                PRI_bTargetsToMarketAfterPartialFillInSeconds = bTargetTrailingExitAfterPartialFillInSeconds;
                PRI_iTargetsToMarketAfterPartialFillInSeconds = iTargetTrailingExitAfterPartialFillInSeconds;
            }
        }

        /// <summary>
        /// Copies from oSource every non-empty string and every feature whose flag is true, and
        /// leaves the rest of this object as it is. Account and the tier lists are never touched,
        /// and no flag is turned off. oSource must not be null.
        /// </summary>
        internal void overlayBracketInfoNoAcctNoTiers (BracketInfo oSource)
        {        
            //  Check all the public fields.
            if (!String.IsNullOrEmpty(oSource.OrderNum))
                OrderNum = oSource.OrderNum;

            if (!String.IsNullOrEmpty(oSource.TargetsToMarketWhenTouched))
                TargetsToMarketWhenTouched = oSource.TargetsToMarketWhenTouched;

            if (!String.IsNullOrEmpty(oSource.StopsToMarketOnReject))
                StopsToMarketOnReject = oSource.StopsToMarketOnReject;

            // An enabled feature brings its values along with its flag, so a flag and its values
            // always come from the same source.
            if (oSource.TargetsToMarketAt)
            {
                TargetsToMarketAt = oSource.TargetsToMarketAt;
                TargetsToMarketAtSsboe = oSource.TargetsToMarketAtSsboe;
                TargetsToMarketAtUsecs = oSource.TargetsToMarketAtUsecs;
            }

            if (oSource.TargetsToMarketAfterPartialFillInSecondsFlag)
            {
                TargetsToMarketAfterPartialFillInSecondsFlag = oSource.TargetsToMarketAfterPartialFillInSecondsFlag;
                TargetsToMarketAfterPartialFillInSeconds = oSource.TargetsToMarketAfterPartialFillInSeconds;
            }

            if (oSource.StopsToMarketAt)
            {
                StopsToMarketAt = oSource.StopsToMarketAt;
                StopsToMarketAtSsboe = oSource.StopsToMarketAtSsboe;
                StopsToMarketAtUsecs = oSource.StopsToMarketAtUsecs;
            }

            if (oSource.TrailingStop)
            {
                TrailingStop = oSource.TrailingStop;
                TrailByPriceId = oSource.TrailByPriceId;
            }

            if (oSource.TrailingStopTriggerTicksFlag)
            {
                TrailingStopTriggerTicksFlag = oSource.TrailingStopTriggerTicksFlag;
                TrailingStopTriggerTicks = oSource.TrailingStopTriggerTicks;
            }
        }
    }
}
