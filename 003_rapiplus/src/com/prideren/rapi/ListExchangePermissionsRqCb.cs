/*
 * Gathers enabled exchanges for a list exchange permissions request. Each request handle message
 * with a non-empty field 10101 is read, and it is added to Exchanges only when field 53400 equals
 * "enabled". The final response stores the code unchanged, raises the exchange list callback and
 * removes the request. A null context makes either method return early.
 */
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles responses for list exchange permissions requests.</newpara></summary>
    internal class ListExchangePermissionsRqCb : BaseRqCb
    {
        public ListExchangePermissionsRqCb(BaseConn oConn) : base(oConn) { }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null) return;

            ListExchangePermissionsRqCtx listExchangePermissionsRqCtx = (ListExchangePermissionsRqCtx)oContext;
            string exchangeCode = string.Empty, status = string.Empty;

            exchangeCode = oNM.OMgetDataString(10101, 0);

            // A message without the exchange field is skipped before its status is read.
            if (string.IsNullOrEmpty(exchangeCode)) return;

            status = oNM.OMgetDataString(53400, 0);

            // The comparison is exact and case-sensitive. A status of "Enabled" or "disabled"
            // leaves the exchange out of the list.
            if (status == "enabled")
                listExchangePermissionsRqCtx.PRO_oInfo.Exchanges.Add(exchangeCode);
        }   // End of method processRqHndl

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext == null) return;

            ListExchangePermissionsRqCtx listExchangePermissionsRqCtx = (ListExchangePermissionsRqCtx)oContext;
            
            listExchangePermissionsRqCtx.PRO_oInfo.RpCode = iRpCode;

            PRO_oEngine.invokeExchangeListCb(listExchangePermissionsRqCtx.PRO_oInfo);
            removeRq(oRq);
        }   // End of method processRp
    }   // End of class ListExchangePermissionsRqCb
}
