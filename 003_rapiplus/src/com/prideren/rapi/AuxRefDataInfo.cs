namespace com.prideren.rapi
{
    using OMNM = com.prideren.zenberix.om.OMNM;

    /// <summary> AuxRefDataInfo - auxiliary reference data (RCallbacks.AuxRefData). </summary>
    public class AuxRefDataInfo
    {
        public string Exchange { get; set; }
        public string Symbol { get; set; }
        public int RpCode { get; set; }
        public object Context { get; set; }

        internal void extract(OMNM oNM)
        {
            Exchange = oNM.OMgetFieldCount(Fields.EXCHANGE) > 0 ? oNM.OMgetDataString(Fields.EXCHANGE) : null;
            Symbol = oNM.OMgetFieldCount(Fields.SYMBOL) > 0 ? oNM.OMgetDataString(Fields.SYMBOL) : null;
        }
    }
}
