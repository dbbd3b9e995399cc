using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Use this structure to hold a collection of BracketInfo returned by the server.
    /// </summary>
    public class BracketReplayInfo
    {
        /// <summary>
        /// Account starts null, and Dump reads its IDs without a check, so Account must be assigned
        /// before Dump is called.
        /// </summary>
        private AccountInfo PRI_oAccount;
        private List<BracketInfo> PRI_oBrackets;
        private int PRI_iRpCode;
        private object PRI_oUserCtx;

        /// <summary>
        /// Get or Set the Account for this replay info.
        /// </summary>
        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }
        
        /// <summary>
        /// Get a reference to the collection of Brackets for this replay info.
        /// </summary>
        public Collection<BracketInfo> Brackets
        {
            // Wraps PRI_oBrackets rather than copying it, so brackets added through this property
            // appear in Brackets and in Dump.
            get { return new Collection<BracketInfo> (PRI_oBrackets); }
        }

        /// <summary>
        /// Get or Set the Result Code returned in the request.
        /// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }
            set { PRI_iRpCode = value; }
        }

        /// <summary>
        /// Get or Set the client's context object used by this replay info.
        /// </summary>
        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }
    
        /// <summary>
        /// Constructor for the BracketReplayInfo structure.
        /// </summary>
        public BracketReplayInfo()
        {
            PRI_oAccount = null;
            PRI_oUserCtx = null;
            PRI_iRpCode = 0;

            PRI_oBrackets = new List<BracketInfo>();
        }

       /// <summary>
        /// Helper method that writes the contents of the BracketReplayInfo
        /// into the given StringBuilder so that they can be viewed.
        /// </summary>
        public void Dump (StringBuilder sb)
        {
            sb.AppendFormat (" BracketReplayInfo : ({0} total)\n", PRI_oBrackets.Count);
            sb.AppendFormat ("            Fcm ID : {0}\n", PRI_oAccount.FcmId);
            sb.AppendFormat ("             IB ID : {0}\n", PRI_oAccount.IbId);            
            sb.AppendFormat ("        Account ID : {0}\n", PRI_oAccount.AccountId);
            sb.AppendFormat ("           Context : {0}\n", PRI_oUserCtx);
            sb.AppendFormat ("           Rp Code : {0}\n", PRI_iRpCode);

            // Brackets are dumped in the order they were added, each under its own heading.
            foreach (BracketInfo oBracket in PRI_oBrackets)
            {
                sb.AppendFormat ("\n BracketReplayInfo next bracket : \n");
                oBracket.Dump (sb);
            }
        }
    }
}
