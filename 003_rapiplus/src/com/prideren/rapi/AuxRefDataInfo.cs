namespace com.prideren.rapi
{
    /// <summary> AuxRefDataInfo - auxiliary reference data (RCallbacks.AuxRefData). </summary>
    public class AuxRefDataInfo
    {
    }
}
