/*
 * Collects the fills returned by an execution replay for one account, along with the response code
 * and the caller's context. clearHandles resets every field, and Dump writes a header followed by
 * each fill's own dump.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// ExecutionReplayInfo contains information about executions
    /// </summary>
    public class ExecutionReplayInfo
    {
        private AccountInfo PRI_oAccount;
        private int PRI_iRpCode;
        private object PRI_oUserCtx;
        /// <summary>
        /// Created once in the constructor and only cleared afterwards.
        /// </summary>
        private List<OrderFillReport> PRI_oList;

        /// <summary>
        /// AccountInfo.
        /// </summary>
        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }

        /// <summary>
        /// A read-only list of OrderFillReports.
        /// </summary>
        public Collection<OrderFillReport> Executions
        {
            get
            {
                // Wraps the private list rather than copying it, so the collection reflects fills
                // added or cleared later.
                return new Collection<OrderFillReport>(PRI_oList);
            }
        }

        /// <summary>
        /// User context.
        /// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }

            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Last RpCode.
        /// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }  
          
            set { PRI_iRpCode = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExecutionReplayInfo()
        {
            // The list must exist before clearHandles, which calls Clear on it.
            PRI_oList = new List<OrderFillReport>();
            clearHandles();
        }

        /// <summary>
        /// Instance dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" ExecutionReplayInfo : ({0} total)\n", PRI_oList.Count);
            // Account must be set before Dump is called: clearHandles leaves it null, and these
            // lines dereference it.
            sb.AppendFormat("              Fcm ID : {0}\n", PRI_oAccount.FcmId);
            sb.AppendFormat("               IB ID : {0}\n", PRI_oAccount.IbId);
            sb.AppendFormat("          Account ID : {0}\n", PRI_oAccount.AccountId);
            sb.AppendFormat("             Context : {0}\n", PRI_oUserCtx);
            sb.AppendFormat("             Rp Code : {0}\n", PRI_iRpCode);
            foreach (OrderFillReport ofr in PRI_oList)
            {
                // Each fill gets a separator line, then OrderFillReport.Dump appends its details
                // to the same builder.
                sb.AppendFormat("\n ExecutionReplayInfo next fill : \n");
                ofr.Dump(sb);
            }
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void clearHandles()
        {

            // Account and context become null, the response code becomes 0, and the list is
            // emptied in place.
            PRI_oAccount = null;
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
            PRI_oList.Clear();
        }
    }
}
