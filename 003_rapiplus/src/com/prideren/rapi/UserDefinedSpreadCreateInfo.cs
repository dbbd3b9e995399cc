namespace com.prideren.rapi
{
    /// <summary> UserDefinedSpreadCreateInfo - the answer to a user defined spread creation (RCallbacks.UserDefinedSpreadCreate). </summary>
    public class UserDefinedSpreadCreateInfo
    {
    }
}
