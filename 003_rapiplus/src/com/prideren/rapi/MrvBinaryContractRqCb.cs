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

            addValues(oInfo.PRO_oExchangeList, oNM, FieldIds.MNM_EXCHANGE);
            addValues(oInfo.PRO_oProductList, oNM, FieldIds.MNM_PRODUCT_CODE);
            addValues(oInfo.PRO_oTypeList, oNM, FieldIds.MNM_BINARY_CONTRACT_TYPE);
            addValues(oInfo.PRO_oPeriodList, oNM, FieldIds.MNM_PERIOD_CODE);
            addValues(oInfo.PRO_oExpirationList, oNM, FieldIds.MNM_EXPIRATION_TIME);
            if (oNM.OMgetFieldCount(FieldIds.MNM_SYMBOL) > 0)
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
