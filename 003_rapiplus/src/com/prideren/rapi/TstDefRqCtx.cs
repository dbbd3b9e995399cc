using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // context of a tick size table request: the tables asked for and what to redo once they arrived
    internal class TstDefRqCtx : BasePrdRqCtx
    {
        protected internal BaseRqCtx PRO_oRedoCtx;
        protected internal BasePrdRqCb PRO_oRedoRpCb;
        protected internal OMRequest PRO_oRedoRpRq;
        protected internal BasePrdRqCtx PRO_oRedoRpCtx;

        protected internal TstDefRqCtx(BaseRqCtx oRedoCtx, string sTickSizeType) : base()
        {
            PRO_oRedoCtx = oRedoCtx;
            PRO_oTstDict.Add(sTickSizeType, new TickSizeTable(sTickSizeType));
        }

        protected internal TstDefRqCtx(OMRequest oRq, BasePrdRqCb oRqCb, BasePrdRqCtx oRqCtx,
            Dictionary<string, TickSizeTable> oTstDict) : base()
        {
            PRO_oRedoRpRq = oRq;
            PRO_oRedoRpCb = oRqCb;
            PRO_oRedoRpCtx = oRqCtx;
            PRO_oTstDict = new Dictionary<string, TickSizeTable>(oTstDict);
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
