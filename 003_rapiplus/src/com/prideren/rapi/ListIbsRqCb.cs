using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Handles rq hndl and rp messages for list ib requests.</newpara></summary>
    internal class ListIbsRqCb : BaseRqCb
    {
        public ListIbsRqCb(BaseConn oConn) : base(oConn) { }

        /// <summary>
        /// Adds one IB id per message and skips empty ids. The list goes to the callback once, in
        /// processRp, with the response code unchanged.
        /// </summary>
        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null) return;

            ListIbsRqCtx listChildRqCtx = (ListIbsRqCtx)oContext;
            string ibId = string.Empty;

            ibId = oNM.OMgetDataString(54014, 0);

            if (string.IsNullOrEmpty(ibId)) return;

            listChildRqCtx.PRO_oInfo.Ibs.Add(ibId); 
        }   // End of method processRqHndl

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            if (oContext == null) return;

            ListIbsRqCtx listChildRqCtx = (ListIbsRqCtx)oContext;

            listChildRqCtx.PRO_oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeIbListCb(listChildRqCtx.PRO_oInfo);
            removeRq(oRq);
        }   // End of method processRp
    }   // End of class ListIbsRqCb
}
