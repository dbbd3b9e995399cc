namespace com.prideren.rapi
{
    /// <summary> MidPriceInfo - a mid price update (RCallbacks.MidPrice). </summary>
    public class MidPriceInfo
    {
    }
}
