using System.Text;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

/*
 * this represents a tick size table row 
 * the array for these objects represent all rows for particular tick size 
 * the fastest way to get to these rows given a tick size type, price quote source exchange, product type, symbol
 * is to cache them in listener contexts (i.e., price contexts)
 */

namespace com.prideren.rapi
{
    // basically FP,FPO,MIN_TICK, LP, LPO fields in map
    class TickSizeRow
    {
        // these are protected internal because they are used a few places besides the TstManager        
        protected internal double PRO_dMinTick;
        protected internal int PRO_iMinTickPrec; // we need this so we can round the FP and LP values

        protected internal double PRO_dFp;
        protected internal CmpOperator PRO_eFpo;

        protected internal double PRO_dLp;
        protected internal CmpOperator PRO_eLpo;

        public TickSizeRow(
            string sMinTick,
            string sFp,
            string sFpo,
            string sLp,
            string sLpo)
        {
            // A missing min tick fails construction, because getRow rounds prices to the min
            // tick's precision and every row needs one.
            if (string.IsNullOrEmpty(sMinTick))
            {
                throw OMErrors.OMcreate(6, this, "constructor");
            }

            if (Utils.TryParseDouble(sMinTick, out PRO_dMinTick))
            {
                // The precision is read from the original text, not from the parsed double, so the
                // decimals written in the input decide it.
                PRO_iMinTickPrec = Utils.getPrecision(sMinTick);
            }
            else
            {
                throw OMErrors.OMcreate(6, this, "constructor");
            }

            if (string.IsNullOrEmpty(sFp))
            {
                // An empty first price is stored as NaN rather than rejected. getRow treats this
                // side as unbounded only when the operator is Undefined, not when the price is
                // NaN.
                PRO_dFp = double.NaN;
            }
            else if (!Utils.TryParseDouble(sFp, out PRO_dFp))
            {
                throw OMErrors.OMcreate(6, this, "constructor");
            }

            // The operator is parsed separately from the price, so a row can carry an operator
            // with a NaN price or a price with an Undefined operator.
            PRO_eFpo = Utils.convertToPriceOperator(sFpo);

            if (string.IsNullOrEmpty(sLp))
            {
                PRO_dLp = double.NaN;
            }
            else if (!Utils.TryParseDouble(sLp, out PRO_dLp))
            {
                throw OMErrors.OMcreate(6, this, "constructor");
            }

            PRO_eLpo = Utils.convertToPriceOperator(sLpo);
        }


        // STANDARD METHODS...
        //

        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" tick size : {0} (prec = {1})\n", PRO_dMinTick, PRO_iMinTickPrec);
            // An Undefined operator prints as infinity whatever price is stored.
            if (CmpOperator.Undefined == PRO_eFpo)
            {
                sb.AppendFormat("   low bnd : infinity\n");
            }
            else
            {
                sb.AppendFormat("   low bnd : PRICE {0} {1}\n", Utils.convertToString(PRO_eFpo), PRO_dFp);
            }
            if (CmpOperator.Undefined == PRO_eLpo)
            {
                sb.AppendFormat("    up bnd : infinity\n\n");
            }
            else
            {
                sb.AppendFormat("    up bnd : PRICE {0} {1}\n\n", Utils.convertToString(PRO_eLpo), PRO_dLp);
            }
        }

    }
}
