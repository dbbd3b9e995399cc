namespace com.prideren.rapi
{
    /// <summary> RapiError - rp codes the rapi layer reports itself. </summary>
    internal static class RapiError
    {
        public const int NO_ERROR = 0;
        public const int RefData_MissingMaxPriceVariation = 7;      /* partial image, a warning */
        public const int RefData_InvalidRpCode = 1011;
    }
}
