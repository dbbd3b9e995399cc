namespace com.prideren.rapi
{
    using OMNM = com.prideren.zenberix.om.OMNM;

    /// <summary> DboInfo - a depth-by-order book message (RCallbacks.Dbo). </summary>
    public class DboInfo
    {
        internal DboInfo(OMNM oNM, PriceRefData oPrd)
        {
            Exchange = oPrd.Exchange;
            Symbol = oPrd.Symbol;
        }

        public string Exchange { get; private set; }
        public string Symbol { get; private set; }
        public object Context { get; set; }
        public CallbackType CallbackType { get; set; }
    }
}
