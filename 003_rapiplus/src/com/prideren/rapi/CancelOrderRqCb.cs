/*
 * Handles cancel-order replies: on a failing result code it builds one OrderFailureReport per
 * order number field in the original request and sends each to the engine's failure report
 * callback, then drops the request.
 */
using System;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    internal class CancelOrderRqCb : BaseRqCb
    {
        public CancelOrderRqCb (BaseConn oConn) : base (oConn) { }

        protected override void prepareForRp(OMRequest oRq, OMNM oNM, object oContext) { }

        protected internal override void processRp (OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (iRpCode != RapiError.NO_ERROR)
            {
                int iNumOrds = oRq.OMgetRqNM ().OMgetFieldCount (10300);
                for (int i = 0; i < iNumOrds; ++i)
                {
                    OrderFailureReport oReport = new OrderFailureReport ();
                    oReport.extract (PRO_oEngine, oRq, i, iRpCode);
                    PRO_oConn.Engine.invokeFailureReportCb (oReport);
                }
            }
            // Runs on success and failure alike, removing the request once its reply is handled.
            removeRq (oRq);
        }

        protected internal override void processRqHndl (OMRequest oRq, OMNM oNM, Object oContext) { } 
    }
}
