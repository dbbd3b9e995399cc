using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// Use this structure to identify the BracketTier you are wanting to modify.
    /// </summary>
    public class BracketTierModifyInfo
    {
        /// <summary>
        /// The constructor leaves Account null, and Dump reads its IDs without a check, so Account
        /// must be assigned before Dump.
        /// </summary>
        private AccountInfo PRI_oAccount;
        private string PRI_sOrderNum;
        /// <summary>
        /// true selects a target tier and false a stop tier. The constructor leaves it false, so an
        /// untouched instance describes a stop tier.
        /// </summary>
        private bool PRI_bTarget;
        /// <summary>
        /// The tier's offsets before and after the change. Dump prints both under the label chosen
        /// by Target.
        /// </summary>
        private int PRI_iOldTickOffset;
        private int PRI_iNewTickOffset;
        private object PRI_oUserCtx;
        private int PRI_iRpCode;

        /// <summary>
        /// Get or Set the Account for this target modify notification.
        /// </summary>
        public AccountInfo Account
        {
            get { return PRI_oAccount; }
            set { PRI_oAccount = value; }
        }
        
        /// <summary>
        /// Get or Set the Order Number for this target tier modification.
        /// </summary>
        public string OrderNum
        {
            get { return PRI_sOrderNum; }
            set { PRI_sOrderNum = value; }
        }

        /// <summary>
        /// Get or Set the flag that identifies the BracketTier as Target or Stop.
        /// </summary>
        public bool Target
        {
            get { return PRI_bTarget; }
            set { PRI_bTarget = value; }
        }

        /// <summary>
        /// Get or Set the previous tick offset for this Tier.
        /// </summary>
        public int OldTickOffset
        {
            get { return PRI_iOldTickOffset; }
            set { PRI_iOldTickOffset = value; }
        }

        /// <summary>
        /// Get or Set the new tick offset for this Tier.
        /// </summary>
        public int NewTickOffset
        {
            get { return PRI_iNewTickOffset; }
            set { PRI_iNewTickOffset = value; }
        }

        /// <summary>
        /// Get or Set the client's context object used by this BracketTier.
        /// </summary>
        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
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
        /// Constructor for the BracketTierModifyInfo structure.
        /// </summary>
        public BracketTierModifyInfo()
        {
            // OrderNum starts as an empty string rather than null. Account and Context start null
            // and RpCode starts at 0.
            PRI_sOrderNum = "";
            PRI_bTarget = false;
        }

        /// <summary>
        /// Helper method that writes the information into the given StringBuilder
        /// so that the contents can be viewed.
        /// </summary>
        public void Dump (StringBuilder sb)
        {
            sb.AppendFormat (" BracketTierModifyInfo : \n");
            sb.AppendFormat ("                Fcm ID : {0}\n", this.Account.FcmId);
            sb.AppendFormat ("                 IB ID : {0}\n", this.Account.IbId);            
            sb.AppendFormat ("            Account ID : {0}\n", this.Account.AccountId);
            sb.AppendFormat ("          Order Number : {0}\n", this.OrderNum);
            sb.AppendFormat ("               Rp Code : {0}\n", this.RpCode);

            // Only the label differs between the branches, and both print the old offset first.
            if (Target)
            {
                sb.AppendFormat ("           Target Tier : {0} (old tick offset)\n", this.OldTickOffset);
                sb.AppendFormat ("           Target Tier : {0} (new tick offset)\n", this.NewTickOffset);
            }
            else
            {
                sb.AppendFormat ("             Stop Tier : {0} (old tick offset)\n", this.OldTickOffset);
                sb.AppendFormat ("             Stop Tier : {0} (new tick offset)\n", this.NewTickOffset);
            }
            sb.AppendFormat ("               Context : {0}\n", PRI_oUserCtx);
        }
    }
}
