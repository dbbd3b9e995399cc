/*
 * Holds the per-instrument state that AddSymbol creates and stores in the Symbols map, keyed by
 * instrument name.
 */
namespace Pelnelin
{
    public class InfoSymbol
    {
        private string instrumentName = "";
        public string InstrumentName
        {
            get { return instrumentName; }
            set { instrumentName = value; }
        }

        private long instrumentID = 0;
        public long InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }
        /// <summary>
        /// Whole seconds of local time when AddSymbol created the entry.
        /// </summary>
        public long Timer;
        public string LastValueAsk;
        public string LastValueBid;
        public int CountWarning;
    }
}
