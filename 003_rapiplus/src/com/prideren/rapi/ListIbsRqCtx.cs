namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Stores state of a list ib request.</newpara></summary>
    internal class ListIbsRqCtx : BaseRqCtx
    {
        protected internal IbListInfo PRO_oInfo;

        /// <summary>
        /// Holds the IB list built across messages, along with the caller's context for the
        /// callback.
        /// </summary>
        public ListIbsRqCtx(object oUserCtx)
        {
            PRO_oInfo = new IbListInfo();
            PRO_oInfo.Context = oUserCtx;
        }   // End of constructor ListIbsRqCtx
    }   // End of class ListIbsRqCtx
}
