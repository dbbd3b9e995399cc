namespace com.prideren.rapi
{
    /// <summary> VolumeAtPriceInfo - the answer to a volume at price request. </summary>
    public class VolumeAtPriceInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private int PRI_iRpCode;
        private object PRI_oContext;

        public string Exchange { get { return PRI_sExchange; } set { PRI_sExchange = value; } }
        public string Symbol { get { return PRI_sSymbol; } set { PRI_sSymbol = value; } }
        public int RpCode { get { return PRI_iRpCode; } set { PRI_iRpCode = value; } }
        public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }

        public VolumeAtPriceInfo()
        {
        }
    }
}
