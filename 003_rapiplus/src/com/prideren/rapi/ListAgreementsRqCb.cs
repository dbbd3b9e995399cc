/*
 * Collects agreements for a list agreements request. Each request handle message is extracted into
 * an AgreementInfo and appended to the context's list. The final response sets RpCode, raises the
 * agreement list callback with the connection's callbacks and removes the request. With a null
 * context, both methods return at once, and processRp then does not remove the request.
 */
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles responses for list agreements rq.</newpara></summary>
    internal class ListAgreementsRqCb : BaseRqCb
    {
        public ListAgreementsRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null) return;

            ListAgreementsRqCtx listAgreementsRqCtx = (ListAgreementsRqCtx)oContext;
            AgreementInfo agreementInfo = new AgreementInfo();
            agreementInfo.extract(oNM);
            listAgreementsRqCtx.PRO_oInfo.Agreements.Add(agreementInfo);
        }   // End of method processRqHndl

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext == null) return;

            ListAgreementsRqCtx listAgreementsRqCtx = (ListAgreementsRqCtx)oContext;

            // NOT_FOUND is reported as NO_ERROR, so an empty result arrives as a success with no
            // agreements. Any other code, including a failure, is stored unchanged.
            if (iRpCode != Errors.NOT_FOUND)
                listAgreementsRqCtx.PRO_oInfo.RpCode = iRpCode;
            else
                listAgreementsRqCtx.PRO_oInfo.RpCode = Errors.NO_ERROR;

            PRO_oEngine.invokeAgreementListCb(PRO_oConn.Callbacks, listAgreementsRqCtx.PRO_oInfo);
            removeRq(oRq);
        }   // End of method processRp
    }   // End of class ListAgreementsRqCb
}
