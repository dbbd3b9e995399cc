namespace com.prideren.rapi
{
    /// <summary> OMFields - field ids of the limit and market mode messages. </summary>
    internal static class OMFields
    {
        public const int OM_ID_SYMBOL = 10100;
        public const int OM_ID_EXCHANGE = 10101;
        public const int OM_ID_LOW_PRICE_LIMIT = 54101;
        public const int OM_ID_MARKET_MODE = 54106;
        public const int OM_ID_MARKET_MODE_REASON = 54838;
        public const int OM_ID_MARKET_MODE_STATUS = 54839;
    }
}
