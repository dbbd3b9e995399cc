namespace com.prideren.rapi
{
    /// <summary> Fields - field ids of the market-data messages (same numbers as FieldIds). </summary>
    internal static class Fields
    {
        public const int COMMON_USE_REQUEST_ID = 0;                 /* the request name */
        public const int COMMON_USE_RESPONSE_STATUS = 32764;        /* rp code of a reply, same field as Constants.TR_TAG_RP_CODE */
        public const int EXCHANGE = 10101;
        public const int SYMBOL = 10100;
        public const int LEG_1_EXCHANGE = 54546;
        public const int LEG_1_SYMBOL = 54326;
        public const int UPDATE_TYPE = 10121;
        public const int SSBOE = 50100;
        public const int USECS = 50101;
        public const int BEST_BID_PRICE = 22;
        public const int BEST_BID_SIZE = 30;
        public const int BEST_ASK_PRICE = 25;
        public const int BEST_ASK_SIZE = 31;
        public const int COMBINED_BID_IMPLIED_SIZE = 54867;
        public const int COMBINED_ASK_IMPLIED_SIZE = 54868;
        public const int NUM_ORDERS = 54403;                        /* bid orders */
        public const int ASK_NUM_ORDERS = 54404;
        public const int LAST_TRADE_PRICE = 6;
        public const int TOTAL_SIZE_TRADED = 178;
        public const int SPREAD_IMPLIED_SIZE = 53378;
        public const int NUM_TRADES = 19109;
        public const int LEAN_PRICE = 54909;
    }
}
