/*
 * Base for one named connection of an REngine. It owns the ZenberixStreamEngine that carries the
 * link and tracks a connection state through a table-driven state machine. It turns link events,
 * login replies and heartbeat silence into AlertInfo callbacks. login builds the stream engine,
 * registers the login and logout watches and starts it, and logout stops it and clears those
 * references. Every state change goes through manageConnState, which rejects events the current
 * state does not allow and hands four settled states to manageSession. Subclasses supply
 * Description and ConnectionId and may extend the login and logout messages through the addTo
 * hooks and preStart/postStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using com.prideren.zenberix.omnechannel;

namespace com.prideren.rapi
{
    /// <summary>
    /// The constructor's call to init must happen before any other member is used, because init
    /// creates every callback object as well as the heartbeat and listener helpers.
    /// </summary>
    internal abstract class BaseConn
    {
        protected REngine PRO_oEngine;
        protected RCallbacks PRO_oCallbacks;
        /// <summary>
        /// Null until login builds it and null again once logout starts; the request methods below
        /// dereference it without a check, so they are meant to be called between those two points.
        /// </summary>
        protected ZenberixStreamEngine PRO_oOse;

        private string PRI_sEnvironmentKey;
        private string PRI_sName;
        private string PRI_sCnnctPt;
        private string PRI_sProxy;
        /// <summary>
        /// Encoding id passed to the stream engine; DisplayInfo shows it next to the name
        /// Utils.getEncodingString gives it.
        /// </summary>
        private int PRI_iEncoding;
        private ConnListener PRI_oConnListener;
        private Stethoscope PRI_oStethoscope;
        private long PRI_lHeartbeatFreq;
        private bool PRI_bSecure;
        private string PRI_sCertName;
        private bool PRI_bQueued;
        private int PRI_iFlowControl;
        private long PRI_lMemThreshold;

        /// <summary>
        /// Changed only inside manageConnState; its integer value is the column index into that
        /// method's state chart.
        /// </summary>
        private ConnState PRI_eConnState;
        /// <summary>
        /// Recovery intervals in milliseconds handed to the channel at login; both stay 0 until
        /// login fills them from the environment or from defaults.
        /// </summary>
        private int PRI_iRecoverFreq;
        private int PRI_iInitRecoverFreq;

        private RqInfo PRI_oLoginRqInfo;
        private LoginWatchCb PRI_oLoginWatchCb;
        /// <summary>
        /// Set by the login and logout watch builders and cleared again by logout.
        /// </summary>
        private WatchInfo PRI_oLoginWatch;
        private LogoutWatchCb PRI_oLogoutWatchCb;
        private WatchInfo PRI_oLogoutWatch;

        private PingRqCb PRI_oPingRqCb;

        /// <summary>
        /// Hashed id built at login; buildRqId prefixes every request id with it.
        /// </summary>
        private string PRI_sLoginSessionId;
        private string PRI_sUser;
        private string PRI_sPassword;
        /// <summary>
        /// 0 after a successful login, otherwise the reply code, or 1011 when the reply was not
        /// numeric.
        /// </summary>
        private int PRI_iLoginRpCode;
        private string PRI_sUserType;
        private string PRI_sFcmId;
        private string PRI_sIbId;

        /// <summary>
        /// Request sequence counter, advanced atomically by buildRqId, so the first id after init
        /// ends in 1.
        /// </summary>
        private long PRI_lSeqNum;

        protected internal LoginInfoRqCb PRO_oLoginInfoRqCb;
        protected internal PriceRefDataRqCb PRO_oPriceRefDataRqCb;
        protected internal PriceRefDataWatchCb PRO_oPriceRefDataWatchCb;
        protected internal TstDefRqCb PRO_oTstDefRqCb;

        /// <summary>
        /// Field order for price reference data watches; addPrdWatch supplies a data array of the
        /// same length whose first two slots line up with the first two fields here.
        /// </summary>
        protected static int[] PRO_aiPriceRefDataFlds = new int[]{10101, 10100, 54167, 54384, 54385};

        public abstract string Description();
        public abstract ConnectionId ConnectionId { get; }

        public virtual void DisplayInfo(StringBuilder sb)
        {
            // Labels are right-aligned in a 17-character column so the values line up.
            string sLineFmt = "{0,17} : {1}\n";
            sb.AppendFormat(sLineFmt, "name", PRI_sName);
            sb.AppendFormat(sLineFmt, "environment key", PRI_sEnvironmentKey);
            sb.AppendFormat(sLineFmt, "connect point", PRI_sCnnctPt);
            sb.AppendFormat(sLineFmt, "proxy", PRI_sProxy);
            sb.AppendFormat(sLineFmt, "heartbeat freq", PRI_lHeartbeatFreq.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(sLineFmt, "encoding", Utils.getEncodingString(PRI_iEncoding, PRI_bSecure) + " (" +
                PRI_iEncoding.ToString(CultureInfo.InvariantCulture) + ")");
            sb.AppendFormat(sLineFmt, "init recover freq", PRI_iInitRecoverFreq.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(sLineFmt, "cur recover freq", PRI_iRecoverFreq.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(sLineFmt, "connection state", PRI_eConnState);
            sb.AppendFormat(sLineFmt, "user", PRI_sUser);
            sb.AppendFormat(sLineFmt, "user type", PRI_sUserType);
            sb.AppendFormat(sLineFmt, "fcm id", PRI_sFcmId);
            sb.AppendFormat(sLineFmt, "ib id", PRI_sIbId);
            sb.AppendFormat(sLineFmt, "login session id", PRI_sLoginSessionId);
            sb.AppendFormat(sLineFmt, "login rp code", PRI_iLoginRpCode.ToString(CultureInfo.InvariantCulture));
        }


        public REngine Engine
        {
            get { return PRO_oEngine; }
        }

        public string CnnctPt
        {
            get { return PRI_sCnnctPt; }
        }

        public ConnState ConnState
        {
            get { return PRI_eConnState; }
        }

        public string EnvironmentKey
        {
            get { return PRI_sEnvironmentKey; }
        }

        public String FcmId
        {
            get { return PRI_sFcmId; }
            set { PRI_sFcmId = value; }
        }

        public String IbId
        {
            get { return PRI_sIbId; }
            set { PRI_sIbId = value; }
        }

        public ZenberixStreamEngine Ose
        {
            get { return PRO_oOse; }
        }

        public RCallbacks Callbacks
        {
            get { return PRO_oCallbacks; }
            set { PRO_oCallbacks = value; }
        }

        public String Password
        {
            get { return PRI_sPassword; }
            set { PRI_sPassword = value; }
        }

        public String User
        {
            get { return PRI_sUser; }
            set { PRI_sUser = value; }
        }

        public BaseConn(REngine oEngine, string sName)
        {
            // A null engine or name is rejected with error 6 before init runs, so no half-built
            // object is returned.
            if (oEngine == null || sName == null)
            {
                throw OMErrors.OMcreate(6, this, "constructor");
            }
            init(oEngine, sName);
        }

        public String UserType
        {
            get { return PRI_sUserType; }
            set { PRI_sUserType = value; }
        }

        protected internal void init(REngine oEngine, string sName)
        {
            PRO_oEngine = oEngine;
            PRI_sName = sName;
            // Default environment key; login replaces it only when it is given a non-empty key.
            PRI_sEnvironmentKey = "system";
            PRI_oStethoscope = new Stethoscope(this);
            PRI_oConnListener = new ConnListener(this);

            // Starting state; every later change must be a legal transition in manageConnState's
            // chart.
            PRI_eConnState = ConnState.NotLoggedIn;
            PRI_iInitRecoverFreq = 0;
            PRI_iRecoverFreq = 0;

            PRI_oLoginWatchCb = new LoginWatchCb(this);
            PRI_oLogoutWatchCb = new LogoutWatchCb(this);
            PRI_iLoginRpCode = 0;

            PRI_lSeqNum = 0L;
            PRO_oLoginInfoRqCb = new LoginInfoRqCb(this);
            PRI_oPingRqCb = new PingRqCb(this);
            PRO_oPriceRefDataRqCb = new PriceRefDataRqCb(this);
            PRO_oPriceRefDataWatchCb = new PriceRefDataWatchCb(this);
            PRO_oTstDefRqCb = new TstDefRqCb(this);
        }

        public virtual void invokeAlertCb(AlertInfo oInfo)
        {
            // Connection-specific callbacks take precedence; without them the engine delivers the
            // alert through its own default path.
            if (PRO_oCallbacks != null)
            {
                PRO_oEngine.invokeAlertCb(PRO_oCallbacks, oInfo);
            }
            else
            {
                PRO_oEngine.invokeAlertCb(oInfo);
            }
        }

        public virtual void connBroken()
        {
            // The state is updated before the alert, so a callback that reads ConnState sees the
            // new state; an illegal transition throws here and no alert is sent.
            manageConnState(ConnEvent.ConnBroken);
            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            oInfo.RpCode = 0;
            oInfo.AlertType = AlertType.ConnectionBroken;
            oInfo.Message = Description() + " Broken";

            invokeAlertCb(oInfo);
        }

        public virtual void connClosed()
        {
            // Same order as connBroken: the closed transition happens first and can throw before
            // any alert is built.
            manageConnState(ConnEvent.ConnClosed);
            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            oInfo.RpCode = 0;
            oInfo.AlertType = AlertType.ConnectionClosed;
            oInfo.Message = Description() + " Closed";

            invokeAlertCb(oInfo);
        }

        public virtual void connOpened()
        {

            // Opening does not change the connection state; it only logs the local and peer
            // addresses when the device can be found.
            logDeviceInfo();
            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            oInfo.RpCode = 0;
            oInfo.AlertType = AlertType.ConnectionOpened;
            oInfo.Message = Description() + " Opened";

            invokeAlertCb(oInfo);
        }

        public void quietChannel(long lLastMsgRcvd, ZenberixChannel oChannel, object oContext)
        {
            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            oInfo.RpCode = 0;
            oInfo.AlertType = AlertType.QuietHeartbeat;
            // The value is divided by 1000 and truncated, so 45500 is reported as 45 seconds.
            oInfo.Message = Description() + " - Heartbeat has been quiet for " +
                    (lLastMsgRcvd / 1000L).ToString() + " seconds.";

            invokeAlertCb(oInfo);
        }

        public virtual bool okToProceed(bool bRendezvous, bool bStrict, out int iCodeIn)
        {
            return PRO_oEngine.okToProceed(bRendezvous, bStrict, out iCodeIn);
        }

        public virtual void doneProceeding()
        {
            PRO_oEngine.doneProceeding();
        }

        public virtual void sessionLogout()
        {
            // On error 9 the engine's LogoutAsap flag is set so the logout can happen later;
            // errors 8, 10 and 11 are swallowed; any other OMException propagates to the caller.
            try
            {
                PRO_oEngine.logout();
            }
            catch (OMException e)
            {
                int iCode = e.OMgetLastError();

                if (9 == iCode)
                {
                    PRO_oEngine.LogoutAsap = true;
                }
                else if ((10 == iCode) || (8 == iCode) || (11 == iCode))
                {
                    ; // ignore it
                }
                else
                {
                    throw;
                }
            }

        }

        /// <summary>
        /// Called by manageConnState only after it settles in NotLoggedIn, LoggedIn, LoginFailed or
        /// LogoutFailed; overrides may act on the event.
        /// </summary>
        public virtual void manageSession(ConnEvent eEvent)
        {
            PRO_oEngine.manageSession();
        }

        public void login(string sEnvironmentKey, string sUser, string sPassword, string sCnnctPt,
            string sProxy, int iEncoding, bool bSecure)
        {

            // Throws an OM error if the current state does not accept a login, before any field is
            // touched.
            manageConnState(ConnEvent.LoginEnter);

            PRI_bSecure = bSecure;
            // Queuing, flow control 2 and a zero memory threshold are fixed for every connection;
            // only security, encoding, proxy and connect point come from the caller.
            PRI_bQueued = true;
            PRI_iFlowControl = 2;
            PRI_sCertName = PRO_oEngine.CertName;
            PRI_lMemThreshold = 0L;
            // A null or empty key falls back to "system", the same default init uses.
            if (!string.IsNullOrEmpty(sEnvironmentKey))
            {
                PRI_sEnvironmentKey = sEnvironmentKey;
            }
            else
            {
                PRI_sEnvironmentKey = "system";
            }
            PRI_sCnnctPt = sCnnctPt;
            PRI_sProxy = sProxy;
            PRI_iEncoding = iEncoding;

            // Each tuning value can be overridden per environment key. Because an out argument is
            // always assigned, a bad value still overwrites the field, which is why the fallback
            // assignment follows. The defaults are 40000 ms heartbeat, 100 ms initial recovery and
            // 5021 ms recovery.
            string sTmp = OMMisc.OMgetEnv(PRI_sEnvironmentKey, "RAPI_HEARTBEAT_FREQ_MILLISECS");
            if (string.IsNullOrEmpty(sTmp) || (!Utils.TryParseInt64(sTmp, out PRI_lHeartbeatFreq)))
            {
                PRI_lHeartbeatFreq = 40000L;
            }

            sTmp = OMMisc.OMgetEnv(PRI_sEnvironmentKey, "RAPI_INIT_RECOVER_FREQ_MILLISECS");
            if (string.IsNullOrEmpty(sTmp) || (!Utils.TryParseInt32(sTmp, out PRI_iInitRecoverFreq)))
            {
                PRI_iInitRecoverFreq = 100;
            }

            sTmp = OMMisc.OMgetEnv(PRI_sEnvironmentKey, "RAPI_RECOVER_FREQ_MILLISECS");
            if (string.IsNullOrEmpty(sTmp) || (!Utils.TryParseInt32(sTmp, out PRI_iRecoverFreq)))
            {
                PRI_iRecoverFreq = 5021;
            }

            try
            {
                // The stream engine must exist before the watches below, since addLoginWatch and
                // addLogoutWatch register through it.
                PRO_oOse = new ZenberixStreamEngine(PRO_oEngine.ZENBERIXVerse, PRI_sName,
                        PRI_bSecure, false, (string)null,
                        PRI_sCertName, PRI_sProxy, PRI_sCnnctPt,
                        PRI_sEnvironmentKey, PRI_bQueued, PRI_iFlowControl,
                        PRI_iEncoding, PRI_lMemThreshold, false);

                PRO_oOse.setConnectionListener(PRI_oConnListener);
                PRO_oOse.enableHeartbeat(PRI_oStethoscope, PRI_lHeartbeatFreq);
                ZenberixChannel oChannel = PRO_oOse.getZenberixChannel();
                oChannel.setInitRecoverFreq(PRI_iInitRecoverFreq);
                oChannel.setRecoverFreq(PRI_iRecoverFreq);

                // The login watch must come first: addLoginWatch stores the user that
                // addLogoutWatch then puts in its own message.
                addLoginWatch(sUser, sPassword);
                addLogoutWatch();

                // Subclass hook that runs after both watches exist and before the link starts.
                preStart();

                PRO_oEngine.log("Ose::start() : in (" + ConnectionId.ToString() +
                        ")", TraceEventType.Information);
                PRO_oOse.start();
                PRO_oEngine.log("Ose::start() : out (" + ConnectionId.ToString() +
                        ")", TraceEventType.Information);
                // Reached only if start returned; if this transition is rejected, the error is
                // caught below like any other.
                manageConnState(ConnEvent.LoginExitOk);
            }
            catch (Exception ex)
            {
                // login does not rethrow: a failure is logged and recorded as the not-ok state, so
                // callers learn of it from ConnState, unless that transition is itself rejected
                // and throws.
                PRO_oEngine.log("BaseConn::login() : exception " + ex.GetType()?.ToString() + " : " +
                        ex.Message + " : " + ex.StackTrace, TraceEventType.Error);
                manageConnState(ConnEvent.LoginExitNotOk);
            }
        }

        public virtual void logout()
        {
            manageConnState(ConnEvent.LogoutEnter);
            // The engine reference is kept locally and the fields are cleared first, so code
            // running during stop sees no stream engine and no watches.
            ZenberixStreamEngine oOse = PRO_oOse;
            PRI_oLogoutWatch = null;
            PRI_oLoginWatch = null;
            PRO_oOse = null;

            try
            {
                if (oOse != null)
                {
                    PRO_oEngine.log("Ose::stop() : in (" + ConnectionId.ToString() +
                            ")", TraceEventType.Information);
                    oOse.stop();
                    PRO_oEngine.log("Ose::stop() : out (" + ConnectionId.ToString() +
                            ")", TraceEventType.Information);
                }
                manageConnState(ConnEvent.LogoutExitOk);
            }
            catch (Exception)
            {
                // The failure state is recorded before the original exception is rethrown.
                manageConnState(ConnEvent.LogoutExitNotOk);
                throw;
            }
            finally
            {
                // postStop runs on both success and failure.
                postStop();
            }
        }

        protected virtual void addLoginWatch(string sUser, string sPassword)
        {
            // Fields and values are kept in two parallel lists where index i of one pairs with
            // index i of the other, so every Add must come in pairs.
            List<int> oFieldList = new List<int>();
            List<string> oDataList = new List<string>();

            PRI_sUser = sUser;
            PRI_sPassword = sPassword;
            oFieldList.Add(31003);
            oDataList.Add(PRI_sUser);
            oFieldList.Add(30004);
            // The password is sent only as the output of Utils.EncryptDataToMd5HashAndFormat,
            // using an upper-case two-digit hex format and a dash separator.
            oDataList.Add(Utils.EncryptDataToMd5HashAndFormat(PRI_sPassword, "X2", "-"));
            // The USERNAME value from the environment is sent, or "n/a" when it is missing or
            // empty.
            string sTmp = OMMisc.OMgetEnv(PRI_sEnvironmentKey, "USERNAME");
            if (string.IsNullOrEmpty(sTmp))
            {
                sTmp = "n/a";
            }
            oFieldList.Add(54272);
            oDataList.Add(sTmp);
            oFieldList.Add(20013);
            oDataList.Add(PRO_oEngine.HostName);
            oFieldList.Add(44020);
            oDataList.Add(PRO_oEngine.OsName);
            oFieldList.Add(44021);
            oDataList.Add(PRO_oEngine.OsVersion);
            oFieldList.Add(31809);
            oDataList.Add(PRO_oEngine.Compilation);
            oFieldList.Add(30007);
            oDataList.Add(Constants.RAPI_NAME);
            oFieldList.Add(31805);
            oDataList.Add(Constants.RAPI_VERSION);
            oFieldList.Add(49078);
            oDataList.Add("36a91e457dcfdf3cb80d107db0aa90914d5e462bb902e73227f7140e92b6d24048bd68b0a820d90705e52b7b5b25ced9da891fae4e3adf0de06e98ba03a08304b1497fbfee3aa15c7b5c4d6d3e3348bcf8fc8c58687798baa6e16c98f4c5b32dff5b333a");
            oFieldList.Add(30002);
            oDataList.Add(PRO_oEngine.AppName);
            oFieldList.Add(31804);
            oDataList.Add(PRO_oEngine.AppVersion);
            oFieldList.Add(49074);
            oDataList.Add(PRO_oEngine.AppMd5);
            // This must run before the session id is appended, because it is what sets
            // PRI_sLoginSessionId.
            buildLoginSessionId();
            oFieldList.Add(54034);
            oDataList.Add(PRI_sLoginSessionId);

            IList oMacAddrList = OMMisc.OMgetMacAddrList();

            // Each MAC address adds another pair under the same field id, so that field repeats
            // once per address and is absent when the list is empty.
            for (int i = 0; i < oMacAddrList.Count; ++i)
            {
                oFieldList.Add(44108);
                oDataList.Add((string)oMacAddrList[i]);
            }
            // Subclasses append their own pairs here, after the base fields and before the lists
            // are turned into arrays.
            addToLoginRq(oFieldList, oDataList);

            int[] aiFlds = oFieldList.ToArray();
            string[] asData = oDataList.ToArray();

            // The field layout is registered as request info first; the login watch then binds the
            // values to it and routes replies to PRI_oLoginWatchCb.
            PRI_oLoginRqInfo = PRO_oOse.addRqInfo(aiFlds, Constants.LOGIN_RQ);
            PRI_oLoginWatch = PRO_oOse.addWatch(PRI_oLoginRqInfo, asData, 1,
                PRI_oLoginWatchCb, null, false, true);
        }

        protected virtual void addToLoginRq(List<int> oFieldList, List<string> oDataList)
        {
            ;
        }

        protected void addLogoutWatch()
        {
            List<int> oFieldList = new List<int>();
            List<string> oDataList = new List<string>();

            oFieldList.Add(31003);
            oDataList.Add(PRI_sUser);
            oFieldList.Add(54342);
            oDataList.Add(string.Empty);

            addToLogoutWatch(oFieldList, oDataList);

            int[] aiFlds = oFieldList.ToArray();
            string[] asData = oDataList.ToArray();

            // Unlike the login watch, this one is built straight from the arrays without separate
            // request info.
            PRI_oLogoutWatch = PRO_oOse.addWatch(aiFlds, asData, PRI_oLogoutWatchCb, null, false,
                    0L, true, false, true, false);
        }

        protected virtual void addToLogoutWatch(List<int> oFieldList, List<string> oDataList)
        {
            ;
        }

        public virtual void forcedLogout()
        {
            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            oInfo.RpCode = 0;
            oInfo.AlertType = AlertType.ForcedLogout;
            oInfo.Message = "Received logout message - logging out.";

            // The alert goes out before sessionLogout runs, and sessionLogout may still rethrow an
            // OMException whose code it does not recognise.
            invokeAlertCb(oInfo);

            sessionLogout();
        }

        internal protected virtual void processLoginRp(OMNM oNM, int iType, WatchInfo oWatch, object oContext, string sRp)
        {
            // An empty reply or "0" means success and anything else is a failure code: "7" stores
            // 7 and "abc" stores 1011.
            if (string.IsNullOrEmpty(sRp) || sRp == "0")
            {
                manageConnState(ConnEvent.WeltenoLoginOk);
                PRI_iLoginRpCode = 0;
            }
            else
            {
                manageConnState(ConnEvent.WeltenoLoginNotOk);
                if (!Utils.TryParseInt32(sRp, out PRI_iLoginRpCode))
                {
                    PRI_iLoginRpCode = 1011;
                }
            }

            AlertInfo oInfo = new AlertInfo();

            oInfo.Exchange = null;
            oInfo.Symbol = null;
            oInfo.ConnectionId = this.ConnectionId;
            if (string.IsNullOrEmpty(sRp) || sRp == "0")
            {
                oInfo.RpCode = 0;
                oInfo.AlertType = AlertType.LoginComplete;
                oInfo.Message = Description() + " Login Complete";
            }
            else
            {
                oInfo.RpCode = PRI_iLoginRpCode;
                oInfo.AlertType = AlertType.LoginFailed;
                oInfo.Message = Description() + " Login Failed.  Please contact the FCM/IB who issued your login id for assistance";
            }
            // If the not-ok transition left the state at LoginFailed, the connection and session
            // are torn down before the alert is delivered.
            if (PRI_eConnState == ConnState.LoginFailed)
            {
                logout();
                sessionLogout();
            }
            invokeAlertCb(oInfo);
        }

        /// <summary>
        /// Builds host, managed thread id, the verse's unique name and a timestamp into one string,
        /// then keeps only its hash. For example, host h1, thread 5, name u, 100 s and 42 give
        /// "h1-5-u-100.000042", which is replaced by its lower-case hex hash with no separator.
        /// </summary>
        private void buildLoginSessionId()
        {
            string sHostName = PRO_oEngine.HostName;
            int iRid = Thread.CurrentThread.ManagedThreadId;
            string sUniqueName = PRO_oEngine.ZENBERIXVerse.OMgetUniqueName();

            int iSecs;
            int iMillis;
            Utils.getTimestamp(out iSecs, out iMillis);

            StringBuilder oSb = new StringBuilder();

            oSb.AppendFormat("{0}-{1}-{2}-{3}.{4:000000}", sHostName, iRid.ToString(), sUniqueName,
                    iSecs, iMillis);

            PRI_sLoginSessionId = oSb.ToString();
            PRI_sLoginSessionId = Utils.EncryptDataToMd5HashAndFormat(oSb.ToString(), "x2", string.Empty);
        }

        /// <summary>
        /// Rows are ConnEvent values and columns are ConnState values. An entry above 10000 is an
        /// illegal transition whose OM error code is the entry minus 10000; otherwise the entry is
        /// the new state. For example, event 0 in state 0 moves to state 1, while event 0 in state
        /// 1 reads 10010 and throws error 10.
        /// </summary>
        private void manageConnState(ConnEvent eEvent)
        {
            int iErr = 0;
            int iOffSet = 10000;
            // The chart has 13 rows and 7 columns, so event values must lie in 0..12 and state
            // values in 0..6; row 7 sends every state to 0.
            int[,] oStateChart =
            {
                {1, iOffSet + 10, iOffSet + 10, iOffSet + 9, iOffSet + 8, iOffSet + 9, iOffSet + 9},
                {iOffSet + 31, 2, 2, 3, 4, iOffSet + 31, iOffSet + 31},
                {iOffSet + 31, 3, 3, 3, 3, iOffSet + 31, iOffSet + 31},
                {5, iOffSet + 9, 5, 5, 5, iOffSet + 9, 5},
                {0, 5, 2, 3, 4, 0, 6},
                {0, 5, 2, 3, 4, 6, 6},
                {0, 1, 2, 3, 4, 5, 6},
                {0, 0, 0, 0, 0, 0, 0},
                {2, 2, 2, 3, 2, 5, 6},
                {0, 1, 2, 3, 4, 5, 6},
                {4, 4, 4, 4, 4, 5, 4},
                {3, 3, 3, 3, 3, 5, 6},
                {0, 1, 2, 3, 4, 5, 6}
            };

            // Lookup and update happen under the instance lock so two events cannot both act on
            // the same old state; on an error the state is left unchanged.
            lock (this)
            {
                iErr = oStateChart[(int)eEvent, (int)PRI_eConnState];
                if (iErr > iOffSet)
                {
                    PRO_oEngine.log("BaseConn::manageConnState() : " + Description() + " state : " +
                            PRI_eConnState.ToString() + " event : " + eEvent.ToString() +
                            " error : " + (iErr - iOffSet).ToString(), TraceEventType.Error);
                    throw OMErrors.OMcreate(iErr - iOffSet, this, "manageConnState");
                }
                PRI_eConnState = (ConnState)iErr;
            }
            // manageSession runs outside the lock and only when the new state is one of these
            // four.
            if ((ConnState.NotLoggedIn == PRI_eConnState) || (ConnState.LoggedIn == PRI_eConnState) ||
                    (ConnState.LoginFailed == PRI_eConnState) || (ConnState.LogoutFailed == PRI_eConnState))
            {
                manageSession(eEvent);
            }
        }

        internal protected void ping(object oUserCtx)
        {
            // The stopwatch is started just before the request is queued and travels to PingRqCb
            // inside the context.
            PingRqCtx oCtx = new PingRqCtx(oUserCtx);
            OMNM oRqNM = new OMNM();
            Stopwatch oSw = new Stopwatch();

            oCtx.PRO_oStopwatch = oSw;
            oRqNM.OMaddData(0, Constants.PING_RQ);
            oCtx.PRO_eConnId = this.ConnectionId;
            oCtx.PRO_oStopwatch.Start();
            PRO_oOse.addRq(oRqNM, PRI_oPingRqCb, oCtx);
        }

        protected virtual void preStart()
        {
        }

        protected virtual void postStop()
        {
        }

        protected virtual string buildRqId()
        {
            StringBuilder oSb = new StringBuilder();
            // Interlocked keeps ids unique across threads; the third call, for example, returns
            // "<session id>:3".
            long lTmp = Interlocked.Increment(ref PRI_lSeqNum);

            oSb.AppendFormat("{0}:{1}", PRI_sLoginSessionId, lTmp.ToString(CultureInfo.InvariantCulture));
            return oSb.ToString();
        }

        /// <summary>
        /// With no user context the callback receives a null context; the overload below wraps the
        /// caller's object in LoginInfoRqCtx instead.
        /// </summary>
        internal protected void loginInfo()
        {
            OMNM oRqNM = new OMNM();

            oRqNM.OMaddData(0, Constants.LOGIN_INFO_RQ);
            PRO_oOse.addRq(oRqNM, PRO_oLoginInfoRqCb, null);
        }

        internal protected void loginInfo(object oUserCtx)
        {
            LoginInfoRqCtx oCtx = new LoginInfoRqCtx(oUserCtx);
            OMNM oRqNM = new OMNM();

            oRqNM.OMaddData(0, Constants.LOGIN_INFO_RQ);
            PRO_oOse.addRq(oRqNM, PRO_oLoginInfoRqCb, oCtx);
        }

        internal protected OMRequest priceRefData(PriceRefDataRqCtx oCtx)
        {
            StringBuilder oSb = new StringBuilder();

            // One log line is written per requested entry before the request is built.
            foreach (KeyValuePair<string, PriceRefData> oKvp in oCtx.PRO_oPrdDict)
            {
                oSb.Length = 0;
                oSb.AppendFormat("BaseConn::priceRefData<{0},{1}>({2},{3}) : in",
                        ConnectionId, ConnState, oKvp.Value.Symbol, oKvp.Value.Exchange);
                PRO_oEngine.log(oSb.ToString(), TraceEventType.Information);
            }

            OMNM oRqNM = new OMNM();

            // Fields asked for in the reply, added to the message through
            // Utils.addFieldsOfInterest.
            int[] aiFlds = new int[]{54384, 54385, 54386, 54387, 54167, 54940, 54950, 749, 10116, 54050};
            PriceRefData oPrd = null;
            oRqNM.OMaddData(0, Constants.PRICE_REF_DATA_RQ);
            Utils.addFieldsOfInterest(oRqNM, aiFlds);
            // Only keys the engine already knows add an exchange/symbol pair; unknown keys are
            // skipped, and the request is sent even if none matched.
            foreach (KeyValuePair<string, PriceRefData> oKvp in oCtx.PRO_oPrdDict)
            {
                if (PRO_oEngine.TryGetPrd(oKvp.Key, out oPrd))
                {
                    oRqNM.OMaddData(10101, oPrd.PRO_sExch);
                    oRqNM.OMaddData(10100, oPrd.PRO_sSym);
                }
            }

            return PRO_oOse.addRq(oRqNM, PRO_oPriceRefDataRqCb, oCtx);
        }

        internal protected WatchInfo addPrdWatch(string sExch, string sSym)
        {

            // Five slots to match PRO_aiPriceRefDataFlds: exchange and symbol are filled and the
            // other three left null.
            string[] asFldData = new string[]{sExch, sSym, null, null, null};
            // This connection is the watch context, and the watch is activated at once rather than
            // left for the caller.
            WatchInfo oWatch = PRO_oOse.addWatch(PRO_aiPriceRefDataFlds, asFldData,
                PRO_oPriceRefDataWatchCb, this, false, 0L, true, false, false, false);

            PRO_oOse.activateWatch(oWatch);

            return oWatch;
        }

        internal protected void giveTstypeTbl(TstDefRqCtx oCtx)
        {
            StringBuilder oSb = new StringBuilder();

            foreach (KeyValuePair<string, TickSizeTable> oKvp in oCtx.PRO_oTstDict)
            {
                oSb.Length = 0;
                oSb.AppendFormat("BaseConn::giveTstypeTbl<{0},{1}>({2}) : in",
                        ConnectionId, ConnState, oKvp.Value.Key);
                PRO_oEngine.log(oSb.ToString(), TraceEventType.Information);
            }

            OMNM oRqNM = new OMNM();

            TickSizeTable oTst = null;
            oRqNM.OMaddData(0, Constants.TICK_SIZE_TABLE_RQ);
            // Unlike priceRefData, a missing tick size table is created through addTst, so every
            // key in the context is sent.
            foreach (KeyValuePair<string, TickSizeTable> oKvp in oCtx.PRO_oTstDict)
            {
                if (!PRO_oEngine.TryGetTst(oKvp.Key, out oTst))
                {
                    oTst = PRO_oEngine.addTst(oKvp.Key);
                }
                oRqNM.OMaddData(54167, oTst.Key);
            }
            PRO_oOse.addRq(oRqNM, PRO_oTstDefRqCb, oCtx);
        }

        internal protected bool getAutoListAccountsFlag()
        {
            string sEnvKey;

            // Falls back to Constants.DEFAULT_ENVIRONMENT_KEY when no key is set.
            if (string.IsNullOrEmpty(PRI_sEnvironmentKey))
            {
                sEnvKey = Constants.DEFAULT_ENVIRONMENT_KEY;
            }
            else
            {
                sEnvKey = PRI_sEnvironmentKey;
            }

            string sTmp = OMMisc.OMgetEnv(sEnvKey, "RAPI_AUTO_LIST_ACCOUNTS");
            // A missing or empty value means true; only "false" or "no" in any case give false, so
            // "No" returns false and "0" returns true.
            if (string.IsNullOrEmpty(sTmp))
            {
                return true;
            }

            string sEnvTrue = "true";
            string sEnvFalse = "false";
            string sEnvYes = "yes";
            string sEnvNo = "no";
            bool bIgnoreCase = true;

            if ((string.Compare(sTmp, sEnvTrue, bIgnoreCase) == 0) ||
                    (string.Compare(sTmp, sEnvYes, bIgnoreCase) == 0))
            {
                return true;
            }
            else if ((string.Compare(sTmp, sEnvFalse, bIgnoreCase) == 0) ||
                    (string.Compare(sTmp, sEnvNo, bIgnoreCase) == 0))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal protected long getPendingInput()
        {

            // The meters of the "<name>:service_queue" device come first. When that device is
            // absent but a stream engine exists, the channel's own pending-input count is returned
            // instead, and a missing channel throws error 11.
            string sSuffix = ":service_queue";
            string sDeviceName = PRI_sName + sSuffix;
            OMDeviceInfo oDi = PRO_oEngine.ZENBERIXVerse.OMgetDeviceInState(sDeviceName,
                    8, 4, false);

            if ((null == oDi) && (null != PRO_oOse))
            {
                ZenberixChannel oChnl = PRO_oOse.getZenberixChannel();

                if (null != oChnl)
                {
                    return (oChnl.getPendingInput());
                }
                else
                {
                    throw OMErrors.OMcreate(11, this,
                        "BaseConn::getPendingInput");
                }
            }

            OMQueueMeters oMet = ((OMQueueDeviceInfo)oDi).OMgetQueueMeters();

            if (null == oMet)
            {
                throw OMErrors.OMcreate(11, this, "BaseConn::getPendingInput");
            }

            // Pending bytes are those queued but not yet consumed: 1500 queued and 1200 consumed
            // gives 300.
            long lQ = oMet.OMgetBytesQueued();
            long lC = oMet.OMgetBytesConsumed();

            return lQ - lC;
        }

        /// <summary>
        /// Returns null at the first missing link among engine, verse, device list and enumerator;
        /// otherwise it returns the first device named "&lt;name&gt;=&gt;&lt;connect point&gt;", or
        /// null if none matches.
        /// </summary>
        internal protected OMDeviceInfo getDeviceInfo()
        {

            if (null == PRO_oEngine)
            {
                return null;
            }

            ZENBERIXVerse oVerse = PRO_oEngine.ZENBERIXVerse;

            if (null == oVerse)
            {
                return null;
            }

            IList oList = oVerse.OMgetDeviceList();

            if (null == oList)
            {
                return null;
            }

            IEnumerator oEnm = oList.GetEnumerator();

            if (null == oEnm)
            {
                return null;
            }

            OMDeviceInfo oDi = null;
            bool bFound = false;
            string sTmp = PRI_sName + "=>" + PRI_sCnnctPt;

            while (!bFound && oEnm.MoveNext())
            {
                oDi = (OMDeviceInfo)oEnm.Current;
                if (oDi.OMgetDeviceName().CompareTo(sTmp) == 0)
                {
                    return oDi;
                }
            }

            return null;

        }

        internal protected void logDeviceInfo()
        {
            OMDeviceInfo oDi = getDeviceInfo();

            if (null == oDi)
            {
                return;
            }

            // Logs only when both the device type and the IO type match the expected values; any
            // other device returns silently.
            if (2 != oDi.OMgetType())
            {
                return;
            }

            OMIODeviceInfo oIodi = (OMIODeviceInfo)oDi;

            if (1 != oIodi.OMgetIOType())
            {
                return;
            }

            OMAddress oAdd = null;
            StringBuilder oSb = new StringBuilder();
            OMStreamMeters oMet = oIodi.OMgetStreamMeters();

            // Local and peer addresses are logged as separate lines, and the builder is emptied
            // after each so they do not run together.
            if (null != oMet)
            {
                oAdd = oMet.OMgetLocalAddress();
                if (null != oAdd)
                {
                    oSb.Append(PRI_sCnnctPt + " : Local Address : " + oAdd.OMgetHost() + "(" +
                            oAdd.OMgetAddress() + "):" + oAdd.OMgetPort().ToString());
                    PRO_oEngine.log(oSb.ToString(), TraceEventType.Information);
                    oSb.Length = 0;
                }
                oAdd = oMet.OMgetPeerAddress();
                if (null != oAdd)
                {
                    oSb.Append(PRI_sCnnctPt + " : Peer Address : " + oAdd.OMgetHost() + "(" +
                            oAdd.OMgetAddress() + "):" + oAdd.OMgetPort().ToString());
                    PRO_oEngine.log(oSb.ToString(), TraceEventType.Information);
                    oSb.Length = 0;
                }
            }
        }
    }
}
