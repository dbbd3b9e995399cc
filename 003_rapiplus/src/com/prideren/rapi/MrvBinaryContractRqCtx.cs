namespace com.prideren.rapi
{
    // context of a binary contract list request: the answer being gathered
    internal class MrvBinaryContractRqCtx
    {
        protected internal MdConn PRO_oConn;
        protected internal BinaryContractListInfo PRO_oInfo;

        protected internal MrvBinaryContractRqCtx(MdConn oConn, string sExchange, string sProductCode, object oContext)
        {
            PRO_oConn = oConn;
            PRO_oInfo = new BinaryContractListInfo();
            PRO_oInfo.Context = oContext;
        }
    }
}
