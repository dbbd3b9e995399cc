using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of a binary contract list request, then a BinaryContractList callback
    internal class MrvBinaryContractRqCb : MrvListRqCb
    {
        public MrvBinaryContractRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            BinaryContractListInfo oInfo = ((MrvBinaryContractRqCtx)oContext).PRO_oInfo;

            addValues(oInfo.PRO_oExchangeList, oNM, 10101);
            addValues(oInfo.PRO_oProductList, oNM, 749);
            addValues(oInfo.PRO_oTypeList, oNM, 54827);
            addValues(oInfo.PRO_oPeriodList, oNM, 54813);
            addValues(oInfo.PRO_oExpirationList, oNM, 54373);
            if (oNM.OMgetFieldCount(10100) > 0)
            {
                oInfo.PRO_oRefDataList.Add(new RefDataInfo(oNM));
            }
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            BinaryContractListInfo oInfo = ((MrvBinaryContractRqCtx)oContext).PRO_oInfo;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeBinaryContractListCb(oInfo);
        }
    }
}
