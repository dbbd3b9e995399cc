namespace com.prideren.rapi
{
    /// <summary> ClosePriceInfo - a closing price update (RCallbacks.ClosePrice). </summary>
    public class ClosePriceInfo
    {
    }
}
