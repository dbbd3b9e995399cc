using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary> UserInfo - one user of a user list. </summary>
    public class UserInfo
    {
        private string PRI_sUser;
        private string PRI_sUserType;
        private string PRI_sFcmId;
        private string PRI_sIbId;
        private string PRI_sFirstName;
        private string PRI_sLastName;
        private CallbackType PRI_eCallbackType;
        private object PRI_oContext;

        public string User { get { return PRI_sUser; } set { PRI_sUser = value; } }
        public string UserType { get { return PRI_sUserType; } set { PRI_sUserType = value; } }
        public string FcmId { get { return PRI_sFcmId; } set { PRI_sFcmId = value; } }
        public string IbId { get { return PRI_sIbId; } set { PRI_sIbId = value; } }
        public string FirstName { get { return PRI_sFirstName; } set { PRI_sFirstName = value; } }
        public string LastName { get { return PRI_sLastName; } set { PRI_sLastName = value; } }
        public CallbackType CallbackType { get { return PRI_eCallbackType; } set { PRI_eCallbackType = value; } }
        public object Context { get { return PRI_oContext; } set { PRI_oContext = value; } }

        internal UserInfo(OMNM oNM)
        {
            PRI_sUser = oNM.OMgetDataString(FieldIds.MNM_USER, 0);
            PRI_sUserType = oNM.OMgetDataString(Constants.TR_TAG_USER_TYPE, 0);
            PRI_sFcmId = oNM.OMgetDataString(Constants.TR_TAG_FCM_ID, 0);
            PRI_sIbId = oNM.OMgetDataString(Constants.TR_TAG_IB_ID, 0);
            PRI_sFirstName = oNM.OMgetDataString(FieldIds.MNM_FIRST_NAME, 0);
            PRI_sLastName = oNM.OMgetDataString(FieldIds.MNM_LAST_NAME, 0);
        }
    }
}
