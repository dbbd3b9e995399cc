namespace com.prideren.rapi
{
    /// <summary> ProjectedSettlementPriceInfo - a projected settlement price update (RCallbacks.ProjectedSettlementPrice). </summary>
    public class ProjectedSettlementPriceInfo
    {
    }
}
