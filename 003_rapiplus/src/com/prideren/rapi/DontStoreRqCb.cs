using System;
using System.Diagnostics;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // callback of requests sent with addRqDontStore: the reply messages are not stored in the request,
    // each one arrives here as it comes; the last one (the request is done) is the response
    internal abstract class DontStoreRqCb : BaseRqCb, RqCb
    {
        protected internal DontStoreRqCb(BaseConn oConn) : base(oConn)
        {
        }

        void RqCb.notify(OMRequest oRq, OMNM oNM, object oContext)
        {
            int iRpCode = 0;
            try
            {
                if (!PRO_oConn.okToProceed(false, false, out iRpCode))
                {
                    PRO_oEngine.log("DontStoreRqCb::notify() : " + oRq.OMgetRequest() +
                        " !okToProceed() : " + iRpCode, TraceEventType.Information);
                    return;
                }

                if (!oRq.OMisDone())
                {
                    processRqHndl(oRq, oNM, oContext);
                    return;
                }

                Utils.extractInt32(oNM, Fields.COMMON_USE_RESPONSE_STATUS, 0, 0, out iRpCode);
                prepareForRp(oRq, oNM, oContext);
                processRp(oRq, oNM, oContext, iRpCode);
            }
            catch (OMException e)
            {
                if (e.OMgetLastError() != OMErrors.OM_ERROR_UNINITIALIZED)
                {
                    PRO_oEngine.log("DontStoreRqCb::notify() : OMException : " + e.OMgetLastError(),
                        TraceEventType.Error);
                }
            }
            catch (Exception e)
            {
                PRO_oEngine.log("DontStoreRqCb::notify() : Exception : " + e.GetType() + " " + e.StackTrace,
                    TraceEventType.Error);
            }
        }
    }
}
