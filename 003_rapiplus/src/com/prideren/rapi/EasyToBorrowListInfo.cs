using System;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EasyToBorrowInfoList provides EasyToBorrowInfoList information for a select IB and symbol.
    /// </summary>
    public class EasyToBorrowListInfo
    {
        /// <summary>
        /// Response code 0 is the default from the parameterless constructor, and it is the value
        /// Dump passes to OMErrors for its text.
        /// </summary>
        private int PRI_iRpCode;
        private object PRI_oUserCtx;

        /// <summary>
        /// Get/set response code.
        /// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }

            set { PRI_iRpCode = value; }
        }

        /// <summary>
        /// User context. Used to uniquely identify a subscription's callbacks.
        /// </summary>
        public object Context
        {
            get { return PRI_oUserCtx; }

            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" EasyToBorrowListInfo : \n");
            sb.AppendFormat("              context : {0}\n", this.Context);
            sb.AppendFormat("        response code : {0}\n", RpCode);
            // This line carries the description OMErrors returns for the code, printed under the
            // numeric line.
            sb.AppendFormat("                      : {0}\n", OMErrors.OMgetErrorDesc(RpCode));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyToBorrowListInfo()
        {
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyToBorrowListInfo(int iRpCode, Object oUserCtx)
        {
            // The context is stored as given so the caller can match this result to its own
            // request.
            PRI_iRpCode = iRpCode;
            PRI_oUserCtx = oUserCtx;
        }


    }
}
