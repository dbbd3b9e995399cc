/*
 * A trigger report that adds a confirmed size to the base order report. extract replaces the base
 * report id with the STP_TRGR_REF_QUOTE_ID value.
 */
using com.prideren.zenberix.om;
using System;
using System.Text;

namespace com.prideren.rapi
{
    public class OrderTriggerReport : OrderReport
    {
        private Int64 PRI_lConfirmedSize;

        public Int64 ConfirmedSize
        {
            get { return PRI_lConfirmedSize; }
            set { PRI_lConfirmedSize = value; }
        }

        public OrderTriggerReport() : base()
        {
            PRI_lConfirmedSize = 0;
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendFormat("   OrderTriggerReport : \n");
            sb.AppendFormat("       Confirmed Size : {0}\n", ConfirmedSize);
        }

        internal override void extract(REngine oEngine, OMNM oNM, int iType)
        {
            base.extract(oEngine, oNM, iType);
            ReportId = oNM.OMgetDataString((int)ReportField.STP_TRGR_REF_QUOTE_ID, 0);
            // ConfirmedSize is read from the REMAINING_QTY field. It stays 0, the constructor's
            // value, until extract sets it.
            Utils.extractInt64(oNM, (int)ReportField.REMAINING_QTY, 0, 0, out PRI_lConfirmedSize);
        }
    }
}
