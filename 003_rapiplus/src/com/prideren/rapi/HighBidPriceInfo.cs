namespace com.prideren.rapi
{
    /// <summary> HighBidPriceInfo - a high bid price update (RCallbacks.HighBidPrice). </summary>
    public class HighBidPriceInfo
    {
    }
}
