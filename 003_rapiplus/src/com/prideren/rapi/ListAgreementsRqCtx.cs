namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Stores state of a list agreements request.</newpara></summary>
    internal class ListAgreementsRqCtx : BaseRqCtx
    {
        protected internal AgreementListInfo PRO_oInfo;

        /// <summary>
        /// Collects agreements for one request. The accepted flag and the user context are returned
        /// on the result given to the callback.
        /// </summary>
        public ListAgreementsRqCtx(bool bAccepted, object oUserCtx) : base()
        {
            PRO_oInfo = new AgreementListInfo();
            PRO_oInfo.Accepted = bAccepted;
            PRO_oInfo.Context = oUserCtx;
        }   // End of constructor ListAgreementsRqCtx
    }   // End of class ListAgreementsRqCtx
}
