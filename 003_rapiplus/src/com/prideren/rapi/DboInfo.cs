namespace com.prideren.rapi
{
    /// <summary> DboInfo - a depth-by-order book message (RCallbacks.Dbo). </summary>
    public class DboInfo
    {
    }
}
