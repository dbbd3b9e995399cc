namespace com.prideren.rapi
{
    /// <summary> UserListInfo - the end of a user list request (the users come through RCallbacks.User). </summary>
    public class UserListInfo
    {
        private string PRI_sIbId;
        private string PRI_sUserType;
        private int PRI_iRpCode;
        private object PRI_oContext;

        public string IbId { get { return PRI_sIbId; } set { PRI_sIbId = value; } }
        public string UserType { get { return PRI_sUserType; } set { PRI_sUserType = value; } }
        public int RpCode { get { return PRI_iRpCode; } set { PRI_iRpCode = value; } }
        public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }

        public UserListInfo()
        {
        }
    }
}
