using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a bar publish request (the bars themselves come on the bar watch); a failure
    // becomes a ServiceError alert
    internal class PublishBarRqCb : BaseRqCb
    {
        public PublishBarRqCb(IhConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (iRpCode != 0)
            {
                processServiceError(oRq, iRpCode);
            }
            removeRq(oRq);
        }
    }
}
