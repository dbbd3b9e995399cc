namespace com.prideren.rapi
{
    /// <summary> QuoteReplayInfo - a quote replay (RCallbacks.QuoteReplay). </summary>
    public class QuoteReplayInfo
    {
    }
}
