/*
 * Describes one trade route entry for an FcmId, IbId and exchange. extract reads six strings from
 * a message and decides whether the message is an image or an update, and the public setters allow
 * filling an instance by hand. Dump prints each value on a labelled line.
 */
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// extract overwrites every field except Context; the setters do no checks.
    /// </summary>
    public class TradeRouteInfo
    {
        private string PRI_sFcmId;
        private string PRI_sIbId;
        private string PRI_sExchange;
        private string PRI_sTradeRoute;
        private string PRI_sStatus;
        private string PRI_sDefault;
        /// <summary>
        /// Set by extract; an instance made with the public constructor keeps the enum's default
        /// until assigned.
        /// </summary>
        private CallbackType PRI_eCallbackType;
        /// <summary>
        /// Not touched by extract; TradeRouteWatchCb copies the watch context's user object into
        /// it.
        /// </summary>
        private object PRI_oUserCtx;

        

        // STANDARD METHODS...
        //
        public CallbackType CallbackType
        {
            get
            {
                return PRI_eCallbackType;
            }
            set
            {
                PRI_eCallbackType = value;
            }
        }
        public string Default
        {
            get
            {
                return PRI_sDefault;
            }

            set
            {
                PRI_sDefault = value;
            }
        }

        public string Exchange
        {
            get
            {
                return PRI_sExchange;
            }
            set
            {
                PRI_sExchange = value;
            }
        }
        
        public string FcmId
        {
            get
            {
                return PRI_sFcmId;
            }

            set
            {
                PRI_sFcmId = value;
            }
        }

        public string IbId
        {
            get
            {
                return PRI_sIbId;
            }

            set
            {
                PRI_sIbId = value;
            }
        }
        
        public string Status
        {
            get
            {
                return PRI_sStatus;
            }
            set
            {
                PRI_sStatus = value;
            }
        }

        public string TradeRoute
        {
            get
            {
                return PRI_sTradeRoute;
            }
            set
            {
                PRI_sTradeRoute = value;
            }
        }

        public object Context
        {
            get
            {
                return PRI_oUserCtx;
            }
            set
            {
                PRI_oUserCtx = value;
            }
        }

        /// <summary>
        /// Leaves all strings null and the callback type at its default.
        /// </summary>
        public TradeRouteInfo()
        {
        }


        internal TradeRouteInfo(OMNM oNM)
        {
            // oNM is used without a null check, so a null message throws a NullReferenceException
            // inside extract.
            extract(oNM);
        }

        
        /// <summary>
        /// Reads through the public getters, so values set by hand print the same way as extracted
        /// ones.
        /// </summary>
        public void Dump(StringBuilder sb)            
        {
            sb.AppendFormat(" TradeRouteInfo : \n");
            sb.AppendFormat("         FCM ID : {0}\n", FcmId);
            sb.AppendFormat("          IB ID : {0}\n", IbId);
            sb.AppendFormat("       Exchange : {0}\n", Exchange);
            sb.AppendFormat("    Trade Route : {0}\n", TradeRoute);
            sb.AppendFormat("         Status : {0}\n", Status);
            sb.AppendFormat("        Default : {0}\n", Default);
            sb.AppendFormat("  Callback Type : {0}\n", CallbackType);
            sb.AppendFormat("        Context : {0}\n", Context);                          
        }

        internal void extract(OMNM oNM)
        {
            // The exchange comes from the same field number used for the exchange in TradeInfo and
            // SymWatchCtx.
            PRI_sFcmId = oNM.OMgetDataString(54013, 0);
            PRI_sIbId = oNM.OMgetDataString(54014, 0);
            PRI_sExchange = oNM.OMgetDataString(10101, 0);
            PRI_sTradeRoute = oNM.OMgetDataString(12016, 0);
            PRI_sStatus = oNM.OMgetDataString(31407, 0);
            PRI_sDefault = oNM.OMgetDataString(54689, 0);

            // Any instance of field 32767 marks the message as an image; without it the message is
            // treated as an update.
            if (oNM.OMgetFieldCount(32767) > 0)
            {
                PRI_eCallbackType = CallbackType.Image;
            }
            else
            {
                PRI_eCallbackType = CallbackType.Update;
            }
        }
    }
}
