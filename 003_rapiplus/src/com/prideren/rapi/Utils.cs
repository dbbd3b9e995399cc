using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary> Utils - field extraction, parsing and formatting helpers of the rapi layer. </summary>
    internal static class Utils
    {
        private const int FIELDS_OF_INTEREST = 20003;
        private static readonly DateTime PRI_oEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /* FIELD EXTRACTION: a missing, empty or unparsable value gives the default (NaN for doubles) */

        public static void extractDouble(OMNM oNM, int iFid, int iIndex, out double dValue)
        {
            if (!TryParseDouble(getString(oNM, iFid, iIndex), out dValue))
            {
                dValue = double.NaN;
            }
        }

        public static void extractInt32(OMNM oNM, int iFid, int iIndex, int iDefault, out int iValue)
        {
            if (!TryParseInt32(getString(oNM, iFid, iIndex), out iValue))
            {
                iValue = iDefault;
            }
        }

        public static void extractInt64(OMNM oNM, int iFid, int iIndex, long lDefault, out long lValue)
        {
            if (!TryParseInt64(getString(oNM, iFid, iIndex), out lValue))
            {
                lValue = lDefault;
            }
        }

        /* bFound: the field is there; bValid: its value is empty or parses; bClear: its value is empty */

        public static void extractDouble(OMNM oNM, int iFid, int iIndex, out bool bFound, out bool bValid, out bool bClear, out double dValue)
        {
            string sValue = checkField(oNM, iFid, iIndex, out bFound, out bClear);
            bValid = TryParseDouble(sValue, out dValue) || bClear;
            if (!bValid || bClear)
            {
                dValue = double.NaN;
            }
        }

        public static void extractInt32(OMNM oNM, int iFid, int iIndex, out bool bFound, out bool bValid, out bool bClear, out int iValue)
        {
            string sValue = checkField(oNM, iFid, iIndex, out bFound, out bClear);
            bValid = TryParseInt32(sValue, out iValue) || bClear;
        }

        public static void extractInt64(OMNM oNM, int iFid, int iIndex, out bool bFound, out bool bValid, out bool bClear, out long lValue)
        {
            string sValue = checkField(oNM, iFid, iIndex, out bFound, out bClear);
            bValid = TryParseInt64(sValue, out lValue) || bClear;
        }

        private static string checkField(OMNM oNM, int iFid, int iIndex, out bool bFound, out bool bClear)
        {
            string sValue = getString(oNM, iFid, iIndex);
            bFound = (sValue != null);
            bClear = bFound && sValue.Length == 0;
            return sValue;
        }

        private static string getString(OMNM oNM, int iFid, int iIndex)
        {
            if (oNM == null || oNM.OMgetFieldCount(iFid) <= iIndex)
            {
                return null;
            }
            return oNM.OMgetDataString(iFid, iIndex);
        }

        /// <summary> The number of items in an array made of parallel fields (the shortest of them). </summary>
        public static int getArrayDataItemCount(OMNM oNM, int[] aiFids)
        {
            int iCount = int.MaxValue;
            foreach (int iFid in aiFids)
            {
                iCount = Math.Min(iCount, oNM.OMgetFieldCount(iFid));
            }
            return (aiFids.Length == 0) ? 0 : iCount;
        }

        public static void addFieldsOfInterest(OMNM oNM, int[] aiFids)
        {
            foreach (int iFid in aiFids)
            {
                oNM.OMaddData(FIELDS_OF_INTEREST, iFid.ToString(CultureInfo.InvariantCulture));
            }
        }

        /* PARSING */

        public static bool TryParseDouble(string sValue, out double dValue)
        {
            return double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue);
        }

        public static bool TryParseInt32(string sValue, out int iValue)
        {
            return int.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue);
        }

        public static bool TryParseInt64(string sValue, out long lValue)
        {
            return long.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue);
        }

        /// <summary> Number of decimals written in a number ("0.25" gives 2). </summary>
        public static int getPrecision(string sValue)
        {
            int iDot = sValue.IndexOf('.');
            return (iDot < 0) ? 0 : sValue.Length - iDot - 1;
        }

        public static CmpOperator convertToPriceOperator(string sOperator)
        {
            switch (sOperator)
            {
                case "==": return CmpOperator.EqualTo;
                case "<": return CmpOperator.LessThan;
                case ">": return CmpOperator.GreaterThan;
                case "<=": return CmpOperator.LessThanOrEqualTo;
                case ">=": return CmpOperator.GreaterThanOrEqualTo;
                case "!=": return CmpOperator.NotEqualTo;
                case "!>": return CmpOperator.NotGreaterThan;
                case "!<": return CmpOperator.NotLessThan;
                default: return CmpOperator.Undefined;
            }
        }

        public static string convertToString(CmpOperator eOperator)
        {
            switch (eOperator)
            {
                case CmpOperator.EqualTo: return "==";
                case CmpOperator.LessThan: return "<";
                case CmpOperator.GreaterThan: return ">";
                case CmpOperator.LessThanOrEqualTo: return "<=";
                case CmpOperator.GreaterThanOrEqualTo: return ">=";
                case CmpOperator.NotEqualTo: return "!=";
                case CmpOperator.NotGreaterThan: return "!>";
                case CmpOperator.NotLessThan: return "!<";
                default: return string.Empty;
            }
        }

        public static UpdateType getUpdateType(string sValue)
        {
            UpdateType eType;
            if (!string.IsNullOrEmpty(sValue) && Enum.TryParse(sValue, true, out eType) && Enum.IsDefined(typeof(UpdateType), eType))
            {
                return eType;
            }
            return UpdateType.Undefined;
        }

        public static BarType getBarType(string sValue)
        {
            switch (sValue)
            {
                case Constants.BAR_TYPE_RANGE: return BarType.Range;
                case Constants.BAR_TYPE_TICK: return BarType.Tick;
                case Constants.BAR_TYPE_VOLUME: return BarType.Volume;
                case Constants.BAR_TYPE_SECOND: return BarType.Second;
                case Constants.BAR_TYPE_MINUTE: return BarType.Minute;
                case Constants.BAR_TYPE_DAILY: return BarType.Daily;
                case Constants.BAR_TYPE_WEEKLY: return BarType.Weekly;
                default: return BarType.Undefined;
            }
        }

        /* FORMATTING */

        public static string formatDouble(double dValue, int iPrecision)
        {
            return dValue.ToString("F" + iPrecision.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        public static string FormatInt(int iValue)
        {
            return iValue.ToString(CultureInfo.InvariantCulture);
        }

        public static string getEncodingString(int iEncoding, bool bSecure)
        {
            string sEncoding;
            switch (iEncoding)
            {
                case 1: sEncoding = "none"; break;
                case 2: sEncoding = "deflate"; break;
                case 3: sEncoding = "compact"; break;
                default: sEncoding = "unknown"; break;
            }
            return bSecure ? "ssl " + sEncoding : sEncoding;
        }

        /// <summary> One search term as text: field id, operator and quoted term, e.g. 10101 equals "CME". </summary>
        public static string FormatSearchTerm(SearchTerm oTerm)
        {
            int iFid;
            switch (oTerm.Field)
            {
                case SearchField.Exchange: iFid = FieldIds.MNM_EXCHANGE; break;
                case SearchField.ProductCode: iFid = FieldIds.MNM_PRODUCT_CODE; break;
                case SearchField.InstrumentType: iFid = FieldIds.MNM_INSTRUMENT_TYPE; break;
                case SearchField.Symbol: iFid = FieldIds.MNM_SYMBOL; break;
                case SearchField.Description: iFid = FieldIds.MNM_SYMBOL_NAME; break;
                case SearchField.ExpirationDate: iFid = FieldIds.MNM_EXPIRATION_DATE; break;
                default: iFid = 0; break;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} \"{2}\"{3}", iFid,
                oTerm.Operator.ToString().ToLowerInvariant(), oTerm.Term, oTerm.CaseSensitive ? string.Empty : " nocase");
        }

        public static string FormatSearchTerms(ReadOnlyCollection<SearchTerm> oTerms)
        {
            StringBuilder oSb = new StringBuilder();
            foreach (SearchTerm oTerm in oTerms)
            {
                if (oSb.Length > 0)
                {
                    oSb.Append(" and ");
                }
                oSb.Append(FormatSearchTerm(oTerm));
            }
            return oSb.ToString();
        }

        /// <summary> MD5 of the UTF-8 bytes, each byte formatted with sFormat ("X2"/"x2"), joined by sSeparator. </summary>
        public static string EncryptDataToMd5HashAndFormat(string sData, string sFormat, string sSeparator)
        {
            byte[] ayHash;
            using (MD5 oMd5 = MD5.Create())
            {
                ayHash = oMd5.ComputeHash(Encoding.UTF8.GetBytes(sData ?? string.Empty));
            }
            string[] asHex = new string[ayHash.Length];
            for (int i = 0; i < ayHash.Length; i++)
            {
                asHex[i] = ayHash[i].ToString(sFormat, CultureInfo.InvariantCulture);
            }
            return string.Join(sSeparator, asHex);
        }

        /* KEYS AND TIME */

        /// <summary> Key of a list of strings: each one prefixed by its length (null counts as empty). </summary>
        public static string getHash(string[] asData)
        {
            StringBuilder oSb = new StringBuilder();
            foreach (string sData in asData)
            {
                string s = sData ?? string.Empty;
                oSb.Append(s.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(s);
            }
            return oSb.ToString();
        }

        public static string getHash(string sExch, string sSym)
        {
            return getHash(new string[] { sExch, sSym });
        }

        /// <summary> Now, as seconds since 1970-01-01 UTC and the microseconds within the second. </summary>
        public static void getTimestamp(out int iSsboe, out int iUsecs)
        {
            long lTicks = DateTime.UtcNow.Ticks - PRI_oEpoch.Ticks;
            iSsboe = (int)(lTicks / TimeSpan.TicksPerSecond);
            iUsecs = (int)((lTicks % TimeSpan.TicksPerSecond) / 10);
        }
    }
}
