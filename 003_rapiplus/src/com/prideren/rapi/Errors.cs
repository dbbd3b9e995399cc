namespace com.prideren.rapi
{
    /// <summary> Errors - rapi error codes. </summary>
    internal static class Errors
    {
        public const int NO_ERROR = 0;
        public const int INVALID_ARG = 6;
        public const int NOT_FOUND = 7;
        public const int NO_PRD_DIVISOR_F2Q = 11;
        public const int NULL_DATA = 23;                            /* price ref data not there yet */
    }
}
