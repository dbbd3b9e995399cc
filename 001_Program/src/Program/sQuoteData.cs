namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    public struct sQuoteData
    {
        public double bid;
        public double ask;
        public uint timestamp;
    }
}
