namespace com.prideren.rapi
{
    /// <summary> DboBookRebuildInfo - the answer to a depth-by-order book rebuild request. </summary>
    public class DboBookRebuildInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private double PRI_dPrice;
        private int PRI_iRpCode;
        private object PRI_oContext;

        public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
        public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
        public double Price { get { return PRI_dPrice; } set { PRI_dPrice = value; } }
        public int RpCode { get { return PRI_iRpCode; } set { PRI_iRpCode = value; } }
        public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }

        public DboBookRebuildInfo()
        {
        }
    }
}
