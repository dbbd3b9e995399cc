namespace com.prideren.rapi
{
    /// <summary> CloseMidPriceInfo - a close mid price update (RCallbacks.CloseMidPrice). </summary>
    public class CloseMidPriceInfo
    {
    }
}
