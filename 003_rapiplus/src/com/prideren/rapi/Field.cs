namespace com.prideren.rapi
{
    /// <summary> Field - field ids of requests and keys. </summary>
    internal enum Field
    {
        REQUEST = 0,
        TRADE_DATE = 16,
        CONTR_DATE = 67,
        UNDLY_SYMBOL_CODE = 1026,
        SYMBOL_CODE = 10100,
        EXCH_ID = 10101,
        USER_NAME = 31003,
        FCM_ID = 54013,
        IB_ID = 54014
    }
}
