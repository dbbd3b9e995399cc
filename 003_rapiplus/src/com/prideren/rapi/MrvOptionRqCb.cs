using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // reply of an option list request: exchanges, products, expirations and the options found,
    // then an OptionList callback
    internal class MrvOptionRqCb : MrvListRqCb
    {
        public MrvOptionRqCb(MdConn oConn) : base(oConn)
        {
        }

        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            OptionListInfo oInfo = ((MrvOptionRqCtx)oContext).PRO_oInfo;

            addValues(oInfo.PRO_oExchangeList, oNM, FieldIds.MNM_EXCHANGE);
            addValues(oInfo.PRO_oProductList, oNM, FieldIds.MNM_PRODUCT_CODE);
            addValues(oInfo.PRO_oExpirationCCYYMMList, oNM, FieldIds.MNM_EXPIRATION_CCYYMM);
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

            OptionListInfo oInfo = ((MrvOptionRqCtx)oContext).PRO_oInfo;
            oInfo.RpCode = iRpCode;
            PRO_oEngine.invokeOptionListCb(oInfo);
        }
    }
}
