/*
 * Turns one market-data message (an OMNM) plus a PriceRefData into a single bar: exchange, symbol,
 * bar type and its specification, open/high/low/close, VWAP, volumes, timestamps and an optional
 * volume profile. The internal constructor runs the parameterless one and then extract. extract
 * reads the bar-type field first. It hands empty, second, minute-without-interval, daily and
 * weekly bars to extractTimeBar and single-tick messages to extractSingleTick. It parses every
 * other bar type itself. Every price read from the message is multiplied by oPrd.FtoqPrice, and
 * Dump writes all fields and the profile table into a StringBuilder as text.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using com.prideren.zenberix.om;
using com.prideren.zenberix;

namespace com.prideren.rapi {
	/// <summary>Intraday time and sales bar info.</summary>
    /// <seealso cref="RTraderPlus.GetBarAsync" />
    /// <seealso cref="RTraderPlus.GetBarByDateAsync" />
	public class BarInfo {

        /// <summary>
        /// Fields describing how the bar was requested; extract fills ticks, range and volume,
        /// extractTimeBar fills seconds, minutes and date, and each path leaves the fields it does
        /// not handle untouched.
        /// </summary>
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private BarType PRI_eType;
        private string PRI_sSpecifiedDate;
        private int PRI_iSpecifiedMinutes;
        private double PRI_dSpecifiedRange;
        private int PRI_iSpecifiedSeconds;
        private int PRI_iSpecifiedTicks;
        private long PRI_lSpecifiedVolume;
        
        /// <summary>
        /// Custom-session flag and bounds; only extract sets them from the message, the other two
        /// paths leave them or reset them to false and 0.
        /// </summary>
        private bool PRI_bCustomSession;
        private int PRI_iOpenSsm;
        private int PRI_iCloseSsm;
		/// <summary>
		/// Prices are stored already multiplied by oPrd.FtoqPrice; a value the message lacked is
		/// kept as Double.NaN for VWAP, VWAP long, settlement and profile prices.
		/// </summary>
		private double PRI_dOpenPrice;
        private double PRI_dHighPrice;
        private double PRI_dLowPrice;
        private double PRI_dClosePrice;
        private double PRI_dVwap;
        private double PRI_dVwapLong;
        private double PRI_dSettlementPrice;
        /// <summary>
        /// Each timestamp is split into whole seconds (the Ssboe field) and a sub-second part (the
        /// Usecs field); Dump joins them as seconds.microseconds.
        /// </summary>
        private int PRI_iStartSsboe;
        private int PRI_iStartUsecs;
        private int PRI_iEndSsboe;
        private int PRI_iEndUsecs;
        private long PRI_lVolume;
        private int PRI_iNumTrades;
        /// <summary>
        /// Each aggressor volume has a flag. The flag is true only when the message carried a
        /// readable, non-null value, so a volume of 0 with a false flag means the value was absent,
        /// not zero.
        /// </summary>
        private bool PRI_bBuyerAsAggressorVolume;
        private long PRI_lBuyerAsAggressorVolume;
        private bool PRI_bSellerAsAggressorVolume;
        private long PRI_lSellerAsAggressorVolume;

        /// <summary>
        /// Seven parallel profile lists; row i of every list describes the same price level, and
        /// extract appends exactly one element to each list per row so their counts stay equal.
        /// </summary>
        private List<double> PRI_oProfilePrices;
        private List<long> PRI_oProfileNoAggressorVolumes;
        private List<long> PRI_oProfileBuyerAsAggressorVolumes;
        private List<long> PRI_oProfileSellerAsAggressorVolumes;
        private List<int> PRI_oProfileNoAggressorNumTrades;
        private List<int> PRI_oProfileBuyerAsAggressorNumTrades;
        private List<int> PRI_oProfileSellerAsAggressorNumTrades;

        /// <summary>
        /// Caller-owned object carried with the bar; nothing in this class reads or sets it apart
        /// from the property and Dump.
        /// </summary>
        private object PRI_oUserCtx;

		/// <summary>Instrument's exchange.</summary>
		public string Exchange{ get{ return PRI_sExchange; } set{ PRI_sExchange = value; } }

        /// <summary>Instrument's symbol.</summary>
        public string Symbol{ get{ return PRI_sSymbol; } set{ PRI_sSymbol = value; } }

        /// <summary>Bar type.</summary>
        public BarType Type { get { return PRI_eType; } set { PRI_eType = value; } }

        /// <summary>Specified date.</summary>
        public string SpecifiedDate { get { return PRI_sSpecifiedDate; } set { PRI_sSpecifiedDate = value; } }

        /// <summary>Specified minutes.</summary>
        public int SpecifiedMinutes { get { return PRI_iSpecifiedMinutes; } set { PRI_iSpecifiedMinutes = value; } }

        /// <summary>Specified range.</summary>
        public double SpecifiedRange { get { return PRI_dSpecifiedRange; } set { PRI_dSpecifiedRange = value; } }

        /// <summary>Specified seconds.</summary>
        public int SpecifiedSeconds { get { return PRI_iSpecifiedSeconds; } set { PRI_iSpecifiedSeconds = value; } }
        /// <summary>Specified ticks.</summary>
        public int SpecifiedTicks { get { return PRI_iSpecifiedTicks; } set { PRI_iSpecifiedTicks = value; } }

        /// <summary>Specified volume.</summary>
        public long SpecifiedVolume { get { return PRI_lSpecifiedVolume; } set { PRI_lSpecifiedVolume = value; } }

        /// <summary>Custom session flag.  True if a custom bar has been specified.</summary>
        public bool CustomSession { get { return PRI_bCustomSession; } set { PRI_bCustomSession = value; } }

        /// <summary>Custom session start (exchange timezone specific seconds since midnight).</summary>
        public int OpenSsm { get { return PRI_iOpenSsm; } set { PRI_iOpenSsm = value; } }

        /// <summary>Custom session close (exchange timezone specific seconds since midnight).</summary>
        public int CloseSsm { get { return PRI_iCloseSsm; } set { PRI_iCloseSsm = value; } }

        /// <summary>Bar's open price.</summary>
        public double OpenPrice { get { return PRI_dOpenPrice; } set { PRI_dOpenPrice = value; } }

        /// <summary>Bar's high price.</summary>
        public double HighPrice { get { return PRI_dHighPrice; } set { PRI_dHighPrice = value; } }

        /// <summary>Bar's low price.</summary>
        public double LowPrice { get { return PRI_dLowPrice; } set { PRI_dLowPrice = value; } }

        /// <summary>Bar's close price.</summary>
        public double ClosePrice { get { return PRI_dClosePrice; } set { PRI_dClosePrice = value; } }

        /// <summary>Bar's vwap price.</summary>
        public double Vwap { get { return PRI_dVwap; } set { PRI_dVwap = value; } }

        /// <summary>Bar's vwap long.</summary>
        public double VwapLong { get { return PRI_dVwapLong; } set { PRI_dVwapLong = value; } }

        /// <summary>Bar's settlement price.</summary>
        public double SettlementPrice { get { return PRI_dSettlementPrice; } set { PRI_dSettlementPrice = value; } }

        /// <summary>Bar's start timestamp in seconds.</summary>
        public int StartSsboe { get { return PRI_iStartSsboe; } set { PRI_iStartSsboe = value; } }

        /// <summary>Bar's start timestamp subsecond component.</summary>
        public int StartUsecs { get { return PRI_iStartUsecs; } set { PRI_iStartUsecs = value; } }

        /// <summary>Bar's end timestamp in seconds.</summary>
        public int EndSsboe { get { return PRI_iEndSsboe; } set { PRI_iEndSsboe = value; } }

        /// <summary>Bar's end timestamp subsecond component.</summary>
        public int EndUsecs { get { return PRI_iEndUsecs; } set { PRI_iEndUsecs = value; } }

        /// <summary>Number of contracts traded during this bar.</summary>
        public long Volume { get { return PRI_lVolume; } set { PRI_lVolume = value; } }
        /// <summary>Number of trades that occurred during this bar.</summary>
        public int NumTrades { get { return PRI_iNumTrades; } set { PRI_iNumTrades = value; } }

        /// <summary>Buyer as aggressor volume flag.</summary>
        public bool BuyerAsAggressorVolumeFlag { get { return PRI_bBuyerAsAggressorVolume; } set { PRI_bBuyerAsAggressorVolume = value; } }

        /// <summary>Number of contracts traded by the buyer as the aggressor during this bar.</summary>
        public long BuyerAsAggressorVolume { get { return PRI_lBuyerAsAggressorVolume; } set { PRI_lBuyerAsAggressorVolume = value; } }
        /// <summary>Seller as aggressor volume flag.</summary>
        public bool SellerAsAggressorVolumeFlag { get { return PRI_bSellerAsAggressorVolume; } set { PRI_bSellerAsAggressorVolume = value; } }
        /// <summary>Number of contracts traded by the seller as the aggressor during this bar.</summary>
        public long SellerAsAggressorVolume { get { return PRI_lSellerAsAggressorVolume; } set { PRI_lSellerAsAggressorVolume = value; } }

        /// <summary>Profile prices.</summary>
        public Collection<double> ProfilePrices { get { return new Collection<double>(PRI_oProfilePrices); } }
        /// <summary>Profile vols - no aggressor volumes.</summary>
        public Collection<long> ProfileNoAggressorVolumes { get { return new Collection<long>(PRI_oProfileNoAggressorVolumes); } }
        /// <summary>Profile vols - buyer as aggressor volumes.</summary>
        public Collection<long> ProfileBuyerAsAggressorVolumes { get { return new Collection<long>(PRI_oProfileBuyerAsAggressorVolumes); } }
        /// <summary>Profile vols - seller as aggressor volumes.</summary>
        public Collection<long> ProfileSellerAsAggressorVolumes { get { return new Collection<long>(PRI_oProfileSellerAsAggressorVolumes); } }
        /// <summary>Profile num trades - no aggressor trades.</summary>
        public Collection<int> ProfileNoAggressorNumTrades { get { return new Collection<int>(PRI_oProfileNoAggressorNumTrades); } }
        /// <summary>Profile num trades - buyer as aggressor trades.</summary>
        public Collection<int> ProfileBuyerAsAggressorNumTrades { get { return new Collection<int>(PRI_oProfileBuyerAsAggressorNumTrades); } }
        /// <summary>Profile num trades - seller as aggressor trades.</summary>
        public Collection<int> ProfileSellerAsAggressorNumTrades { get { return new Collection<int>(PRI_oProfileSellerAsAggressorNumTrades); } }

        /// <summary>Context/userdata.</summary>
        public object Context { get { return PRI_oUserCtx; } set { PRI_oUserCtx = value; } }

        #region constructors

        /// <summary>Default constructor.</summary>
		public BarInfo() {
            // The lists are created here rather than in extract so the profile getters and Dump
            // never see null, and so extract can append to them directly.
            PRI_oProfilePrices = new List<double>();
            PRI_oProfileNoAggressorVolumes = new List<long>();
            PRI_oProfileBuyerAsAggressorVolumes = new List<long>();
            PRI_oProfileSellerAsAggressorVolumes = new List<long>();
            PRI_oProfileNoAggressorNumTrades = new List<int>();
            PRI_oProfileBuyerAsAggressorNumTrades = new List<int>();
            PRI_oProfileSellerAsAggressorNumTrades = new List<int>();
		}

        #endregion

        /// <summary>Formatted dump.</summary>
		public void Dump(StringBuilder sb) {
            // Appends to the caller's builder without clearing it, one labelled line per field, so
            // several bars can be dumped into one buffer.
            sb.AppendFormat("             BarInfo : \n");
			sb.AppendFormat("              symbol : {0}\n", Symbol);
			sb.AppendFormat("            exchange : {0}\n", Exchange);
			sb.AppendFormat("            bar type : {0}\n", Type);
            sb.AppendFormat("      specified date : {0}\n", SpecifiedDate);
            sb.AppendFormat("   specified minutes : {0}\n", SpecifiedMinutes);
            sb.AppendFormat("     specified range : {0}\n", SpecifiedRange);
            sb.AppendFormat("   specified seconds : {0}\n", SpecifiedSeconds);
            sb.AppendFormat("     specified ticks : {0}\n", SpecifiedTicks);
            sb.AppendFormat("    specified volume : {0}\n", SpecifiedVolume);
            sb.AppendFormat("      custom session : {0}\n", CustomSession);
            sb.AppendFormat(" session start (ssm) : {0}\n", OpenSsm);
            sb.AppendFormat("   session end (ssm) : {0}\n", CloseSsm);
			sb.AppendFormat("              volume : {0}\n", Volume);
            sb.AppendFormat("          num trades : {0}\n", NumTrades);
            sb.AppendFormat("  buyer as aggressor : {0} ({1})\n", BuyerAsAggressorVolume, BuyerAsAggressorVolumeFlag);
            sb.AppendFormat(" seller as aggressor : {0} ({1})\n", SellerAsAggressorVolume, SellerAsAggressorVolumeFlag);
			sb.AppendFormat("          open price : {0}\n", OpenPrice);
			sb.AppendFormat("          high price : {0}\n", HighPrice);
			sb.AppendFormat("           low price : {0}\n", LowPrice);
			sb.AppendFormat("         close price : {0}\n", ClosePrice);
			sb.AppendFormat("                vwap : {0}\n", Vwap);
			sb.AppendFormat("           vwap long : {0}\n", VwapLong);
			sb.AppendFormat("    settlement price : {0}\n", SettlementPrice);
			// The {1:000000} format pads the sub-second part to six digits, e.g. StartSsboe 1000
			// and StartUsecs 42 print as "1000.000042".
			sb.AppendFormat("     start timestamp : {0}.{1:000000}\n", StartSsboe, StartUsecs);
			sb.AppendFormat("       end timestamp : {0}.{1:000000}\n", EndSsboe, EndUsecs);
			sb.AppendFormat("             context : {0}\n", Context);
            // The profile table is printed only when there is at least one price row. Every other
            // list is indexed by the same i, which relies on the seven lists having equal lengths
            // as extract keeps them.
            if (ProfilePrices.Count > 0) {    
                // Header row; the double colon separates the three volume columns from the three
                // trade-count columns, matching the row format below.
                sb.AppendFormat("{0} : {1} : {2} : {3} :: {4} : {5} : {6}\n", "price", "no agg vol", "b agg vol", "s agg vol", "no agg tr", "b agg tr", "s agg tr");
                for (int i = 0; i < ProfilePrices.Count; i++) {                    
                    sb.AppendFormat("{0} : {1} : {2} : {3} :: {4} : {5} : {6}\n", ProfilePrices[i], ProfileNoAggressorVolumes[i], 
                        ProfileBuyerAsAggressorVolumes[i], ProfileSellerAsAggressorVolumes[i],
                        ProfileNoAggressorNumTrades[i], ProfileBuyerAsAggressorNumTrades[i], ProfileSellerAsAggressorNumTrades[i] );
                }
            }
        }

        #region private methods

        // Extract from a TIME_BAR/GET_TIME_BAR.
        internal BarInfo(OMNM oNM, PriceRefData oPrd) : this() {
            // Because of this(), the profile lists already exist when extract starts appending to
            // them.
            this.extract(oNM, oPrd);
        }

        // Extract from a TIME_BAR/GET_TIME_BAR message.
        // Do not call if this instance was constructed with the OMNM constructor.
        internal void extract(OMNM oNM, PriceRefData oPrd) {

            // Both inputs are required because every branch reads the message and scales prices by
            // oPrd.FtoqPrice; either being null throws the OMErrors code 6 error.
            if (oNM == null || oPrd == null) {
                throw OMErrors.OMcreate(6, this, "extract");
            }

            // A NaN multiplier would turn every price into NaN, so it is rejected up front with
            // code 6 replaced by code 11.
            if (Double.IsNaN(oPrd.FtoqPrice)) {
                throw OMErrors.OMcreate(11, this, "extract");
            }

            // Results are gathered in locals and written to the fields together in the commit
            // block at the end. A parse failure that throws before that block leaves the scalar
            // fields as they were. PRI_iSpecifiedMinutes and the profile lists are written
            // earlier.
            BarType eType = BarType.Undefined;
            double specifiedRange = Double.NaN;
            int intraSeconds = 0;
            int specifiedTicks = 0;
            long specifiedVolume = 0;
            int openSsm = 0;
            int closeSsm = 0;
            int startSsboe = 0;
            int startUsecs = 0;
            int endSsboe = 0;
            int endUsecs = 0;
            int numTrades = 0;
            long volume = 0;
            bool customSession = false;

            // Bar_Type = 19200 (istring)
            string strVal = oNM.OMgetDataString(19200, 0);

            // A message without a bar type is treated as a time bar; extractTimeBar then accepts
            // it only if its period field marks a daily or weekly bar, and otherwise throws.
            if (String.IsNullOrEmpty(strVal)) {
                this.extractTimeBar(oNM, oPrd);
                return;
            }

            // Single-tick messages carry a different field set and are parsed entirely by
            // extractSingleTick.
            if (strVal == Constants.GET_SINGLE_TICKS_BAR_TYPE) {
                this.extractSingleTick(oNM, oPrd);
                return;
            }

            // Second bars, like daily and weekly bars below, use the time-bar layout.
            if (strVal == Constants.BAR_TYPE_SECOND) {
                this.extractTimeBar(oNM,oPrd);
                return;
            }

            // A minute bar with an interval field is parsed here rather than as a time bar. The
            // interval and end time it reads also fill the start and end timestamps, so the later
            // reads of those fields are skipped.
            if (strVal == Constants.BAR_TYPE_MINUTE) {

                // Intra_Sec = 19215 (istring)
                string strVal2 = oNM.OMgetDataString(19215, 0);

                // Without an interval the minute bar is assumed to use the time-bar layout.
                if (String.IsNullOrEmpty(strVal2)) {
                    this.extractTimeBar(oNM, oPrd);
                    return;
                }
                // The interval must be an integer number of seconds; anything unparsable throws
                // code 17.
                if (!Utils.TryParseInt32(strVal2, out intraSeconds)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
                // Integer division, e.g. an interval of 300 seconds gives 5 minutes and 90 seconds
                // gives 1.
                PRI_iSpecifiedMinutes = intraSeconds / 60;

                // Command = 19100 (istring)
                strVal2 = oNM.OMgetDataString(19100, 0);
                // The Command field holds the bar's end time in whole seconds; missing or
                // non-numeric input throws code 17.
                if (String.IsNullOrEmpty(strVal2) || !Utils.TryParseInt32(strVal2, out endSsboe)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
                // Start is end minus the interval, e.g. end 1000 and interval 300 give start 700.
                // The sub-second parts stay 0 in this case.
                startSsboe = endSsboe - intraSeconds;

            } else if (strVal == Constants.BAR_TYPE_DAILY) {

                // Daily and weekly bars return from the time-bar path, so they never reach the
                // range, tick and volume parsing below.
                this.extractTimeBar(oNM, oPrd);
                return;

            } else if (strVal == Constants.BAR_TYPE_WEEKLY) {

                this.extractTimeBar(oNM, oPrd);
                return;
            }

            // Only minute bars with an interval and bar types not routed above reach this line;
            // the string is mapped to a BarType by Utils.getBarType.
            eType = Utils.getBarType(strVal);

            double doubleVal;

            // Only range, tick and volume bars carry an extra specification field; any other type,
            // minute included, skips this block and keeps the defaults NaN, 0 and 0.
            if (eType == BarType.Range) {

                // Range = 19206 (istring)
                strVal = oNM.OMgetDataString(19206, 0);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
                // The range is scaled like a price, e.g. a raw 4 with a multiplier of 0.25 stores
                // 1.0.
                specifiedRange = doubleVal * oPrd.FtoqPrice;

            } else if (eType == BarType.Tick) {

                // Tics = 19211 (istring)
                strVal = oNM.OMgetDataString(19211, 0);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt32(strVal, out specifiedTicks)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }

            } else if (eType == BarType.Volume) {

                // Volume64 = 19212 (iint64)
                strVal = oNM.OMgetDataString(19212, 0);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt64(strVal, out specifiedVolume)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
            }

            // Bar_Sub_Type = 19208 (istring)
            strVal = oNM.OMgetDataString(19208, 0);
            // The sub-type field is mandatory for this layout even when the session is not custom;
            // a missing value throws code 17.
            if (String.IsNullOrEmpty(strVal)) {
                throw OMErrors.OMcreate(17, this, "extract");
            }
            // Only the custom sub-type reads session open and close; for any other sub-type both
            // stay 0 and CustomSession false.
            if (strVal == Constants.BAR_SUB_TYPE_CUSTOM) {

                // SessionOpenSsm = 19209 (iint32)
                Utils.extractInt32(oNM, 19209, 0, 0, out openSsm);

                // SessionCloseSsm = 19210 (iint32)
                Utils.extractInt32(oNM, 19210, 0, 0, out closeSsm);

                customSession = true;
            }

            // 19202: index 0 is the start ssboe, index 1 is the end ssboe.
            // 19203: index 0 is the start usecs, index 1 is the end usecs.
            if (startSsboe == 0) {

                strVal = oNM.OMgetDataString(19202, 0);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt32(strVal, out startSsboe)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
                strVal = oNM.OMgetDataString(19203, 0);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt32(strVal, out startUsecs)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
            }

            // Same rule for the end time, read from element 1 of both timestamp arrays.
            if (endSsboe == 0) {

                strVal = oNM.OMgetDataString(19202, 1);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt32(strVal, out endSsboe)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
                strVal = oNM.OMgetDataString(19203, 1);
                if (String.IsNullOrEmpty(strVal) || !Utils.TryParseInt32(strVal, out endUsecs)) {
                    throw OMErrors.OMcreate(17, this, "extract");
                }
            }

            // Trds = 19204 (iint32)
            Utils.extractInt32(oNM, 19204, 0, 0, out numTrades);

            // VolB = 19205 (iint64)
            Utils.extractInt64(oNM, 19205, 0, 0, out volume);

            // PartyTypeBuyerVolume = 19213 (iint64)
            bool bDataRead = false;
            // The seven-argument extractInt64 reports separately whether the field was read,
            // whether it was non-null, and whether reading failed; all three are checked below.
            bool bNonNull = false;
            bool bError = false;
            long longValue = 0;
            Utils.extractInt64(oNM, 19213, 0, out bDataRead, out bNonNull, out bError, out longValue);
            // Any of the three conditions clears both the flag and the volume instead of throwing,
            // so a bar without aggressor data still parses.
            if (!bDataRead || !bNonNull || bError) {
                PRI_bBuyerAsAggressorVolume = false;
                PRI_lBuyerAsAggressorVolume = 0;
            } else {
                PRI_bBuyerAsAggressorVolume = true;
                PRI_lBuyerAsAggressorVolume = longValue;
            }

            // PartyTypeSellerVolume = 19214 (iint64)
            Utils.extractInt64(oNM, 19214, 0, out bDataRead, out bNonNull, out bError, out longValue);
            // Seller side follows the same rule as the buyer side above, using its own field code.
            if (!bDataRead || !bNonNull || bError) {
                PRI_bSellerAsAggressorVolume = false;
                PRI_lSellerAsAggressorVolume = 0;
            } else {
                PRI_bSellerAsAggressorVolume = true;
                PRI_lSellerAsAggressorVolume = longValue;
            }

            // Bar_Data = 19201 (array, 4 elem type istring)
            // In this array, the 0-th element is the open price, 1 is the close price, 2 is the high price and
            // 3 is the low price.
            double BarDataOpen;
            // Each array element is parsed into its own local, so reading the elements in the
            // order 0, 2, 3, 1 still maps open, high, low and close correctly.
            double BarDataClose;
            double BarDataHigh;
            double BarDataLow;

            strVal = oNM.OMgetDataString(19201, 0);
            // All four prices are required; any missing or non-numeric element throws code 17 and
            // nothing is committed.
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                throw OMErrors.OMcreate(17, this, "extract");
            }
            // Example: raw 4000 with a multiplier of 0.25 gives an open of 1000.
            BarDataOpen = doubleVal * oPrd.FtoqPrice;

            strVal = oNM.OMgetDataString(19201, 2);
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                throw OMErrors.OMcreate(17, this, "extract");
            }
            BarDataHigh = doubleVal * oPrd.FtoqPrice;

            strVal = oNM.OMgetDataString(19201, 3);
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                throw OMErrors.OMcreate(17, this, "extract");
            }
            BarDataLow = doubleVal * oPrd.FtoqPrice;

            strVal = oNM.OMgetDataString(19201, 1);
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                throw OMErrors.OMcreate(17, this, "extract");
            }
            BarDataClose = doubleVal * oPrd.FtoqPrice;

            // Vwap = 1379 (iprice64_double)
            double vwap;
            // VWAP is optional; NaN from the read is kept as NaN rather than scaled, so callers
            // can test for a missing value with Double.IsNaN.
            Utils.extractDouble(oNM, 1379, 0, out doubleVal);
            if (!Double.IsNaN(doubleVal)) {
                vwap = doubleVal * oPrd.FtoqPrice;
            } else {
                vwap = Double.NaN;
            }

            // VwapLong = 53629 (iprice64_double)
            double vwapLong;
            // VWAP long follows the same optional rule as VWAP.
            Utils.extractDouble(oNM, 53629, 0, out doubleVal);
            if (!Double.IsNaN(doubleVal)) {
                vwapLong = doubleVal * oPrd.FtoqPrice;
            } else {
                vwapLong = Double.NaN;
            }

            // BarVolumeProfile (19216 - 19222)
            int[] formatCodes = { 19216, 19217, 19218, 19219, 19220, 19221, 19222 };

            // The number of profile rows is derived from the seven array field codes together by
            // Utils.getArrayDataItemCount; a count of 0 leaves the lists empty and Dump prints no
            // table.
            int count = Utils.getArrayDataItemCount(oNM, formatCodes);
            double bavp_price;
            long bavp_no_aggressor_volume;
            long bavp_buyer_aggressor_volume;
            long bavp_seller_aggressor_volume;
            int bavp_no_aggressor_num_trades;
            int bavp_buyer_aggressor_num_trades;
            int bavp_seller_aggressor_num_trades;
            // Row i of each of the seven arrays forms one profile row; only the price is scaled,
            // and volumes and trade counts are stored as read.
            for (int i = 0; i < count; i++) {

                Utils.extractDouble(oNM, 19216, i, out doubleVal);
                // An unreadable price becomes NaN for that row; the row is still appended so the
                // lists stay aligned.
                if (!Double.IsNaN(doubleVal)) {
                    bavp_price = doubleVal * oPrd.FtoqPrice;
                } else {
                    bavp_price = Double.NaN;
                }

                Utils.extractInt64(oNM, 19217, i, 0, out bavp_no_aggressor_volume);
                Utils.extractInt64(oNM, 19218, i, 0, out bavp_buyer_aggressor_volume);
                Utils.extractInt64(oNM, 19219, i, 0, out bavp_seller_aggressor_volume);
                Utils.extractInt32(oNM, 19220, i, 0, out bavp_no_aggressor_num_trades);
                Utils.extractInt32(oNM, 19221, i, 0, out bavp_buyer_aggressor_num_trades);
                Utils.extractInt32(oNM, 19222, i, 0, out bavp_seller_aggressor_num_trades);

                // One element per list per row keeps the lists parallel. The lists are not cleared
                // first, so a second extract on the same instance appends its rows after the
                // earlier ones.
                PRI_oProfilePrices.Add(bavp_price);
                PRI_oProfileNoAggressorVolumes.Add(bavp_no_aggressor_volume);
                PRI_oProfileBuyerAsAggressorVolumes.Add(bavp_buyer_aggressor_volume);
                PRI_oProfileSellerAsAggressorVolumes.Add(bavp_seller_aggressor_volume);
                PRI_oProfileNoAggressorNumTrades.Add(bavp_no_aggressor_num_trades);
                PRI_oProfileBuyerAsAggressorNumTrades.Add(bavp_buyer_aggressor_num_trades);
                PRI_oProfileSellerAsAggressorNumTrades.Add(bavp_seller_aggressor_num_trades);
            }

            // commit the bar.
            PRI_sExchange = oPrd.Exchange;
            // Commit: exchange and symbol come from the reference data, not from the message.
            PRI_sSymbol = oPrd.Symbol;
            PRI_eType = eType;
            PRI_dSpecifiedRange = specifiedRange;
            PRI_iSpecifiedTicks = specifiedTicks;
            PRI_lSpecifiedVolume = specifiedVolume;
            // The custom-session fields are overwritten on every call, so a non-custom bar resets
            // them to false and 0.
            PRI_bCustomSession = customSession;
            PRI_iOpenSsm = openSsm;
            PRI_iCloseSsm = closeSsm;
            PRI_iStartSsboe = startSsboe;
            PRI_iStartUsecs = startUsecs;
            PRI_iEndSsboe = endSsboe;
            PRI_iEndUsecs = endUsecs;
            PRI_iNumTrades = numTrades;
            PRI_lVolume = volume;
            PRI_dOpenPrice = BarDataOpen;
            PRI_dHighPrice = BarDataHigh;
            PRI_dLowPrice = BarDataLow;
            PRI_dClosePrice = BarDataClose;
            PRI_dVwap = vwap;
            PRI_dVwapLong = vwapLong;
            // This layout carries no settlement field, so the settlement price is always NaN here;
            // only extractTimeBar reads one.
            PRI_dSettlementPrice = Double.NaN;
        }

        // Extract from a SINGLE_TICK_BAR message.
        // Do not call if this instance was constructed with the OMNM constructor.
        internal void extractSingleTick(OMNM oNM, PriceRefData oPrd) {

            // Same input checks as extract, with this method's name passed to the error.
            if (oNM == null || oPrd == null) {
                throw OMErrors.OMcreate(6, this, "extractSingleTick");
            }

            if (Double.IsNaN(oPrd.FtoqPrice)) {
                throw OMErrors.OMcreate(11, this, "extractSingleTick");
            }

            // Bar_Type = 19200 (istring)

            string strVal;
            double doubleVal;

            strVal = oNM.OMgetDataString(19200, 0);
            // The message must carry the single-tick bar type; any other value, including an empty
            // one, throws code 17.
            if (strVal != Constants.GET_SINGLE_TICKS_BAR_TYPE) {
                throw OMErrors.OMcreate(17, this, "extractSingleTick");
            }

            // Last = 6 (iprice64_double)
            strVal = oNM.OMgetDataString(6, 0);
            // A missing or unparsable last price throws code 6, unlike the other layouts, which
            // use code 17 for bad price data.
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                throw OMErrors.OMcreate(6, this, "extractSingleTick");
            }
            // The trade price is scaled once and later stored as all four bar prices.
            double Last = doubleVal * oPrd.FtoqPrice;

            // LastSize = 178 (iint64)
            long LastSize;
            // The trade size becomes both the bar volume and, when the side is known, the
            // aggressor volume.
            Utils.extractInt64(oNM, 178, 0, 0, out LastSize);

            // TradeType = 12003
            string TradeType = oNM.OMgetDataString(12003, 0);

            // Vwap = 1379 (iprice64_double)
            double vwap;
            Utils.extractDouble(oNM, 1379, 0, out doubleVal);
            if (!Double.IsNaN(doubleVal)) {
                vwap = doubleVal * oPrd.FtoqPrice;
            } else {
                vwap = Double.NaN;
            }

            // VwapLong = 53629 (iprice64_double)
            double vwapLong;
            Utils.extractDouble(oNM, 53629, 0, out doubleVal);
            if (!Double.IsNaN(doubleVal)) {
                vwapLong = doubleVal * oPrd.FtoqPrice;
            } else {
                vwapLong = Double.NaN;
            }

            // ssboe = 50100 (iint32)
            int ssboe;
            // The single timestamp is used as both start and end of the bar.
            Utils.extractInt32(oNM, 50100, 0, 0, out ssboe);

            // usecs = 50101
            int usecs;
            Utils.extractInt32(oNM, 50101, 0, 0, out usecs);

            // commit the bar.
            PRI_sExchange = oPrd.Exchange;
            PRI_sSymbol = oPrd.Symbol;
            // The tick is stored as a one-trade tick bar: ticks 1, trades 1, and open, high, low
            // and close all equal to the trade price.
            PRI_eType = BarType.Tick;
            PRI_dSpecifiedRange = Double.NaN;
            PRI_iSpecifiedTicks = 1;
            PRI_lSpecifiedVolume = 0;
            // Unlike extract, every specification and session field is reset here, so nothing from
            // a previous bar survives on the instance.
            PRI_iSpecifiedSeconds = 0;
            PRI_iSpecifiedMinutes = 0;
            PRI_sSpecifiedDate = String.Empty;
            PRI_bCustomSession = false;
            PRI_iOpenSsm = 0;
            PRI_iCloseSsm = 0;
            PRI_iStartSsboe = ssboe;
            PRI_iStartUsecs = usecs;
            PRI_iEndSsboe = ssboe;
            PRI_iEndUsecs = usecs;
            PRI_iNumTrades = 1;
            PRI_lVolume = LastSize;
            PRI_dOpenPrice = Last;
            PRI_dHighPrice = Last;
            PRI_dLowPrice = Last;
            PRI_dClosePrice = Last;
            // "B" puts the whole size on the buyer side and "S" on the seller side, e.g. size 5
            // with "S" gives seller 5 and buyer 0. Any other value, including null, clears both
            // flags.
            if (TradeType == "B") { 
                PRI_bBuyerAsAggressorVolume = true;
                PRI_lBuyerAsAggressorVolume = LastSize; 
                PRI_bSellerAsAggressorVolume = false;
                PRI_lSellerAsAggressorVolume = 0;
            } else if (TradeType == "S") {
                PRI_bBuyerAsAggressorVolume = false;
                PRI_lBuyerAsAggressorVolume = 0;
                PRI_bSellerAsAggressorVolume = true;
                PRI_lSellerAsAggressorVolume = LastSize; 
            } else {
                PRI_bBuyerAsAggressorVolume = false;
                PRI_lBuyerAsAggressorVolume = 0;
                PRI_bSellerAsAggressorVolume = false;
                PRI_lSellerAsAggressorVolume = 0;
            }
            PRI_dVwap = vwap;
            PRI_dVwapLong = vwapLong;
            // No settlement for a single tick.
            PRI_dSettlementPrice = Double.NaN;
        }

        // Extract from either a TIME_BAR or a GET_TIME_BAR message.
        internal void extractTimeBar(OMNM oNM, PriceRefData oPrd) {

            // Same null checks as the other paths. This method writes fields directly as it goes,
            // so a later throw leaves the instance partly updated.
            if (oNM == null || oPrd == null) {
                throw OMErrors.OMcreate(6, this, "extractTimeBar");
            }

            // Checked before any field is written, so a NaN multiplier leaves the instance
            // unchanged.
            if (Double.IsNaN(oPrd.FtoqPrice)) {
                throw OMErrors.OMcreate(11, this, "extractTimeBar");
            }

            // Bar_Type = 19200 (istring)
            string strBarType = oNM.OMgetDataString(19200, 0);

            // Period = 19112
            string strVal = oNM.OMgetDataString(19112, 0);

            // Either the bar-type field or the period field can mark a daily bar, so a message
            // with an empty bar type still parses when its period is the daily period.
            if ((strBarType == Constants.BAR_TYPE_DAILY) || (strVal == Constants.DAILY_TIME_BAR_PERIOD)) {

                // Daily and weekly bars carry a date string in the Command field instead of
                // timestamps, so all four timestamp fields are zeroed.
                PRI_eType = BarType.Daily;

                // Command = 19100 (specified date)
                PRI_sSpecifiedDate = oNM.OMgetDataString(19100, 0);

                PRI_iStartSsboe = 0;
                PRI_iStartUsecs = 0;
                PRI_iEndSsboe = 0;
                PRI_iEndUsecs = 0;
            }

            else if ((strBarType == Constants.BAR_TYPE_WEEKLY) || (strVal == Constants.WEEKLY_TIME_BAR_PERIOD)) {

                // Weekly bars follow the daily rule: date from Command, timestamps zeroed.
                PRI_eType = BarType.Weekly;

                // Command = 19100 (specified date)
                PRI_sSpecifiedDate = oNM.OMgetDataString(19100, 0);

                PRI_iStartSsboe = 0;
                PRI_iStartUsecs = 0;
                PRI_iEndSsboe = 0;
                PRI_iEndUsecs = 0;
            }

            else if (strBarType == Constants.BAR_TYPE_SECOND) {

                // Command - request ssboe = end of bar
                Utils.extractInt32(oNM, 19100, 0, 0, out PRI_iEndSsboe);

                // Period (seconds) = 19112
                int period;
                // Here the period field is read as an integer number of seconds; for a second bar
                // the period is also the specified seconds.
                Utils.extractInt32(oNM, 19112, 0, 0, out period);

                // Example: end 1000 and period 30 give start 970 and SpecifiedSeconds 30;
                // sub-second parts are set to 0.
                PRI_iStartSsboe = PRI_iEndSsboe - period;
                PRI_iStartUsecs = 0;
                PRI_iEndUsecs = 0;
                PRI_eType = BarType.Second;
                PRI_iSpecifiedSeconds = period;
            }

            else if (strBarType == Constants.BAR_TYPE_MINUTE) {

                // Command - request ssboe = end of bar
                Utils.extractInt32(oNM, 19100, 0, 0, out PRI_iEndSsboe);

                // Period (seconds) = 19112
                int period;
                // Minute bars reach this branch only when extract found no interval field, so the
                // bar length comes from the period field.
                Utils.extractInt32(oNM, 19112, 0, 0, out period);

                PRI_iStartSsboe = PRI_iEndSsboe - period;
                PRI_iStartUsecs = 0;
                PRI_iEndUsecs = 0;
                PRI_eType = BarType.Minute;
                // Integer division of the period, e.g. 300 gives 5 minutes; the period field is
                // not checked to be a whole number of minutes.
                PRI_iSpecifiedMinutes = period / 60;

            } else {
                // Any other bar type, or an empty one whose period is neither daily nor weekly,
                // throws code 17 after the type-specific fields above were skipped.
                throw OMErrors.OMcreate(17, this, "extractTimeBar");
            }

            // Trds = 19109 (iint32)
            Utils.extractInt32(oNM, 19109, 0, 0, out PRI_iNumTrades);

            // VolB = 19110 (iint64)
            Utils.extractInt64(oNM, 19110, 0, 0, out PRI_lVolume);

            // PartyTypeBuyerVolume = 19117 (iint64)
            bool bDataRead = false;
            // Aggressor volumes use the same three-flag rule as in extract, with this layout's
            // field codes.
            bool bNonNull = false;
            bool bError = false;
            long longValue = 0;
            Utils.extractInt64(oNM, 19117, 0, out bDataRead, out bNonNull, out bError, out longValue);
            // A missing, null or unreadable buyer volume clears the flag and sets the volume to 0
            // instead of failing the bar.
            if (!bDataRead || !bNonNull || bError) {
                PRI_bBuyerAsAggressorVolume = false;
                PRI_lBuyerAsAggressorVolume = 0;
            } else {
                PRI_bBuyerAsAggressorVolume = true;
                PRI_lBuyerAsAggressorVolume = longValue;
            }

            // PartyTypeSellerVolume = 19118 (iint64)
            Utils.extractInt64(oNM, 19118, 0, out bDataRead, out bNonNull, out bError, out longValue);
            // Seller side follows the buyer rule.
            if (!bDataRead || !bNonNull || bError) {
                PRI_bSellerAsAggressorVolume = false;
                PRI_lSellerAsAggressorVolume = 0;
            } else {
                PRI_bSellerAsAggressorVolume = true;
                PRI_lSellerAsAggressorVolume = longValue;
            }

            // Bar_Data = 19101 (open, close, high, low)
            string strVal2 = oNM.OMgetDataString(19101, 0);
            double doubleVal;
            // Price elements are ordered open, close, high, low; each is required and a failure
            // throws code 6, with "extract" passed as the method name.
            if (String.IsNullOrEmpty(strVal2) || !Utils.TryParseDouble(strVal2, out doubleVal)) {
                throw OMErrors.OMcreate(6, this, "extract");
            }
            PRI_dOpenPrice = doubleVal * oPrd.FtoqPrice;

            strVal2 = oNM.OMgetDataString(19101, 1);
            if (String.IsNullOrEmpty(strVal2) || !Utils.TryParseDouble(strVal2, out doubleVal)) {
                throw OMErrors.OMcreate(6, this, "extract");
            }
            // Element 1 is the close here, matching the open, close, high, low order.
            PRI_dClosePrice = doubleVal * oPrd.FtoqPrice;

            strVal2 = oNM.OMgetDataString(19101, 2);
            if (String.IsNullOrEmpty(strVal2) || !Utils.TryParseDouble(strVal2, out doubleVal)) {
                throw OMErrors.OMcreate(6, this, "extract");
            }
            PRI_dHighPrice = doubleVal * oPrd.FtoqPrice;

            strVal2 = oNM.OMgetDataString(19101, 3);
            if (String.IsNullOrEmpty(strVal2) || !Utils.TryParseDouble(strVal2, out doubleVal)) {
                throw OMErrors.OMcreate(6, this, "extract");
            }
            PRI_dLowPrice = doubleVal * oPrd.FtoqPrice;

            // Vwap = 1379 (iprice64_double)
            Utils.extractDouble(oNM, 1379, 0, out doubleVal);
            // VWAP absent from the message stays NaN rather than being scaled.
            if (!Double.IsNaN(doubleVal)) {
                PRI_dVwap = doubleVal * oPrd.FtoqPrice;
            } else {
                PRI_dVwap = Double.NaN;
            }

            // VwapLong = 53629 (iprice64_double)
            Utils.extractDouble(oNM, 53629, 0, out doubleVal);
            // VWAP long follows the same rule.
            if (!Double.IsNaN(doubleVal)) {
                PRI_dVwapLong = doubleVal * oPrd.FtoqPrice;
            } else {
                PRI_dVwapLong = Double.NaN;
            }

            // Settle = 70 (iprice64_double)
            strVal = oNM.OMgetDataString(70, 0);
            // Settlement is optional: a missing or non-numeric value is stored as NaN instead of
            // throwing, unlike the four bar prices above.
            if (String.IsNullOrEmpty(strVal) || !Utils.TryParseDouble(strVal, out doubleVal)) {
                PRI_dSettlementPrice = Double.NaN;
            } else {
                PRI_dSettlementPrice = doubleVal * oPrd.FtoqPrice;
            }


            // Exchange and symbol are written last, only after all required prices have parsed.
            // Profile lists, custom session and range, tick and volume specifications are never
            // touched by this method.
            PRI_sExchange = oPrd.Exchange;
            PRI_sSymbol = oPrd.Symbol;
        }
        #endregion		
	}
}
