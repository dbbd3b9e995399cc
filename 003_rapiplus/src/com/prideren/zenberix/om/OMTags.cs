/*
 * Holds constants shared across the om namespace: open modes, token flags, timeouts, buffer sizes,
 * thread priorities, environment variable keys, time format codes and field ids. Many of them are
 * aliases of others, such as INPUT equal to INPUT_TAG (1) or OM_AUTH_FLAG_NONE equal to
 * DO_NOT_AUTHENTICATE (9), so changing a base value moves every alias with it. Some values are
 * taken from OMStatus and follow that class. The static fields that are not const (priorities,
 * auth bytes, process and user names) can be reassigned at run time, and any change is seen by the
 * whole process.
 */
using System;
using System.Threading;
namespace com.prideren.zenberix.om
{
	/// <summary> Tags for zenberix objects.
	/// 
	/// </summary>
	/// <see cref="OMDate">
	/// </see>
	/// <see cref="OMName">
	/// </see>
	/// <see cref="OMNM">
	/// </see>
	/// <see cref="OMQueue">
	/// </see>
	/// <see cref="OMQueueClient">
	/// </see>
	/// <see cref="OMQueueEventCollection">
	/// </see>
	/// <see cref="OMQueueEventPacket">
	/// </see>
    /// <see cref="OMQueueMessage">
    /// </see>
    internal class OMTags
    {
        // open and close modes
        public const int INPUT_TAG = 1;
        public const int OUTPUT_TAG = 2;
        /// <summary>
        /// The value 3 equals the bitwise OR of INPUT_TAG and OUTPUT_TAG (1 | 2).
        /// </summary>
        public const int IN_OUT_TAG = 3;

        // token level tags
        public const int DO_NOT_COPY = 5;
        /// <summary>
        /// Of these four authentication values, only 7, 8 and 9 get aliases further down, in the
        /// OM_AUTH_FLAG_* constants.
        /// </summary>
        public const int AUTHENTICATE = 6;
        public const int AUTHENTICATE_BY_NAME = 7;
        public const int AUTHENTICATE_BY_NAME_OR_ADDR = 8;
        public const int DO_NOT_AUTHENTICATE = 9;
        public const int BLOCKING = 10;
        public const int NON_BLOCKING = 11;
        public const int LOG_FILE_TYPE = 12;
        public const int LOG_NET_TYPE = 13;
        public const int RAW_TYPE = 14;
        /// <summary>
        /// The four *_TYPE values from LOG_FILE_TYPE to ENCODED_TYPE take the consecutive numbers
        /// 12 to 16, so a new type inserted among them would clash with the protocol tags that
        /// follow.
        /// </summary>
        public const int OMNM_TYPE = 15;
        public const int ENCODED_TYPE = 16;
        public const int OS_PROTOCOL = 17;
        public const int HTTP_TNL_PROTOCOL = 18;
        public const int CANCELLED = 19;
        public const int SUSPENDED = 20;

        // mml constants
        public const int LOCK_WAIT_TIME = 30 * 1000;           // 30 sec

        // API constants
        public const int DEFAULT_BUFFER_SIZE = 8 * 1024;
        /// <summary>
        /// 0xFFFF is 65535, the top of the unsigned 16-bit range.
        /// </summary>
        public const int OMNM_DELETED_FIELD = 0xFFFF;

        // general constants
        public const int PRINT_RADIX = 6;

        // default connect cycles and delay
        public const int DEFAULT_CONNECT_CYCLES = 3;
        /// <summary>
        /// Both values are in seconds and stored as doubles, so code that needs milliseconds must
        /// scale them, for example 1.0 becomes 1000.
        /// </summary>
        public const double DEFAULT_CYCLE_DELAY = 1.0;	// secs
        public const double DEFAULT_READ_TIMEOUT = 4.0;	// secs

        // thread priorities
        public static ThreadPriority REAPER_PRIORITY = ThreadPriority.Highest;
        /// <summary>
        /// These are static but not readonly, so any code can reassign a priority, and threads
        /// created afterwards pick up the new value.
        /// </summary>
        public static ThreadPriority CONNECTOR_PRIORITY = ThreadPriority.Highest;
        public static ThreadPriority CALLOUT_PRIORITY = ThreadPriority.Highest;
        public static ThreadPriority ADMIN_PRIORITY = ThreadPriority.AboveNormal;
        public static ThreadPriority SERVER_PRIORITY = ThreadPriority.Normal;
        public static ThreadPriority DEFAULT_PRIORITY = ThreadPriority.BelowNormal;

        // message packages prefix
        public const String PACKAGE_PREFIX = "com.prideren.zenberix";

        // authentication bytes
        public static byte[] AUTH_REQUEST = new byte[] { ((byte)'R'), ((byte)'U') };
        /// <summary>
        /// Each reply is a two-byte array held in a static field, so a caller that writes into an
        /// element changes it for every later user.
        /// </summary>
        public static byte[] AUTH_REPLY_YES = new byte[] { ((byte)'I'), ((byte)'M') };
        public static byte[] AUTH_REPLY_NO = new byte[] { ((byte)'N'), ((byte)'O') };

        // multi-language related constants
        public const String DEFAULT_LANGUAGE = "english";
        /// <summary>
        /// These sentinel strings stand for an unknown language or object.
        /// </summary>
        public const String NO_LANGUAGE = "no_known_language";
        public const String NO_KNOWN_OBJECT = "no_known_object";

        /* logger related constants */
        public const String LOG_FILE_TYPE_STRING = "log_file";
        /// <summary>
        /// These are the string forms of the numeric LOG_FILE_TYPE (12) and LOG_NET_TYPE (13) tags.
        /// </summary>
        public const String LOG_NET_TYPE_STRING = "log_net";

        /* ZENBERIX types */
        public const String TIMER_STRING = "timer";
        /// <summary>
        /// These are lowercase type names used as text identifiers. They are separate from the
        /// numeric tags above.
        /// </summary>
        public const String QUEUE_STRING = "queue";
        public const String EXT_STRING = "external";
        public const String CONNECTOR_STRING = "connector";
        public const String BROADCAST_CONNECTOR_STRING = "broadcast_connector";
        public const String IO_STRING = "io";
        public const String CLIENT_STRING = "client";
        public const String SERVER_STRING = "server";
        public const String INPUT_FILE_STRING = "input_file";
        public const String OUTPUT_FILE_STRING = "output_file";
        public const String BROADCAST_CLIENT_STRING = "broadcast_client";
        public const String BROADCAST_SERVER_STRING = "broadcast_server";
        public const String BROADCAST_OUTPUT_FILE_STRING = "broadcast_output_file";

        /* envvar keys */
        public const String LIC_SRVR_ADDR = "MML_LIC_SRVR_ADDR";
        /// <summary>
        /// Each string is the name of an environment variable, not its value. The names share the
        /// MML_ prefix.
        /// </summary>
        public const String DMN_SRVR_ADDR = "MML_DMN_SRVR_ADDR";
        public const String LOC_BROK_ADDR = "MML_LOC_BROK_ADDR";
        public const String LOGGER_ADDR = "MML_LOGGER_ADDR";
        public const String DOMAIN_NAME = "MML_DOMAIN_NAME";
        public const String UNIQUE_NAME = "MML_UNIQUE_NAME";
        public const String LOG_TYPE = "MML_LOG_TYPE";
        public const String LOG_FILE = "MML_LOG_FILE";
        public const String LOG_FILE_DIR = "MML_LOG_FILE_DIR";
        public const String CNNCT_CYCLES = "MML_LIC_CONNECT_CYCLES";
        public const String CYCLE_DELAY = "MML_LIC_CYCLE_DELAY";
        public const String READ_TIMEOUT = "MML_LIC_READ_TIMEOUT";
        public const String INPUT_BUFFER_SIZE = "MML_INIT_INBUF_SIZE";
        public const String OUTPUT_BUFFER_SIZE = "MML_INIT_OUTBUF_SIZE";
        public const String REP_PROXY_ADDR = "MML_REP_PROXY_ADDR";
        public const String SSL_CERT_FILE = "MML_SSL_CLNT_CERT_FILE";
        public const String SSL_CERT_NAME = "MML_SSL_CERT_NAME";
        public const String LBI_MODE = "MML_LBI_MODE";
        public const String LBI_TIMEOUT = "MML_LBI_TIMEOUT";
        public const String DV_CNNCT_TIMEOUT = "MML_DV_OPEN_TIMEOUT";
        public const String STDOUT_FILE = "MML_STDOUT_FILE";
        public const String MAX_TRACE_LINES = "MML_MAX_TRACE_LINES";
        public const String MAX_TRACE_BYTES = "MML_MAX_TRACE_BYTES";
        public const String LOG_ACTION = "MML_LOG_ACTION";

        /* version ID  */
        public const String VERSION_NUMBER = "19.6.0.1";

        /* proc ID */
        public const String DEFAULT_PROC_ID = "-1";

        /* process name */
        public static String DEFAULT_PROC_NAME = "ZenberixVerse.NET" + VERSION_NUMBER + "_Proc";
        /// <summary>
        /// Both names are built once at type initialization by joining the process category text
        /// with VERSION_NUMBER. A later change to VERSION_NUMBER shows up only after recompiling.
        /// </summary>
        public static String DEFAULT_USER_NAME = "ZenberixVerse.NET" + VERSION_NUMBER + "_User";

        /* process category */
        public const String DEFAULT_PROCESS_CATEGORY = "ZenberixVerse.NET";

        // pages encyclopaedia file
        public const String DEF_PAGES_ENC = "pages_encyclopaedia";

        /// <summary>
        /// These codes run from 1 to 9, the same range as the FMT_DATE_* and FMT_ZULU_* codes on
        /// the next line, so a bare number cannot tell the two sets apart.
        /// </summary>
        public const int FMT_TIME_CCYYMMDD_DISPLAY      = 0x0001;
        public const int FMT_TIME_CCYYMMDD              = 0x0002;
        public const int FMT_TIME_HHMMSS_DISPLAY        = 0x0003;
        public const int FMT_TIME_HHMMSS                = 0x0004;
        public const int FMT_TIME_CCYYMMDD_GMT          = 0x0005;
        public const int FMT_TIME_HHMMSS_GMT            = 0x0006;
        public const int FMT_TIME_SECONDS_SINCE_BOE     = 0x0007;
        public const int FMT_TIME_FULL_DATE             = 0x0008;
        public const int FMT_TIME_FULL_DATE_GMT         = 0x0009;

        // OMMisc.OMgetFmtTime formats, io directions, devices, rendezvous signals, auth flags
        public const int FMT_DATE_Y_M_D = 1, FMT_DATE_Y_M_D_COMPACT = 2, FMT_TIME_H_M_S = 3, FMT_TIME_H_M_S_COMPACT = 4, FMT_ZULU_Y_M_D = 5, FMT_ZULU_H_M_S = 6, FMT_ZULU_TIME_MILLIS = 7, FMT_TIME_ASC_WITH_DATE = 8, FMT_TIME_ZULU_ASC_WITH_DATE = 9;
        /// <summary>
        /// INPUT, OUTPUT and INPUT_OUTPUT are plain aliases with the values 1, 2 and 3.
        /// </summary>
        public const int INPUT = INPUT_TAG, OUTPUT = OUTPUT_TAG, INPUT_OUTPUT = IN_OUT_TAG;
        /// <summary>
        /// IN_WORLD takes its value from OMStatus. QUEUE_DEVICE and OUT_READY are literals.
        /// </summary>
        public const int QUEUE_DEVICE = 4, IN_WORLD = OMStatus.DEVICE_STATE_ANY, OUT_READY = 6;
        /// <summary>
        /// Each device state takes its value from an OMStatus constant, so comparing a state with
        /// OMStatus values gives the same result either way.
        /// </summary>
        public const int DEVICE_STATE_OPEN = OMStatus.DEVICE_CLOSED, DEVICE_STATE_OPENING = OMStatus.DEVICE_OPEN_IN_PROGRESS, DEVICE_STATE_AVAILABLE = OMStatus.DEVICE_OPEN, DEVICE_STATE_CLOSING = OMStatus.DEVICE_CLOSE_IN_PROGRESS;
        /// <summary>
        /// SINGLE_SIGNAL and SIGNAL_BROADCAST are the two rendezvous signal modes, 0 and 1.
        /// </summary>
        public const int SINGLE_SIGNAL = 0, SIGNAL_BROADCAST = 1;
        public const int OM_AUTH_FLAG_YES = AUTHENTICATE_BY_NAME, OM_AUTH_FLAG_YES_EXT = AUTHENTICATE_BY_NAME_OR_ADDR, OM_AUTH_FLAG_NONE = DO_NOT_AUTHENTICATE;
        // field ids
        public const int MSG_TYPE_DATA = 20008, MNM_TEXT = 20008, MNM_GENERIC_PARAMETER = 24000, MNM_DEVICE_NAME = 10000, MNM_DEVICE_AKA = 10002, MNM_DEVICE_RELATED_NAME = 10003;
        /// <summary>
        /// These field ids share one numeric space with the ids on the neighbouring lines.
        /// MSG_TYPE_DATA and MNM_TEXT both use 20008, so a lookup by number cannot tell them apart.
        /// </summary>
        public const int MNM_ENC_NAME = 10013, MNM_PAGE_NAME = 10014, MNM_PACKAGE_ALIAS = 10019, MNM_TRACE = 10020, MNM_TIMEOUT = 10021, MNM_UNIQUE_NAME = 30003, MNM_ENVIRONMENT_VARIABLE = 31100, MNM_ENVIRONMENT_VALUE = 31101;
        /// <summary>
        /// The OM_FIELD_* ids count down from 32767, the largest signed 16-bit value, and some
        /// numbers in between are skipped.
        /// </summary>
        public const int OM_FIELD_RESPONSE = 32767, OM_FIELD_ERROR = 32766, OM_FIELD_RP_LANG = 32765, OM_FIELD_CLIENT_KEY = 32763, OM_FIELD_SYSTEM = 32761, OM_FIELD_USER = 32760;
        public const int OM_FIELD_RQ_TIME = 32753, OM_FIELD_TIME_STAMP = 32752, OM_FIELD_FINGER_PRINT = 32747, OM_FIELD_NODE_INFO = 32746;
    }
}
