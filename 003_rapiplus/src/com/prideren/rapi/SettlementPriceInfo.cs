namespace com.prideren.rapi
{
    /// <summary> SettlementPriceInfo - a settlement price update (RCallbacks.SettlementPrice). </summary>
    public class SettlementPriceInfo
    {
    }
}
