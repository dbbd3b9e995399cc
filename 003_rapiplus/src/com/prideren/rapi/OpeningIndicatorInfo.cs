namespace com.prideren.rapi
{
    /// <summary> OpeningIndicatorInfo - an opening indicator update (RCallbacks.OpeningIndicator). </summary>
    public class OpeningIndicatorInfo
    {
    }
}
