namespace com.prideren.rapi
{
    /// <summary> ReportField - field ids of the order and quote reports. </summary>
    internal enum ReportField
    {
        TRDNG_EXCH_ID = 10101,
        POSITION_INDICATOR = 10135,
        POSITION_INDICATOR_2 = 10137,
        REMAINING_QTY = 10304,
        ORDER_ID = 10305,
        REPORT_TYPE = 20001,
        STP_TRGR_REF_QUOTE_ID = 49266,
        ACCT_ID = 54008,
        FCM_ID = 54013,
        IB_ID = 54014,
        FILL_TYPE = 54054,
        GMD_SETTLEMENT_DATE = 54132,
        SETTLEMENT_CURRENCY = 54143,
        QUOTE_ID = 54251,
        PRICE_REF_SYMBOL_CODE = 54451,
        PRICE_REF_EXCH_ID = 54452
    }
}
