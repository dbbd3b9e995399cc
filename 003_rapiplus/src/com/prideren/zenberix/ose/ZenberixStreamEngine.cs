using System;
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;
using com.prideren.zenberix.omnechannel;


namespace com.prideren.zenberix.ose {
	internal class ZenberixStreamEngine : OMPrimal {
		// ----------------------------------------
		// 		PUBLIC Class Constants 			 |
		// ----------------------------------------
		public const string OMNESTREAMENGINE_VERSION = "19.6.0.0";
		public const int IMAGE_CB = 1;
		public const int UPDATE_CB = 2;
		public const int TIMEOUT_CB = 3;
		public const int FLASH_ON_CB = 4;
		public const int FLASH_OFF_CB = 5;
		public const int FORWARD_ALL = 1;
		public const int FORWARD_ROUND_ROBIN = 2;
		public const int FORWARD_ALL_AND_CASCADE = 3;
		public const int ENABLE_QUIET_MODE = 1;
		public const int DISABLE_QUIET_MODE = 2;
		public const int INITIAL_SEQ_NUM = -1;
		public const long COMPACTION_FREQ = 100;
		public const string DEFAULT = "<default>";

		// ----------------------------------------
		// 		PROTECTED Class Data Members 	 |
		// ----------------------------------------
		protected internal ZenberixChannel PRO_oChannel = null;
		protected internal ZENBERIXVerse PRO_oVerse = null;
		protected internal OMCallOut PRO_oCallOut = null;
		protected internal OMSubscriptions PRO_oSubs = null;
		protected internal OMSubscriptions PRO_oFilterSubs = null;
		protected internal OseEnc PRO_oEnc = null;
		protected internal TimeOutHandler PRO_oTimeOutHandler = null;
		protected internal RqTimeOutHandler PRO_oRqTimeOutHandler = null;
		protected internal FlashHandler PRO_oFlashHandler = null;
		protected internal IList PRO_oRqKeys = null;
		protected internal IList PRO_oWatches = null;
		protected internal IList PRO_oFilters = null;
		protected internal IDictionary PRO_oRegistrations = null;
		protected internal IDictionary PRO_oWatchRqs = null;
		protected internal IDictionary PRO_oOtherRqs = null;
		protected internal string PRO_sDevice = null;
		protected internal string PRO_sName = null;
		protected internal bool PRO_bStarted = false;
		protected internal bool PRO_bStopped = false;
		protected internal bool PRO_bOwn = false;
		protected internal bool PRO_bCleaned = false;
		protected internal object PRO_oCaller = null;
		protected internal long PRO_lWatchesAdded = 0;
		protected internal long PRO_lWatchesRemoved = 0;
		protected internal long PRO_lRequestsAdded = 0;
		protected internal long PRO_lRequestsRemoved = 0;
		protected internal long PRO_lFiltersAdded = 0;
		protected internal long PRO_lFiltersRemoved = 0;
		protected internal long PRO_lSvcsRegistered = 0;
		protected internal long PRO_lSvcsUnregistered = 0;
		protected internal bool PRO_bQuietMode = false;
		protected internal CmdCb PRO_oCmdCb = null;
		protected internal long PRO_lTimeOut = 4000;          // Time interval in msec. within which responses to requests should
															  // arrive before invoking the corresponding notifivation functions.
															  // Application could also change these values.
		protected internal long PRO_lFlashInterval = 2000;    // Time interval in msec. for image displays. 
		protected internal bool PRO_bTimeOut = true;

		// ****** START TIBCO SPECIFIC CODE ******

		protected internal string PRO_sHotSpareGrp = null;

		// ****** END TIBCO SPECIFIC CODE ******

		protected internal long PRO_lSeqNum = -1;

		protected internal string PRO_sUpdateRq = "subscribe";
		protected internal string PRO_sUpdateCancelRq = "unsubscribe";

		// ****** START TIBCO SPECIFIC CODE ******

		protected internal long PRO_lPollFreq = 100;
		protected internal OMTimerCallback PRO_oCompactCB = null;

		// ****** END TIBCO SPECIFIC CODE ******

		protected internal object PRO_oStateLock = new object();
		protected internal int PRO_iPolledWatchCount = 0;
		protected internal IList PRO_oPolledWatches = null;
		protected internal string PRO_sPollTimer;
		protected internal IList PRO_oElseCounters = null;
		protected internal ElseCounterCb PRO_oCounterCB = null;
		protected internal IDictionary PRO_oResumableRqs = null;
		protected internal bool PRO_bAutoResume = true;
		protected internal bool PRO_bUnpackBlock = true;
		protected internal int PRO_iTraceLevel = 1000;
		protected internal string PRO_sEnvKey = "system";

		protected internal const string PACKAGE_PREFIX = "com.prideren.zenberix";
		protected internal const string OSE_PREFIX = "com.prideren.zenberix.ose";
		protected internal const string DEFAULT_HELP = "No help specified.";

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		public ZenberixStreamEngine(string sAdmin, string sDevice) {
			try {
				initZenberixStreamEngine(sAdmin, "ose_channel", null, false, false, null, DEFAULT, DEFAULT, null, sDevice,
					"system", true, 2, 1, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sDevice) {
			try {
				initZenberixStreamEngine(null, "ose_channel", oVerse, false, false, null, DEFAULT, DEFAULT, null, sDevice,
					"system", true, 2, 1, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		public ZenberixStreamEngine(string sAdmin, string sName, string sDevice) {
			try {
				initZenberixStreamEngine(sAdmin, sName, null, false, false, null, DEFAULT, DEFAULT, null, sDevice,
					"system", true, 2, 1, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// /// <param name="sName">name of this stream engine</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sName, string sDevice,
				bool bEnableAdminCnnctr) {
			try {
				initZenberixStreamEngine(null, sName, oVerse, false, false, null, DEFAULT, DEFAULT, null, sDevice,
					"system", true, 2, 1, 0, bEnableAdminCnnctr);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sAdminSrvr">admin address to use to talk to admin server</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		public ZenberixStreamEngine(string sAdmin, string sName, bool bSecure, bool bSecureAdmin, 
				string sAdminSrvr, string sDevice, int iEncoding, bool bQueued) {
			try {
				initZenberixStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, 
					DEFAULT, DEFAULT, null, sDevice, "system", bQueued, 
					2, iEncoding, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="sName">name used as the key inside the EMS configuration file
		/// for the rend_var_key attribute specifying the ZENBERIX environment</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sName, bool bSecure, string sDevice, 
				string sEnvKey, int iEncoding, bool bQueued) {
			try {
				initZenberixStreamEngine(null, sName, oVerse, bSecure, false, null, DEFAULT, DEFAULT, 
					null, sDevice, sEnvKey, bQueued, 2, iEncoding, 
					0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sAdminSrvr">admin address to use to talk to admin server</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		public ZenberixStreamEngine(string sAdmin, string sName, bool bSecure, bool bSecureAdmin, string sAdminSrvr, 
			string sCertFile, string sCertName, string sProxyAddr, string sDevice, int iEncoding, bool bQueued) {
			try {
				initZenberixStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, sCertFile, 
					sCertName, sProxyAddr, sDevice, "system", bQueued, 
					2, iEncoding, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sAdminSrvr">admin address to use to talk to admin server</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sName, bool bSecure, bool bSecureAdmin,
			string sAdminSrvr, string sCertFile, string sCertName, string sProxyAddr, string sDevice, 
			int iEncoding, bool bQueued) {
			try {
				initZenberixStreamEngine(null, sName, oVerse, bSecure, bSecureAdmin, sAdminSrvr, sCertFile, 
					sCertName, sProxyAddr, sDevice, "system", bQueued, 
					2, iEncoding, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="sName">name used as the key inside the EMS configuration file
		/// for the rend_var_key attribute specifying the ZENBERIX environment</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sName, bool bSecure, string sCertFile,
		string sCertName, string sProxyAddr, string sDevice, string sEnvKey, int iEncoding, bool bQueued) {
			try {
				initZenberixStreamEngine(null, sName, oVerse, bSecure, false, null, sCertFile, 
					sCertName, sProxyAddr, sDevice, sEnvKey, bQueued, 
					2, iEncoding, 0, true);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sAdminSrvr">admin address to use to talk to admin server</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="sName">name used as the key inside the EMS configuration file
		/// for the rend_var_key attribute specifying the ZENBERIX environment</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		/// <param name="iFlowControlType">One of the ZENBERIXConsts.FLOW_CONTROL_XXX constants
		/// specifying the type of flow control, to use when outgoing messages
		/// are queued.</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="lMemThreshold">How often (writes) to check if the descriptor is still writeable</param>
		public ZenberixStreamEngine(string sAdmin, string sName, bool bSecure, 
			bool bSecureAdmin, string sAdminSrvr, string sCertFile, string sCertName, 
			string sProxyAddr, string sDevice, string sEnvKey, bool bQueued, 
			int iFlowControlType, int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr) {
			try {
				initZenberixStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, sCertFile, 
					sCertName, sProxyAddr, sDevice, sEnvKey, bQueued, 
					iFlowControlType, iEncoding, lMemThreshold, bEnableAdminCnnctr);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new ZenberixStreamEngine instance.
		/// </summary>
		/// <param name="oVerse">ZENBERIXVerse instance</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="sName">name used as the key inside the EMS configuration file
		/// for the rend_var_key attribute specifying the ZENBERIX environment</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		/// <param name="iFlowControlType">One of the ZENBERIXConsts.FLOW_CONTROL_XXX constants
		/// specifying the type of flow control, to use when outgoing messages
		/// are queued.</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="lMemThreshold">How often (writes) to check if the descriptor is still writeable</param>
		public ZenberixStreamEngine(ZENBERIXVerse oVerse, string sName, bool bSecure, 
			bool bSecureAdmin, string sCertFile, string sCertName, string sProxyAddr, 
			string sDevice, string sEnvKey, bool bQueued, int iFlowControlType, int iEncoding,
			long lMemThreshold, bool bEnableAdminCnnctr) {
			try {
				initZenberixStreamEngine(null, sName, oVerse, bSecure, bSecureAdmin, null, sCertFile, 
					sCertName, sProxyAddr, sDevice, sEnvKey, bQueued, 
					iFlowControlType, iEncoding, lMemThreshold, bEnableAdminCnnctr);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Constructs new protected ZenberixStreamEngine instance.
		/// This constructor method is for inheritors only.
		/// </summary>
		/// <param name="sAdmin">ZenberixVerse admin URL</param>
		/// <param name="sName">name of this stream engine</param>
		/// <param name="bSecure">whether to establish secure connections via SSL</param>
		/// <param name="bSecureAdmin">whether to establish secure connection to admin server</param>
		/// <param name="sAdminSrvr">admin address to use to talk to admin server</param>
		/// <param name="sCertFile">use this cert file to verify peer (server) certificate</param>
		/// <param name="sCertName">Name of this client for authentication purposes</param>
		/// <param name="sProxyAddr">Proxy Transport IP;TCP:ProxyAddr:Port</param>
		/// <param name="sDevice">Device name to use to connect to Transaction Servers</param>
		/// <param name="sName">name used as the key inside the EMS configuration file
		/// for the rend_var_key attribute specifying the ZENBERIX environment</param>
		/// <param name="bQueued">ior specifies whether to buffer and queue outgoing messages
		/// for processing by the callback functions. When set to false,
		/// send operations will link directly to the rendezvous transport,
		/// and will cause the user request to block until space is
		/// available in the transport's send buffer.<param>
		/// <param name="iFlowControlType">One of the ZENBERIXConsts.FLOW_CONTROL_XXX constants
		/// specifying the type of flow control, to use when outgoing messages
		/// are queued.</param>
		/// <param name="iEncoding">
		/// Use OMConsts.ENCODING_SYNC for UTF synchronized encoding. 
		/// Use OMConsts.ENCODING_ASYNC for UTF non-synchronized encoding.
		/// Use OMConsts.ENCODING_UNSPECIFIED to let Stream Engine decide
		/// whether to use synchronized encoding or not.</param>
		/// <param name="lMemThreshold">How often (writes) to check if the descriptor is still writeable</param>
		protected internal ZenberixStreamEngine(string sAdmin, string sName, ZENBERIXVerse oVerse, bool bSecure, 
			bool bSecureAdmin, string sAdminSrvr, string sCertFile, string sCertName, 
			string sProxyAddr, string sDevice, string sEnvKey, bool bQueued, int iFlowControlType, 
			int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr) {
			try {
				initZenberixStreamEngine(sAdmin, sName, oVerse, bSecure, bSecureAdmin, sAdminSrvr, sCertFile, 
					sCertName, sProxyAddr, sDevice, sEnvKey, bQueued, iFlowControlType, iEncoding,
					lMemThreshold, bEnableAdminCnnctr);
			} catch (Exception oEx) {
				this.uninit(oEx);
			}
		} // ZenberixStreamEngine

		/// <summary>
		/// Start the stream engine.
		/// </summary>
		public virtual void start() {
			lock (PRO_oChannel) {
				if (this.stopped()) {
					throw OMErrors.OMcreate(11, this, "start");
				}
				if (this.started()) {
					throw OMErrors.OMcreate(8, this, "start");
				}
				this.setStarted(true);
				PRO_oChannel.openChannel();
			}
		} // start

		/// <summary>
		/// Stop the stream engine.
		/// </summary>
		public virtual void stop() {
			lock (this) {
				if (this.stopped() || !this.started()) {
					throw OMErrors.OMcreate(8, this, "stop");
				}
				this.setStopped(true);
				this.setCleaned(true);

				// NOTE: we remove this stream engine from the administer right away
				// when stop() is called to avoid conflict with other threads in a
				// multi-threaded application trying to create a stream engine with
				// the same stream engine name.

				PRO_oVerse.OMremoveObject(PRO_sName + ":ZenberixStreamEngine");
				PRO_oVerse.OMremoveEnc(PRO_sName + "_encyclopedia");
				PRO_oVerse.OMputCallOut(PRO_oCallOut);
			}
			try {
				PRO_oChannel.clean();
			} catch (OMException oEx) {
				if (oEx.OMgetLastError() != 8 &&
					oEx.OMgetLastError() != 11) {
					throw oEx;
				}
			}
			if (PRO_bOwn) {
				PRO_oVerse.OMshutdown();
			}
		} // stop

		/// <summary>
		/// Clean the stream engine after it has been stopped.
		/// Should be called even if an exception is received on invocation
		/// of stop method.
		/// </summary>
		public virtual void clean() {
			lock(this) {
				if (this.cleaned()) {
					return;
				}
				this.setCleaned(true);
				try {
					this.Finalizer();
				} catch (Exception) {
					throw OMErrors.OMcreate(1, this, "clean");
				}
			}
		} // clean

		/// <summary>
		/// Add a filter to the stream engine instance.
		/// </summary>
		public FilterInfo addFilter() {
			lock (this) {
				FilterInfo oFilter = new FilterInfo(PRO_oFilterSubs);
				PRO_oFilters.Add(oFilter);
				PRO_lFiltersAdded++;
				return(oFilter);
			}
		} // addFilter

		/// <summary>
		/// Remove the specified filter from the stream engine instance.
		/// </summary>
		public void removeFilter(FilterInfo oFilter) {
			lock (this) {
				if (oFilter == null) {
					throw OMErrors.OMcreate(11, this, "removeFilter");
				}
				if (!PRO_oFilters.Contains(oFilter)) {
					throw OMErrors.OMcreate(7, this, "removeFilter");
				}
				if (oFilter.PRO_iAssocWatches > 0) {
					throw OMErrors.OMcreate(9, this, "removeFilter");
				}
				oFilter.delete();
				PRO_oFilters.Remove(oFilter);
				PRO_lFiltersRemoved++;
			}
		} // removeFilter

		/// <summary>
		/// Add a request to the stream engine instance.
		/// </summary>
		/// <param name="aiKeys">array of request field keys</param>
		/// <param name="sRqName">request (or service) name</param>
		public virtual RqInfo addRqInfo(int[] aiKeys, string sRqName) {
			lock (this) {
				RqInfo oRqInfo = new RqInfo(aiKeys, sRqName);
				PRO_oRqKeys.Add(oRqInfo);
				return(oRqInfo);
			}
		} // addRqInfo

		/// <summary>
		/// Returns the connection status with the underlying ZenberixChannel.
		/// </summary>
		public virtual int getConnectionStatus() {
			return PRO_oChannel.getStatus();
		} // getConnectionStatus

		/// <summary>
		/// Add a request to the stream engine instance.
		/// </summary>
		/// <param name="oRqMsg">request message to send</param>
		/// <param name="oNotify">callback object to use to notify about responses</param>
		/// <param name="oContext">application context to be associated with the request to send</param>
		public virtual OMRequest addRq(OMNM oRqMsg, RqCb oNotify, object oContext) {
			return this.configureRq(oRqMsg, oNotify, 0, true, oContext);
		} // addRq

		/// <summary>
		/// Add a request to the stream engine instance.
		/// This method will leave no message traces in the memory footprint.
		/// </summary>
		/// <param name="oRqMsg">request message to send</param>
		/// <param name="oNotify">callback object to use to notify about responses</param>
		/// <param name="oContext">application context to be associated with the request to send</param>
		public virtual OMRequest addRqDontStore(OMNM oRqMsg, RqCb oNotify, object oContext) {
			return this.configureRq(oRqMsg, oNotify, 0, false, oContext);
		} // addRqDontStore

		/// <summary>
		/// Add a request to the stream engine instance.
		/// </summary>
		/// <param name="oRqMsg">request message to send</param>
		/// <param name="oNotify">callback object to use to notify about responses</param>
		/// <param name="lTimeOut">timeout period in milliseconds after which the callback
		/// function will be notified with a timeout notification If specified as 0 (zero),
		/// it indicates that this request is never to time out.</param>
		/// <param name="oContext">application context to be associated with the request to send</param>
		public virtual OMRequest addRq(OMNM oRqMsg, RqCb oNotify, long lTimeOut, object oContext) {
			return this.configureRq(oRqMsg, oNotify, lTimeOut, true, oContext);
		} // addRq

		/// <summary>
		/// Add a request to the stream engine instance.
		/// This method will leave no message traces in the memory footprint.
		/// </summary>
		/// <param name="oRqMsg">request message to send</param>
		/// <param name="oNotify">callback object to use to notify about responses</param>
		/// <param name="lTimeOut">timeout period in milliseconds after which the callback
		/// function will be notified with a timeout notification If specified as 0 (zero),
		/// it indicates that this request is never to time out.</param>
		/// <param name="oContext">application context to be associated with the request to send</param>
		public virtual OMRequest addRqDontStore(OMNM oRqMsg, RqCb oNotify, long lTimeOut, object oContext) {
			return this.configureRq(oRqMsg, oNotify, lTimeOut, false, oContext);
		} // addRqDontStore

		/// <summary>
		/// Remove the specified request from the stream engine instance.
		/// </summary>
		/// <param name="oRq">request object to remove</param>
		public virtual void removeRq(OMRequest oRq) {
			lock (this) {
				if (oRq == null) {
					throw OMErrors.OMcreate(11, this, "removeRq");
				}
				oRq.OMsetTimeOut(0);
				PRO_oOtherRqs.Remove(oRq.OMgetId());
				try {
					PRO_oCallOut.OMdelete(oRq);
				} catch (OMException oEx) {
					if (oEx.OMgetLastError() != 7) {
						throw oEx;
					}
				}
				PRO_lRequestsRemoved++;
			}
		} // removeRq

		/// <summary>
		/// Register with the Router for the specified service. ZenberixStreamEngine invokes this method internally
		/// in response to incoming subscription requests for unregistered services. After a service has been
		/// registered with a Router, it will start receiving subscription notifications relating to the image
		/// of this service by contacting the Router. The service page name will be defaulted to be the same as
		/// the specified service name. ZenberixStreamEngine uses the default rule of accepting all subscription
		/// requests for the specified service.
		/// </summary>
		/// <param name="sSrvc">service name to register with the Routers</param>
		public virtual void registerSrvc(string sSrvc) {
			registerSrvc(sSrvc, sSrvc, DEFAULT_HELP, 1);
		} // registerSrvc

		/// <summary>
		/// Register with the Router for the specified service. ZenberixStreamEngine invokes this method internally
		/// in response to incoming subscription requests for unregistered services. After a service has been
		/// registered with a Router, it will start receiving subscription notifications relating to the image
		/// of this service by contacting the Router. The service page name will be defaulted to be the same as
		/// the specified service name.
		/// </summary>
		/// <param name="sSrvc">service name to register with the Routers</param>
		/// <param name="iRule">specified one of the OMConsts.REG_RULE_xx constants to
		/// indicate subscription request acceptance policy.</param>
		public virtual void registerSrvc(string sSrvc, int iRule) {
			registerSrvc(sSrvc, sSrvc, DEFAULT_HELP, iRule);
		} // registerSrvc

		/// <summary>
		/// Register with the Router for the specified service. ZenberixStreamEngine invokes this method internally
		/// in response to incoming subscription requests for unregistered services. After a service has been
		/// registered with a Router, it will start receiving subscription notifications relating to the image
		/// of this service by contacting the Router. ZenberixStreamEngine uses the default rule of accepting all
		/// subscription requests for the specified service.
		/// </summary>
		/// <param name="sSrvc">service name to register with the Routers</param>
		/// <param name="sPage">page name to associate with the service</param>
		public virtual void registerSrvc(string sSrvc, string sPage, int iRule) {
			registerSrvc(sSrvc, sPage, DEFAULT_HELP, iRule);
		} // registerSrvc

		/// <summary>
		/// Register with the Router for the specified service. ZenberixStreamEngine invokes this method internally
		/// in response to incoming subscription requests for unregistered services. After a service has been
		/// registered with a Router, it will start receiving subscription notifications relating to the image
		/// of this service by contacting the Router.
		/// </summary>
		/// <param name="sSrvc">service name to register with the Routers</param>
		/// <param name="sPage">page name to associate with the service</param>
		/// <param name="sHelp">help message or text associated with the ZENBERIX page</param>
		/// <param name="iRule">specified one of the OMConsts.REG_RULE_xx constants to
		/// indicate subscription request acceptance policy.</param>
		public virtual void registerSrvc(string sSrvc, string sPage, string sHelp, int iRule) {
			lock (PRO_oChannel) {
				RegInfo oRegInfo = null;
				try {
					oRegInfo = new RegInfo(sSrvc, sPage, iRule);
				} catch (OMException oEx) {
					throw OMErrors.OMappend(oEx, 6, this, "registerSrvc");
				}
				try {
					PRO_oEnc.OMaddPageRef(sSrvc, sPage, sHelp, 0, false);
				} catch (OMException oEx) {
					throw OMErrors.OMappend(oEx, 1011,
						this, "registerSrvc");
				}
				PRO_oRegistrations[sSrvc] = oRegInfo;
				if (this.getConnectionStatus() == 1) {
					try {
						// Always register.
						PRO_oChannel.sendMsg(this.buildRegRq(oRegInfo));
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							PRO_oRegistrations.Remove(sSrvc);
							PRO_oEnc.OMremovePageRef(sSrvc);
							throw oEx;
						}
					}
				}
				PRO_lSvcsRegistered++;
			}
		} // registerSrvc

		/// <summary>
		/// Unregister the service with the Router(s) so that subscription requests for the service
		/// will no longer be processed.
		/// </summary>
		/// <param name="sSrvc">service name to unregister.</param>
		public virtual void unregisterSrvc(string sSrvc) {
			lock (PRO_oChannel) {
				if (sSrvc == null) {
					throw OMErrors.OMcreate(6, this, "unregisterSrvc");
				}
				RegInfo oRegInfo = (RegInfo)PRO_oRegistrations[sSrvc];
				if (oRegInfo == null) {
					throw OMErrors.OMcreate(7, this, "unregisterSrvc");
				}
				PRO_oRegistrations.Remove(sSrvc);
				try {
					PRO_oEnc.OMremovePageRef(sSrvc);
				} catch (OMException oEx) {
					throw OMErrors.OMappend(oEx, 1011,
						this, "unregisterSrvc");
				}
				if (this.getConnectionStatus() == 1) {
					try {
						// Always unregister.
						PRO_oChannel.sendMsg(this.buildUnregRq(oRegInfo));
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							throw oEx;
						}
					}
				}
				PRO_lSvcsUnregistered++;
			}
		} // unregisterSrvc

		// ****** START TIBCO SPECIFIC CODE ******

		// The following methods add support for TIBCO-specific hot spare functionality.
		// Hot sparing provides fault tolerance by re-routing requests to a different (spare)
		// Router server in the event of failures and back again when the reason for failure
		// subsides.
		// In order to use hot sparing facility, it is necessary to deploy the Routers in a
		// network of multiple rendezvous daemons, with different Routers running on different
		// machines and connecting to daemons on those machines.
		//
		// Services registered with different Routers on a network of daemons (across different
		// machines) can be grouped together primarily by assigning them the same registration
		// name or prefix. Each Router registers itself with the local ZenberixVerse via tibrvcache.
		//
		// An OSE instance then registers with its local rendezvous daemon the intention to
		// take advantage of the hot sparing facility. It does this by using the name of one
		// of the services registered with the Routers as the group name for hot sparing purposes.
		// Conceptually, it is desirable that all such grouped services are of similar nature.
		//
		// WARNING: Currently, sparing facility assumes flat ZENBERIX tree structure below Routers.
		// This assumption is used to make the sparing grouping more granular.

		/// <summary>
		/// Register to take advantage of router hot sparing facilities.
		/// </summary>
		/// <param name="sGroup">hot spare group name.</param>
		public virtual void registerHotSpare(string sGroup) {
			lock (PRO_oChannel) {
				if (PRO_sHotSpareGrp != null) {
					throw OMErrors.OMcreate(9, this, "registerHotSpare");
				}
				if (this.getConnectionStatus() == 1) {
					try {
						PRO_oChannel.sendMsg(this.buildAddHotSpareRq(sGroup));
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							throw oEx;
						}
					}
				}
				PRO_sHotSpareGrp = sGroup;
			}
		} // registerHotSpare

		/// <summary>
		/// Unregister spare electing service with router(s).
		/// </summary>
		public virtual void unregisterHotSpare() {
			lock (PRO_oChannel) {
				if (PRO_sHotSpareGrp == null) {
					throw OMErrors.OMcreate(8, this, "unregisterHotSpare");
				}
				if (this.getConnectionStatus() == 1) {
					try {
						PRO_oChannel.sendMsg(this.buildRmvHotSpareRq(PRO_sHotSpareGrp));
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							throw oEx;
						}
					}
				}
				PRO_sHotSpareGrp = null;
			}
		} // unregisterHotSpare

		/// <summary>
		/// Returns the router hot spare group that the OSE is registered with.
		/// </summary>
		public string getHotSpareGroup() {
			return (PRO_sHotSpareGrp);
		} // getHotSpareGroup

		/// <summary>
		/// Returns the current environment key.
		/// </summary>
		public string getEnvKey() {
			return (PRO_sEnvKey);
		} // getEnvKey

		/// <summary>
		/// Sets the new environment key.
		/// </summary>
		public void setEnvKey(string sEnvKey) {
			PRO_sEnvKey = sEnvKey;
			PRO_oChannel.setEnvKey(sEnvKey);
		} // setEnvKey

		// ****** END TIBCO SPECIFIC CODE ******

		/// <summary>
		/// Add a Watch (data subscription) directly.
		/// </summary>
		/// <param name="oRqInfo">a non-null RqInfo object if the data subscription
		/// is being using a request key or null otherwise</param>
		/// <param name="asKeysIn">a non-null keys array specifying all or part of the RqInfo keys
		/// if the data subscription is based on the key or keys specified for a specific
		/// request/service. If the keys array contains fewer elements than the number of
		/// keys specified for the RqInfo object, it is assumed that all the non-specified
		/// keys are to assume a wildcard match for this data subscription.</param>
		/// <param name="iType">specifies one of the OMConsts.WATCH_XXX constants
		/// specifying the type of subscription desired (for this watch)</param>
		/// <param name="oNotify">specifies a non-null notification WatchCb object to use to notify
		/// of any activity for this watch specified by one of the OMConsts.WATCH_XXX constants</param>
		/// <param name="oContext">specifies an optional user context, which will be maintained
		/// within the watch info object</param>
		public virtual WatchInfo addWatch(RqInfo oRqInfo, string[] asKeysIn, int iType,
			WatchCb oNotify, object oContext, bool bFlash, bool bEnabled) {
			return configureWatch(oRqInfo, asKeysIn, iType, oNotify, oContext, bFlash,
				PRO_lFlashInterval, PRO_bTimeOut, PRO_lTimeOut, bEnabled, false, true);
		} // addWatch

		/// <summary>
		/// Add a Watch (data subscription) directly.
		/// </summary>
		/// <param name="oRqInfo">a non-null RqInfo object if the data subscription
		/// is being using a request key or null otherwise</param>
		/// <param name="asKeysIn">a non-null keys array specifying all or part of the RqInfo keys
		/// if the data subscription is based on the key or keys specified for a specific
		/// request/service. If the keys array contains fewer elements than the number of
		/// keys specified for the RqInfo object, it is assumed that all the non-specified
		/// keys are to assume a wildcard match for this data subscription.</param>
		/// <param name="iType">specifies one of the OMConsts.WATCH_XXX constants
		/// specifying the type of subscription desired (for this watch)</param>
		/// <param name="oNotify">specifies a non-null notification WatchCb object to use to notify
		/// of any activity for this watch specified by one of the OMConsts.WATCH_XXX constants</param>
		/// <param name="oContext">specifies an optional user context, which will be maintained
		/// within the watch info object</param>
		/// <param name="bFlash">specifies whether to notify flash (on/off) setting</param>
		/// <param name="bTimeOut">specifies whether to notify timeout</param>
		/// <param name="lTimeOut">specifies a nonzero timeout period in msec for this watch.
		/// This value is ignored when bTimeOut is set to false.</param>
		/// <param name="bEnabled">specifies whether or not the data subscription must begin notifying
		/// the notification function right away</param>
		/// <param name="bPolled">samples the data at fixed intervals rather than when the
		/// updates contain a modified value for any data field. The data is notified based on
		/// a rule specified in the StreamEngine for the service - only if the data has not previously
		/// been notified OR a preset interval has elapsed. The nofitication takes place at preset
		/// intervals through the use of a Timer facility within ZENBERIX infrastructure.</param>
		/// <param name="bActivated">specifies whether or not the data subscription must be activated</param>
		public virtual WatchInfo addWatch(RqInfo oRqInfo, string[] asKeysIn, int iType,
			WatchCb oNotify, object oContext, bool bFlash, long lFlashInterval, bool bTimeOut, long lTimeOut,
			bool bEnabled, bool bPolled, bool bActivated) {
			return configureWatch(oRqInfo, asKeysIn, iType, oNotify, oContext, bFlash,
				lFlashInterval, bTimeOut, lTimeOut, bEnabled, bPolled, bActivated);
		} // addWatch

		/// <summary>
		/// Add a Watch (data subscription) directly.
		/// This watch is activated at the time of its creation.
		/// </summary>
		/// <param name="aiFlds">an non-null array of fld keys for this Watch</param>
		/// <param name="asData">a non-null array of Strings containing data for each fld key.
		/// If any key is assigned a null data value, it assumes a wildcard match.</param>
		/// <param name="oNotify">specifies a non-null notification WatchCb object to use to notify
		/// of any activity for this watch specified by one of the OMConsts.WATCH_XXX constants</param>
		/// <param name="oContext">specifies an optional user context, which will be maintained
		/// within the watch info object</param>
		/// <param name="bTacit">indicates whether to acknowledge problems on existing subscription
		/// via callback or to deny existing subscriptions like in older systems.<param>
		public virtual WatchInfo addWatch(int[] aiFlds, string[] asData, 
				WatchCb oNotify, object oContext, bool bTacit) {
			return this.addWatch(aiFlds, asData, oNotify, oContext, false, 0, 
				true, false, true, bTacit);
		} // addWatch

		/// <summary>
		/// Add a Watch (data subscription) directly.
		/// This watch is activated at the time of its creation.
		/// </summary>
		/// <param name="aiFlds">an non-null array of fld keys for this Watch</param>
		/// <param name="asData">a non-null array of Strings containing data for each fld key.
		/// If any key is assigned a null data value, it assumes a wildcard match.</param>
		/// <param name="oNotify">specifies a non-null notification WatchCb object to use to notify
		/// of any activity for this watch specified by one of the OMConsts.WATCH_XXX constants</param>
		/// <param name="oContext">specifies an optional user context, which will be maintained
		/// within the watch info object</param>
		/// <param name="bFlash">specifies whether to notify flash (on/off) setting</param>
		/// <param name="bFlashInterval">Flash interval for image</param>
		/// <param name="bEnabled">specifies whether or not the data subscription must begin notifying
		/// the notification function right away</param>
		/// <param name="bPolled">samples the data at fixed intervals rather than when the
		/// updates contain a modified value for any data field. The data is notified based on
		/// a rule specified in the StreamEngine for the service - only if the data has not previously
		/// been notified OR a preset interval has elapsed. The nofitication takes place at preset
		/// intervals through the use of a Timer facility within ZENBERIX infrastructure.</param>
		/// <param name="bActivated">specifies whether or not the data subscription must be activated</param>
		/// <param name="bTacit">specifies whether to acknowledge problems on existing subscription
		/// through callback or to deny existing subscriptions like in older systems.<param>
		/// <returns>The WatchInfo object which can be used to enable or remove the watch.</returns>
		public virtual WatchInfo addWatch(int[] aiFlds, string[] asData,
			WatchCb oNotify, object oContext, bool bFlash, long lFlashInterval,
			bool bEnabled, bool bPolled, bool bActivated, bool bTacit) {
			WatchInfo oWatch = null;
			OMField[] aoFlds = null;
			IList oWatches = null;
			if (bFlash && lFlashInterval <= 0) {
				throw OMErrors.OMcreate(6, this, "addWatch");
			}
			lock (PRO_oChannel) {
				oWatch = new WatchInfo(this, aiFlds, asData, oNotify, PRO_sUpdateRq,
					PRO_sUpdateCancelRq, oContext, bFlash, lFlashInterval, bEnabled, bActivated);
				if (bTacit) {
// ****** START TIBCO SPECIFIC CODE ******
					oWatch.PRO_bTacit = true;
// ****** END TIBCO SPECIFIC CODE ******
				}
				aoFlds = new OMField[aiFlds.Length];
				for (int ii = 0; ii < aoFlds.Length; ii++) {
					if (asData[ii] != null) {
						aoFlds[ii] = new OMField(aiFlds[ii], asData[ii]);
					} else {
						aoFlds[ii] = new OMField(aiFlds[ii]);
					}
				}
				if ((oWatches = (IList)PRO_oSubs.OMfind(aoFlds)) == null) {
					oWatches = new ArrayList();
					PRO_oSubs.OMadd(aoFlds, oWatches);
				}
				// Add entry to be used for dispatching and maintaining the number of watches
				// for each subscription type.
				oWatches.Add(oWatch);
				PRO_oWatches.Add(oWatch);
				if (bPolled) {
					this.setPolled(oWatch);
				}
				if (bFlash) {
					oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);
				}
				// Send subscription request if this will be the first instance of this subscription
				// type. If this is not the first instance of the subscription type, it is not
				// necessary to inform the server.
				if (oWatches.Count == 1 && !bTacit && bActivated &&
						this.getConnectionStatus() == 1) {
					// ObjectReconnect is the default. Send subscription request.
					try {
						PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							// Remove subscription entry.
							PRO_oSubs.OMremove(aoFlds);
							PRO_oWatches.Remove(oWatch);
							if (bFlash) {
								oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
							}
							throw oEx;
						}
					}
				}
				PRO_lWatchesAdded++;
				return(oWatch);
			}
		} // addWatch

		/// <summary>
		/// Expand an existing Watch by specifying addition key values.
		/// </summary>
		/// <param name="oWatch">the watch (data subscription) to expand</param>
		/// <param name="asKeyData">a non-null array of Strings containing additional key values.</param>
		public virtual void expandWatch(WatchInfo oWatch, string[] asKeyData) {
			if ((oWatch == null) || (asKeyData == null))
				throw OMErrors.OMcreate(11, this, "expandWatch");

			lock (PRO_oChannel) {
				if (!this.containsWatch(oWatch))
					throw OMErrors.OMcreate(7, this, "expandWatch");

				// Do not allow a change in behaviour if the subscription is
				// already an updates subscription
				if (oWatch.getType() != 1 &&
						oWatch.getType() != 3) {
					throw OMErrors.OMcreate(6, this, "expandWatch");
				}

				RqInfo oRqInfo = oWatch.getRqInfo();
				OMRequest oRq = oWatch.getRqObj();

				if (oWatch.PRO_bTimeOut) {
					// Might as well remove this request from the timeout manager
					try {
						PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 7)
							throw oEx;
					}
				}
				int[] aiKeys = oRqInfo.getKeys();
				OMField[] aoKeys = new OMField[aiKeys.Length];

				if (aiKeys.Length != asKeyData.Length)
					throw OMErrors.OMcreate(6, this, "expandWatch");

				for (int ii = 0; ii < aiKeys.Length; ii++) {
					if (asKeyData[ii] != null)
						aoKeys[ii] = new OMField(aiKeys[ii], asKeyData[ii]);
					else {
						throw OMErrors.OMcreate(6, this, "expandWatch");
					}
				}
				if (!oWatch.expandKeys(aoKeys, PRO_oSubs)) {
					throw OMErrors.OMcreate(8, this, "expandWatch");
				}
				IList oWatches = null;
				if ((oWatches = (IList)PRO_oSubs.OMfind(aoKeys)) == null) {
					oWatches = new ArrayList();
					PRO_oSubs.OMadd(aoKeys, oWatches);
				}
				oWatches.Add(oWatch);

				// Watch subscription expanded, all data gets notified, so clear the flags
				oWatch.expandImage(aoKeys);

				if (!oWatch.isTacit()) {
					if (oWatch.PRO_bTimeOut) {
						oWatch.PRO_oRequest.OMstartClock();
						if (oWatch.isActivated()) {
							PRO_oCallOut.OMinsert(oRq, oWatch, false, oRq.OMgetTimeOut());
						}
					}
					// Send subscription request
					if (oWatch.isActivated() && 
							this.getConnectionStatus() == 1) {
						try {
							PRO_oChannel.sendMsg(oRq.OMcreateRqNM(aoKeys));
							if (oWatches.Count == 1) {
								// Get all the updates as well
								if ((oWatch.getType() == 2)
									|| (oWatch.getType() == 3)) {
									PRO_oChannel.sendRawMsg(oWatch.buildExpandedUpdateRq(aoKeys));
								}
							}
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 11) {
								PRO_oSubs.OMremove(aoKeys);
								throw oEx;
							}
						}
					}
				}
			}
		} // expandWatch

		/// <summary>
		/// Expand an existing watch by specifying additional data fld values for its subscription.
		/// </summary>
		/// <param name="oWatch">the watch (data subscription) to expand</param>
		/// <param name="aiFlds">an non-null array of fld keys to be added to the original set</param>
		/// <param name="asData">a non-null array of Strings containing data for each fld key.
		/// If any key is assigned a null data value, it assumes a wildcard match.</param>
		public virtual void expandWatch(WatchInfo oWatch, int[] aiFlds, string[] asData) {
			if ((oWatch == null) || (aiFlds == null) || (asData == null)) {
				throw OMErrors.OMcreate(11, this, "expandWatch");
			}
			if (aiFlds.Length != asData.Length) {
				throw OMErrors.OMcreate(6, this, "expandWatch");
			}
			lock (PRO_oChannel) {
				if (!this.containsWatch(oWatch)) {
					throw OMErrors.OMcreate(7, this, "expandWatch");
				}
				// This operation would not make sense if the subscription is not a
				// updates only subscription.
				if (oWatch.getType() != 2 &&
					oWatch.getType() != 3) {
					throw OMErrors.OMcreate(6, this, "expandWatch");
				}
				OMField[] aoKeys = new OMField[aiFlds.Length];
				for (int ii = 0; ii < aoKeys.Length; ii++) {
					if (asData[ii] == null) {
						aoKeys[ii] = new OMField(aiFlds[ii]);
					} else {
						aoKeys[ii] = new OMField(aiFlds[ii], asData[ii]);
					}
				}
				if (!oWatch.expandSub(aoKeys, PRO_oSubs)) {
					// Subscription is already satisfied, so abort
					throw OMErrors.OMcreate(8, this, "expandWatch");
				}
				IList oWatches = null;
				if ((oWatches = (IList)PRO_oSubs.OMfind(aoKeys)) == null) {
					oWatches = new ArrayList();
					PRO_oSubs.OMadd(aoKeys, oWatches);
				}
				oWatches.Add(oWatch);
				if (oWatches.Count == 1 && oWatch.isActivated() && !oWatch.isTacit()) {
					// Send an (old style) updates subscription
					if (this.getConnectionStatus() == 1) {
						try {
							PRO_oChannel.sendRawMsg(oWatch.buildExpandedUpdateRq(aoKeys));
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 11) {
								PRO_oSubs.OMremove(aoKeys);
								throw oEx;
							}
						}
					}
				}
			}
		} // expandWatch

		/// <summary>
		/// Contract an existing watch (data subscription) by specifying the keys to remove.
		/// </summary>
		/// <param name="oWatch">the watch (data subscription) to expand</param>
		/// <param name="asKeyData">a non-null array of Strings containing keys to remove.</param>
		public virtual void contractWatch(WatchInfo oWatch, string[] asKeyData) {
			if ((oWatch == null) || (asKeyData == null)) {
				throw OMErrors.OMcreate(11, this, "contractWatch");
			}
			lock (PRO_oChannel) {
				if (!this.containsWatch(oWatch)) {
					throw OMErrors.OMcreate(7, this, "contractWatch");
				}
				// This operation would not make sense if the subscription is not a
				// updates only subscription.
				if (oWatch.getType() != 1 &&
					oWatch.getType() != 3) {
					throw OMErrors.OMcreate(6, this, "contractWatch");
				}
				RqInfo oRqInfo = oWatch.getRqInfo();
				OMRequest oRq = oWatch.getRqObj();
				int[] aiKeys = oRqInfo.getKeys();
				OMField[] aoKeys = new OMField[aiKeys.Length];
				if (aiKeys.Length != asKeyData.Length) {
					throw OMErrors.OMcreate(6, this, "contractWatch");
				}
				for (int ii = 0; ii < aiKeys.Length; ii++) {
					if (asKeyData[ii] != null) {
						aoKeys[ii] = new OMField(aiKeys[ii], asKeyData[ii]);
					} else {
						throw OMErrors.OMcreate(6, this, "contractWatch");
					}
				}
				if (!oWatch.contractKeys(aoKeys)) {
					throw OMErrors.OMcreate(7, this, "contractWatch");
				}
				IList oWatches = (IList)PRO_oSubs.OMfind(aoKeys);
				oWatches.Remove(oWatch);
				// The image for the watch (subscription) will be contracted here.
				// New image for the updated subscription will be generated.
				oWatch.contractImage(aoKeys);
				if (oWatches.Count == 0) {
					PRO_oSubs.OMremove(aoKeys);
					// With all other watches removed along with the watch to contract,
					// the subscription has become useless, so send cancel request
					if (oWatch.isActivated() && !oWatch.isTacit() &&
						this.getConnectionStatus() == 1) {
						try {
							PRO_oChannel.sendRawMsg(oWatch.buildContractedUpdateRq(aoKeys));
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 11) {
								throw oEx;
							}
						}
					}
				}
			}
		} // contractWatch

		/// <summary>
		/// Contract an existing watch (data subscription) by specifying the data fields to remove
		/// from its subscription.
		/// </summary>
		/// <param name="oWatch">the watch (data subscription) to expand</param>
		/// <param name="aiFlds">the fld keys to be removed from the original set</param>
		/// <param name="asData">a non-null array of Strings containing data for each fld key.
		/// If any key is assigned a null data value, it assumes a wildcard match.</param>
		public virtual void contractWatch(WatchInfo oWatch, int[] aiFlds, string[] asData) {
			if ((oWatch == null) || (aiFlds == null) || (asData == null)) {
				throw OMErrors.OMcreate(11, this, "contractWatch");
			}
			if (aiFlds.Length != asData.Length) {
				throw OMErrors.OMcreate(6, this, "contractWatch");
			}
			lock (PRO_oChannel) {
				if (!this.containsWatch(oWatch)) {
					throw OMErrors.OMcreate(7, this, "contractWatch");
				}
				OMField[] aoKeys = new OMField[aiFlds.Length];
				for (int ii = 0; ii < aoKeys.Length; ii++) {
					if (asData[ii] == null) {
						aoKeys[ii] = new OMField(aiFlds[ii]);
					} else {
						aoKeys[ii] = new OMField(aiFlds[ii], asData[ii]);
					}
				}
				if (!oWatch.contractSub(aoKeys)) {
					throw OMErrors.OMcreate(7, this, "contractWatch");
				}
				IList oWatches = (IList)PRO_oSubs.OMfind(aoKeys);
				oWatches.Remove(oWatch);
				if (oWatches.Count == 0) {
					PRO_oSubs.OMremove(aoKeys);
					// Send updates cancel request if the subscription has become useless
					if (oWatch.isActivated() && !oWatch.isTacit() &&
						this.getConnectionStatus() == 1) {
						try {
							PRO_oChannel.sendRawMsg(oWatch.buildContractedUpdateRq(aoKeys));
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 11) {
								throw oEx;
							}
						}
					}
				}
			}
		} // contractWatch

		/// <summary>
		/// Get an instance of WatchFinder to find Watch objects that match specified pattern.
		/// Currently, client is allowed to build patterns against services only.
		/// Therefore, only request key associated watches are retrievable.
		/// </summary>
		/// <param name="oRqInfo">a non-null RqInfo object</param>
		/// <param name="iType">specifies one of the OMConst.WATCH_XXX constants
		/// specifying the type of subscription desired (for this watch)</param>
		/// <returns>a WatchFinder object corresponding to the arguments supplied</returns>
		public WatchFinder getWatchFinder(RqInfo oRqInfo, int iType) {
			//Currently, we are interested in request keys only
			if ((iType != 1) && (iType != 2) &&
					(iType != 3)) {
				throw OMErrors.OMcreate(6, this, "getWatchFinder");
			}
			if (oRqInfo != null && !PRO_oRqKeys.Contains(oRqInfo)) {
				throw OMErrors.OMcreate(11, this, "getWatchFinder");
			}
			return new WatchFinder(iType, oRqInfo);
		} // getWatchFinder

		/// <summary>
		/// Get an instance of WatchFinder to find Watch objects that match specified pattern.
		/// Currently, client is allowed to build patterns against services only.
		/// Therefore, only request key associated watches are retrievable via find.
		/// </summary>
		/// <param name="iType">specifies one of the OMConst.WATCH_XXX constants
		/// specifying the type of subscription desired (for this watch)</param>
		/// <param name="sRq">a non-null RqInfo object</param>
		/// <param name="aiKeys">a non-null int array of keys, which must match the key order
		/// in <code>sRq</code></param>
		/// <returns>a WatchFinder object corresponding to the arguments supplied</returns>
		public WatchFinder getWatchFinder(int iType, string sRq, int[] aiKeys) {
			RqInfo oRqInfo = null;
			if ((iType != 1) && (iType != 2) &&
					(iType != 3)) {
				throw OMErrors.OMcreate(6, this, "getWatchFinder");
			}
			bool match = false;
			for (int ii = 0, iSize = PRO_oRqKeys.Count; ii < iSize; ii++) {
				oRqInfo = (RqInfo)PRO_oRqKeys[ii];
				if (oRqInfo.PRO_sRqName.CompareTo(sRq) == 0 &&
						aiKeys.Length == oRqInfo.PRO_aiKeys.Length) {
					bool isMatch = true;
					for (int jj = 0; jj < aiKeys.Length; jj++) {
						if (aiKeys[jj] != oRqInfo.PRO_aiKeys[jj]) {
							// Not a match yet.
							isMatch = false;
							break;
						}
					}
					if (isMatch) {
						// We seem to have a match.
						match = true;
						break;
					}
				}
			}
			if (!match) {
				throw OMErrors.OMcreate(11, this, "getWatchFinder");
			}
			return new WatchFinder(iType, oRqInfo);
		} // getWatchFinder

		/// <summary>
		/// Remove the specified Watch object from list of active ones.
		/// </summary>
		/// <param name="oWatch">watch object to remove</param>
		public virtual void removeWatch(WatchInfo oWatch) {
			if (oWatch == null) {
				throw OMErrors.OMcreate(11, this, "removeWatch");
			}
			lock (PRO_oChannel) {
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "removeWatch");
				}
				if (PRO_oPolledWatches.Contains(oWatch)) {
					this.setAsync(oWatch);
				}
				// remove all pointers to this watch object
				PRO_oWatches.Remove(oWatch);
				this.detachFilters(oWatch);
			
				if (oWatch.PRO_bNotifyFlash) {
					oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
				}
				// Remove request object from timeout manager. The timeout might have already
				// occurred, in which case the OMException for no callout object will be suppressed.
				if (oWatch.PRO_oRequest != null) {
					if (oWatch.isActivated() && oWatch.PRO_bTimeOut) {
						try {
							PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 7) {
								throw oEx;
							}
						}
					}
					PRO_oWatchRqs.Remove(oWatch.PRO_oRequest.OMgetId());
				}
				if (oWatch.PRO_oKeysList != null) {
					// Remove all pointers in the subscription tables
					for (int ii = 0, size = oWatch.PRO_oKeysList.Count; ii < size; ii++) {
						OMField[] aoKeys = (OMField[])oWatch.PRO_oKeysList[ii];
						IList oWatches = (IList)PRO_oSubs.OMfind(aoKeys);
						if (oWatches != null) {
							for (int jj = 0, lSize = oWatches.Count; jj < lSize; jj++) {
								if (((WatchInfo)oWatches[jj]) == oWatch) {
									oWatches.RemoveAt(jj);
									if (oWatches.Count == 0) {
										PRO_oSubs.OMremove(aoKeys);
									}
									break;
								}
							}
						}
					}
				}
				if (oWatch.PRO_oFldsList != null) {
					// Remove all pointers for Watch data field subscriptions in the subscription tables
					for (int ii = 0, size = oWatch.PRO_oFldsList.Count; ii < size; ii++) {
						OMField[] aoKeys = (OMField[])oWatch.PRO_oFldsList[ii];
						IList oWatches = (IList)PRO_oSubs.OMfind(aoKeys);
						if (oWatches != null) {
							for (int jj = 0, lSize = oWatches.Count; jj < lSize; jj++) {
								if (((WatchInfo)oWatches[jj]) == oWatch) {
									oWatches.RemoveAt(jj);
									if (oWatches.Count == 0) {
										PRO_oSubs.OMremove(aoKeys);
									}
									break;
								}
							}
						}
					}
				}
				PRO_lWatchesRemoved++;
				oWatch.PRO_bDeleted = true;
				oWatch.PRO_bEnabled = false;
				oWatch.PRO_bNotifyFlash = false;
				if (oWatch.isActivated() && !oWatch.isTacit() &&
						this.getConnectionStatus() == 1) {
					if (oWatch.getType() == 2 || oWatch.getType() == 3) {
						// Send updates cancel request
						try {
							OMMessage oMsg = oWatch.buildCancelUpdatesRq(PRO_oSubs);
							if (oMsg.OMgetMsgLen() > 0) {
								PRO_oChannel.sendRawMsg(oMsg);
							}
						} catch (OMException oEx) {
							if (oEx.OMgetLastError() != 11) {
								throw oEx;
							}
						}
					}
				}
			}
		} // removeWatch

		/// <summary>
		/// Enable the specified Watch object.
		/// This method will cause the enabled watch to be notified using the TIMEOUT_CB and FLASH_
		/// type callbacks if such activity has occurred in the interm, since the watch was created
		/// or it was disabled last. It will cause a notification using the IMAGE_CB or UPDATE_CB
		/// type callbacks to the watch, as soon as it receives a response on image and/or update requests.
		/// </summary>
		/// <param name="oWatch">watch object to enable</param>
		public virtual void enableWatch(WatchInfo oWatch) {
			lock (this) {
				if (oWatch == null) {
					throw OMErrors.OMcreate(11, this, "enableWatch");
				}
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "enableWatch");
				}
				if (oWatch.isEnabled()) {
					throw OMErrors.OMcreate(8, this, "enableWatch");
				}
				oWatch.enable();
			}
		} // enableWatch

		/// <summary>
		/// Activate a previously disabled watch.
		/// This method needs to be called to activate watches that were created by specifying
		/// that they not be activated until later. Watches are disabled but activated when they
		/// are disabled. They are disabled but inactive when explicitly activate flag is set to
		/// false when addWatch is called. This method will cause generation of watch subscription
		/// requests and startup of watch request clocks and/or timers if necessary. As soon as the
		/// watch subscription (or request) is satisfied and during the intervening period they may
		/// receive updates and/or flash notifications as per the stated preferences when the watch
		/// was configured. If the watch is also in enabled state, it will receive FLASH_ notification
		/// for each update to its subscription(s) and if the subscription type for the watch is
		/// "IMAGE" or "IMAGE_AND_UPDATES", TIMEOUT_ notifications. In addition any activated watch
		/// is also capable of receiving IMAGE_ or UPDATE_ notifications depending upon the type
		/// of subscription set for it.
		/// </summary>
		/// <param name="oWatch">watch object to activate</param>
		public virtual void activateWatch(WatchInfo oWatch) {
			OMRequest oRq = null;
			if (oWatch == null) {
				throw OMErrors.OMcreate(11, this, "activateWatch");
			}
			lock (PRO_oChannel) {
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "activateWatch");
				}
				if (oWatch.isActivated()) {
					throw OMErrors.OMcreate(8, this, "activateWatch");
				}
				if (!oWatch.isTacit() && this.getConnectionStatus() == 1) {
					if (oWatch.PRO_bTimeOut) {
						oRq = oWatch.getRqObj();
						long lTimeOut = oRq.OMgetTimeOut();
						oRq.OMstartClock();
						PRO_oCallOut.OMinsert(oRq, oWatch, false, lTimeOut);
					}
					// Send waiting subscriptions.
					try {
						if ((oWatch.getType() == 2) ||
							(oWatch.getType() == 3)) {
							PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
						}
						if ((oWatch.getType() == 1) ||
							(oWatch.getType() == 3)) {
							PRO_oChannel.sendMsg(oWatch.PRO_oRequest.OMgetRqNM());
						}
				} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							if (oWatch.PRO_bTimeOut) {
								PRO_oCallOut.OMdelete(oRq);
							}
							throw oEx;
						}
					}
				}
				oWatch.activate();
			}
		} // activateWatch

		/// <summary>
		/// Disable the specified Watch object.
		/// </summary>
		/// <param name="oWatch">watch object to disable</param>
		public virtual void disableWatch(WatchInfo oWatch) {
			lock (this) {
				if (oWatch == null) {
					throw OMErrors.OMcreate(11, this, "disableWatch");
				}
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "disableWatch");
				}
				if (!oWatch.isEnabled()) {
					throw OMErrors.OMcreate(8, this, "disableWatch");
				}
				oWatch.disable();
			}
		} // disableWatch

		/// <summary>
		/// Set the input watch to start generating poll notifications.
		/// </summary>
		public void setPolled(WatchInfo oWatch) {
			lock (this) {
				if (oWatch == null) {
					throw OMErrors.OMcreate(11, this, "setPolled");
				}
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "setPolled");
				}
				if (oWatch.PRO_bPolled) {
					throw OMErrors.OMcreate(8, this, "setPolled");
				}
				oWatch.setPolled();
				PRO_oPolledWatches.Add(oWatch);
				PRO_iPolledWatchCount++;
				if (PRO_iPolledWatchCount == 1) {
					this.startTimer(PRO_sPollTimer);
				}
			}
		} // setPolled

		/// <summary>
		/// Turn off the polling notifications for the input watch.
		/// </summary>
		public void setAsync(WatchInfo oWatch) {
			lock (this) {
				if (oWatch == null) {
					throw OMErrors.OMcreate(11, this, "setAsync");
				}
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "setAsync");
				}
				if (!oWatch.PRO_bPolled) {
					throw OMErrors.OMcreate(8, this, "setAsync");
				}
				oWatch.setAsync();
				PRO_oPolledWatches.Remove(oWatch);
				PRO_iPolledWatchCount--;
				if (PRO_iPolledWatchCount == 0) {
					this.stopTimer(PRO_sPollTimer);
				}
			}
		} // setAsync

		/// <summary>
		/// Remove all active watch objects.
		/// </summary>
		public virtual void removeAllWatches() {
			lock (PRO_oChannel) {
				IList oWatches = new ArrayList(PRO_oWatches);
				for (int ii = 0, size = oWatches.Count; ii < size; ii++) {
					WatchInfo oWatch = (WatchInfo)oWatches[ii];
					if (!oWatch.isTacit()) {
						this.removeWatch(oWatch);
					}
				}
			}
		} // removeAllWatches

		/// <summary>
		/// Enable all active watch objects.
		/// </summary>
		public virtual void enableAllWatches() {
			lock (this) {
				for (int ii = 0, size = PRO_oWatches.Count; ii < size; ii++) {
					WatchInfo oWatch = (WatchInfo)PRO_oWatches[ii];
					if (!oWatch.isEnabled()) {
						this.enableWatch(oWatch);
					}
				}
			}
		} // enableAllWatches

		/// <summary>
		/// Disable all active watch objects.
		/// </summary>
		public virtual void disableAllWatches() {
			lock (this) {
				for (int ii = 0, size = PRO_oWatches.Count; ii < size; ii++) {
					WatchInfo oWatch = (WatchInfo)PRO_oWatches[ii];
					if (oWatch.isEnabled()) {
						this.disableWatch(oWatch);
					}
				}
			}
		} // disableAllWatches

		/// <summary>
		/// Set all watch objects polled.
		/// </summary>
		public virtual void setAllWatchesPolled() {
			lock (this) {
				for (int ii = 0, size = PRO_oWatches.Count; ii < size; ii++) {
					WatchInfo oWatch = (WatchInfo)PRO_oWatches[ii];
					if (!oWatch.isPolled()) {
						this.setPolled(oWatch);
					}
				}
			}
		} // setAllWatchesPolled

		/// <summary>
		/// Set all watch objects notified asychronously (as soon as information
		/// is recGenerated).
		/// </summary>
		public virtual void setAllWatchesAsync() {
			lock (this) {
				for (int ii = 0, size = PRO_oWatches.Count; ii < size; ii++) {
					WatchInfo oWatch = (WatchInfo)PRO_oWatches[ii];
					if (oWatch.isPolled()) {
						this.setAsync(oWatch);
					}
				}
			}
		} // setAllWatchesAsync

		/// <summary>
		/// Remove all active request objects.
		/// </summary>
		public virtual void removeAllRqs() {
			lock (this) {
				IList oRqs = new ArrayList(PRO_oOtherRqs.Values);
				for (int ii = 0, size = oRqs.Count; ii < size; ii++) {
					this.removeRq((OMRequest)oRqs[ii]);
				}
			}
		} // removeAllRqs

		/// <summary>
		/// Refresh image for the specified watch by re-issuing the image portion of its
		/// subscriptions. Depending on the original watch configuration, it might also
		/// notify with a TIMEOUT_CB type notification. 
		/// </summary>
		/// <param name="oWatch">input watch the image for which is to be refreshed</param>
		/// <param name="bFlash">whether to notify with CALLBACK_TYPE_FLASH_ON and
		/// FLASH_OFF type callbacks</param>
		public virtual void refreshImage(WatchInfo oWatch, bool bFlash) {
			OMRequest oRq = null;
			if (oWatch == null) {
				throw OMErrors.OMcreate(11, this, "refreshImage");
			}
			if (oWatch.isTacit()) {
				throw OMErrors.OMcreate(6, this, "refreshImage");
			}
			lock (PRO_oChannel) {
				if (!PRO_oWatches.Contains(oWatch)) {
					throw OMErrors.OMcreate(7, this, "refreshImage");
				}
				if (!oWatch.isActivated()) {
					throw OMErrors.OMcreate(11, this, "refreshImage");
				}
				if (this.getConnectionStatus() != 1) {
					throw OMErrors.OMcreate(11, this, "refreshImage");
				}
				if (oWatch.getType() != 1 &&
					oWatch.getType() != 3) {
					throw OMErrors.OMcreate(6, this, "refreshImage");
				}
				oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
				if (bFlash) {
					oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);
					oWatch.enableFlash();
				} else {
					oWatch.disableFlash();
				}
				oRq = oWatch.getRqObj();

				// Save off the timeout value, so that the original timeout
				// value can be restored after we make this callout call.
				long timeout = oRq.OMgetTimeOut();

				oRq.OMreset();
				oRq.OMsetRqNM(oWatch.buildImageRq());
				if (oWatch.PRO_bTimeOut) {
					oRq.OMsetTimeOut(timeout);
					oRq.OMstartClock();
					try {
						PRO_oCallOut.OMinsert(oRq, oWatch, false, timeout);
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 8) {
							throw oEx;
						}
						PRO_oCallOut.OMdelete(oRq);
						PRO_oCallOut.OMinsert(oRq, oWatch, false, timeout);
					}
				}
				PRO_oChannel.sendMsg(oRq.OMgetRqNM());
			}
		} // refreshImage

		/// <summary>
		/// Re-send the specified request object - perhaps it was never sent. This
		/// method will only send the request and resets its timeout clock if it is
		/// one shot. Any repetitions set in the request will be ignored.
		/// </summary>
		/// <param name="oRq">request object to be resent</param>
		public virtual void resendRq(OMRequest oRq) {
			if (oRq == null) {
				throw OMErrors.OMcreate(11, this, "resendRq");
			}
			RqCb oCb = (RqCb)oRq.OMgetCbObj();
			if (oCb == null) {
				throw OMErrors.OMcreate(7, this, "resendRq");
			}
			lock (PRO_oChannel) {
				if (this.getConnectionStatus() != 1) {
					throw OMErrors.OMcreate(11, this, "resendRq");
				}
				long lTimeOut = oRq.OMgetTimeOut();
				oRq.OMreset();
				if (lTimeOut != 0) {
					oRq.OMstartClock();
					oRq.OMsetTimeOut(lTimeOut);
					try {
						PRO_oCallOut.OMinsert(oRq, oCb, false, lTimeOut);
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 8) {
							throw oEx;
						}
						PRO_oCallOut.OMdelete(oRq);
						PRO_oCallOut.OMinsert(oRq, oCb, false, lTimeOut);
					}
				}
				PRO_oChannel.sendMsg(oRq.OMgetRqNM());
			}
		} // resendRq

		/// <summary>
		/// Batch until flush events the data on the specified OMNM then send.
		/// </summary>
		public void sendMsg(OMNM oMsg) {
			if (this.getConnectionStatus() == 1) {
				PRO_oChannel.sendMsg(oMsg);
			} else {
				throw OMErrors.OMcreate(11, this, "sendMsg");
			}
		} // sendMsg

		/// <summary>
		/// Send the specified OMNM directly without batching.
		/// </summary>
		public void sendRawMsg(OMMessage oMsg) {
			if (this.getConnectionStatus() == 1) {
				PRO_oChannel.sendRawMsg(oMsg);
			} else {
				throw OMErrors.OMcreate(11, this, "sendRawMsg");
			}
		} // sendRawMsg

		/// <summary>
		/// Route the specified OMNM to the same OsceEngine as the sender.
		/// </summary>
		public void sendSelf(OMMessage oMsg) {
			if (this.getConnectionStatus() == 1) {
				PRO_oChannel.sendSelf(oMsg);
			} else {
				throw OMErrors.OMcreate(11, this, "sendSelf");
			}
		} // sendSelf

		/// <summary>
		/// Remove all batched messages from the outgoing queue without sending them.
		/// </summary>
		public void dropQueue() {
			PRO_oChannel.dropQueue();
		} // dropQueue

		/// <summary>
		/// Add a repetitive timer event.
		/// </summary>
		/// <param name="oCallback">callback object</param>
		/// <param name="lFreq">frequency of events in msec</param>
		/// <param name="oContext">user data to associate with the timer</param>
		public string addTimer(OMTimerCallback oCallback, long lFreq, object oContext) {
			return PRO_oChannel.addTimer(oCallback, lFreq, oContext);
		} // addTimer

		/// <summary>
		/// Start specified timer.
		/// </summary>
		public void startTimer(string sTimer) {
			PRO_oChannel.startTimer(sTimer);
		} // startTimer

		/// <summary>
		/// Changes the frequency (in milleseconds) of the specified timer.
		/// This will affect the frequency of the timer immediately and not
		/// wait for the next timer event.
		/// </summary>
		/// <param name="sTimer"> the name of the timer: usually obtained from
		/// the <code>.addTimer()</code> method; timer names are returned by
		/// the method <code>Timer.getName()</code>.</param>
		/// <param name="lFreq"> the new frequency of the timer, specified in
		/// milliseconds.</param>
		public void setTimerFreq(string sTimer, long lFreq) {
			PRO_oChannel.setTimerFreq(sTimer, lFreq);
		} // setTimerFreq

		/// <summary>
		/// Stop specified timer.
		/// </summary>
		public void stopTimer(string sTimer) {
			PRO_oChannel.stopTimer(sTimer);
		} // stopTimer

		/// <summary>
		/// Remove a timer event.
		/// </summary>
		public void removeTimer(string sTimer) {
			PRO_oChannel.removeTimer(sTimer);
		} // removeTimer

		/// <summary>
		/// Post a one-time timer event.
		/// </summary>
		/// <param name="oCallback">callback object</param>
		/// <param name="lDelay">delay in msec before invoking the callback</param>
		/// <param name="oContext">user data to associate with the event</param>
		public string postEvent(OMTimerCallback oCallback, long lDelay, object oContext) {
			// ****** START TIBCO SPECIFIC CODE ******
			return PRO_oChannel.postEvent(oCallback, lDelay, oContext);
			// ****** END TIBCO SPECIFIC CODE ******
		} // postEvent

		/// <summary>
		/// Post a one-time timer event.
		/// </summary>
		/// <param name="oCallback">callback object</param>
		/// <param name="lDelay">delay in msec before invoking the callback</param>
		/// <param name="bAsync">indicates whether callback should be asynchronously invoked
		/// in a separate thread rather than the priderentreamengine thread</param>
		/// <param name="oContext">user data to associate with the event</param>
		public string postEvent(OMTimerCallback oCallback, long lDelay, bool bAsync, object oContext) {
			// ****** START TIBCO SPECIFIC CODE ******
			return PRO_oChannel.postEvent(oCallback, lDelay, bAsync, oContext);
			// ****** END TIBCO SPECIFIC CODE ******
		} // postEvent

		/// <summary>
		/// Cancel a pending timer event.
		/// </summary>
		public void cancelEvent(string sEvent) {
			PRO_oChannel.cancelEvent(sEvent);
		} // cancelEvent

		/// <summary>
		/// Returns the ZENBERIX infrastructure protocol in use for this session.
		/// Note that the value it returns
		/// is dependent upon the underlying communication layer, namely that of Tibco/RV, to
		/// send back meaningful information. In the situations where the Tibco/RV layer fails
		/// to provide meaningful information to this method (the line comes up busy, other
		/// underlying Tibco/RV error, and so on), this method assumes that the last successful
		/// connection on the communication channel will be the same for the next one.
		/// </summary>
		public string getCurTransport() {
			return PRO_oChannel.getCurTransport();
		} // getCurTransport

		/// <summary>
		/// Make previously initialized filter objects getting notified
		/// with updates relating to outstanding <code>WatchInfo</code> request subscriptions
		/// believed to be within the specified filter data set.
		/// </summary>
		/// <returns>returns a list of <code>FilterInfo</code> objects</returns>
		public IList getFilterList() {
			lock (this) {
				return (new ArrayList(PRO_oFilters));
			}
		} // getFilterList

		/// <summary>
		/// Make previously initialized <code>RqInfo</code> objects available.
		/// </summary>
		/// <returns>returns a list of <code>RqInfo</code> objects</returns>
		public virtual IList getRqInfoList() {
			lock (this) {
				return (new ArrayList(PRO_oRqKeys));
			}
		} // getRqInfoList

		/// <summary>
		/// Make previously initialized watch objects available. Watch objects are
		/// created when any request, update, request and update, or data field subscriptions
		/// are requested.
		/// </summary>
		/// <returns>returns a list of <code>WatchInfo</code> objects</returns>
		public virtual IList getWatchList() {
			lock (this) {
				return (new ArrayList(PRO_oWatches));
			}
		} // getWatchList

		/// <summary>
		/// Make else counters available.
		/// </summary>
		/// <returns>returns a list of <code>ElseCounter</code> objects</returns>
		public virtual IList getElseCounters() {
			lock (this) {
				return (new ArrayList(PRO_oElseCounters));
			}
		} // getElseCounters

		/// <summary>
		/// Return requests currently pending with ZENBERIX.
		/// </summary>
		/// <returns>returns a list of <code>OMRequest</code> objects</returns>
		public virtual IList getRqList() {
			lock (this) {
				return (new ArrayList(PRO_oOtherRqs.Values));
			}
		} // getRqList

		/// <summary>
		/// Return a list of resumable <code>OMRequest</code> objects pending with ZenberixStreamEngine.
		/// </summary>
		/// <returns>returns a list of <code>OMRequest</code> objects</returns>
		public virtual IList getSuspRqs() {
			lock (this) {
				return (new ArrayList(PRO_oResumableRqs.Values));
			}
		}  // getSuspRqs

		/// <summary>
		/// Re-send the save outgoing request.
		/// </summary>
		/// <param name="sKey">suspension key associated with the suspended request message</param>
		/// <returns>returns true, if the suspended request is found to be valid,
		/// return false otherwise</returns>
		public virtual bool resumeSuspRq(string sKey) {
			lock (PRO_oChannel) {
				if (!PRO_oResumableRqs.Contains(sKey)) {
					return (false);
				}
				OMRequest oRq = (OMRequest)PRO_oResumableRqs[sKey];
				PRO_oResumableRqs.Remove(sKey);
				OMNM oResumeMsg;
				if ((oResumeMsg = oRq.OMgetResumeRq()) != null) {
					this.sendMsg(oResumeMsg);
				}
				return (true);
			}
		} // resumeSuspRq

		/// <summary>
		/// Re-send the save outgoing request.
		/// </summary>
		/// <param name="sKey">suspension key associated with the suspended request message</param>
		/// <returns>returns true, if the suspended request is found to be valid,
		/// return false otherwise</returns>
		public bool abortSuspRq(string sKey) {
			lock(PRO_oChannel) {
				if (!PRO_oResumableRqs.Contains(sKey)) {
					return false;
				}
				OMRequest oRq = (OMRequest)PRO_oResumableRqs[sKey];
				PRO_oResumableRqs.Remove(sKey);
				OMNM oAbortMsg;
				if ((oAbortMsg = oRq.OMgetAbortRq()) != null) {
					this.sendMsg(oAbortMsg);
					return true;
				}
				return false;
			}
		} // abortSuspRq

		/// <summary>
		///Cleanup suspended request once it has been acted upon by the calling object.
		/// </summary>
		/// <param name="oRq">request object to clean up</param>
		public void unsuspendRq(OMRequest oRq) {
			lock (this) {
				PRO_oResumableRqs.Remove(oRq.OMgetSuspKey());
			}
		} // unsuspendRq

		/// <summary>
		/// Return whether or not the specified <code>WatchInfo</code> instance
		/// already exists with this OSE instance.
		/// </summary>
		/// <param name="WatchInfo"> The <code>WatchInfo</code> to check for.</param>
		/// <returns><code>true</code> if the parameter <code>WatchInfo</code> already
		/// exists with this OSE instance; <code>false</code> otherwise.
		public virtual bool containsWatch(WatchInfo oWatch) {
			if (oWatch == null) {
				throw OMErrors.OMcreate(11, this, "containsWatch");
			}
			return (PRO_oWatches.Contains(oWatch));
		} // containsWatch

		/// <summary>
		/// Add an <code>ElseCounter</code> to count messages coming from the channel that
		/// didn't match any requests we were interested in.
		/// </summary>
		/// <param name="asData"> The Data fields to match.</param>
		/// <param name="aiFlds"> The Fields that the message itself should contain.</param>
		/// <returns> a new <code>ElseCounter</code></returns>
		public ElseCounter addElseCounter(int[] aiFlds, string[] asData) {
			lock (PRO_oChannel) {
				WatchInfo oWatch = this.addWatch(aiFlds, asData,
					PRO_oCounterCB, null, true);
				ElseCounter oElseCounter = new ElseCounter(oWatch);
				oWatch.PRO_oContext = oElseCounter;
				PRO_oElseCounters.Add(oElseCounter);
				return (oElseCounter);
			}
		} // addElseCounter

		/// <summary>
		/// Remove an <code>ElseCounter</code>.
		/// </summary>
		/// <param name="oCounter"> The <code>ElseCounter</code> to remove.</param>
		public void removeElseCounter(ElseCounter oCounter) {
			lock (PRO_oChannel) {
				if (!PRO_oElseCounters.Contains(oCounter)) {
					throw OMErrors.OMcreate(7, this, "removeElseCounter");
				}
				PRO_oElseCounters.Remove(oCounter);
				this.removeWatch(oCounter.PRO_oWatch);
			}
		} // removeElseCounter

		/// <summary>
		/// Reset the count on an <code>ElseCounter</code>.
		/// </summary>
		/// <param name="oCounter"> The <code>ElseCounter</code> to reset.</param>
		public void resetElseCounter(ElseCounter oCounter) {
			lock (this) {
				if (!PRO_oElseCounters.Contains(oCounter)) {
					throw OMErrors.OMcreate(7, this, "resetElseCounter");
				}
				oCounter.reset();
			}
		}

		/// <summary>
		/// Return whether or not the specified <code>OMRequest</code> instance
		/// already exists with this OSE instance.
		/// </summary>
		/// <param name="OMRequest"> The <code>OMRequest</code> to check for.</param>
		/// <returns><code>true</code> if the parameter <code>OMRequest</code> already
		/// exists with this OSE instance; <code>false</code> otherwise.
		public virtual bool containsRq(OMRequest oRq) {
			if (oRq == null) {
				throw OMErrors.OMcreate(11, this, "containsRq");
			}
			return (PRO_oOtherRqs.Contains(oRq.OMgetId()));
		} // containsRq

		/// <summary>
		/// Print the content of the Subscription table in an unspecified format.
		/// </summary>
		public virtual void dumpFilterSubscriptions() {
			PRO_oSubs.OMdump();
		} // dumpFilterSubscriptions

		/// <summary>
		/// Print the content of the Subscription table in an unspecified format into
		/// the passed buffer.
		/// </summary>
		public virtual void dumpFilterSubscriptions(StringBuilder oBuf) {
			PRO_oSubs.OMdump(oBuf);
		} // dumpFilterSubscriptions

		/// <summary>
		/// Print the content of the Subscription table in an unspecified format.
		/// </summary>
		public virtual void dumpSubscriptions() {
			PRO_oSubs.OMdump();
		} // dumpSubscriptions

		/// <summary>
		/// Print the content of the Subscription table in an unspecified format.
		/// </summary>
		public virtual void dumpSubscriptions(StringBuilder oBuf) {
			PRO_oSubs.OMdump(oBuf);
		} // dumpSubscriptions

		/// <summary>
		/// Print the content of the subscription table meters.
		/// </summary>
		public virtual void dumpSubscriptionMeters() {
			OMSubscriptionMeters oMeters = PRO_oSubs.OMgetMeters();
			Console.Out.WriteLine("   additions : " + oMeters.OMgetAdditions());
			Console.Out.WriteLine("    removals : " + oMeters.OMgetRemovals());
			Console.Out.WriteLine("     matches : " + oMeters.OMgetMatches());
			Console.Out.WriteLine("good matches : " + oMeters.OMgetGoodMatches());
			Console.Out.WriteLine(" bad matches : " + oMeters.OMgetBadMatches());
		} // dumpSubscriptionMeters

		/// <summary>
		/// Print the content of the request (or callout) table in an unspecified format.
		/// </summary>
		public virtual void dumpCallOut() {
			if (PRO_oCallOut != null) {
				PRO_oCallOut.OMdump();
			}
		} // dumpCallOut

		/// <summary>
		/// Set the connection listener.
		/// </summary>
		/// <param name="oListener">input listener object.</param>
		public virtual void setConnectionListener(OMConnectionListener oListener) {
			PRO_oChannel.setConnectionListener(oListener);
		} // setConnectionListener

		/// <summary>
		/// Set the listener for incoming command messages.
		/// </summary>
		/// <param name="oListener">input command listener callback object</param>
		public virtual void setCmdListener(CmdCb oListener) {
			PRO_oCmdCb = oListener;
		} // setCmdListener

		/// <summary>
		/// Set the interval at which heartbeat is to be conducted with the Routers.
		/// </summary>
		/// <param name="oListener">the object implementing <code>HeartbeatListener</code> interface
		/// to use as a callback to notify the desired actions.</param>
		/// <param name="lInterval">time in milliseconds to define the interval for heartbeat</param>
		public virtual void enableHeartbeat(HeartbeatListener oListener, long lInterval) {
			lock (PRO_oChannel) {
				PRO_oChannel.setHeartbeatListener(oListener);
				PRO_oChannel.enableHeartbeat(lInterval);
			}
		} // enableHeartbeat

		/// <summary>
		/// Disable heartbeat operation.
		/// </summary>
		public virtual void disableHeartbeat() {
			lock (PRO_oChannel) {
				PRO_oChannel.disableHeartbeat();
			}
		} // disableHeartbeat

		/// <summary>
		/// Use this method to set the timeout value to use for requests and watches
		/// with the supplied or default timeouts </summary>.
		/// <param name="lTimeOut">Timeout value in milliseconds</param>
		public virtual void setTimeOut(long lTimeOut) {
			if (lTimeOut <= 0) {
				throw OMErrors.OMcreate(6, this, "setTimeOut");
			}
			PRO_lTimeOut = lTimeOut;
		} // setTimeOut 

		/// <summary>
		/// Use this method to set the flash interval to use for watches with the supplied
		/// or defualt flash intervals.
		/// </summary>
		/// <param name="lFlashInterval">Timeout value in milliseconds</param>
		public virtual void setFlashInterval(long lFlashInterval) {
			if (lFlashInterval <= 0) {
				throw OMErrors.OMcreate(6, this, "setFlashInterval");
			}
			PRO_lFlashInterval = lFlashInterval;
		} // setFlashInterval 

		/// <summary>
		/// Returns flash interval value set for this stream engine. Watch specific
		/// flash intervals are determined from the stream engine value when not
		/// specified for a given watch as part of its creation.
		/// </summary>
		public virtual long getFlashInterval() {
			return (PRO_lFlashInterval);
		} // getFlashInterval

		/// <summary>
		/// Indicates whether the quiet mode has been set.
		/// </summary>
		public virtual bool inQuietMode() {
			return (PRO_bQuietMode);
		} // quietMode

		/// <summary>
		/// Indicates whether the timeout processing has been enabled or disabled.
		/// </summary>
		public virtual bool timeoutEnabled() {
			return (PRO_bTimeOut);
		} // timeoutEnabled

		/// <summary>
		/// Enable timeout processing for image and subscriptions.
		/// </summary>
		public virtual void enableTimeOut() {
			PRO_bTimeOut = true;
		} // enableTimeOut

		/// <summary>
		/// Disable timeout processing for image and subscriptions.
		/// </summary>
		public virtual void disableTimeOut() {
			PRO_bTimeOut = false;
		} // disableTimeOut

		/// <summary>
		/// If this stream engine is not associated with the default ZenberixVerse instance,
		/// this method returns ZenberixVerse instance this ZenberixStreamEngine is working with.
		/// If this stream engine is associated with the default ZenberixVerse instance,
		/// it returns NULL.
		/// </summary>
		public virtual ZENBERIXVerse getZenberixVerse() {
			return (PRO_oVerse);
		} // getZenberixVerse

		/// <summary>
		/// Gains access to the underlying omnechannel object.
		/// </summary>
		public virtual ZenberixChannel getZenberixChannel() {
			return (PRO_oChannel);
		} // getZenberixChannel

		/// <summary>
		/// Sets an arbitrary caller object.
		/// </summary>
		public virtual void setCaller(object oCaller) {
			PRO_oCaller = oCaller;
		} // setCaller

		/// <summary>
		/// Returns previously set caller object, if any. Returns NULL otherwise.
		/// </summary>
		public virtual object getCaller() {
			return (PRO_oCaller);
		} // getCaller

		/// <summary>
		/// Add another device instance with this omnechannel. Device will effectively
		/// be opened when/if connection is made to one of the routers. Not available
		/// on other connections.
		/// </summary>
		public virtual void addDevice(string sDevice) {
			lock (PRO_oChannel) {
				if (this.stopped() || !this.started()) {
					throw OMErrors.OMcreate(11, this, "addDevice");
				}
				PRO_oChannel.addDevice(sDevice);
			}
		} // addDevice

		/// <summary>
		/// Remove a previously added device instance. Not available on other transports.
		/// </summary>
		public virtual void removeDevice(string sDevice) {
			lock (PRO_oChannel) {
				if (this.stopped() || !this.started()) {
					throw OMErrors.OMcreate(11, this, "removeDevice");
				}
				PRO_oChannel.removeDevice(sDevice);
			}
		} // removeDevice

		/// <summary>
		/// Sets the client name to use for future connections. This name will be used to
		/// establish a secure socket connection with the primary server and any backup
		/// servers. Client may want to call this method before the attempt is made
		/// to make connection, so that it does not fail.
		/// </summary>
		public void setCertName(string sName) {
			PRO_oChannel.setCertName(sName);
		} // setCertName

		/// <summary>
		/// Get current client name being used to initiate connections to the SSL servers.
		/// </summary>
		public string getCertName() {
			return PRO_oChannel.getCertName();
		} // getCertName


		public virtual OseEnc getEnc() {
			return PRO_oEnc;
		} // getEnc

		/// <summary>
		/// Return sequence number for the current image.
		/// </summary>
		public virtual long getCurSeqNum() {
			return (PRO_lSeqNum);
		} // getCurSeqNum

		/// <summary>
		/// Customize Update request name to assume for the purposes of watch updates subscription.
		/// Default name is "subscribe".
		/// </summary>
		public void setUpdateRq(string sRq) {
			if (sRq == null) {
				throw OMErrors.OMcreate(11, this, "setUpdateRq");
			}
			PRO_sUpdateRq = sRq;
		} // setUpdateRq

		/// <summary>
		/// Customize Updates cancel request name to assume for the purposes of watch updates subscription.
		/// Default name is "unsubscribe".
		/// </summary>
		public void setUpdateCancelRq(string sRq) {
			if (sRq == null) {
				throw OMErrors.OMcreate(11, this, "setUpdateCancelRq");
			}
			PRO_sUpdateCancelRq = sRq;
		} // setUpdateCancelRq

		/// <summary>
		/// Returns the customized Updates request name.
		/// </summary>
		public string getUpdateRq() {
			return (PRO_sUpdateRq);
		} // getUpdateRq

		/// <summary>
		/// Returns the customized Updates cancel request name.
		/// </summary>
		public string getUpdateCancelRq() {
			return (PRO_sUpdateCancelRq);
		} // getUpdateCancelRq

		/// <summary>
		/// Add the specific ZENBERIX page to administer for internal use.
		/// This method adds the page to both the ZenberixVerse administrater and this stream 
		/// engine.
		/// </summary>
		public void addAdminPage(string sPage) {
			PRO_oChannel.addAdminPage(sPage);
		} // addAdminPage

		/// <summary>
		/// Use specified ZENBERIX page to administer for internal internal use instead of
		/// the original one. The new page is added to both the ZenberixVerse administrater 
		/// and the stream engine affected.
		/// </summary>
		public void replaceAdminPage(string sOrigPage, string sNewPage) {
			PRO_oChannel.replaceAdminPage(sOrigPage, sNewPage);
		} // replaceAdminPage

		/// <summary>
		/// Save specified type of watches as requests in the given file.
		/// </summary>
		public void saveWatches(string sFile, int Type) {
			OMFileStream oMsgFile = null;

			lock (this) {
				try {
					oMsgFile = new OMFileStream(2, sFile, "outfile");

					for (int ii = 0; ii < PRO_oWatches.Count; ii++) {
						WatchInfo oWatch = (WatchInfo)PRO_oWatches[ii];
						if ((oWatch.isActivated()) && (!oWatch.isTacit())) {
							if ((oWatch.getType() == 2) ||
								(oWatch.getType() == 3)) {
								oMsgFile.OMputMessage(oWatch.buildUpdatesRq());
							}
							if ((oWatch.getType() == 1) ||
								(oWatch.getType() == 3)) {
								oMsgFile.OMputMessage(oWatch.PRO_oRequest.OMgetRqNM().OMwriteMsg());
							}
						}
					}
				} catch (OMException oEx) {
					throw oEx;
				} catch (Exception) {
					throw OMErrors.OMcreate(1009, this, "saveWatches");
				} finally {
					if (oMsgFile != null) {
						oMsgFile.OMcloseStream();
					}
				}
			}
		} // saveWatches

		/// <summary>
		/// Change the polling frequency for the polled watches. Watches are notified
		/// (in batch) of any changes to their subscriptions only at the specified frequency.
		/// </summary>
		public void setPollFreq(long lFreq) {
			if (lFreq <= 0) {
				throw OMErrors.OMcreate(6, this, "setPollFreq");
			}
			PRO_lPollFreq = lFreq;
			this.setTimerFreq(PRO_sPollTimer, lFreq);
		} // setPollFreq

		/// <summary>
		/// Returns the name this stream engine instance was created with.
		/// </summary>
		public string name() {
			return (PRO_sName);
		} // name

		/// <summary>
		/// Returns the description of the stream engine instance.
		/// </summary>
		public override string ToString() {
			StringBuilder oBuf = new StringBuilder();
			string sStatus = null;
			int iWatches = 0;

			if (!started() && !stopped()) {
				sStatus = "initialized";
			} else if (started() && !stopped()) {
				sStatus = "running";
			} else if (stopped()) {
				sStatus = "stopped";
			} else {
				sStatus = "unknown";
			}
			if (PRO_oWatches != null) {
				iWatches = PRO_oWatches.Count;
			}
			oBuf.Append("ZenberixStreamEngine[" + PRO_sName + "] (" + iWatches + " watches) <" + sStatus + ">");
			return (oBuf.ToString());
		} // ToString

		/// <summary>
		/// Destructor for the stream engine.
		/// </summary>
		~ZenberixStreamEngine() {
			Finalizer();
		} // ~ZenberixStreamEngine

		/// <summary>
		/// Return an OMNM for registration request with Routers.
		/// </summary>
		protected internal OMNM buildRegRq(RegInfo oRegInfo) {
			// The request message should look like:
			//	[0] : "register"
			//	[0] : <service name>
			//  [10025] : <subscription rule>

			OMNM oNM = new OMNM();
			oNM.OMaddData(0, "register");
			oNM.OMaddData(0, oRegInfo.getSrvc());
			oNM.OMaddData(10025,
				Convert.ToString(oRegInfo.getRule()));
			return (oNM);
		} // buildRegRq

		/// <summary>
		/// Return an OMNM for unregistration request with the Routers.
		/// </summary>
		protected internal OMNM buildUnregRq(RegInfo oRegInfo) {
			// The request message should look like:
			//	[0] : "unregister"
			//	[0] : <service name>

			OMNM oNM = new OMNM();
			oNM.OMaddData(0, "unregister");
			oNM.OMaddData(0, oRegInfo.getSrvc());
			return (oNM);
		} // buildUnregRq

		protected internal OMNM buildAddHotSpareRq(string sGroup) {
			// The request message should look like:
			//	[0] : "add_hot_spare"
			// [32756] : <service name>
			OMNM oNM = new OMNM();
			oNM.OMaddData(0, "add_hot_spare");
			oNM.OMaddData(32756, sGroup);
			return (oNM);
		} // buildAddHotSpareRq

		protected internal OMNM buildRmvHotSpareRq(string sGroup) {
			// The request message should look like:
			// [0] : "remove_hot_spare"
			// [32756] : <service name>
			OMNM oNM = new OMNM();
			oNM.OMaddData(0, "remove_hot_spare");
			oNM.OMaddData(32756, sGroup);
			return (oNM);
		} // buildRmvHotSpareRq

		protected internal string uniqueId() {
			StringBuilder oBuf = new StringBuilder();
			oBuf.Append(Convert.ToString(GetHashCode()));
			oBuf.Append("_");
			oBuf.Append(Convert.ToString(OMMisc.OMnextSeqNum()));
			return (oBuf.ToString());
		} // uniqueId

		protected internal virtual void Finalizer() {
			if (!stopped()) {
				try {
					PRO_oVerse.OMremoveObject(PRO_sName + ":ZenberixStreamEngine");
				} catch (Exception) {
				}
				try {
					PRO_oVerse.OMremoveEnc(PRO_sName + "_encyclopedia");
				} catch (Exception) {
				}
				try {
					PRO_oCallOut.OMclose();
				} catch (Exception) {
				}
				try {
					PRO_oChannel.clean();
				} catch (Exception) {
				}
				if (PRO_bOwn) {
					try {
						PRO_oVerse.OMshutdown();
					} catch (Exception) {
					}
				}
			}
		} // Finalizer

		// iFlowControlType	use ZENBERIXConsts.FLOW_CONTROL_XXX constants. 
		//
		// iEncoding			Use one of ZENBERIXConsts.ENCODING_xx constants to indicate whether and what kind 
		//						of synchronization need to be used for UTF encoding.

		protected internal virtual void initZenberixStreamEngine(string sAdmin, string sName, ZENBERIXVerse oVerse,
				bool bSecure, bool bSecureAdmin, string sAdminSrvr, string sCertFile, string sCertName,
				string sProxyAddr, string sDevice, string sEnvKey, bool bQueued, int iFlowControlType,
				int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr) {
			if (oVerse == null) {
				if (sAdmin == null || sAdmin.Length == 0) {
					throw OMErrors.OMcreate(11, this, "initZenberixStreamEngine");
				}
			}
			if (oVerse != null && sAdmin != null && sAdmin.Length > 0) {
				throw OMErrors.OMcreate(6, this, "initZenberixStreamEngine");
			}
			if (sDevice == null || sDevice.Length == 0) {
				throw OMErrors.OMcreate(11, this, "initZenberixStreamEngine");
			}
			if (sName == null || sName.Length == 0) {
				throw OMErrors.OMcreate(11, this, "initZenberixStreamEngine");
			}
			switch(iFlowControlType) {
				case 1: 
					if (lMemThreshold <= 0) {
						throw OMErrors.OMcreate(6, this, "initZenberixStreamEngine");
					}
					break;
				case 2:
					break;
				default:
					throw OMErrors.OMcreate(6, this, "initZenberixStreamEngine");
			}
			PRO_sEnvKey = sEnvKey;
			PRO_sDevice = new string(sDevice.ToCharArray());
			PRO_sName = new string(sName.ToCharArray());
			PRO_oSubs = new OMSubscriptions();
			PRO_oFilterSubs = new OMSubscriptions();
			PRO_oTimeOutHandler = new TimeOutHandler();
			PRO_oRqTimeOutHandler = new RqTimeOutHandler();
			PRO_oFlashHandler = new FlashHandler(this);
			PRO_oRqKeys = new ArrayList();
			PRO_oWatches = new ArrayList();
			PRO_oFilters = new ArrayList();
			PRO_oRegistrations = new Hashtable();
			PRO_oResumableRqs = new Hashtable();
			PRO_oOtherRqs = Hashtable.Synchronized(new Hashtable());
			PRO_oWatchRqs = Hashtable.Synchronized(new Hashtable());
			PRO_oElseCounters = new ArrayList();
			PRO_oCounterCB = new ElseCounterCb();

			if (oVerse == null) {
				if (sAdminSrvr != null) {
					ZENBERIXVerseGenerator.setAdminClnt(sAdminSrvr);
					ZENBERIXVerseGenerator.setAdminCertName(sCertName);
					ZENBERIXVerseGenerator.openAdminClnt(true);
					ZENBERIXVerseGenerator.encryptAdminClnt(bSecureAdmin);
				}
				ZENBERIXVerseGenerator.delayEnablingAdmninCnnctr(true);
				PRO_oVerse = ZENBERIXVerseGenerator.create(sAdmin);
				PRO_bOwn = true;
			} else {
				PRO_oVerse = oVerse;
				PRO_bOwn = false;
			}
			lock (PRO_oVerse) {
				string sId = PRO_sName + ":ZenberixStreamEngine";
				if (PRO_oVerse.OMfetchObject(sId) != null) {
					this.setStopped(true);
					throw OMErrors.OMcreate(8, this, "initZenberixStreamEngine");
				}
				PRO_oEnc = new OseEnc(PRO_oVerse, PRO_sName + "_encyclopedia");

				PRO_oCallOut = PRO_oVerse.OMgetCallOut(false);

				PRO_oEnc.OMaddPackage(OSE_PREFIX);
				this.addClientPages(PRO_oEnc);
				PRO_oVerse.OMaddPageEnc(PRO_oEnc);
				PRO_oVerse.OMsetCaller(this);

				// Add callback encyclopaedia for local use
				OMEnc oPageEnc = PRO_oVerse.OMgetPageEnc("pages_encyclopaedia");

				try {
					oPageEnc.OMaddPackage(OSE_PREFIX);
				} catch (OMException oEx) {
					if (oEx.OMgetLastError() != 8) {
						throw oEx;
					}
				}
				OMEnc oCallbackEnc = PRO_oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");

				try {
					oCallbackEnc.OMaddPackage(OSE_PREFIX);
				} catch (OMException oEx) {
					if (oEx.OMgetLastError() != 8) {
						throw oEx;
					}
				}

				this.addCallbacks(oCallbackEnc);
				this.addPages(oPageEnc);

				ZenberixChannelGenerator.setSecure(bSecure);
				ZenberixChannelGenerator.setZenberixVerse(PRO_oVerse);
				ZenberixChannelGenerator.setContext(this);
				ZenberixChannelGenerator.setQueued(bQueued);
				ZenberixChannelGenerator.setServiceCB("ose_stream_callback");
				ZenberixChannelGenerator.setFinishOpenCB("ose_finish_open_callback");
				ZenberixChannelGenerator.setStartCloseCB("ose_start_close_callback");
				ZenberixChannelGenerator.setProxyAddr(sProxyAddr);
				if (iFlowControlType == 1) {
					ZenberixChannelGenerator.setFlowControl(iFlowControlType);
					ZenberixChannelGenerator.setQueueThreshold(lMemThreshold);
				}
				ZenberixChannelGenerator.setEncoding(iEncoding);

				if (sCertFile == null) {
					ZenberixChannelGenerator.setCertFile(null);
				} else if (sCertFile.CompareTo(DEFAULT) != 0) {
					ZenberixChannelGenerator.setCertFile(sCertFile);
				}
				if (sCertName == null) {
					ZenberixChannelGenerator.setCertName(null);
				} else if (sCertName.CompareTo(DEFAULT) != 0) {
					ZenberixChannelGenerator.setCertName(sCertName);
				}				
				try {
					PRO_oChannel = ZenberixChannelGenerator.createZenberixChannel(PRO_sName,
						PRO_sDevice, PRO_sEnvKey);
				} catch (OMException oEx) {
					if (oEx.OMgetLastError() == 8) {
						throw OMErrors.OMcreate(8, this, "initZenberixStreamEngine");
					}
					throw oEx; 
				}
				PRO_oEnc.setChannel(PRO_oChannel);
				PRO_oEnc.setEngine(this);
				PRO_oChannel.setEnc(PRO_sName + "_encyclopedia");

				PRO_oPolledWatches = new ArrayList();
				PRO_oCompactCB = new CompactTimerCB();
				PRO_sPollTimer = this.addTimer(PRO_oCompactCB, PRO_lPollFreq, this);
				if (bEnableAdminCnnctr)
					PRO_oVerse.OMenableAdminCnnctr();
				PRO_oVerse.OMstoreObject(sId, this);
				OMMisc.OMappendVersion("ZenberixStreamEngine", OMNESTREAMENGINE_VERSION);
			}
		} // initZenberixStreamEngine

		protected internal virtual void uninit(Exception oEx) {
			this.Finalizer();
			if (oEx != null)
				throw oEx;
		} // uninit

		protected internal virtual void detachFilters(WatchInfo oWatch) {
			// First see if the given watch's filterlist is populated
			if (oWatch.PRO_iFilters == 0) {
				return;
			}
			// We are doing comparisons against each element of filter list
			// mainly because there is no other way. We can't rely on OMSubscription
			// because we really want to remove based on FilterInfo.equals()
			// rather than equals()
			for (int ii = 0, size = PRO_oFilters.Count; ii < size; ii++) {
				FilterInfo oFilterInfo = (FilterInfo)PRO_oFilters[ii];
				try {
					oWatch.detachFilter(oFilterInfo);
				} catch (OMException oEx) {
					if (oEx.OMgetLastError() != 7) {
						throw oEx;
					}
				}
				if (oWatch.PRO_iFilters == 0) {
					return;
				}
			}
		} // detachFilters

		protected internal virtual WatchInfo configureWatch(RqInfo oRqInfo, string[] asKeysIn, int iType,
				WatchCb oNotify, object oContext, bool bFlash, long lFlashInterval, bool bTimeOut,
				long lTimeOut, bool bEnabled, bool bPolled, bool bActivated) {
			OMRequest oRq = null;
			WatchInfo oWatch = null;
			OMField[] aoFlds = null;
			IList oWatches = null;
			if (bFlash && lFlashInterval <= 0) {
				throw OMErrors.OMcreate(6, this, "addWatch");
			}
			if (bTimeOut && lTimeOut <= 0) {
				throw OMErrors.OMcreate(6, this, "addWatch");
			}
			lock (PRO_oChannel) {
				oWatch = new WatchInfo(this, oRqInfo, asKeysIn, iType, oNotify, PRO_sUpdateRq,
					PRO_sUpdateCancelRq, oContext, bTimeOut, bFlash, lFlashInterval,
					bEnabled, bActivated);
				if ((oWatch.getType() == 2)
					|| (oWatch.getType() == 3)) {
					aoFlds = (OMField[])oWatch.PRO_oKeysList[0];
					if ((oWatches = (IList)PRO_oSubs.OMfind(aoFlds)) == null) {
						oWatches = new ArrayList();
						PRO_oSubs.OMadd(aoFlds, oWatches);
					}
					// Add entry to be used for dispatching purposes and maintaining the number
					// of watches for each subscription type.
					oWatches.Add(oWatch);
				}
				if ((oWatch.getType() == 1)
					|| (oWatch.getType() == 3)) {
					oRq = new OMRequest(oWatch.buildImageRq(oRqInfo, asKeysIn),
						true, true, true, this.uniqueId(), oWatch);
					oRq.OMsetMaxRpCount(0);
					if (oWatch.PRO_bTimeOut) {
						oRq.addObserver(PRO_oTimeOutHandler);
						oRq.OMsetTimeOut(lTimeOut);
						oRq.OMstartClock();
						if (bActivated) {
							PRO_oCallOut.OMinsert(oRq, oWatch, false, lTimeOut);
						}
					}
					oWatch.PRO_oRequest = oRq;
				}
				PRO_oWatches.Add(oWatch);
				if (bPolled) {
					this.setPolled(oWatch);
				}
				if (oRq != null) {
					PRO_oWatchRqs[oRq.OMgetId()] = oRq;
				}
				if (bFlash) {
					oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);
				}
				// Send subscription request if this will be the first instance of this subscription
				// type. If this is not the first instance of the subscription type, it is not
				// necessary to inform the server.
				if (bActivated && this.getConnectionStatus() == 1) {
					// ObjectReconnect is the default -> send subscription request.
					try {
						if ((oWatch.getType() == 2)
							|| (oWatch.getType() == 3)) {
							if (oWatches.Count == 1) {
								PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
							}
						}
						if ((oWatch.getType() == 1)
							|| (oWatch.getType() == 3)) {
							PRO_oChannel.sendMsg(oRq.OMgetRqNM());
						}
					} catch (OMException oEx) {
						if (oEx.OMgetLastError() != 11) {
							// Remove subscription entry.
							PRO_oWatches.Remove(oWatch);
							if ((oWatch.getType() == 2)
								|| (oWatch.getType() == 3)) {
								oWatches.RemoveAt(oWatches.Count - 1);
								if (oWatches.Count == 0) {
									PRO_oSubs.OMremove(aoFlds);
								}
							}
							if ((oWatch.getType() == 1)
								|| (oWatch.getType() == 3)) {
								// Remove request entry
								PRO_oWatchRqs.Remove(oRq.OMgetId());
								if (bActivated && oWatch.PRO_bTimeOut) {
									PRO_oCallOut.OMdelete(oRq);
								}
							}
							if (bFlash) {
								oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
							}
							throw oEx;
						}
					}
				}
				PRO_lWatchesAdded++;
				return(oWatch);
			}
		} // configureWatch

		protected internal virtual OMRequest configureRq(OMNM oRqMsg, RqCb oNotify, long lTimeOut, bool bStoreMsgs, object oContext) {
			if (oRqMsg == null || oNotify == null) {
				throw OMErrors.OMcreate(11, this, "configureRq");
			}
			if (lTimeOut < 0) {
				throw OMErrors.OMcreate(6, this, "configureRq");
			}
			if (this.getConnectionStatus() != 1) {
				throw OMErrors.OMcreate(11, this, "configureRq");
			}
			OMRequest oRq;

			if (bStoreMsgs)
				oRq = new OMRequest(oRqMsg, true, true, true, this.uniqueId(), oContext);
			else
				oRq = new OMRequest(oRqMsg, true, false, true, this.uniqueId(), oContext);

			oRq.OMsetCbObj(oNotify);
			oRq.OMsetMaxRpCount(0);
			if (lTimeOut > 0) {
				oRq.addObserver(PRO_oRqTimeOutHandler);
				oRq.OMsetTimeOut(lTimeOut);
				oRq.OMstartClock();
				PRO_oCallOut.OMinsert(oRq, oNotify, false, lTimeOut);
			}
			PRO_oOtherRqs[oRq.OMgetId()] = oRq;
			try {
				PRO_oChannel.sendMsg(oRq.OMgetRqNM());
			} catch (OMException oEx) {
				PRO_oOtherRqs.Remove(oRq.OMgetId());
				if (lTimeOut > 0) {
					PRO_oCallOut.OMdelete(oRq);
				}
				throw oEx;
			}
			PRO_lRequestsAdded++;
			return(oRq);
		} // configureRq

		protected internal virtual void addCallbacks(OMEnc oCallbackEnc) {
			this.addIfAbsent(oCallbackEnc, "ose_finish_open_callback");
			this.addIfAbsent(oCallbackEnc, "ose_start_close_callback");
			this.addIfAbsent(oCallbackEnc, "ose_stream_callback");
		} // addCallbacks

		protected internal virtual void addClientPages(OseEnc oEnc) {
			try {
				oEnc.OMaddPageRef("enable_quiet_mode", "enable_quiet_mode",
					"Input is not required", 0, false);
			} catch (OMException oEx) {
				throw OMErrors.OMappend(oEx, 1011, this, "addClientPages");
			}
			try {
				oEnc.OMaddPageRef("disable_quiet_mode", "disable_quiet_mode",
					"Input is not required", 0, false);
			} catch (OMException oEx) {
				throw OMErrors.OMappend(oEx, 1011, this, "addClientPages");
			}
		} // addClientPages

		protected internal virtual void addPages(OMEnc oPageEnc) {
			this.addIfAbsent(oPageEnc, "display_streamengine_info");
			this.addIfAbsent(oPageEnc, "display_request_key_info");
			this.addIfAbsent(oPageEnc, "display_filter_info");
			this.addIfAbsent(oPageEnc, "display_watch_info");
			this.addIfAbsent(oPageEnc, "display_watch_meters");
			this.addIfAbsent(oPageEnc, "display_else_counters");
			this.addIfAbsent(oPageEnc, "reset_else_counters");
			this.addIfAbsent(oPageEnc, "reset_watch_meters");
			this.addIfAbsent(oPageEnc, "set_watch_polled");
			this.addIfAbsent(oPageEnc, "set_watch_async");
			this.addIfAbsent(oPageEnc, "set_all_watches_polled");
			this.addIfAbsent(oPageEnc, "set_all_watches_async");
			this.addIfAbsent(oPageEnc, "display_request_info");
			this.addIfAbsent(oPageEnc, "display_callout_info");
			this.addIfAbsent(oPageEnc, "enable_watch");
			this.addIfAbsent(oPageEnc, "disable_watch");
			this.addIfAbsent(oPageEnc, "enable_all_watches");
			this.addIfAbsent(oPageEnc, "disable_all_watches");
			this.addIfAbsent(oPageEnc, "activate_watch");
			this.addIfAbsent(oPageEnc, "activate_all_watches");
			this.addIfAbsent(oPageEnc, "enable_streamengine_tracing");
			this.addIfAbsent(oPageEnc, "enable_auto_resumption");
			this.addIfAbsent(oPageEnc, "disable_auto_resumption");
			this.addIfAbsent(oPageEnc, "display_requests_pending_resumption");
			this.addIfAbsent(oPageEnc, "resume_suspended_request");
			this.addIfAbsent(oPageEnc, "abort_suspended_request");
			this.addIfAbsent(oPageEnc, "save_watch_requests");
			this.addIfAbsent(oPageEnc, "display_subscriptions");
			this.addIfAbsent(oPageEnc, "display_filter_subscriptions");
		} // addPages

		protected internal void autoResumption(bool bAuto) {
			lock(this) {
				PRO_bAutoResume = bAuto;
			}
		} // autoResumption

		protected internal void addIfAbsent(OMEnc oEnc, string sLexRef) {
			try {
				oEnc.OMaddPageRef(sLexRef);
			} catch (OMException oEx) {
				if (oEx.OMgetLastError() != 8) {
					throw oEx;
				}
			}
		} // addIfAbsent

		public bool started() {
			lock (PRO_oStateLock) {
				return (PRO_bStarted);
			}
		} // started

		public bool stopped() {
			lock (PRO_oStateLock) {
				return (PRO_bStopped);
			}
		} // stopped

		public bool cleaned() {
			lock (PRO_oStateLock) {
				return (PRO_bCleaned);
			}
		} // cleaned

		protected internal void setStarted(bool bState) {
			lock (PRO_oStateLock) {
				PRO_bStarted = bState;
			}
		} // setStarted

		protected internal void setStopped(bool bState) {
			lock (PRO_oStateLock) {
				PRO_bStopped = bState;
			}
		} // setStopped

		protected internal void setCleaned(bool bState) {
			lock (PRO_oStateLock) {
				PRO_bCleaned = bState;
			}
		} // setCleaned

		protected internal void enableTracing(int iLevel) {
			PRO_iTraceLevel = iLevel;
		} // enableTracing

		protected internal void trace(int iLevel, string sText) {
			if (iLevel >= PRO_iTraceLevel) {
				OMMisc.OMtrace("ZenberixStreamEngine " + PRO_sName + " <" + this.GetHashCode() + "> : " + sText);
			}
		} // trace

		protected internal bool shouldTrace(int iLevel) {
			if (iLevel >= PRO_iTraceLevel) {
				return (true);
			}
			return (false);
		} // shouldTrace
	} // ZenberixStreamEngine
} // com.prideren.zenberix.ose
