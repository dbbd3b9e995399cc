namespace com.prideren.rapi
{
    /// <summary> SingleOrderReplayInfo - the replay of a single order (RCallbacks.SingleOrderReplay). </summary>
    public class SingleOrderReplayInfo
    {
    }
}
