/*
 * Gathers the integer field ids used to read and write message fields into one static table, plus
 * two predicates that test whether an id falls in the reserved band. The constants are declared in
 * non-decreasing order of value, from MNM_REQUEST at 0 up to MNM_RESERVED_MARGIN at 57950. The
 * band runs from 32000 to 32767, matching MNM_RSVD_MNM_MIN and MNM_RSVD_MNM_MAX. GetBarsRqCb reads
 * fields with the literals 10101 and 10100, which equal MNM_EXCHANGE and MNM_SYMBOL here. The two
 * predicates differ only in how they treat id 0.
 */
using System.Runtime.CompilerServices;

namespace com.prideren.rapi
{
	/// <summary>
	/// Apart from an empty constructor, holds only const ints and static methods, so it keeps no
	/// state. Because the values are const, the compiler copies each one into every use site, so a
	/// changed value takes effect only in code rebuilt against it. Not every value is unique:
	/// MNM_RESPONSE and MNM_RSVD_MNM_MAX are both 32767.
	/// </summary>
	internal class FieldIds
	{
		/// <summary>
		/// IsApiReservedFieldId tests for 0 explicitly, so it counts this id as reserved.
		/// isApiReservedFieldId starts its check at 32000, so it does not. Code that screens out
		/// reserved ids gets a different answer for this constant depending on which method it
		/// calls.
		/// </summary>
		public const int MNM_REQUEST = 0;

		/// <summary>
		/// Ids below 10100 form a low block from 3 to 1379 with wide gaps between them. None falls
		/// in 32000 to 32767, so both reserved-id checks return false for all of them.
		/// </summary>
		public const int MNM_SYMBOL_NAME = 3;

		public const int MNM_TRADE_PRICE = 6;

		public const int MNM_NET_CHANGE = 11;

		public const int MNM_HIGH_PRICE = 12;

		public const int MNM_LOW_PRICE = 13;

		public const int MNM_TRADE_DATE = 16;

		public const int MNM_OPEN_PRICE = 19;

		public const int MNM_CLOSE_TRADE_PRICE = 21;

		public const int MNM_BID_PRICE = 22;

		public const int MNM_ASK_PRICE = 25;

		public const int MNM_BID_SIZE = 30;

		public const int MNM_ASK_SIZE = 31;

		public const int MNM_TRADE_VOLUME = 32;

		public const int MNM_PERCENT_CHANGE = 56;

		public const int MNM_OPEN_INTEREST = 64;

		public const int MNM_STRIKE_PRICE = 66;

		public const int MNM_EXPIRATION_DATE = 67;

		public const int MNM_SETTLEMENT_PRICE = 70;

		public const int MNM_PUT_CALL_INDICATOR = 109;

		public const int MNM_TRADE_SIZE = 178;

		public const int MNM_OPEN_TIME = 285;

		public const int MNM_PRODUCT_CODE = 749;

		public const int MNM_UNDERLYING_SYMBOL = 1026;

		public const int MNM_VWAP = 1379;

		/// <summary>
		/// GetBarsRqCb reads the symbol and exchange with the literals 10100 and 10101 rather than
		/// with MNM_SYMBOL and MNM_EXCHANGE. Changing either value here would therefore not change
		/// what that code reads.
		/// </summary>
		public const int MNM_SYMBOL = 10100;

		public const int MNM_EXCHANGE = 10101;

		public const int MNM_MAX_LIMIT_QUAN = 10105;

		public const int MNM_INSTRUMENT_TYPE = 10116;

		public const int MNM_UPDATE_TYPE = 10121;

		public const int MNM_QUOTE_ID = 10135;

		public const int MNM_QUOTE_MESSAGE_ID = 10137;

		/// <summary>
		/// The 10300 to 10358 ids are named for basket, order, fill and cancel fields, and the
		/// numbers are sparse: 10309, 10310, 10319 and 10320, for example, have no constant.
		/// </summary>
		public const int MNM_BASKET_ID = 10300;

		public const int MNM_WAVE_ID = 10301;

		public const int MNM_ITEM_ID = 10302;

		public const int MNM_STATUS = 10303;

		public const int MNM_UNFILLED_SIZE = 10304;

		public const int MNM_ORDER_ID = 10305;

		public const int MNM_PRICE_TO_FILL = 10306;

		public const int MNM_FILL_PRICE = 10307;

		public const int MNM_FILL_SIZE = 10308;

		public const int MNM_FILL_ID = 10311;

		public const int MNM_CANCELLED_SIZE = 10318;

		public const int MNM_CANCELLED_ID = 10321;

		public const int MNM_AVG_PRICE = 10322;

		public const int MNM_CANCELLED_PENDING_SIZE = 10325;

		public const int MNM_CONFIRMED_SIZE = 10329;

		public const int MNM_CONFIRMED_ID = 10330;

		public const int MNM_POSITION_DISPOSITION = 10333;

		public const int MNM_NOT_CANCELLED_SIZE = 10335;

		public const int MNM_NOT_CANCELLED_ID = 10338;

		public const int MNM_SHORT_LIST_INDICATOR = 10353;

		public const int MNM_LINKED_BASKET_IDS = 10358;

		public const int MNM_DATE = 10615;

		public const int MNM_SOURCE = 10999;

		public const int MNM_SEQUENCE_NUMBER = 12002;

		public const int MNM_TRANSACTION_TYPE = 12003;

		public const int MNM_QUAN_TO_FILL = 12004;

		public const int MNM_ORDER_DURATION = 12005;

		public const int MNM_PRICE_TYPE = 12008;

		public const int MNM_TRADE_ROUTE = 12016;

		public const int MNM_TRADE_EXCHANGE = 12021;

		public const int MNM_QUAN_RELEASE_PENDING = 12027;

		/// <summary>
		/// The MNM_TIME_BAR_ ids run from 19100 to 19118 with holes at 19107, 19108, 19111 and
		/// 19113 to 19115. A walk over the block that adds one each step would reach ids that have
		/// no name here.
		/// </summary>
		public const int MNM_TIME_BAR_MARKER = 19100;

		public const int MNM_TIME_BAR_TRADE_PRICE = 19101;

		public const int MNM_TIME_BAR_TRADE_SIZE = 19102;

		public const int MNM_TIME_BAR_BID_PRICE = 19103;

		public const int MNM_TIME_BAR_BID_SIZE = 19104;

		public const int MNM_TIME_BAR_ASK_PRICE = 19105;

		public const int MNM_TIME_BAR_ASK_SIZE = 19106;

		public const int MNM_TIME_BAR_NUM_TRADES = 19109;

		public const int MNM_TIME_BAR_TRADE_VOLUME = 19110;

		public const int MNM_TIME_BAR_PERIOD = 19112;

		public const int MNM_TIME_BAR_OPEN_INTEREST = 19116;

		public const int MNM_TIME_BAR_BID_VOLUME = 19117;

		public const int MNM_TIME_BAR_ASK_VOLUME = 19118;

		/// <summary>
		/// The 19200 to 19222 block also holds the two MNM_CUSTOM_SESSION_ ids at 19209 and 19210;
		/// only 19207 in that span has no constant.
		/// </summary>
		public const int MNM_DATA_BAR_TYPE = 19200;

		public const int MNM_DATA_BAR_TRADE_PRICE = 19201;

		public const int MNM_DATA_BAR_SSBOE = 19202;

		public const int MNM_DATA_BAR_USECS = 19203;

		public const int MNM_DATA_BAR_NUM_TRADES = 19204;

		public const int MNM_DATA_BAR_TRADE_VOLUME = 19205;

		public const int MNM_DATA_BAR_SPECIFIED_RANGE = 19206;

		public const int MNM_DATA_BAR_SUB_TYPE = 19208;

		public const int MNM_CUSTOM_SESSION_OPEN_SSM = 19209;

		public const int MNM_CUSTOM_SESSION_CLOSE_SSM = 19210;

		public const int MNM_DATA_BAR_SPECIFIED_TICKS = 19211;

		public const int MNM_DATA_BAR_SPECIFIED_VOLUME = 19212;

		public const int MNM_DATA_BAR_BID_VOLUME = 19213;

		public const int MNM_DATA_BAR_ASK_VOLUME = 19214;

		public const int MNM_DATA_BAR_SPECIFIED_SECS = 19215;

		public const int MNM_DATA_BAR_PROFILE_PRICE = 19216;

		public const int MNM_DATA_BAR_PROFILE_VOL = 19217;

		public const int MNM_DATA_BAR_PROFILE_BID_VOL = 19218;

		public const int MNM_DATA_BAR_PROFILE_ASK_VOL = 19219;

		public const int MNM_DATA_BAR_PROFILE_TRADES = 19220;

		public const int MNM_DATA_BAR_PROFILE_BID_TRADES = 19221;

		public const int MNM_DATA_BAR_PROFILE_ASK_TRADES = 19222;

		/// <summary>
		/// These ids, from 20001 up through the 31xxx values that follow, all stay below 32000, so
		/// neither reserved-id check counts any of them.
		/// </summary>
		public const int MNM_REPORT_TYPE = 20001;

		public const int MNM_FIELDS_OF_INTEREST = 20003;

		public const int MNM_TEXT = 20008;

		public const int MNM_HOST_NAME = 20013;

		public const int MNM_REPORT_TEXT = 20028;

		public const int MNM_KEY_OF_INTEREST = 20103;

		public const int MNM_GENERIC_PARAMETER = 24000;

		public const int MNM_APPLICATION_NAME = 30002;

		public const int MNM_PASSWORD = 30004;

		public const int MNM_CLIENT_FACING_API_NAME = 30007;

		public const int MNM_USER = 31003;

		/// <summary>
		/// The auto-liquidate ids run in a row from 31035 to 31041, then skip to 31048 and 31050.
		/// </summary>
		public const int MNM_ACCOUNT_AUTO_LIQUIDATE = 31035;

		public const int MNM_ACCOUNT_AUTO_LIQUIDATE_CRITERIA = 31036;

		public const int MNM_ACCOUNT_AUTO_LIQUIDATE_THRESHOLD = 31037;

		public const int MNM_DISABLE_ON_AUTO_LIQUIDATE_FLAG = 31038;

		public const int MNM_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE = 31039;

		public const int MNM_AUTO_LIQ_THRESHOLD_CURRENT_VALUE = 31040;

		public const int MNM_AUTO_LIQ_TIME_SSM = 31041;

		public const int MNM_AUTO_LIQ_IGNORE_OPEN_PNL_WHEN_TRAILING = 31048;

		public const int MNM_AUTO_LIQ_PEAK_ACCOUNT_BALANCE_SSBOE = 31050;

		public const int MNM_SERVICE_STATE = 31407;

		public const int MNM_VERSION = 31804;

		public const int MNM_CLIENT_FACING_API_VERSION = 31805;

		public const int MNM_COMPONENT_VERSION = 31809;

		/// <summary>
		/// This value and MNM_RSVD_MNM_MAX are the bounds that both reserved-id checks hard-code as
		/// 32000 and 32767. The checks use literals, not these constants, so moving the band means
		/// editing the methods as well as these lines.
		/// </summary>
		public const int MNM_RSVD_MNM_MIN = 32000;

		/// <summary>
		/// MNM_PACK, MNM_FIELD_LIST, MNM_REQUEST_HANDLER_RESPONSE_CODE, MNM_RESPONSE_CODE and
		/// MNM_RESPONSE all lie inside 32000 to 32767, so both checks report them as reserved.
		/// </summary>
		public const int MNM_PACK = 32734;

		public const int MNM_FIELD_LIST = 32762;

		public const int MNM_REQUEST_HANDLER_RESPONSE_CODE = 32764;

		public const int MNM_RESPONSE_CODE = 32766;

		public const int MNM_RESPONSE = 32767;

		/// <summary>
		/// Shares 32767 with MNM_RESPONSE, so a comparison against either name matches the same id.
		/// A switch that lists both as separate case labels fails to compile with a duplicate-label
		/// error.
		/// </summary>
		public const int MNM_RSVD_MNM_MAX = 32767;

		/// <summary>
		/// From 40000 upward every id lies above the reserved band, so neither check treats it as
		/// reserved. These values also no longer fit in a signed 16-bit short, whose maximum of
		/// 32767 is the band's top.
		/// </summary>
		public const int MNM_TP_USR_MAX_COUNT = 40000;

		public const int MNM_TP_CURRENT_SESSION_COUNT = 40001;

		public const int MNM_TP_PEAK_SESSION_COUNT = 40002;

		public const int MNM_HP_USR_MAX_COUNT = 40003;

		public const int MNM_HP_CURRENT_SESSION_COUNT = 40004;

		public const int MNM_HP_PEAK_SESSION_COUNT = 40005;

		public const int MNM_PL_USR_MAX_COUNT = 40006;

		public const int MNM_PL_CURRENT_SESSION_COUNT = 40007;

		public const int MNM_PL_PEAK_SESSION_COUNT = 40008;

		public const int MNM_RP_USR_MAX_COUNT = 40009;

		public const int MNM_RP_CURRENT_SESSION_COUNT = 40010;

		public const int MNM_RP_PEAK_SESSION_COUNT = 40011;

		public const int MNM_OP_USR_MAX_COUNT = 40012;

		public const int MNM_OP_CURRENT_SESSION_COUNT = 40013;

		public const int MNM_OP_PEAK_SESSION_COUNT = 40014;

		public const int MNM_START = 44002;

		public const int MNM_END = 44003;

		public const int MNM_OSPLATFORM = 44020;

		public const int MNM_OSVERSION = 44021;

		public const int MNM_INTERFACE_ADDRESS = 44108;

		public const int MNM_ADDR_STREET_1 = 44511;

		public const int MNM_ADDR_STREET_2 = 44512;

		public const int MNM_ADDR_CITY = 44513;

		public const int MNM_PHONE_RESIDENCE = 44516;

		public const int MNM_PHONE_WORK = 44517;

		public const int MNM_PHONE_MOBILE = 44518;

		public const int MNM_ADDR_ZIP = 44519;

		public const int MNM_PHONE_FAX = 44520;

		public const int MNM_FILE_SIGNATURE = 49074;

		public const int MNM_LIBRARY_SIGNATURE = 49078;

		public const int MNM_EXCH_ORD_ID = 49238;

		public const int MNM_MODIFY_PENDING_SIZE = 49243;

		public const int MNM_MODIFY_ID = 49244;

		public const int MNM_ORDER_MINIMUM_QTY = 49246;

		public const int MNM_TRIGGER_PRICE = 49247;

		public const int MNM_NOT_MODIFIED_SIZE = 49254;

		public const int MNM_NOT_MODIFIED_ID = 49260;

		public const int MNM_COR_SEQUENCE_NUMBER = 49264;

		public const int MNM_TRIGGER_ID = 49266;

		public const int MNM_MODIFIED_SIZE = 49267;

		public const int MNM_COMPLETION_REASON = 49273;

		public const int MNM_VOLUME_PROFILE = 49376;

		/// <summary>
		/// Ids ending in _SSBOE or SECONDS_SINCE_BOE are mostly followed by a _USECS partner one
		/// higher: 50100 and 50101, 50400 and 50401, or 53156 and 53157. MNM_ORDER_RELEASE_USECS
		/// and the _NSECS ids break that pattern.
		/// </summary>
		public const int MNM_SECONDS_SINCE_BOE = 50100;

		public const int MNM_USECS = 50101;

		public const int MNM_EMAIL_ADDR = 50110;

		public const int MNM_ALGORITHM = 50142;

		public const int MNM_SOURCE_SSBOE = 50400;

		public const int MNM_SOURCE_USECS = 50401;

		/// <summary>
		/// MNM_SOURCE_NSECS at 50404 and MNM_JOP_NSECS at 50604 each sit four above their _SSBOE
		/// partner, not one.
		/// </summary>
		public const int MNM_SOURCE_NSECS = 50404;

		public const int MNM_JOP_SSBOE = 50600;

		public const int MNM_JOP_NSECS = 50604;

		public const int MNM_START_INDEX = 53002;

		public const int MNM_FINISH_INDEX = 53003;

		public const int MNM_TRIGGER_PULLED_SSBOE = 53156;

		public const int MNM_TRIGGER_PULLED_USECS = 53157;

		public const int MNM_FIRST_LOGIN_SSBOE = 53160;

		public const int MNM_FIRST_LOGIN_USECS = 53161;

		public const int MNM_USER_CREATION_SSBOE = 53162;

		public const int MNM_USER_CREATION_USECS = 53163;

		public const int MNM_LAST_LOGIN_SSBOE = 53164;

		public const int MNM_LAST_LOGIN_USECS = 53165;

		public const int MNM_ACCOUNT_CREATION_SSBOE = 53171;

		public const int MNM_ACCOUNT_CREATION_USECS = 53172;

		public const int MNM_LOGIN_ATTEMPT_RESULT = 53207;

		public const int MNM_ENTITLEMENT_RESULT = 53208;

		public const int MNM_SETTLEMENT_METHOD = 53294;

		public const int MNM_DEFAULT_COMMISSION = 53368;

		public const int MNM_NET_QTY_IMPLIED = 53378;

		public const int MNM_MARGIN_RESERVED_IMPLIED = 53379;

		public const int MNM_USER_DISABLE_SSBOE = 53398;

		public const int MNM_ENTITLEMENT_FLAG = 53400;

		public const int MNM_AGREEMENT_TITLE = 53406;

		public const int MNM_AGREEMENT_MANDATORY_FLAG = 53410;

		public const int MNM_AGREEMENT_SSBOE_IN_FORCE = 53411;

		public const int MNM_AGREEMENT_PUBLICATION_DATE = 53414;

		public const int MNM_AGREEMENT_STATUS = 53415;

		public const int MNM_AGREEMENT_ENDUSER_ACCEPTANCE_STATUS = 53426;

		public const int MNM_AGREEMENT_ENDUSER_ACCEPTANCE_SSBOE = 53427;

		public const int MNM_MARKET_DATA_USAGE_CAPACITY = 53431;

		public const int MNM_MARKET_DEPTH_SIDE = 53612;

		public const int MNM_MARKET_DEPTH_ORDER_PRIORITY = 53613;

		public const int MNM_VWAP_LONG = 53629;

		public const int MNM_ORDER_BOOK_IMPLICIT_BID_SIZE = 53630;

		public const int MNM_ORDER_BOOK_IMPLICIT_ASK_SIZE = 53631;

		public const int MNM_TICKER_PLANT_EXCH_ORD_ID = 53647;

		public const int MNM_ACCOUNT_NAME = 54002;

		public const int MNM_ACCOUNT_STATUS = 54003;

		public const int MNM_ACCOUNT_ID = 54008;

		public const int MNM_BUY_LIMIT = 54009;

		public const int MNM_FCM_ID = 54013;

		public const int MNM_IB_ID = 54014;

		public const int MNM_LOSS_LIMIT = 54019;

		public const int MNM_USR_MAX_COUNT = 54020;

		public const int MNM_USR_NEW_PASSWORD = 54022;

		public const int MNM_USR_OLD_PASSWORD = 54023;

		public const int MNM_TRADE_CONDITION_PRICE = 54031;

		public const int MNM_TRADE_CONDITION_SIZE = 54032;

		public const int MNM_RAPI_CONTEXT = 54034;

		public const int MNM_SELL_LIMIT = 54035;

		public const int MNM_USER_TYPE = 54036;

		public const int MNM_ORDER_BUY_QTY = 54037;

		public const int MNM_ORDER_SELL_QTY = 54038;

		public const int MNM_FILL_BUY_QTY = 54041;

		public const int MNM_FILL_SELL_QTY = 54042;

		public const int MNM_SESSION_GROUP = 54050;

		public const int MNM_FILL_TYPE = 54054;

		public const int MNM_CLOSING_INDICATOR = 54064;

		public const int MNM_HIGH_PRICE_LIMIT = 54079;

		public const int MNM_LOW_PRICE_LIMIT = 54101;

		public const int MNM_MARKET_MODE = 54106;

		public const int MNM_TOTAL_FILL_SIZE = 54111;

		public const int MNM_TOTAL_UNFILLED_SIZE = 54112;

		public const int MNM_USER_ORIGIN = 54119;

		public const int MNM_ORIGIN = 54120;

		public const int MNM_SETTLEMENT_DATE = 54132;

		public const int MNM_STRATEGY_TYPE = 54139;

		public const int MNM_SETTLEMENT_CURRENCY = 54143;

		public const int MNM_SPREAD_RATIO_COMPONENT = 54156;

		public const int MNM_TICK_SIZE_TYPE = 54167;

		public const int MNM_TICK_SIZE_FIRST_PRICE = 54168;

		public const int MNM_TICK_SIZE_LAST_PRICE = 54169;

		public const int MNM_TICK_SIZE_FP_OPERATOR = 54170;

		public const int MNM_TICK_SIZE_LP_OPERATOR = 54171;

		public const int MNM_TICK_SIZE_COUNT = 54172;

		public const int MNM_MAX_SHOW_QTY = 54190;

		public const int MNM_HIGHEST_BID_PRICE = 54195;

		public const int MNM_LOWEST_ASK_PRICE = 54197;

		public const int MNM_FIRST_NAME = 54216;

		public const int MNM_LAST_NAME = 54217;

		public const int MNM_USER_TARGET = 54220;

		public const int MNM_LAST_TRADING_DATE = 54236;

		public const int MNM_USER_TYPE_TARGET = 54243;

		public const int MNM_LEVEL = 54244;

		public const int MNM_SOURCE_USER_ID = 54247;

		public const int MNM_EXEC_ID = 54251;

		public const int MNM_BUY_QTY = 54260;

		public const int MNM_SELL_QTY = 54261;

		public const int MNM_ORDER_QTY_CONDITION = 54271;

		public const int MNM_OS_USER = 54272;

		/// <summary>
		/// The market-depth ids from 54282 to 54285 run in the order bid price, bid size, ask
		/// price, ask size. The order-book set at 54331 to 54334 follows the same layout.
		/// </summary>
		public const int MNM_MARKET_DEPTH_BID_PRICE = 54282;

		public const int MNM_MARKET_DEPTH_BID_SIZE = 54283;

		public const int MNM_MARKET_DEPTH_ASK_PRICE = 54284;

		public const int MNM_MARKET_DEPTH_ASK_SIZE = 54285;

		public const int MNM_REQUEST_TYPE = 54288;

		public const int MNM_OMNETRADE_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54306;

		public const int MNM_OMNETRADE_CLIENT_RQ_SSBOE = 54307;

		public const int MNM_OMNETRADE_CLIENT_RQ_USECS = 54308;

		public const int MNM_ZENBERIX_GATEWAY_RQ_RCVD_FROM_CLIENT_SSBOE = 54313;

		public const int MNM_ZENBERIX_GATEWAY_RQ_RCVD_FROM_CLIENT_USECS = 54314;

		public const int MNM_ZENBERIX_GATEWAY_RQ_RCVD_FROM_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54315;

		public const int MNM_ZENBERIX_GATEWAY_RP_SENT_TO_CLIENT_SSBOE = 54316;

		public const int MNM_ZENBERIX_GATEWAY_RP_SENT_TO_CLIENT_USECS = 54317;

		public const int MNM_ZENBERIX_GATEWAY_RP_SENT_TO_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54318;

		public const int MNM_EXPIRATION_CCYYMM = 54322;

		public const int MNM_STRATEGY_LEG_SYMBOL = 54326;

		public const int MNM_ORDER_BOOK_BID_PRICE = 54331;

		public const int MNM_ORDER_BOOK_BID_SIZE = 54332;

		public const int MNM_ORDER_BOOK_ASK_PRICE = 54333;

		public const int MNM_ORDER_BOOK_ASK_SIZE = 54334;

		public const int MNM_LOGOUT_MESSAGE = 54342;

		public const int MNM_OMNETRADE_CLIENT_USER_MSG = 54347;

		public const int MNM_NUMBER_OF_LEGS = 54351;

		public const int MNM_EXPIRATION_TIME = 54373;

		public const int MNM_TRADE_CONDITION = 54377;

		public const int MNM_SYMBOL_CURRENCY = 54382;

		public const int MNM_ACCOUNT_CURRENCY = 54383;

		public const int MNM_FPRICE_TO_QPRICE = 54384;

		public const int MNM_QPRICE_TO_FPRICE = 54385;

		public const int MNM_MIN_QPRICE_CHANGE = 54386;

		public const int MNM_MIN_FPRICE_CHANGE = 54387;

		public const int MNM_SINGLE_POINT_VALUE = 54389;

		public const int MNM_STRIKE_FPRICE_TO_QPRICE = 54393;

		/// <summary>
		/// The six _NO_OF_ORDERS ids take 54399 to 54404 in a row: order book bid then ask, market
		/// depth bid then ask, then plain bid and ask.
		/// </summary>
		public const int MNM_ORDER_BOOK_BID_NO_OF_ORDERS = 54399;

		public const int MNM_ORDER_BOOK_ASK_NO_OF_ORDERS = 54400;

		public const int MNM_MARKET_DEPTH_BID_NO_OF_ORDERS = 54401;

		public const int MNM_MARKET_DEPTH_ASK_NO_OF_ORDERS = 54402;

		public const int MNM_BID_NO_OF_ORDERS = 54403;

		public const int MNM_ASK_NO_OF_ORDERS = 54404;

		public const int MNM_MARKET_DEPTH_PRICE = 54405;

		public const int MNM_MARKET_DEPTH_SIZE = 54406;

		/// <summary>
		/// The market-depth implicit sizes are 54412 for bid and 54415 for ask, three apart, unlike
		/// the order-book implicit pair at 53630 and 53631.
		/// </summary>
		public const int MNM_MARKET_DEPTH_IMPLICIT_BID_SIZE = 54412;

		public const int MNM_MARKET_DEPTH_IMPLICIT_ASK_SIZE = 54415;

		public const int MNM_AVG_OPEN_FILL_PRICE = 54434;

		public const int MNM_TRIGGER_SYMBOL = 54451;

		public const int MNM_TRIGGER_EXCHANGE = 54452;

		public const int MNM_TRIGGER_CONDITION = 54453;

		public const int MNM_COMPARE_FIELD = 54454;

		public const int MNM_TARGET_TICKS = 54456;

		public const int MNM_TARGET_QUANTITY = 54457;

		public const int MNM_STOP_TICKS = 54458;

		public const int MNM_STOP_QUANTITY = 54459;

		public const int MNM_TARGET_QUANTITY_RELEASED = 54460;

		public const int MNM_STRATEGY_LEG_PRODUCT_CODE = 54462;

		public const int MNM_STRATEGY_LEG_INSTRUMENT_TYPE = 54463;

		public const int MNM_STOP_QUANTITY_RELEASED = 54466;

		public const int MNM_ORDER_OPERATION_TYPE = 54482;

		public const int MNM_ORDER_RELEASE_SSBOE = 54487;

		public const int MNM_TTC_SECS = 54488;

		public const int MNM_ORDER_RELEASE_COMMAND = 54490;

		public const int MNM_ORIGINAL_BASKET_ID = 54497;

		public const int MNM_INTERVAL = 54500;

		public const int MNM_OPENING_INDICATOR = 54522;

		public const int MNM_STRATEGY_LEG_EXCHANGE = 54546;

		/// <summary>
		/// This id is 62 above MNM_ORDER_RELEASE_SSBOE at 54487, unlike the adjacent pairs. Each
		/// half must be named by its own constant rather than derived from the other.
		/// </summary>
		public const int MNM_ORDER_RELEASE_USECS = 54549;

		public const int MNM_TRADING_VENUE = 54569;

		public const int MNM_TRADE_LIQUIDITY_INDICATOR = 54572;

		public const int MNM_BROKER_DEALER = 54612;

		public const int MNM_TOTAL_AVAILABLE_QTY = 54613;

		public const int MNM_TOTAL_USED_QTY = 54614;

		public const int MNM_WINDOW_NAME = 54629;

		public const int MNM_SETTLEMENT_PRICE_TYPE = 54637;

		public const int MNM_ZENBERIX_GATEWAY_ELSE_SENT_TO_CLIENT_SSBOE = 54638;

		public const int MNM_ZENBERIX_GATEWAY_ELSE_SENT_TO_CLIENT_USECS = 54639;

		public const int MNM_ZENBERIX_GATEWAY_ELSE_SENT_TO_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54640;

		public const int MNM_AGGRESSOR_EXCH_ORD_ID = 54641;

		public const int MNM_ORIGINATOR_WINDOW_NAME = 54671;

		public const int MNM_STRATEGY_LEG_SESSION_GROUP = 54687;

		public const int MNM_DEFAULT_ROUTE = 54689;

		public const int MNM_OPENING_INDICATOR_VOLUME = 54697;

		public const int MNM_TRADING_ALGORITHM = 54698;

		public const int MNM_MANUAL_OR_AUTO = 54710;

		public const int MNM_COUNTRY_CODE = 54712;

		public const int MNM_STATE_CODE = 54713;

		public const int MNM_VOLUME_BOUGHT = 54715;

		public const int MNM_VOLUME_SOLD = 54716;

		public const int MNM_ORIG_PRICE_TYPE = 54770;

		public const int MNM_CLOSE_MID_PRICE = 54776;

		public const int MNM_CLOSE_MID_PRICE_DATE = 54777;

		public const int MNM_MID_PRICE_NET_CHANGE = 54779;

		public const int MNM_MID_PRICE_PERCENT_CHANGE = 54780;

		public const int MNM_MAX_PRICE_VARIATION = 54794;

		public const int MNM_REMARKS = 54806;

		public const int MNM_CAP_PRICE = 54810;

		public const int MNM_FLOOR_PRICE = 54811;

		public const int MNM_PERIOD_CODE = 54813;

		public const int MNM_STRIKE_OPERATOR = 54815;

		public const int MNM_OPEN_MID_PRICE = 54823;

		public const int MNM_HIGH_MID_PRICE = 54824;

		public const int MNM_LOW_MID_PRICE = 54825;

		public const int MNM_LAST_MID_PRICE = 54826;

		public const int MNM_BINARY_CONTRACT_TYPE = 54827;

		public const int MNM_HALT_REASON = 54838;

		public const int MNM_SEC_TRADING_EVENT = 54839;

		public const int MNM_IS_TRADABLE = 54844;

		public const int MNM_MARKET_ON_REJECT = 54856;

		public const int MNM_STOP_MARKET_ON_REJECT = 54857;

		public const int MNM_BID_IMPLICIT_SIZE = 54867;

		public const int MNM_ASK_IMPLICIT_SIZE = 54868;

		public const int MNM_PREVIOUS_MARKET_DEPTH_PRICE = 54906;

		public const int MNM_LEAN_PRICE = 54909;

		public const int MNM_FIRST_NOTICE_DATE = 54932;

		public const int MNM_LAST_NOTICE_DATE = 54933;

		public const int MNM_FSIZE_TO_QSIZE = 54940;

		public const int MNM_MIN_FSIZE_CHANGE = 54950;

		public const int MNM_FIRST_DELIVERY_DATE = 54994;

		public const int MNM_LAST_DELIVERY_DATE = 54995;

		public const int MNM_FIRST_TRADING_DATE = 54996;

		public const int MNM_FIRST_POSITION_DATE = 54997;

		public const int MNM_LAST_POSITION_DATE = 54998;

		public const int MNM_PROJECTED_SETTLEMENT_PRICE = 55005;

		public const int MNM_OPEN_POSITION_PNL = 56961;

		public const int MNM_CLOSED_POSITION_PNL = 56963;

		public const int MNM_MINIMUM_ACCOUNT_BALANCE = 56968;

		public const int MNM_COMMISSION_FILL_RATE = 56969;

		public const int MNM_ACCOUNT_BALANCE = 56970;

		public const int MNM_CASH_ON_HAND = 56971;

		public const int MNM_CHECK_MIN_ACCT_BALANCE = 56972;

		public const int MNM_USER_STATUS = 56975;

		public const int MNM_MIN_MARGIN_BALANCE = 56976;

		public const int MNM_MARGIN_BALANCE = 56977;

		public const int MNM_VOLUME_AT_PRICE = 56980;

		public const int MNM_EXCESS_BUY_MARGIN = 56991;

		public const int MNM_EXCESS_SELL_MARGIN = 56992;

		public const int MNM_OMNIBUS_ACCOUNT = 57002;

		public const int MNM_BUY_MARGIN_RATE = 57003;

		public const int MNM_SELL_MARGIN_RATE = 57004;

		public const int MNM_RESERVED_BUYING_POWER = 57013;

		public const int MNM_USED_BUYING_POWER = 57014;

		public const int MNM_AVAILABLE_BUYING_POWER = 57015;

		public const int MNM_UNIT_OF_MEASURE = 57023;

		public const int MNM_UNIT_OF_MEASURE_QTY = 57024;

		public const int MNM_BRACKET_TRAILING_FIELD_ID = 57062;

		public const int MNM_TRAILING_TICKS = 57064;

		public const int MNM_TRAILING_FIELD_ID = 57065;

		public const int MNM_CANCEL_RELEASE_SSBOE = 57085;

		public const int MNM_CANCEL_RELEASE_USECS = 57086;

		public const int MNM_BRACKET_TYPE = 57087;

		public const int MNM_TRADING_SYMBOL = 57095;

		public const int MNM_TRADING_EXCHANGE = 57096;

		public const int MNM_ORDER_RELEASE_CONDITION = 57099;

		/// <summary>
		/// The order-book ids pair 57100 with 57102 on the ask side and 57101 with 57103 on the bid
		/// side, so each _SECS id is two below its _USECS partner.
		/// </summary>
		public const int MNM_ORDER_BOOK_ASK_SECS = 57100;

		public const int MNM_ORDER_BOOK_BID_SECS = 57101;

		public const int MNM_ORDER_BOOK_ASK_USECS = 57102;

		public const int MNM_ORDER_BOOK_BID_USECS = 57103;

		public const int MNM_ORDER_RELEASE_CONDITION_TEXT = 57104;

		public const int MNM_TRAILING_STOP_TRIGGER_TICKS = 57124;

		public const int MNM_MARKET_ORDER_AFTER_SECS = 57128;

		public const int MNM_MARKET_AT_SSBOE = 57133;

		public const int MNM_MARKET_AT_USECS = 57134;

		public const int MNM_TARGET_MARKET_AT_SSBOE = 57145;

		public const int MNM_TARGET_MARKET_AT_USECS = 57146;

		public const int MNM_STOP_MARKET_AT_SSBOE = 57147;

		public const int MNM_STOP_MARKET_AT_USECS = 57148;

		public const int MNM_TARGET_MARKET_ORDER_AFTER_SECS = 57149;

		public const int MNM_MARKET_ORDER_IF_TOUCHED = 57150;

		public const int MNM_TARGET_MARKET_ORDER_IF_TOUCHED = 57151;

		public const int MNM_REPLACEMENT_ORDER_TO_FOLLOW = 57152;

		public const int MNM_BREAK_EVEN_TICKS = 57170;

		public const int MNM_BREAK_EVEN_FIELD_ID = 57171;

		public const int MNM_BREAK_EVEN_TRIGGER_TICKS = 57172;

		/// <summary>
		/// At 57608 this sits far from the other market-depth ids, which lie in the 54282 to 54415
		/// span.
		/// </summary>
		public const int MNM_MARKET_DEPTH_UPDATE_TYPE = 57608;

		public const int MNM_INDICATOR = 57703;

		public const int MNM_INDICATOR_SSBOE = 57704;

		/// <summary>
		/// At 57950 this is the highest id in the table, so a new id with a larger value goes after
		/// this line to keep the ascending order.
		/// </summary>
		public const int MNM_RESERVED_MARGIN = 57950;

		/// <summary>
		/// Returns true for 0 and for every id from 32000 through 32767 inclusive. For example, 0,
		/// 32000 and 32767 give true, while 31999, 32768 and 40000 give false. A negative id fails
		/// the range test and is not 0, so it returns false.
		/// </summary>
		public static bool IsApiReservedFieldId(int iFieldId)
		{
			// The || makes 0 a separate match outside the band, which is why MNM_REQUEST counts as
			// reserved here; the band test alone would reject it.
			if ((iFieldId >= 32000 && iFieldId <= 32767) || iFieldId == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The constructor does no work, and an instance gains nothing, since every member is const
		/// or static.
		/// </summary>
		public FieldIds()
		{
		}

		/// <summary>
		/// Runs the same band test as IsApiReservedFieldId but without the zero case, so
		/// isApiReservedFieldId(0) is false while IsApiReservedFieldId(0) is true; every other int
		/// gets the same answer from both. The two names differ only in the case of their first
		/// letter, which C# treats as distinct methods.
		/// </summary>
		public static bool isApiReservedFieldId(int iFieldId)
		{
			return iFieldId >= 32000 && iFieldId <= 32767;
		}
	}
}
