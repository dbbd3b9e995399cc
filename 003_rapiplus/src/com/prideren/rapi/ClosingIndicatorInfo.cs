namespace com.prideren.rapi
{
    /// <summary> ClosingIndicatorInfo - a closing indicator update (RCallbacks.ClosingIndicator). </summary>
    public class ClosingIndicatorInfo
    {
    }
}
