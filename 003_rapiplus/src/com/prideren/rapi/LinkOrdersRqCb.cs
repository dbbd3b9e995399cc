/*
 * Handles the response to a link orders request. On a non-zero response code it sends one
 * OrderFailureReport per TR_TAG_BASKET_ID field in the original request message. The request is
 * removed on every response. prepareForRp and processRqHndl do nothing.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Default handler for link order rp.</newpara></summary>
    internal class LinkOrdersRqCb : BaseRqCb
    {
        public LinkOrdersRqCb(BaseConn oConn) : base(oConn) { }

        protected override void prepareForRp(OMRequest oRq, OMNM oNM, object oContext) { }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {

            if (iRpCode != 0)
            {
                // The basket ids are counted in the request message (OMgetRqNM), not the response.
                // Three basket ids give three reports, indexed 0 to 2.
                int iSize = oRq.OMgetRqNM().OMgetFieldCount(Constants.TR_TAG_BASKET_ID);
                for (int i = 0; i < iSize; i++)
                {
                    OrderFailureReport orderFailure = new OrderFailureReport();
                    orderFailure.extract(PRO_oEngine, oRq, i, iRpCode);
                    PRO_oConn.Engine.invokeFailureReportCb(orderFailure);
                }
            }

            // Runs for both success and failure, so the request never stays registered after its
            // response.
            removeRq(oRq);
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext) { }
    }   // End of class LinkOrdersRqCb
}
