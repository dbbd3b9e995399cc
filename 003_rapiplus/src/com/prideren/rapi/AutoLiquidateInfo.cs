using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary> AutoLiquidateInfo - the auto liquidation settings of an account. </summary>
    public class AutoLiquidateInfo
    {
        private AccountInfo PRI_oAccount;
        private string PRI_sAutoLiquidate;
        private string PRI_sCriteria;
        private double PRI_dThreshold;
        private string PRI_sDisableOnAutoLiquidate;
        private double PRI_dMaxMinAccountBalance;
        private double PRI_dThresholdCurrentValue;
        private int PRI_iTimeSsm;

        public AccountInfo Account { get { return PRI_oAccount; } set { PRI_oAccount = value; } }
        public string AutoLiquidate { get { return PRI_sAutoLiquidate; } set { PRI_sAutoLiquidate = value; } }
        public string Criteria { get { return PRI_sCriteria; } set { PRI_sCriteria = value; } }
        public double Threshold { get { return PRI_dThreshold; } set { PRI_dThreshold = value; } }
        public string DisableOnAutoLiquidate { get { return PRI_sDisableOnAutoLiquidate; } set { PRI_sDisableOnAutoLiquidate = value; } }
        public double MaxMinAccountBalance { get { return PRI_dMaxMinAccountBalance; } set { PRI_dMaxMinAccountBalance = value; } }
        public double ThresholdCurrentValue { get { return PRI_dThresholdCurrentValue; } set { PRI_dThresholdCurrentValue = value; } }
        public int TimeSsm { get { return PRI_iTimeSsm; } set { PRI_iTimeSsm = value; } }

        public AutoLiquidateInfo()
        {
        }

        internal void extract(OMNM oNM)
        {
            PRI_oAccount = new AccountInfo(oNM.OMgetDataString(Constants.TR_TAG_FCM_ID, 0),
                oNM.OMgetDataString(Constants.TR_TAG_IB_ID, 0), oNM.OMgetDataString(FieldIds.MNM_ACCOUNT_ID, 0));
            PRI_sAutoLiquidate = oNM.OMgetDataString(FieldIds.MNM_ACCOUNT_AUTO_LIQUIDATE, 0);
            PRI_sCriteria = oNM.OMgetDataString(FieldIds.MNM_ACCOUNT_AUTO_LIQUIDATE_CRITERIA, 0);
            Utils.extractDouble(oNM, FieldIds.MNM_ACCOUNT_AUTO_LIQUIDATE_THRESHOLD, 0, out PRI_dThreshold);
            PRI_sDisableOnAutoLiquidate = oNM.OMgetDataString(FieldIds.MNM_DISABLE_ON_AUTO_LIQUIDATE_FLAG, 0);
            Utils.extractDouble(oNM, FieldIds.MNM_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE, 0, out PRI_dMaxMinAccountBalance);
            Utils.extractDouble(oNM, FieldIds.MNM_AUTO_LIQ_THRESHOLD_CURRENT_VALUE, 0, out PRI_dThresholdCurrentValue);
            Utils.extractInt32(oNM, FieldIds.MNM_AUTO_LIQ_TIME_SSM, 0, 0, out PRI_iTimeSsm);
        }

        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" AutoLiquidateInfo : \n");
            sb.AppendFormat("            auto liquidate : {0}\n", AutoLiquidate);
            sb.AppendFormat("                  criteria : {0}\n", Criteria);
            sb.AppendFormat("                 threshold : {0}\n", Threshold);
            sb.AppendFormat(" disable on auto liquidate : {0}\n", DisableOnAutoLiquidate);
            sb.AppendFormat("   max min account balance : {0}\n", MaxMinAccountBalance);
            sb.AppendFormat("   threshold current value : {0}\n", ThresholdCurrentValue);
            sb.AppendFormat("                  time ssm : {0}\n", TimeSsm);
        }
    }
}
