using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // context of a price reference data request: the instruments asked for and what to redo
    // once their data has arrived
    internal class PriceRefDataRqCtx : BasePrdRqCtx
    {
        protected internal BaseRqCtx PRO_oRedoCtx;
        protected internal BasePrdRqCb PRO_oRedoRpCb;
        protected internal OMRequest PRO_oRedoRpRq;
        protected internal BasePrdRqCtx PRO_oRedoRpCtx;

        protected internal PriceRefDataRqCtx(BaseRqCtx oRedoCtx, PriceRefData oPrd) : base()
        {
            PRO_oRedoCtx = oRedoCtx;
            PRO_oPrdDict.Add(oPrd.Key, oPrd);
        }

        protected internal PriceRefDataRqCtx(BaseRqCtx oRedoCtx, Dictionary<string, PriceRefData> oPrdDict) : base()
        {
            PRO_oRedoCtx = oRedoCtx;
            PRO_oPrdDict = new Dictionary<string, PriceRefData>(oPrdDict);
        }

        protected internal PriceRefDataRqCtx(OMRequest oRq, BasePrdRqCb oRqCb, BasePrdRqCtx oRqCtx,
            Dictionary<string, PriceRefData> oPrdDict) : base()
        {
            PRO_oRedoRpRq = oRq;
            PRO_oRedoRpCb = oRqCb;
            PRO_oRedoRpCtx = oRqCtx;
            PRO_oPrdDict = new Dictionary<string, PriceRefData>(oPrdDict);
        }

        protected internal override void redo()
        {
            if (PRO_oRedoCtx != null)
            {
                PRO_oRedoCtx.redo();
            }
            else if (PRO_oRedoRpCb != null)
            {
                PRO_oRedoRpCb.renotify(PRO_oRedoRpRq, PRO_oRedoRpCtx);
            }
        }
    }
}
