namespace com.prideren.rapi
{
    /// <summary> HighPriceInfo - a high price update (RCallbacks.HighPrice). </summary>
    public class HighPriceInfo
    {
    }
}
