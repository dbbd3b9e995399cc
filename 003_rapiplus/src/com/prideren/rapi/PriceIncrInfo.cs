namespace com.prideren.rapi
{
    /// <summary> PriceIncrInfo - a price increment update (RCallbacks.PriceIncrUpdate). </summary>
    public class PriceIncrInfo
    {
    }
}
