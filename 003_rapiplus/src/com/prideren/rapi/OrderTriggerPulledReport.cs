/*
 * A trigger-pulled report has no fields of its own. extract defers entirely to OrderReport, and
 * Dump only adds a header line after the base output.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
    public class OrderTriggerPulledReport : OrderReport
    {
        public OrderTriggerPulledReport() : base()
        {
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendFormat(" OrderTriggerPulledReport : \n");
        }

        internal override void extract(REngine oEngine, OMNM oNM, int iType)
        {
            base.extract(oEngine, oNM, iType);
        }
    }
}
