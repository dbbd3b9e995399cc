namespace com.prideren.rapi
{
    /// <summary> ProductRmsListInfo - a product rms list (RCallbacks.ProductRmsList). </summary>
    public class ProductRmsListInfo
    {
    }
}
