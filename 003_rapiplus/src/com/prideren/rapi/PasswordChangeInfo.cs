/*
 * Holds the response code of a password change. Dump prints the code and the description OMErrors
 * gives for it.
 */
using System.Text;

namespace com.prideren.rapi
{
    // The response to PasswordChange
    public class PasswordChangeInfo
    {
        private int PRI_iRpCode;

        public int RpCode
        {
            get { return PRI_iRpCode; }
            set { PRI_iRpCode = value; }
        }

        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" PasswordChangeInfo : \n");
            sb.AppendFormat("      Response Code : {0}\n", RpCode);
            sb.AppendFormat("                    : {0}\n", com.prideren.zenberix.om.OMErrors.OMgetErrorDesc(RpCode));
        }

        /// <summary>
        /// The default constructor leaves the response code at 0 until it is set.
        /// </summary>
        public PasswordChangeInfo()
        {
            PRI_iRpCode = 0;
        }

        public PasswordChangeInfo(int iRpCode)
        {
            PRI_iRpCode = iRpCode;
        }
    }
}
