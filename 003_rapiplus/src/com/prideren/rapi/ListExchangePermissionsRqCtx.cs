namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Stores state of a list exchange permissions request.</newpara></summary>
    internal class ListExchangePermissionsRqCtx : BaseRqCtx
    {
        protected internal ExchangeListInfo PRO_oInfo;

        /// <summary>
        /// The result starts empty. The user context is handed back on the list given to the
        /// callback.
        /// </summary>
        public ListExchangePermissionsRqCtx(object oUserCtx) : base()
        {
            PRO_oInfo = new ExchangeListInfo();
            PRO_oInfo.Context = oUserCtx;
        }   // End of constructor ListExchangePermissionsRqCtx
    }   // End of class ListExchangePermissionsRqCtx
}
