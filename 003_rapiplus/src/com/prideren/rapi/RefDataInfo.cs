using System;

using System.Text;

namespace com.prideren.rapi {

/// Information regarding the reference data for an instrument.
public class RefDataInfo {

    private string PRI_sExchange;
    private string PRI_sSymbol;
    private string PRI_sDescription;
    private string PRI_sExpiration;
    private string PRI_sProductCode;
    private string PRI_sInstrumentType;
    private string PRI_sBinaryContractType;
    private string PRI_sPutCallIndicator;
    private string PRI_sUnderlying;
    private string PRI_sIsTradable;
    private string PRI_sTradingExchange;
    private string PRI_sTradingSymbol;
    private double PRI_dSinglePointValue;
    private string PRI_sCurrency;
    private double PRI_dMaxPriceVariation;
    private double PRI_dStrikePrice;
    private string PRI_sOpenTime;
    private string PRI_sPeriodCode;
    private string PRI_sExpirationTime;
    private string PRI_sStrikeOperator;
    private double PRI_dCapPrice;
    private double PRI_dFloorPrice;
    /// <summary>
    /// Set only when the message carried a parsable minimum size increment; it guards
    /// PRI_lMinSizeIncrement.
    /// </summary>
    private bool PRI_bMinSizeIncrement;
    private long PRI_lMinSizeIncrement;
    private double PRI_dSizeMultiplier;
    private int PRI_iSizeMultiplierPrecision;
    private int PRI_iSsboe;
    private int PRI_iRpCode;
    private object PRI_oUserCtx;
    private CallbackType PRI_eCallbackType;

    /// The callback type (RefData or AuxRefData)
    public CallbackType CallbackType {
        get { return PRI_eCallbackType; }
        set { PRI_eCallbackType = value; }
    }

    /// Exchange of the instrument
    public string Exchange {
        get { return PRI_sExchange; }
        set { PRI_sExchange = value; }
    }
    /// Symbol of the instrument
    public string Symbol {
        get { return PRI_sSymbol; }
        set { PRI_sSymbol = value; }
    }
    /// Description of instrument
    public string Description {
        get { return PRI_sDescription; }
        set { PRI_sDescription = value; }
    }
    /// Instrument expiration
    public string Expiration {
        get { return PRI_sExpiration; }
        set { PRI_sExpiration = value; }
    }
    /// Product code of instrument
    public string ProductCode {
        get { return PRI_sProductCode; }
        set { PRI_sProductCode = value; }
    }
    /// Instrument type
    public string InstrumentType {
        get { return PRI_sInstrumentType; }
        set { PRI_sInstrumentType = value; }
    }
    /// Binary contract type
    public string BinaryContractType {
        get { return PRI_sBinaryContractType; }
        set { PRI_sBinaryContractType = value; }
    }
    /// Put call indicator of instrument (if instrument is an option)
    public string PutCallIndicator {
        get { return PRI_sPutCallIndicator; }
        set { PRI_sPutCallIndicator = value; }
    }
    /// The single point value of the instrument
    public double SinglePointValue {
        get { return PRI_dSinglePointValue; }
        set { PRI_dSinglePointValue = value; }
    }
    /// Currency of the instrument
    public string Currency {
        get { return PRI_sCurrency; }
        set { PRI_sCurrency = value; }
    }
    /// Maximum price variation of instrument
    /// This value might be Double.NaN.
    public double MaxPriceVariation {
        get { return PRI_dMaxPriceVariation; }
        set { PRI_dMaxPriceVariation = value; }
    }
    /// Strike price of instrument (if instrument is an option)
    public double StrikePrice {
        get { return PRI_dStrikePrice; }
        set { PRI_dStrikePrice = value; }
    }
    /// Underlying instrument (if instrument is an option)
    public string Underlying {
        get { return PRI_sUnderlying; }
        set { PRI_sUnderlying = value; }
    }
    /// Is instrument tradable
    public string IsTradable {
        get { return PRI_sIsTradable; }
        set { PRI_sIsTradable = value; }
    }
    /// The market open time of the underlying instrument.
    public string OpenTime {
        get { return PRI_sOpenTime; }
        set { PRI_sOpenTime = value; }
    }
    /// The period code of binary product.
    public string PeriodCode {
        get { return PRI_sPeriodCode; }
        set { PRI_sPeriodCode = value; }
    }
    /// The expiration time component of binary products.
    public string ExpirationTime {
        get { return PRI_sExpirationTime; }
        set { PRI_sExpirationTime = value; }
    }
    /// The strike operator component of binary products.
    public string StrikeOperator {
        get { return PRI_sStrikeOperator; }
        set { PRI_sStrikeOperator = value; }
    }
    /// The capping price of the binary product.
    /// This value might be Double.NaN.
    public double CapPrice {
        get { return PRI_dCapPrice; }
        set { PRI_dCapPrice = value; }
    }
    /// The floor price of the binary product.
    /// This value might be Double.NaN.
    public double FloorPrice {
        get { return PRI_dFloorPrice; }
        set { PRI_dFloorPrice = value; }
    }
    /// Trading exchange of instrument
    public string TradingExchange {
        get { return PRI_sTradingExchange; }
        set { PRI_sTradingExchange = value; }
    }
    /// Trading symbol exchange of instrument
    public string TradingSymbol {
        get { return PRI_sTradingSymbol; }
        set { PRI_sTradingSymbol = value; }
    }
    /// Flag indicating presence of minimum size increment value.
    public bool MinSizeIncrementFlag {
        get { return PRI_bMinSizeIncrement; }
        set { PRI_bMinSizeIncrement = value; }
    }
    /// Minimum size increment associated with instrument.
    /// Only valid if MinSizeIncrementFlag is true.
    public long MinSizeIncrement {
        get { return PRI_lMinSizeIncrement; }
        set { PRI_lMinSizeIncrement = value; }
    }
    /// Size multiplier associated with instrument.
    /// This value might be Double.NaN.
    public double SizeMultiplier {
        get { return PRI_dSizeMultiplier; }
        set { PRI_dSizeMultiplier = value; }
    }
    /// Precision of size multiplier associated with instrument.
    /// For example the value "1.00" has precision 2, while
    /// the value "1.0" has precision 1.
    public int SizeMultiplierPrecision {
        get { return PRI_iSizeMultiplierPrecision; }
        set { PRI_iSizeMultiplierPrecision = value; }
    }
    /// Source sequence number of building block
    public int Ssboe {
        get { return PRI_iSsboe; }
        set { PRI_iSsboe = value; }
    }
    /// RpCode value, making it possible to determine if this object
    /// is complete or partial.
    public int RpCode {
        get { return PRI_iRpCode; }
        set { PRI_iRpCode = value; }
    }
    /// Context variable assigned by applications
    public object Context {
        get { return PRI_oUserCtx; }
        set { PRI_oUserCtx = value; }
    }

    /// <summary>
    /// Leaves every double at 0 rather than the NaN that extract uses for absent values, and every
    /// string null.
    /// </summary>
    public RefDataInfo() {}

    /// Helper method for debugging.
    public void Dump(StringBuilder sb) {
        // Appends to the builder without clearing it. NaN doubles print as "NaN" and a null
        // context prints as an empty value.
        sb.AppendFormat("          RefDataInfo : \n");
        sb.AppendFormat("               symbol : {0}\n",  Symbol);
        sb.AppendFormat("             exchange : {0}\n",  Exchange);
        sb.AppendFormat("          description : {0}\n",  Description);
        sb.AppendFormat("           expiration : {0}\n",  Expiration);
        sb.AppendFormat("         product code : {0}\n",  ProductCode);
        sb.AppendFormat("      instrument type : {0}\n",  InstrumentType);
        sb.AppendFormat(" binary contract type : {0}\n",  BinaryContractType);
        sb.AppendFormat("           underlying : {0}\n",  Underlying);
        sb.AppendFormat("             put/call : {0}\n",  PutCallIndicator);
        sb.AppendFormat("         strike price : {0}\n",  StrikePrice);
        sb.AppendFormat("   single point value : {0}\n",  SinglePointValue);
        sb.AppendFormat("  max price variation : {0}\n",  MaxPriceVariation);
        sb.AppendFormat("             currency : {0}\n",  Currency);
        sb.AppendFormat("          is tradable : {0}\n",  IsTradable);
        sb.AppendFormat("       trading symbol : {0}\n",  TradingSymbol);
        sb.AppendFormat("     trading exchange : {0}\n",  TradingExchange);
        sb.AppendFormat("            open time : {0}\n",  OpenTime);
        sb.AppendFormat("          period code : {0}\n",  PeriodCode);
        sb.AppendFormat("      expiration time : {0}\n",  ExpirationTime);
        sb.AppendFormat("      strike operator : {0}\n",  StrikeOperator);
        sb.AppendFormat("          floor price : {0}\n",  FloorPrice);
        sb.AppendFormat("            cap price : {0}\n",  CapPrice);
        sb.AppendFormat("   min size increment : {0} ({1})\n",  MinSizeIncrement, MinSizeIncrementFlag);
        sb.AppendFormat("      size multiplier : {0} (prec={1})\n",  SizeMultiplier, SizeMultiplierPrecision);
        sb.AppendFormat("            timestamp : {0}\n",  Ssboe);
        sb.AppendFormat("        callback type : {0}\n",  this.CallbackType);
        sb.AppendFormat("              context : {0}\n",  this.Context);
        sb.AppendFormat("              rp code : {0}\n",  this.RpCode);
    }

    // internal use only
    internal RefDataInfo(com.prideren.zenberix.om.OMNM oNM) {
        // All state comes from extract, so a null message throws here as well.
        extract(oNM);
    }

    // internal use only
    internal void extract(com.prideren.zenberix.om.OMNM oNM) {
        // A null message throws error code 6 before any field is touched, so the object keeps its
        // earlier values.
        if (oNM == null) {
            throw com.prideren.zenberix.om.OMErrors.OMcreate(
                6,
                this,
                "extract"
            );
        }

        PRI_sCurrency = oNM.OMgetDataString(54382);
        PRI_sDescription = oNM.OMgetDataString(3);
        PRI_sExchange = oNM.OMgetDataString(10101);
        PRI_sExpiration = oNM.OMgetDataString(67);
        PRI_sInstrumentType = oNM.OMgetDataString(10116);
        PRI_sUnderlying = oNM.OMgetDataString(1026);
        PRI_sProductCode = oNM.OMgetDataString(749);
        PRI_sPutCallIndicator = oNM.OMgetDataString(109);
        PRI_sSymbol = oNM.OMgetDataString(10100);
        PRI_sIsTradable = oNM.OMgetDataString(54844);
        PRI_sBinaryContractType = oNM.OMgetDataString(54827);
        PRI_sOpenTime = oNM.OMgetDataString(285);
        PRI_sPeriodCode = oNM.OMgetDataString(54813);
        PRI_sExpirationTime = oNM.OMgetDataString(54373);
        PRI_sStrikeOperator = oNM.OMgetDataString(54815);
        Utils.extractDouble(oNM, 54811, 0, out PRI_dFloorPrice);
        Utils.extractDouble(oNM, 54810, 0, out PRI_dCapPrice);
        PRI_sTradingSymbol = oNM.OMgetDataString(57095);
        PRI_sTradingExchange = oNM.OMgetDataString(57096);

        // An empty or missing value clears the flag and zeroes the increment. Text that is present
        // but not a whole number throws error code 6 instead of being ignored.
        string s = oNM.OMgetDataString(54950);
        if (string.IsNullOrEmpty(s)) {
            PRI_bMinSizeIncrement = false;
            PRI_lMinSizeIncrement = 0L;
        } else {
            if (!Utils.TryParseInt64(s, out PRI_lMinSizeIncrement)) {
                throw com.prideren.zenberix.om.OMErrors.OMcreate(
                    6,
                    null,
                    "Utils.TryParseInt64"
                );
            }
            // The flag is set only after a successful parse, so MinSizeIncrement is meaningful
            // only when it is true.
            PRI_bMinSizeIncrement = true;
        }

        // if size multiplier is empty, set its value to Double.NaN
        // and use a precision of zero
        s = oNM.OMgetDataString(54940);
        if (string.IsNullOrEmpty(s)) {
            PRI_dSizeMultiplier = Double.NaN;
            PRI_iSizeMultiplierPrecision = 0;
        } else {
            // Unlike the empty case, non-numeric text is an error rather than NaN.
            if (!Utils.TryParseDouble(s, out PRI_dSizeMultiplier)) {
                throw com.prideren.zenberix.om.OMErrors.OMcreate(
                    6,
                    null,
                    "Utils.TryParseDouble"
                );
            }
            // Precision is taken from the text, not the parsed double, so "2.50" keeps precision 2
            // even though the double is 2.5.
            PRI_iSizeMultiplierPrecision = Utils.getPrecision(s);
        }

        // RpCode is read before the price checks below because they may overwrite it with a
        // partial-status code. Moving this after them would erase that warning.
        s = oNM.OMgetDataString(32764);
        if (string.IsNullOrEmpty(s)) {
            PRI_iRpCode = 0;
        } else if (!Utils.TryParseInt32(s, out PRI_iRpCode)) {
            PRI_iRpCode = ((int)com.prideren.rapi.RapiError.RefData_InvalidRpCode);
        }

        // if maxPriceVariation exists but maxPriceVariationMultiplier missing,
        // use Double.NaN for maxPriceVariation and return a partial status ref data with a warning
        // otherwise rp code will be 0 (full image)

        double maxPriceVariation, maxPriceVariationMultiplier;
        // A missing max price variation gives NaN with no warning. Only a present value without
        // its multiplier marks the record partial.
        Utils.extractDouble(oNM, 54794, 0, out maxPriceVariation);

        if (Double.IsNaN(maxPriceVariation)) {
            PRI_dMaxPriceVariation = Double.NaN;
        } else {
            Utils.extractDouble(oNM, 54384, 0, out maxPriceVariationMultiplier);
            if (Double.IsNaN(maxPriceVariationMultiplier)) {
                PRI_dMaxPriceVariation = Double.NaN;
                PRI_iRpCode = (int) RapiError.RefData_MissingMaxPriceVariation;
            } else {
                // The raw value is scaled by the multiplier, e.g. 25 * 0.01 gives 0.25.
                PRI_dMaxPriceVariation = maxPriceVariation * maxPriceVariationMultiplier;
            }
        }

        double strikePrice, underlyingPriceMultiplier, strikePriceMultiplier;
        // Strike price prefers its own multiplier (54393) and falls back to tag 54384, the same
        // multiplier used for max price variation.
        Utils.extractDouble(oNM, 66, 0, out strikePrice);

        if (Double.IsNaN(strikePrice)) {
            PRI_dStrikePrice = Double.NaN;
        } else {
            // first try strikePriceMultipler
            Utils.extractDouble(oNM, 54393, 0, out strikePriceMultiplier);
            // if not valid, try underlyingPriceMultiplier
            // if neither is valid, use NaN as value and return a partial status ref data with a warning
            // otherwise rp code will be 0 (full image)
            if (Double.IsNaN(strikePriceMultiplier)) {
                Utils.extractDouble(oNM, 54384, 0, out underlyingPriceMultiplier);
                if (Double.IsNaN(underlyingPriceMultiplier)) {
                    PRI_dStrikePrice = Double.NaN;
                    // With neither multiplier the strike becomes NaN, and RpCode is overwritten
                    // with a partial-status code whatever was parsed for it earlier.
                    PRI_iRpCode = (int) RapiError.RefData_MissingMaxPriceVariation;
                } else {
                    PRI_dStrikePrice = strikePrice * underlyingPriceMultiplier;
                }
            } else {
                // For example, a raw strike of 15000 with multiplier 0.01 yields 150.
                PRI_dStrikePrice = strikePrice * strikePriceMultiplier;
            }
        }

        Utils.extractDouble(oNM, 54389, 0, out PRI_dSinglePointValue);
        Utils.extractInt32(oNM, 50100, 0, 0, out PRI_iSsboe);

        // CallbackType is only ever set to Image here and never cleared, so without field 32767 it
        // keeps its previous value.
        if (oNM.OMgetFieldCount(32767) > 0) {
            PRI_eCallbackType = CallbackType.Image;
        }
    }

    // internal use only
    internal static bool isMatch(com.prideren.zenberix.om.OMNM oNM) {
        // check if building block has fields unique to refData callback
        if (oNM.OMgetFieldCount(54382) <= 0) return false;
        if (oNM.OMgetFieldCount(10116) <= 0) return false;
        // A message counts as reference data only if it has both the currency (54382) and
        // instrument type (10116) fields.
        return true;
    }
}
}
