using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary> Constants - the names, field ids and codes of the rapi layer (the stand-in servers use the same). </summary>
    internal static class Constants
    {
        /* identity */
        public const string RAPI_NAME = "rapiplus";
        public const string RAPI_VERSION = "11.3.0.0";
        public const string RENGINE_NAME = "rapi_rengine";                  /* key of the REngine in the verse object store */
        public const string DEFAULT_ENVIRONMENT_KEY = OMMisc.DEF_ENV_KEY;

        /* request names (field 0 of a request) */
        public const string LOGIN_RQ = "login";
        public const string LOGIN_INFO_RQ = "login_info";
        public const string PING_RQ = "ping";
        public const string PRICE_REF_DATA_RQ = "price_ref_data";
        public const string TICK_SIZE_TABLE_RQ = "tick_size_table";
        public const string AUX_REF_DATA_RQ = "aux_ref_data";
        public const string GET_VOLUME_AT_PRICE_RQ = "get_volume_at_price";
        public const string GET_POSITION_IN_QUEUE_INFO_RQ = "get_position_in_queue_info";
        public const string IS_THERE_AN_AGGREGATOR_RQ = "is_there_an_aggregator";
        public const string MRV_REF_DATA_RQ = "mrv";                         /* same name as the image request of a subscription */
        public const string MRV_BINARY_CONTRACT_RQ = "mrv_binary_contract";
        public const string MRV_BINARY_CONTRACT_STK_RQ = "mrv_binary_contract_stk";
        public const string MRV_EQUITY_OPTION_STRATEGY_RQ = "mrv_equity_option_strategy";
        public const string MRV_OPTION_RQ = "mrv_option";
        public const string MRV_OPTION_STK_RQ = "mrv_option_stk";
        public const string MRV_STRATEGY_STK_RQ = "mrv_strategy_stk";
        public const string MRV_STRATEGY_EX_RQ = "mrv_strategy_ex";
        public const string MRV_UNDERLYING_RQ = "mrv_underlying";
        public const string MRV_UNDERLYING_STK_RQ = "mrv_underlying_stk";
        public const string SELECT_ONCNI_RQ = "select_oncni";
        public const string RMS_CALC_PNL_RQ = "rms_calc_pnl";
        public const string ROTH_TRADE_RQ = "roth_trade";
        public const string LIST_ACCEPTED_AGREEMENTS_RQ = "list_accepted_agreements";
        public const string LIST_UNACCEPTED_AGREEMENTS_RQ = "list_unaccepted_agreements";
        public const string CANCEL_ORDER_RQ = "cancel_order";
        public const string MODIFY_ORDER_RQ = "modify_order";
        public const string SUBMIT_ORDER_LIST_RQ = "submit_order_list";
        public const string LIST_ACCOUNTS_RQ = "list_accounts";
        public const string EXIT_POSITION_RQ = "exit_position";
        public const string SUBMIT_QUOTE_LIST_RQ = "submit_quote_list";
        public const string CANCEL_QUOTE_LIST_RQ = "cancel_quote_list";

        /* bar requests */
        public const string GET_DAILY_BARS = "get_daily_bars";
        public const string GET_WEEKLY_BARS = "get_weekly_bars";
        public const string GET_MINUTE_BARS = "get_minute_bars";
        public const string GET_MINUTE_BARS_TICK = "get_minute_bars_tick";
        public const string GET_AGG_MINUTE_BARS = "get_agg_minute_bars";
        public const string GET_SECOND_BARS = "get_second_bars";
        public const string GET_AGG_SECOND_BARS = "get_agg_second_bars";
        public const string GET_RANGE_BARS = "get_range_bars";
        public const string GET_TICK_BARS = "get_tick_bars";
        public const string GET_VOLUME_BARS = "get_volume_bars";
        public const string GET_SINGLE_TICKS = "get_single_ticks";
        public const string GET_CUSTOM_RANGE_BARS = "get_custom_range_bars";
        public const string GET_CUSTOM_TICK_BARS = "get_custom_tick_bars";
        public const string GET_CUSTOM_VOLUME_BARS = "get_custom_volume_bars";
        public const string PUBLISH_AGG_MINUTE_BARS = "publish_agg_minute_bars";
        public const string PUBLISH_AGG_SECOND_BARS = "publish_agg_second_bars";
        public const string PUBLISH_RANGE_BARS = "publish_range_bars";
        public const string PUBLISH_TICK_BARS = "publish_tick_bars";
        public const string PUBLISH_VOLUME_BARS = "publish_volume_bars";
        public const string PUBLISH_CUSTOM_RANGE_BARS = "publish_custom_range_bars";
        public const string PUBLISH_CUSTOM_TICK_BARS = "publish_custom_tick_bars";
        public const string PUBLISH_CUSTOM_VOLUME_BARS = "publish_custom_volume_bars";
        public const string UNPUBLISH_RANGE_BARS = "unpublish_range_bars";
        public const string UNPUBLISH_TICK_BARS = "unpublish_tick_bars";
        public const string UNPUBLISH_VOLUME_BARS = "unpublish_volume_bars";
        public const string UNPUBLISH_CUSTOM_RANGE_BARS = "unpublish_custom_range_bars";
        public const string UNPUBLISH_CUSTOM_TICK_BARS = "unpublish_custom_tick_bars";
        public const string UNPUBLISH_CUSTOM_VOLUME_BARS = "unpublish_custom_volume_bars";

        /* bar values (fields 19200 bar type, 19208 sub type, 19112 period, 20001 options) */
        public const string BAR_TYPE_RANGE = "range";
        public const string BAR_TYPE_TICK = "tick";
        public const string BAR_TYPE_VOLUME = "volume";
        public const string BAR_TYPE_SECOND = "second";
        public const string BAR_TYPE_MINUTE = "minute";
        public const string BAR_TYPE_DAILY = "daily";
        public const string BAR_TYPE_WEEKLY = "weekly";
        public const string GET_SINGLE_TICKS_BAR_TYPE = "single_tick";
        public const string BAR_SUB_TYPE_REGULAR = "regular";
        public const string BAR_SUB_TYPE_CUSTOM = "custom";
        public const string DAILY_TIME_BAR_PERIOD = "daily";
        public const string WEEKLY_TIME_BAR_PERIOD = "weekly";
        public const string SUPPRESS_EMPTY_BARS = "suppress_empty_bars";

        /* field ids */
        public const int MESSAGE_TEMPLATE_ID = 0;
        public const int TEXT = 20008;
        public const int TR_TAG_RP_CODE = 32764;                              /* rp code of a reply: absent, "" or "0" = ok */
        public const int AMM_RP_CODE = 32764;
        public const int TR_TAG_EXCHANGE = 10101;
        public const int TR_TAG_SYMBOL = 10100;
        public const int TR_TAG_EXCHANGE_2 = 54452;
        public const int TR_TAG_SYMBOL_2 = 54451;
        public const int TR_TAG_LOW_PRICE = 13;
        public const int TR_TAG_LOW_ASK_PRICE = 54197;
        public const int TR_TAG_TS_SSBOE = 50100;
        public const int TR_TAG_TS_USECS = 50101;
        public const int TR_TAG_USER_TYPE = 54036;
        public const int TR_TAG_FCM_ID = 54013;
        public const int TR_TAG_IB_ID = 54014;
        public const int TR_TAG_BASKET_ID = 10300;
        public const int TR_TAG_LINE_STATUS = 10303;
        public const int TR_TAG_LOCUSID_NBR = 49238;

        /* price ids (trailing stops) */
        public const int PRICE_ID_TRADE = 6;
        public const int PRICE_ID_BEST_BID = 22;
        public const int PRICE_ID_BEST_ASK = 25;

        /* codes */
        public const int ADAPTER_RP_CODE_DEFAULT = OMErrors.OM_FAILED;
        public const int INVALID_PRICE_REF_DATA_MSG = 23;                     /* price ref data not there yet */
        public const int RQ_PROCESSING_FAILED = 31;                           /* price ref data there but unusable */
        public const int UNABLE_TO_DO_OPERATION = 8;
        public const int LOGOUT_WHILE_SESSION_MANAGEMENT_INITIATING = 9;
        public const int UNABLE_TO_LOGOUT = 10;
        public const int MSG_SENT_BEFORE_SESSION_UP = 11;

        /* user, account, order, line and report values */
        public const string USER_TYPE_TRADER = "trader";
        public const string USER_TYPE_IB = "ib";
        public const string USER_TYPE_FCM = "fcm";
        public const string ACCOUNT_STATUS_ACTIVE = "active";
        public const string ORDER_TYPE_LIMIT = "limit";
        public const string ORDER_TYPE_MARKET = "market";
        public const string ORDER_TYPE_STOP_LIMIT = "stop_limit";
        public const string ORDER_TYPE_STOP_MARKET = "stop_market";
        public const string ORDER_TYPE_LMT_IF_TOUCHED = "limit_if_touched";
        public const string ORDER_TYPE_MKT_IF_TOUCHED = "market_if_touched";
        public const string BRACKET_TYPE_STOP_ONLY = "stop_only";
        public const string BRACKET_TYPE_STOP_ONLY_STATIC = "stop_only_static";
        public const string BRACKET_TYPE_TARGET_ONLY = "target_only";
        public const string BRACKET_TYPE_TARGET_ONLY_STATIC = "target_only_static";
        public const string BRACKET_TYPE_TARGET_AND_STOP = "target_and_stop";
        public const string BRACKET_TYPE_TARGET_AND_STOP_STATIC = "target_and_stop_static";
        public const string LINE_STATUS_COMPLETE = "complete";
        public const string LINE_STATUS_MODIFY_FAILED = "modify_failed";
        public const string LINE_STATUS_CANCEL_FAILED = "cancel_failed";
        public const string COMPLETION_REASON_FAILURE = "failure";
        public const string REPORT_TYPE_STATUS = "status";
        public const string REPORT_TYPE_FILL = "fill";
        public const string REPORT_TYPE_CANCEL = "cancel";
        public const string REPORT_TYPE_MODIFY = "modify";
        public const string REPORT_TYPE_REJECT = "reject";
        public const string REPORT_TYPE_NOT_CNCLLD = "not_cancelled";
        public const string REPORT_TYPE_NOT_MODIFIED = "not_modified";
        public const string REPORT_TYPE_TRIGGER = "trigger";
        public const string REPORT_TYPE_TRIGGER_PULLED = "trigger_pulled";
        public const string REPORT_TYPE_BUST = "bust";
        public const string REPORT_TYPE_TRADE_CORRECT = "trade_correct";
        public const string REPORT_TYPE_SOD = "sod";
        public const string REPORT_TYPE_SOD_MODIFY = "sod_modify";
        public const string REPORT_TYPE_COMMISSION = "commission";
        public const string REPORT_TYPE_FAILURE = "failure";
    }
}
