using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// EasyToBorrowInfo provides EasyToBorrow information for a select IB and symbol.
    /// </summary>
    public class EasyToBorrowInfo
    {
        private string PRI_sBrokerDealer;
        private string PRI_sSymbol;
        private string PRI_sDescription;
        private long PRI_lQtyAvailable;
        private long PRI_lQtyNeeded;
        private bool PRI_bBorrowable;
        private CallbackType PRI_eCallbackType;
        private object PRI_oUserCtx;

        /// <summary>
        /// CallbackType property.
        /// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }

            set { PRI_eCallbackType = value; }
        }

        /// <summary>
        /// Broker Dealer property.
        /// </summary>
        public string BrokerDealer
        {
            get { return PRI_sBrokerDealer; }

            set { PRI_sBrokerDealer = value; }
        }

        /// <summary>
        /// Symbol property.
        /// </summary>
        public string Symbol
        {
            get { return PRI_sSymbol; }

            set { PRI_sSymbol = value; }
        }

        /// <summary>
        /// Description property.
        /// </summary>
        public string Description
        {
            get { return PRI_sDescription; }

            set { PRI_sDescription = value; }
        }

        /// <summary>
        /// Qty Available property.
        /// </summary>
        public long QtyAvailable
        {
            get { return PRI_lQtyAvailable; }

            set { PRI_lQtyAvailable = value; }
        }

        /// <summary>
        /// Qty Needed property.
        /// </summary>
        public long QtyNeeded
        {
            get { return PRI_lQtyNeeded; }

            set { PRI_lQtyNeeded = value; }
        }

        /// <summary>
        /// Borrowable property.
        /// </summary>
        public bool Borrowable
        {
            get { return PRI_bBorrowable; }

            set { PRI_bBorrowable = value; }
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
        /// The EasyToBorrowInfo constructor.
        /// </summary>
        public EasyToBorrowInfo()
        {
            // The public constructor yields a non-null blank instance: empty strings, zero
            // quantities, not borrowable and CallbackType.Undefined.
            PRI_sBrokerDealer = string.Empty;
            PRI_sSymbol = string.Empty;
            PRI_sDescription = string.Empty;
            PRI_lQtyAvailable = 0;
            PRI_lQtyNeeded = 0;
            PRI_bBorrowable = false;
            PRI_eCallbackType = CallbackType.Undefined;
            PRI_oUserCtx = null;
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            // Dump appends to the caller's builder without clearing it. The description is not
            // written.
            sb.AppendFormat(" EasyToBorrowInfo : \n");
            sb.AppendFormat("           symbol : {0}\n", Symbol);
            sb.AppendFormat("    broker/dealer : {0}\n", BrokerDealer);
            sb.AppendFormat("    qty available : {0}\n", QtyAvailable);
            sb.AppendFormat("       qty needed : {0}\n", QtyNeeded);
            sb.AppendFormat("      borrowable? : {0}\n", Borrowable);
            sb.AppendFormat("    callback type : {0}\n", this.CallbackType);
            sb.AppendFormat("          context : {0}\n", this.Context);
        }

        /// <summary>
        /// Constructor internal use only.
        /// </summary>
        /// <param name="oNM">The OMNM response.</param>
        internal EasyToBorrowInfo(OMNM oNM)
        {
            extract(oNM);
        }

        /// <summary>
        /// Internal method.
        /// </summary>
        /// <param name="oNM">The OMNM response.</param>
        internal void extract(OMNM oNM)
        {
            // A null message is rejected before any field is assigned, so the instance keeps the
            // values it already held.
            if (oNM == null)
            {
                throw OMErrors.OMcreate(6, this, "extract");
            }

            // extract broker/dealer
            PRI_sBrokerDealer = oNM.OMgetDataString(54612, 0); // IM_DESC_BROKER_DEALER ("brkNm")
            // Broker/dealer is mandatory. An absent or empty value throws, and the field has
            // already been overwritten by then.
            if (string.IsNullOrEmpty(PRI_sBrokerDealer))
            {
                throw OMErrors.OMcreate(17, this, "extract");
            }

            // extract symbol
            PRI_sSymbol = oNM.OMgetDataString(10100, 0); // IM_DESC_SYMBOL ("sym")
            // Symbol is mandatory as well. A failure here leaves broker/dealer already replaced by
            // the new message's value.
            if (string.IsNullOrEmpty(PRI_sSymbol))
            {
                throw OMErrors.OMcreate(17, this, "extract");
            }

            // extract description
            PRI_sDescription = oNM.OMgetDataString(3, 0);             // IM_DESC_TEXT ("text")

            // extract qty available
            bool foundTag = false;
            bool foundValue = false;
            bool unavailable = false;
            // Available quantity must be present, carry a value and not be flagged unavailable.
            // Any of the three conditions failing aborts extraction.
            Utils.extractInt64(oNM, 54613, 0, out foundTag, out foundValue, out unavailable, out PRI_lQtyAvailable); // IM_DESC_QTY_AVLBL_TO_BORROW ("qtyAvailableToBorrow")
            // Description and needed quantity are optional. Needed quantity uses the defaulting
            // overload and falls back to 0 when absent.
            if (!foundTag || !foundValue || unavailable)
            {
                throw OMErrors.OMcreate(17, this, "extract");
            }

            // extract qty needed
            Utils.extractInt64(oNM, 54614, 0, 0, out PRI_lQtyNeeded); // IM_DESC_QTY_NEEDED_TO_BORROW ("qtyNeededToBorrow")

            // extract borrowable
            string borrowable = oNM.OMgetDataString(10353, 0); // IR_DESC_XTATUS ("xt")
            // Only the exact, case-sensitive strings "enabled" and "disabled" are accepted.
            // Anything else, including an absent value, throws, so no instance is built without a
            // borrowable state.
            if (borrowable == "enabled")
            {
                PRI_bBorrowable = true;
            }
            else if (borrowable == "disabled")
            {
                PRI_bBorrowable = false;
            }
            else
            {
                throw OMErrors.OMcreate(17, this, "extract");
            }
        }
    }
}
