using System;
using System.Globalization;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // price reference data of one instrument: feed/quote price factors and its tick size type
    internal class PriceRefData
    {
        protected internal string PRO_sKey;
        protected internal string PRO_sExch;
        protected internal string PRO_sSym;

        protected internal RqState PRO_eRqState;
        protected internal int PRO_iRpCode;

        private double PRI_dFtoqPrice;
        private double PRI_dQtofPrice;
        private string PRI_sMinFpriceChange;
        private string PRI_sTickSizeType;

        public PriceRefData(string sExch, string sSym)
        {
            PRO_sExch = sExch;
            PRO_sSym = sSym;
            PRO_sKey = Utils.getHash(sExch, sSym);
            reset();
        }

        public string Exchange
        {
            get { return PRO_sExch; }
        }

        public string Symbol
        {
            get { return PRO_sSym; }
        }

        public string Key
        {
            get { return PRO_sKey; }
        }

        public string TickSizeType
        {
            get { return PRI_sTickSizeType; }
        }

        public double FtoqPrice
        {
            get { return PRI_dFtoqPrice; }
        }

        public double QtofPrice
        {
            get { return PRI_dQtofPrice; }
        }

        // forget what was received, e.g. after the connection broke
        protected internal void reset()
        {
            PRO_eRqState = RqState.Init;
            PRO_iRpCode = 0;
            PRI_dFtoqPrice = double.NaN;
            PRI_dQtofPrice = double.NaN;
            PRI_sMinFpriceChange = null;
            PRI_sTickSizeType = null;
        }

        // takes the price reference fields present in oNM
        protected internal void extract(OMNM oNM)
        {
            if (oNM.OMgetFieldCount(FieldIds.MNM_FPRICE_TO_QPRICE) > 0)
            {
                Utils.extractDouble(oNM, FieldIds.MNM_FPRICE_TO_QPRICE, 0, out PRI_dFtoqPrice);
            }
            if (oNM.OMgetFieldCount(FieldIds.MNM_QPRICE_TO_FPRICE) > 0)
            {
                Utils.extractDouble(oNM, FieldIds.MNM_QPRICE_TO_FPRICE, 0, out PRI_dQtofPrice);
            }
            else if (!double.IsNaN(PRI_dFtoqPrice) && PRI_dFtoqPrice != 0.0)
            {
                PRI_dQtofPrice = 1.0 / PRI_dFtoqPrice;
            }
            if (oNM.OMgetFieldCount(FieldIds.MNM_MIN_FPRICE_CHANGE) > 0)
            {
                PRI_sMinFpriceChange = oNM.OMgetDataString(FieldIds.MNM_MIN_FPRICE_CHANGE, 0);
            }
            if (oNM.OMgetFieldCount(FieldIds.MNM_TICK_SIZE_TYPE) > 0)
            {
                PRI_sTickSizeType = oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_TYPE, 0);
            }
        }

        // number of decimals a feed price of this instrument is written with
        public int getFeedPricePrecision(double dFeedPrice)
        {
            if (!string.IsNullOrEmpty(PRI_sMinFpriceChange))
            {
                return Utils.getPrecision(PRI_sMinFpriceChange);
            }
            return Utils.getPrecision(dFeedPrice.ToString("0.##########", CultureInfo.InvariantCulture));
        }
    }
}
