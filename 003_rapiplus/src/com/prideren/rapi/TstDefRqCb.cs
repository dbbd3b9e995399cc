using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // takes tick size table replies into the engine's tables, then redoes what waited for them
    internal class TstDefRqCb : BaseRqCb
    {
        public TstDefRqCb(BaseConn oConn) : base(oConn)
        {
        }

        protected override void prepareForRp(OMRequest oRq, OMNM oNM, object oContext)
        {
            if (oContext == null)
            {
                return;
            }

            TickSizeTable oTst = null;

            foreach (KeyValuePair<string, TickSizeTable> oKvp in ((TstDefRqCtx)oContext).PRO_oTstDict)
            {
                if (PRO_oEngine.TryGetTst(oKvp.Key, out oTst))
                {
                    lock (oTst)
                    {
                        oTst.PRO_alRpRows.Clear();
                    }
                }
            }
        }

        // one row per value of the min tick field: 54386 min tick, 54168/54170 first price and
        // its operator, 54169/54171 last price and its operator
        protected internal override void processRqHndl(OMRequest oRq, OMNM oNM, object oContext)
        {
            string sType = oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_TYPE, 0);
            TickSizeTable oTst = null;

            if (string.IsNullOrEmpty(sType) || !PRO_oEngine.TryGetTst(sType, out oTst))
            {
                return;
            }

            int iRows = oNM.OMgetFieldCount(FieldIds.MNM_MIN_QPRICE_CHANGE);

            lock (oTst)
            {
                for (int i = 0; i < iRows; i++)
                {
                    oTst.addRpRow(new TickSizeRow(
                        oNM.OMgetDataString(FieldIds.MNM_MIN_QPRICE_CHANGE, i),
                        oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_FIRST_PRICE, i),
                        oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_FP_OPERATOR, i),
                        oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_LAST_PRICE, i),
                        oNM.OMgetDataString(FieldIds.MNM_TICK_SIZE_LP_OPERATOR, i)));
                }
            }
        }

        protected internal override void processRp(OMRequest oRq, OMNM oNM, object oContext, int iRpCode)
        {
            removeRq(oRq);
            if (oContext == null)
            {
                return;
            }

            TstDefRqCtx oCtx = (TstDefRqCtx)oContext;
            TickSizeTable oTst = null;

            foreach (KeyValuePair<string, TickSizeTable> oKvp in oCtx.PRO_oTstDict)
            {
                if (PRO_oEngine.TryGetTst(oKvp.Key, out oTst))
                {
                    lock (oTst)
                    {
                        oTst.PRO_eDefSource = TickSizeTable.TstDefSource.Rp;
                        oTst.PRO_iRpCode = iRpCode;
                        oTst.PRO_eRqState = RqState.RpRcvd;
                    }
                }
            }

            oCtx.redo();
        }
    }
}
