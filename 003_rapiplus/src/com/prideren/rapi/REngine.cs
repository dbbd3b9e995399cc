using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    /// <summary>
    /// The engine facade: owns the verse, the connections, the session state, the price reference data and
    /// tick size table caches, and hands every callback to the application's RCallbacks.
    /// </summary>
    public class REngine
    {
        private REngineParams PRI_oParams;
        private ZENBERIXVerse PRI_oVerse;
        private Logger PRI_oLogger;
        private RCallbacks PRI_oCallbacks;

        private MdConn PRI_oMdConn;
        private TsConn PRI_oTsConn;
        private IhConn PRI_oIhConn;
        private PnlConn PRI_oPnlConn;
        private List<BaseConn> PRI_oConns = new List<BaseConn>();
        private List<BaseConn> PRI_oRepConns = new List<BaseConn>();

        private object PRI_oSessionLock = new object();
        private SessionState PRI_eSessionState = SessionState.NotLoggedIn;
        private SessionState PRI_eRepSessionState = SessionState.NotLoggedIn;
        private int PRI_iProceeding;
        private bool PRI_bLogoutAsap;
        private bool PRI_bRepositoryLogoutAsap;

        private Dictionary<string, PriceRefData> PRI_oPrdDict = new Dictionary<string, PriceRefData>();
        private Dictionary<string, TickSizeTable> PRI_oTstDict = new Dictionary<string, TickSizeTable>();
        private Dictionary<string, object> PRI_oOrderCtxDict = new Dictionary<string, object>();
        private Dictionary<string, OrderNumContext> PRI_oRqCtxDict = new Dictionary<string, OrderNumContext>();
        private Dictionary<string, FcmIb> PRI_oFcmIbDict = new Dictionary<string, FcmIb>();

        internal Dictionary<string, AccountInfo> INT_oAccounts = new Dictionary<string, AccountInfo>();
        internal REngineMeters INT_oEngineMeters = new REngineMeters();
        internal RCallbackMeters INT_oCallbackMeters = new RCallbackMeters();

        internal string HostName { get; private set; }
        internal string OsName { get; private set; }
        internal string OsVersion { get; private set; }
        internal string Compilation { get; private set; }
        internal string AppName { get; private set; }
        internal string AppVersion { get; private set; }
        internal string AppMd5 { get; private set; }
        internal string CertName { get; private set; }

        internal bool RcvdAccountListImage { get; set; }
        internal bool TradingEnabled { get; set; }
        internal bool LogoutAsap { set { PRI_bLogoutAsap = value; } }
        internal bool RepositoryLogoutAsap { set { PRI_bRepositoryLogoutAsap = value; } }

        internal ZENBERIXVerse ZENBERIXVerse { get { return PRI_oVerse; } }
        internal MdConn MdConn { get { return PRI_oMdConn; } }
        internal TsConn TsConn { get { return PRI_oTsConn; } }
        internal IhConn IhConn { get { return PRI_oIhConn; } }
        internal SessionState SessionState { get { return PRI_eSessionState; } }

        /// <summary>Checks the parameters and the licence, builds the verse and registers the engine's admin pages.</summary>
        public REngine(REngineParams oParams)
        {
            if (oParams == null || string.IsNullOrEmpty(oParams.AppName) || string.IsNullOrEmpty(oParams.DomainName) ||
                string.IsNullOrEmpty(oParams.DmnSrvrAddr) || string.IsNullOrEmpty(oParams.LicSrvrAddr))
            {
                throw OMErrors.OMcreate(6, this, "REngine");
            }
            PRI_oParams = oParams;
            AppName = oParams.AppName;
            AppVersion = string.IsNullOrEmpty(oParams.AppVersion) ? "n/a" : oParams.AppVersion;
            HostName = OMMisc.OMgetHostName();
            OsName = Environment.OSVersion.Platform.ToString();
            OsVersion = Environment.OSVersion.Version.ToString();
            Compilation = "CLR " + Environment.Version.ToString();
            AppMd5 = getAppMd5();
            CertName = OMMisc.OMgetEnv("MML_SSL_CERT_NAME") ?? AppName;
            TradingEnabled = true;

            OMPrimal.checkLicense(new ArrayList(oParams.LicSrvrAddr.Split('~')), null, OMTags.DEFAULT_CONNECT_CYCLES,
                OMTags.DEFAULT_CYCLE_DELAY, OMTags.DEFAULT_READ_TIMEOUT);

            bool bAdminClnt = !string.IsNullOrEmpty(oParams.AdmCnnctPt);
            bool bLogFile = !string.IsNullOrEmpty(oParams.LogFilePath);
            PRI_oVerse = new ZENBERIXVerse(AppName, oParams.DmnSrvrAddr, oParams.LocBrokAddr ?? string.Empty,
                oParams.LoggerAddr ?? string.Empty, oParams.DomainName, bLogFile ? "log_file" : "log_net",
                bLogFile ? oParams.LogFilePath : null, null, bAdminClnt ? oParams.AdmCnnctPt : null, oParams.CertFile,
                CertName, this, true, true, bAdminClnt, false, false); /* a plain admin client: the certificate serves an encrypted one */

            if (bLogFile)
            {
                LoggerParams oLp = new LoggerParams();
                oLp.ProcessName = AppName;
                oLp.LogFileDir = Path.GetDirectoryName(Path.GetFullPath(oParams.LogFilePath));
                oLp.LogBaseFileName = Path.GetFileName(oParams.LogFilePath);
                oLp.MaxFileSize = 10485760;
                oLp.UseTraceSource = oParams.UseTraceSource;
                oLp.Listeners = oParams.Listeners;
                PRI_oLogger = new Logger(oLp);
            }

            PRI_oVerse.OMstoreObject(Constants.RENGINE_NAME, this);
            OMPageEnc oEnc = PRI_oVerse.OMgetPageEnc(ZENBERIXVerse.PAGES_ENC_NAME);
            oEnc.OMaddPackage("com.prideren.rapi");
            oEnc.OMaddPageRef("reset_meters");
            oEnc.OMaddPageRef("enable_trading");
            log("REngine : " + AppName + " " + AppVersion + " on " + HostName + " started", TraceEventType.Information);
        }

        private static string getAppMd5()
        {
            try
            {
                Assembly oAsm = Assembly.GetEntryAssembly() ?? typeof(REngine).Assembly;
                using (MD5 oMd5 = MD5.Create())
                using (FileStream oFs = File.OpenRead(oAsm.Location))
                {
                    return BitConverter.ToString(oMd5.ComputeHash(oFs)).Replace("-", string.Empty).ToLowerInvariant();
                }
            }
            catch (Exception)
            {
                return "n/a";
            }
        }

        internal void log(string sMsg, TraceEventType eType)
        {
            Logger oLogger = PRI_oLogger;
            if (oLogger != null)
            {
                oLogger.logBuffer(sMsg, eType);
            }
        }

        #region session

        /// <summary>
        /// Logs in the market data connection, and the trading system, history and PnL connections for the
        /// connection points that are given (non-empty).  Completion is reported by LoginComplete / LoginFailed alerts.
        /// </summary>
        public void login(RCallbacks oCallbacks, string sUser, string sPassword, string sMdCnnctPt, string sTsCnnctPt,
            string sIhCnnctPt, string sPnlCnnctPt, string sEnvironmentKey, string sProxy)
        {
            meter(() => loginSession(oCallbacks, sUser, sPassword, sMdCnnctPt, sTsCnnctPt, sIhCnnctPt, sPnlCnnctPt,
                sEnvironmentKey, sProxy), ref INT_oEngineMeters.PRO_iLogin, ref INT_oEngineMeters.PRO_iLoginGood,
                ref INT_oEngineMeters.PRO_iLoginBad);
        }

        private void loginSession(RCallbacks oCallbacks, string sUser, string sPassword, string sMdCnnctPt,
            string sTsCnnctPt, string sIhCnnctPt, string sPnlCnnctPt, string sEnvironmentKey, string sProxy)
        {
            if (oCallbacks == null || string.IsNullOrEmpty(sUser) || sPassword == null ||
                (string.IsNullOrEmpty(sMdCnnctPt) && string.IsNullOrEmpty(sTsCnnctPt) &&
                 string.IsNullOrEmpty(sIhCnnctPt) && string.IsNullOrEmpty(sPnlCnnctPt)))
            {
                throw OMErrors.OMcreate(6, this, "login");
            }

            lock (PRI_oSessionLock)
            {
                if (PRI_eSessionState != SessionState.NotLoggedIn && PRI_eSessionState != SessionState.LoginFailed &&
                    PRI_eSessionState != SessionState.Logout)
                {
                    throw OMErrors.OMcreate(Constants.UNABLE_TO_DO_OPERATION, this, "login");
                }
                PRI_eSessionState = SessionState.InLoginRoutine;
                PRI_bLogoutAsap = false;
            }

            PRI_oCallbacks = oCallbacks;
            List<BaseConn> oConns = new List<BaseConn>();
            List<string> oCnnctPts = new List<string>();
            PRI_oMdConn = null;
            PRI_oTsConn = null;
            PRI_oIhConn = null;
            PRI_oPnlConn = null;
            if (!string.IsNullOrEmpty(sMdCnnctPt))
            {
                PRI_oMdConn = new MdConn(this, "market_data");
                oConns.Add(PRI_oMdConn);
                oCnnctPts.Add(sMdCnnctPt);
            }
            if (!string.IsNullOrEmpty(sTsCnnctPt))
            {
                PRI_oTsConn = new TsConn(this, "trading_system");
                oConns.Add(PRI_oTsConn);
                oCnnctPts.Add(sTsCnnctPt);
            }
            if (!string.IsNullOrEmpty(sIhCnnctPt))
            {
                PRI_oIhConn = new IhConn(this, "history");
                oConns.Add(PRI_oIhConn);
                oCnnctPts.Add(sIhCnnctPt);
            }
            if (!string.IsNullOrEmpty(sPnlCnnctPt))
            {
                PRI_oPnlConn = new PnlConn(this, "pnl");
                oConns.Add(PRI_oPnlConn);
                oCnnctPts.Add(sPnlCnnctPt);
            }
            PRI_oConns = oConns;

            for (int i = 0; i < oConns.Count; i++)
            {
                log("REngine::login() : " + oConns[i].Description() + " on " + oCnnctPts[i], TraceEventType.Information);
                oConns[i].login(sEnvironmentKey, sUser, sPassword, oCnnctPts[i], string.IsNullOrEmpty(sProxy) ? null : sProxy,
                    1, false);
                if (oConns[i].ConnState == ConnState.LoginFailed)
                {
                    AlertInfo oInfo = new AlertInfo();
                    oInfo.ConnectionId = oConns[i].ConnectionId;
                    oInfo.AlertType = AlertType.LoginFailed;
                    oInfo.RpCode = 11;
                    oInfo.Message = oConns[i].Description() + " Login Failed.  The connection could not be started";
                    oConns[i].invokeAlertCb(oInfo);
                }
            }

            bool bLogoutAsap;
            lock (PRI_oSessionLock)
            {
                if (PRI_eSessionState == SessionState.InLoginRoutine)
                {
                    PRI_eSessionState = SessionState.LoginInProgress;
                }
                bLogoutAsap = PRI_bLogoutAsap;
                PRI_bLogoutAsap = false;
            }
            manageSession();
            if (bLogoutAsap)
            {
                logout();
            }
        }

        /// <summary>Logs out every connection of the session.</summary>
        public void logout()
        {
            meter(() => logoutConns(ref PRI_eSessionState, PRI_oConns, "logout"), ref INT_oEngineMeters.PRO_iLogout,
                ref INT_oEngineMeters.PRO_iLogoutGood, ref INT_oEngineMeters.PRO_iLogoutBad);
        }

        internal void logoutRepository()
        {
            meter(() => logoutConns(ref PRI_eRepSessionState, PRI_oRepConns, "logoutRepository"),
                ref INT_oEngineMeters.PRO_iLogoutRepository, ref INT_oEngineMeters.PRO_iLogoutRepositoryGood,
                ref INT_oEngineMeters.PRO_iLogoutRepositoryBad);
        }

        private void logoutConns(ref SessionState eState, List<BaseConn> oConns, string sMethod)
        {
            lock (PRI_oSessionLock)
            {
                switch (eState)
                {
                    case SessionState.NotLoggedIn:
                    case SessionState.Logout:
                        return;
                    case SessionState.InLoginRoutine:
                        throw OMErrors.OMcreate(Constants.LOGOUT_WHILE_SESSION_MANAGEMENT_INITIATING, this, sMethod);
                    case SessionState.InLogoutRoutine:
                    case SessionState.LogoutInProgress:
                        throw OMErrors.OMcreate(Constants.UNABLE_TO_LOGOUT, this, sMethod);
                    case SessionState.InShutdownRoutine:
                    case SessionState.Shutdown:
                        throw OMErrors.OMcreate(Constants.UNABLE_TO_DO_OPERATION, this, sMethod);
                }
                eState = SessionState.InLogoutRoutine;
            }

            stopConns(oConns);

            lock (PRI_oSessionLock)
            {
                eState = SessionState.LogoutInProgress;
                evalSession(ref eState, oConns);
            }
        }

        private void stopConns(List<BaseConn> oConns)
        {
            foreach (BaseConn oConn in oConns)
            {
                if (oConn.ConnState == ConnState.NotLoggedIn)
                {
                    continue;
                }
                try
                {
                    oConn.logout();
                }
                catch (Exception e)
                {
                    log("REngine : logout of " + oConn.Description() + " : " + e.Message, TraceEventType.Error);
                }
            }
        }

        /// <summary>Logs out what is still logged in and ends the verse, so that the process can exit.</summary>
        public void shutdown()
        {
            lock (PRI_oSessionLock)
            {
                if (PRI_eSessionState == SessionState.InShutdownRoutine || PRI_eSessionState == SessionState.Shutdown)
                {
                    return;
                }
                PRI_eSessionState = SessionState.InShutdownRoutine;
                PRI_eRepSessionState = SessionState.InShutdownRoutine;
                while (PRI_iProceeding > 0)
                {
                    Monitor.Wait(PRI_oSessionLock);
                }
            }

            stopConns(PRI_oConns);
            stopConns(PRI_oRepConns);
            log("REngine : shutdown", TraceEventType.Information);
            PRI_oVerse.OMshutdown();
            if (PRI_oLogger != null)
            {
                PRI_oLogger.closeFile();
                PRI_oLogger = null;
            }

            lock (PRI_oSessionLock)
            {
                PRI_eSessionState = SessionState.Shutdown;
                PRI_eRepSessionState = SessionState.Shutdown;
            }
        }

        internal bool okToProceed(bool bRendezvous, bool bStrict, out int iCode)
        {
            return proceed(PRI_eSessionState, bRendezvous, bStrict, out iCode);
        }

        internal bool okToProceedRepository(bool bRendezvous, bool bStrict, out int iCode)
        {
            return proceed(PRI_eRepSessionState, bRendezvous, bStrict, out iCode);
        }

        // Replies pass in every state but shutdown (login replies arrive while logging in); strict needs LoggedIn.
        private bool proceed(SessionState eState, bool bRendezvous, bool bStrict, out int iCode)
        {
            lock (PRI_oSessionLock)
            {
                iCode = 0;
                if (eState == SessionState.InShutdownRoutine || eState == SessionState.Shutdown)
                {
                    iCode = Constants.UNABLE_TO_DO_OPERATION;
                    return false;
                }
                if (bStrict && eState != SessionState.LoggedIn)
                {
                    iCode = Constants.MSG_SENT_BEFORE_SESSION_UP;
                    return false;
                }
                if (bRendezvous)
                {
                    PRI_iProceeding++;
                }
                return true;
            }
        }

        internal void doneProceeding()
        {
            lock (PRI_oSessionLock)
            {
                PRI_iProceeding--;
                Monitor.PulseAll(PRI_oSessionLock);
            }
        }

        internal void doneProceedingRepository()
        {
            doneProceeding();
        }

        internal void manageSession()
        {
            lock (PRI_oSessionLock)
            {
                evalSession(ref PRI_eSessionState, PRI_oConns);
            }
        }

        internal void manageRepositorySession()
        {
            lock (PRI_oSessionLock)
            {
                evalSession(ref PRI_eRepSessionState, PRI_oRepConns);
            }
        }

        // Derives the session state from the connection states; the login/logout/shutdown routines settle it at their exit.
        private void evalSession(ref SessionState eState, List<BaseConn> oConns)
        {
            if (eState != SessionState.LoginInProgress && eState != SessionState.LoggedIn &&
                eState != SessionState.LoginFailed && eState != SessionState.LogoutInProgress)
            {
                return;
            }
            bool bAllIn = true;
            bool bAllOut = true;
            bool bFailed = false;
            foreach (BaseConn oConn in oConns)
            {
                ConnState eConnState = oConn.ConnState;
                bAllIn = bAllIn && eConnState == ConnState.LoggedIn;
                bAllOut = bAllOut && eConnState == ConnState.NotLoggedIn;
                bFailed = bFailed || eConnState == ConnState.LoginFailed || eConnState == ConnState.LogoutFailed;
            }
            if (eState == SessionState.LogoutInProgress)
            {
                if (bAllOut)
                {
                    eState = SessionState.Logout;
                }
            }
            else if (bAllOut)
            {
                eState = SessionState.NotLoggedIn;
            }
            else if (bAllIn)
            {
                eState = SessionState.LoggedIn;
            }
            else if (bFailed)
            {
                eState = SessionState.LoginFailed;
            }
            else
            {
                eState = SessionState.LoginInProgress;
            }
        }

        #endregion session

        #region requests

        private void meter(Action oCall, ref int iCount, ref int iGood, ref int iBad)
        {
            Interlocked.Increment(ref iCount);
            try
            {
                oCall();
            }
            catch (Exception)
            {
                Interlocked.Increment(ref iBad);
                throw;
            }
            Interlocked.Increment(ref iGood);
        }

        private T owner<T>(T oConn, string sMethod) where T : BaseConn
        {
            if (oConn == null)
            {
                throw OMErrors.OMcreate(11, this, sMethod);
            }
            return oConn;
        }

        /// <summary>Subscribes to the market data of an instrument.</summary>
        public void subscribe(string sExch, string sSym, SubscriptionFlags eFlags, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            /* under the connection's lock, as the redo of a pending subscription takes it (SubscribeRqCtx) */
            meter(() => { MdConn oConn = owner(PRI_oMdConn, "subscribe"); lock (oConn) oConn.subscribe(sExch, sSym, eFlags, oContext); },
                ref m.PRO_iSubscribe, ref m.PRO_iSubscribeGood, ref m.PRO_iSubscribeBad);
        }

        /// <summary>Ends a subscription made by subscribe.</summary>
        public void unsubscribe(string sExch, string sSym)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oMdConn, "unsubscribe").unsubscribe(sExch, sSym),
                ref m.PRO_iUnsubscribe, ref m.PRO_iUnsubscribeGood, ref m.PRO_iUnsubscribeBad);
        }

        /// <summary>Asks for the instruments of an underlying; the reply comes through RCallbacks.InstrumentByUnderlying.</summary>
        public void getInstrumentByUnderlying(string sUnderlying, string sExch, string sExpiration, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oMdConn, "getInstrumentByUnderlying").mrvUnderlying(sUnderlying, sExch, sExpiration, oContext),
                ref m.PRO_iGetInstrumentByUnderlying, ref m.PRO_iGetInstrumentByUnderlyingGood,
                ref m.PRO_iGetInstrumentByUnderlyingBad);
        }

        internal void unsubscribeByUnderlying(string sUnderlying, string sExch, string sExpiration)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oMdConn, "unsubscribeByUnderlying").unsubscribeByUnderlying(sUnderlying, sExch, sExpiration),
                ref m.PRO_iUnsubscribeByUnderlying, ref m.PRO_iUnsubscribeByUnderlyingGood,
                ref m.PRO_iUnsubscribeByUnderlyingBad);
        }

        internal void subscribeDbo(string sExch, string sSym, double dPrice, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => { MdConn oConn = owner(PRI_oMdConn, "subscribeDbo"); lock (oConn) oConn.subscribeDbo(sExch, sSym, dPrice, oContext); },
                ref m.PRO_iSubscribeDbo, ref m.PRO_iSubscribeDboGood, ref m.PRO_iSubscribeDboBad);
        }

        internal void rebuildBook(string sExch, string sSym, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oMdConn, "rebuildBook").rebuildBook(sExch, sSym, oContext),
                ref m.PRO_iRebuildBook, ref m.PRO_iRebuildBookGood, ref m.PRO_iRebuildBookBad);
        }

        internal void subscribeBar(BarParams oParams)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oIhConn, "subscribeBar").subscribeBar(oParams),
                ref m.PRO_iSubscribeBar, ref m.PRO_iSubscribeBarGood, ref m.PRO_iSubscribeBarBad);
        }

        internal void replayTrades(string sExch, string sSym, int iStartSsboe, int iEndSsboe, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oIhConn, "replayTrades").rothTrade(sExch, sSym, iStartSsboe, iEndSsboe, oContext),
                ref m.PRO_iReplayTrades, ref m.PRO_iReplayTradesGood, ref m.PRO_iReplayTradesBad);
        }

        // No connection of the tree offers time bars (IhConn has no such request): these calls are refused with
        // UNABLE_TO_DO_OPERATION, which their redo contexts report.
        internal void subscribeTimeBar(string sExch, string sSym, object oContext)
        {
            unsupported(PRI_oIhConn, "subscribeTimeBar");
        }

        internal void replayTimeBars(string sExch, string sSym, int iStartSsboe, int iEndSsboe, object oContext)
        {
            unsupported(PRI_oIhConn, "replayTimeBars");
        }

        internal void exitPosition(AccountInfo oAccount, string sExch, string sSym, string sEntryType, string sTag,
            string sTradingAlgorithm, string sUserMsg, string sWindowName, object oContext)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oTsConn, "exitPosition").exitPosition(oAccount, sExch, sSym, sEntryType, sTag,
                sTradingAlgorithm, sUserMsg, sWindowName, oContext),
                ref m.PRO_iExitPosition, ref m.PRO_iExitPositionGood, ref m.PRO_iExitPositionBad);
        }

        internal void submitQuoteList(ReadOnlyCollection<QuoteParams> oList)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oTsConn, "submitQuoteList").submitQuoteList(oList),
                ref m.PRO_iSubmitQuoteList, ref m.PRO_iSubmitQuoteListGood, ref m.PRO_iSubmitQuoteListBad);
        }

        internal void cancelQuoteList(ReadOnlyCollection<QuoteCancelParams> oList)
        {
            REngineMeters m = INT_oEngineMeters;
            meter(() => owner(PRI_oTsConn, "cancelQuoteList").cancelQuoteList(oList),
                ref m.PRO_iCancelQuoteList, ref m.PRO_iCancelQuoteListGood, ref m.PRO_iCancelQuoteListBad);
        }

        private void unsupported(BaseConn oConn, string sMethod)
        {
            owner(oConn, sMethod);
            throw OMErrors.OMcreate(Constants.UNABLE_TO_DO_OPERATION, this, sMethod);
        }

        #endregion requests

        #region price reference data and tick size tables

        internal bool TryGetPrd(string sKey, out PriceRefData oPrd)
        {
            lock (PRI_oPrdDict)
            {
                return PRI_oPrdDict.TryGetValue(sKey, out oPrd);
            }
        }

        /// <summary>The cached price reference data of an instrument, created (not yet requested) if unknown.</summary>
        internal PriceRefData addPrd(string sExch, string sSym)
        {
            string sKey = Utils.getHash(sExch, sSym);
            PriceRefData oPrd;
            lock (PRI_oPrdDict)
            {
                if (!PRI_oPrdDict.TryGetValue(sKey, out oPrd))
                {
                    oPrd = new PriceRefData(sExch, sSym);
                    PRI_oPrdDict.Add(sKey, oPrd);
                }
            }
            return oPrd;
        }

        /// <summary>After a market data break: everything is asked for again.</summary>
        internal void resetPrd()
        {
            lock (PRI_oPrdDict)
            {
                foreach (PriceRefData oPrd in PRI_oPrdDict.Values)
                {
                    oPrd.PRO_eRqState = RqState.Init;
                }
            }
        }

        internal bool TryGetTst(string sKey, out TickSizeTable oTst)
        {
            lock (PRI_oTstDict)
            {
                return PRI_oTstDict.TryGetValue(sKey, out oTst);
            }
        }

        internal TickSizeTable addTst(string sKey)
        {
            TickSizeTable oTst;
            lock (PRI_oTstDict)
            {
                if (!PRI_oTstDict.TryGetValue(sKey, out oTst))
                {
                    oTst = new TickSizeTable(sKey);
                    PRI_oTstDict.Add(sKey, oTst);
                }
            }
            return oTst;
        }

        /// <summary>
        /// Tells whether the price reference data (first) or the tick size table of an instrument still have to be
        /// fetched; when both are there, iRpCode is the code their replies carried.
        /// </summary>
        internal void verifyPrd(string sExch, string sSym, out PriceRefData oPrd, out TickSizeTable oTst, out int iRpCode,
            out bool bMissingPrd, out bool bMissingTst)
        {
            oTst = null;
            iRpCode = 0;
            bMissingTst = false;
            oPrd = addPrd(sExch, sSym);
            lock (PRI_oPrdDict)
            {
                bMissingPrd = oPrd.PRO_eRqState != RqState.RpRcvd;
                if (bMissingPrd)
                {
                    return;
                }
                iRpCode = oPrd.PRO_iRpCode;
            }
            if (iRpCode != 0 || string.IsNullOrEmpty(oPrd.TickSizeType))
            {
                return;
            }
            oTst = addTst(oPrd.TickSizeType);
            lock (PRI_oTstDict)
            {
                bMissingTst = oTst.PRO_eRqState != RqState.RpRcvd;
                if (!bMissingTst)
                {
                    iRpCode = oTst.PRO_iRpCode;
                }
            }
        }

        // the connection that serves reference data: market data first
        private BaseConn refDataConn(string sMethod)
        {
            BaseConn[] aoConns = { PRI_oMdConn, PRI_oIhConn, PRI_oTsConn, PRI_oPnlConn };
            foreach (BaseConn oConn in aoConns)
            {
                if (oConn != null && oConn.Ose != null)
                {
                    return oConn;
                }
            }
            throw OMErrors.OMcreate(11, this, sMethod);
        }

        internal void priceRefData(PriceRefDataRqCtx oCtx)
        {
            BaseConn oConn = refDataConn("priceRefData");
            lock (PRI_oPrdDict)
            {
                foreach (PriceRefData oPrd in oCtx.PRO_oPrdDict.Values)
                {
                    oPrd.PRO_eRqState = RqState.RqSent;
                }
            }
            oConn.priceRefData(oCtx);
        }

        internal void giveTstypeTbl(TstDefRqCtx oCtx)
        {
            BaseConn oConn = refDataConn("giveTstypeTbl");
            lock (PRI_oTstDict)
            {
                foreach (TickSizeTable oTst in oCtx.PRO_oTstDict.Values)
                {
                    oTst.PRO_eRqState = RqState.RqSent;
                }
            }
            oConn.giveTstypeTbl(oCtx);
        }

        #endregion price reference data and tick size tables

        #region orders and accounts

        internal object getOrderContext(string sOrderNum)
        {
            object oCtx;
            lock (PRI_oOrderCtxDict)
            {
                PRI_oOrderCtxDict.TryGetValue(sOrderNum, out oCtx);
            }
            return oCtx;
        }

        internal void setOrderContext(string sOrderNum, object oContext)
        {
            lock (PRI_oOrderCtxDict)
            {
                PRI_oOrderCtxDict[sOrderNum] = oContext;
            }
        }

        internal void removeRqCtx(string sUuoi, out OrderNumContext oCtx)
        {
            lock (PRI_oRqCtxDict)
            {
                if (PRI_oRqCtxDict.TryGetValue(sUuoi, out oCtx))
                {
                    PRI_oRqCtxDict.Remove(sUuoi);
                }
            }
        }

        /// <summary>The user context of an order: by its order number (10300), else by its user order id (54034).</summary>
        internal object findOrderNumContext(OMNM oNM, int iIndex)
        {
            string sOrderNum = oNM.OMgetDataString(10300, iIndex);
            object oCtx = string.IsNullOrEmpty(sOrderNum) ? null : getOrderContext(sOrderNum);
            if (oCtx != null)
            {
                return oCtx;
            }
            string sUuoi = oNM.OMgetDataString(54034, iIndex);
            OrderNumContext oNumCtx = null;
            if (!string.IsNullOrEmpty(sUuoi))
            {
                lock (PRI_oRqCtxDict)
                {
                    PRI_oRqCtxDict.TryGetValue(sUuoi, out oNumCtx);
                }
            }
            return oNumCtx == null ? null : oNumCtx.PRO_oUserCtx;
        }

        /// <summary>Keeps in the account cache only the accounts of the list.</summary>
        internal void syncAccounts(AccountListInfo oList)
        {
            HashSet<string> oKeys = new HashSet<string>();
            foreach (AccountInfo oAccount in oList.Accounts)
            {
                oKeys.Add(oAccount.getHash());
            }
            lock (INT_oAccounts)
            {
                foreach (string sKey in new List<string>(INT_oAccounts.Keys))
                {
                    if (!oKeys.Contains(sKey))
                    {
                        INT_oAccounts.Remove(sKey);
                    }
                }
            }
        }

        /// <summary>Records the FCM/IB pairs of the cached accounts.</summary>
        internal void syncFcmIbToAccounts()
        {
            lock (INT_oAccounts)
            {
                foreach (AccountInfo oAccount in INT_oAccounts.Values)
                {
                    if (string.IsNullOrEmpty(oAccount.FcmId) || string.IsNullOrEmpty(oAccount.IbId))
                    {
                        continue;
                    }
                    string sKey = FcmIb.getHash(oAccount.FcmId, oAccount.IbId);
                    if (!PRI_oFcmIbDict.ContainsKey(sKey))
                    {
                        PRI_oFcmIbDict.Add(sKey, new FcmIb(oAccount.FcmId, oAccount.IbId));
                    }
                }
            }
        }

        #endregion orders and accounts

        #region callbacks

        // Calls the application's callback and keeps its meter (count, good, bad).
        private void invoke(RCallbacks oCb, Action<RCallbacks> oCall, ref int iCount, ref int iGood, ref int iBad)
        {
            if (oCb == null)
            {
                return;
            }
            Interlocked.Increment(ref iCount);
            try
            {
                oCall(oCb);
                Interlocked.Increment(ref iGood);
            }
            catch (Exception e)
            {
                Interlocked.Increment(ref iBad);
                log("REngine : callback exception : " + e, TraceEventType.Error);
            }
        }

        private void invoke(Action<RCallbacks> oCall, ref int iCount, ref int iGood, ref int iBad)
        {
            invoke(PRI_oCallbacks, oCall, ref iCount, ref iGood, ref iBad);
        }

        // Alerts without a session's callbacks go to the admin callbacks.
        internal void invokeAlertCb(AlertInfo oInfo)
        {
            if (PRI_oCallbacks != null || PRI_oParams.AdmCallbacks == null)
            {
                invokeAlertCb(PRI_oCallbacks, oInfo);
                return;
            }
            RCallbackMeters m = INT_oCallbackMeters;
            Interlocked.Increment(ref m.PRO_iAlert);
            try
            {
                PRI_oParams.AdmCallbacks.Alert(oInfo);
                Interlocked.Increment(ref m.PRO_iAlertGood);
            }
            catch (Exception e)
            {
                Interlocked.Increment(ref m.PRO_iAlertBad);
                log("REngine : admin callback exception : " + e, TraceEventType.Error);
            }
        }

        internal void invokeAlertCb(RCallbacks oCb, AlertInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(oCb, c => c.Alert(oInfo), ref m.PRO_iAlert, ref m.PRO_iAlertGood, ref m.PRO_iAlertBad); }

        internal void invokeAgreementListCb(RCallbacks oCb, AgreementListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(oCb, c => c.AgreementList(oInfo), ref m.PRO_iAgreementList, ref m.PRO_iAgreementListGood, ref m.PRO_iAgreementListBad); }

        internal void invokeAggregatorCb(AggregatorInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Aggregator(oInfo), ref m.PRO_iAggregator, ref m.PRO_iAggregatorGood, ref m.PRO_iAggregatorBad); }

        internal void invokeAuxRefDataCb(AuxRefDataInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.AuxRefData(oInfo), ref m.PRO_iAuxRefData, ref m.PRO_iAuxRefDataGood, ref m.PRO_iAuxRefDataBad); }

        internal void invokeBestAskQuoteCb(AskInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BestAskQuote(oInfo), ref m.PRO_iBestAskQuote, ref m.PRO_iBestAskQuoteGood, ref m.PRO_iBestAskQuoteBad); }

        internal void invokeBestBidAskQuoteCb(BidInfo oBid, AskInfo oAsk)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BestBidAskQuote(oBid, oAsk), ref m.PRO_iBestBidAskQuote, ref m.PRO_iBestBidAskQuoteGood, ref m.PRO_iBestBidAskQuoteBad); }

        internal void invokeBestBidQuoteCb(BidInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BestBidQuote(oInfo), ref m.PRO_iBestBidQuote, ref m.PRO_iBestBidQuoteGood, ref m.PRO_iBestBidQuoteBad); }

        internal void invokeBinaryContractListCb(BinaryContractListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BinaryContractList(oInfo), ref m.PRO_iBinaryContractList, ref m.PRO_iBinaryContractListGood, ref m.PRO_iBinaryContractListBad); }

        internal void invokeDboCb(DboInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Dbo(oInfo), ref m.PRO_iDbo, ref m.PRO_iDboGood, ref m.PRO_iDboBad); }

        internal void invokeDboBookRebuildCb(DboBookRebuildInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.DboBookRebuild(oInfo), ref m.PRO_iDboBookRebuild, ref m.PRO_iDboBookRebuildGood, ref m.PRO_iDboBookRebuildBad); }

        internal void invokeEquityOptionStrategyListCb(EquityOptionStrategyListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.EquityOptionStrategyList(oInfo), ref m.PRO_iEquityOptionStrategyList, ref m.PRO_iEquityOptionStrategyListGood, ref m.PRO_iEquityOptionStrategyListBad); }

        internal void invokeInstrumentByUnderlyingCb(InstrumentByUnderlyingInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.InstrumentByUnderlying(oInfo), ref m.PRO_iInstrumentByUnderlying, ref m.PRO_iInstrumentByUnderlyingGood, ref m.PRO_iInstrumentByUnderlyingBad); }

        internal void invokeInstrumentSearchCb(InstrumentSearchInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.InstrumentSearch(oInfo), ref m.PRO_iInstrumentSearch, ref m.PRO_iInstrumentSearchGood, ref m.PRO_iInstrumentSearchBad); }

        internal void invokeLimitOrderBookCb(OrderBookInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.LimitOrderBook(oInfo), ref m.PRO_iLimitOrderBook, ref m.PRO_iLimitOrderBookGood, ref m.PRO_iLimitOrderBookBad); }

        internal void invokeOptionListCb(OptionListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.OptionList(oInfo), ref m.PRO_iOptionList, ref m.PRO_iOptionListGood, ref m.PRO_iOptionListBad); }

        internal void invokeRefDataCb(RefDataInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.RefData(oInfo), ref m.PRO_iRefData, ref m.PRO_iRefDataGood, ref m.PRO_iRefDataBad); }

        internal void invokeStrategyCb(StrategyInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Strategy(oInfo), ref m.PRO_iStrategy, ref m.PRO_iStrategyGood, ref m.PRO_iStrategyBad); }

        internal void invokeStrategyListCb(StrategyListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.StrategyList(oInfo), ref m.PRO_iStrategyList, ref m.PRO_iStrategyListGood, ref m.PRO_iStrategyListBad); }

        internal void invokeTradeConditionCb(TradeInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TradeCondition(oInfo), ref m.PRO_iTradeCondition, ref m.PRO_iTradeConditionGood, ref m.PRO_iTradeConditionBad); }

        internal void invokeTradePrintCb(TradeInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TradePrint(oInfo), ref m.PRO_iTradePrint, ref m.PRO_iTradePrintGood, ref m.PRO_iTradePrintBad); }

        internal void invokeUserProfileCb(UserProfileInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.UserProfile(oInfo), ref m.PRO_iUserProfile, ref m.PRO_iUserProfileGood, ref m.PRO_iUserProfileBad); }

        internal void invokeVolumeAtPriceCb(VolumeAtPriceInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.VolumeAtPrice(oInfo), ref m.PRO_iVolumeAtPrice, ref m.PRO_iVolumeAtPriceGood, ref m.PRO_iVolumeAtPriceBad); }

        internal void invokeBarCb(BarInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Bar(oInfo), ref m.PRO_iBar, ref m.PRO_iBarGood, ref m.PRO_iBarBad); }

        internal void invokeBarReplayCb(BarReplayInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BarReplay(oInfo), ref m.PRO_iBarReplay, ref m.PRO_iBarReplayGood, ref m.PRO_iBarReplayBad); }

        // time bars have no meter of their own: they count with the bars
        internal void invokeTimeBarCb(TimeBarInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TimeBar(oInfo), ref m.PRO_iBar, ref m.PRO_iBarGood, ref m.PRO_iBarBad); }

        internal void invokeTimeBarReplayCb(TimeBarReplayInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TimeBarReplay(oInfo), ref m.PRO_iBarReplay, ref m.PRO_iBarReplayGood, ref m.PRO_iBarReplayBad); }

        internal void invokeTradeReplayCb(TradeReplayInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TradeReplay(oInfo), ref m.PRO_iTradeReplay, ref m.PRO_iTradeReplayGood, ref m.PRO_iTradeReplayBad); }

        internal void invokeAccountListCb(AccountListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.AccountList(oInfo), ref m.PRO_iAccountList, ref m.PRO_iAccountListGood, ref m.PRO_iAccountListBad); }

        internal void invokeAssignedUserListCb(AssignedUserListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.AssignedUserList(oInfo), ref m.PRO_iAssignedUserList, ref m.PRO_iAssignedUserListGood, ref m.PRO_iAssignedUserListBad); }

        internal void invokeBracketUpdateCb(BracketInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BracketUpdate(oInfo), ref m.PRO_iBracketUpdate, ref m.PRO_iBracketUpdateGood, ref m.PRO_iBracketUpdateBad); }

        internal void invokeEasyToBorrowCb(EasyToBorrowInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.EasyToBorrow(oInfo), ref m.PRO_iEasyToBorrow, ref m.PRO_iEasyToBorrowGood, ref m.PRO_iEasyToBorrowBad); }

        internal void invokeExchangeListCb(ExchangeListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.ExchangeList(oInfo), ref m.PRO_iExchangeList, ref m.PRO_iExchangeListGood, ref m.PRO_iExchangeListBad); }

        internal void invokeExecutionReplayCb(ExecutionReplayInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.ExecutionReplay(oInfo), ref m.PRO_iExecutionReplay, ref m.PRO_iExecutionReplayGood, ref m.PRO_iExecutionReplayBad); }

        internal void invokeIbListCb(IbListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.IbList(oInfo), ref m.PRO_iIbList, ref m.PRO_iIbListGood, ref m.PRO_iIbListBad); }

        internal void invokeLineUpdateCb(LineInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.LineUpdate(oInfo), ref m.PRO_iLineUpdate, ref m.PRO_iLineUpdateGood, ref m.PRO_iLineUpdateBad); }

        internal void invokePasswordChangeCb(PasswordChangeInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.PasswordChange(oInfo), ref m.PRO_iPasswordChange, ref m.PRO_iPasswordChangeGood, ref m.PRO_iPasswordChangeBad); }

        internal void invokePingCb(PingInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Ping(oInfo), ref m.PRO_iPing, ref m.PRO_iPingGood, ref m.PRO_iPingBad); }

        internal void invokePnlReplayCb(PnlReplayInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.PnlReplay(oInfo), ref m.PRO_iPnlReplay, ref m.PRO_iPnlReplayGood, ref m.PRO_iPnlReplayBad); }

        internal void invokePnlUpdateCb(PnlInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.PnlUpdate(oInfo), ref m.PRO_iPnlUpdate, ref m.PRO_iPnlUpdateGood, ref m.PRO_iPnlUpdateBad); }

        internal void invokePositionExitCb(PositionExitInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.PositionExit(oInfo), ref m.PRO_iPositionExit, ref m.PRO_iPositionExitGood, ref m.PRO_iPositionExitBad); }

        internal void invokeQuoteCb(QuoteInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Quote(oInfo), ref m.PRO_iQuoteInfo, ref m.PRO_iQuoteInfoGood, ref m.PRO_iQuoteInfoBad); }

        internal void invokeQuoteCb(QuoteReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.Quote(oReport), ref m.PRO_iQuoteReport, ref m.PRO_iQuoteReportGood, ref m.PRO_iQuoteReportBad); }

        internal void invokeSodUpdateCb(SodReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.SodUpdate(oReport), ref m.PRO_iSodUpdate, ref m.PRO_iSodUpdateGood, ref m.PRO_iSodUpdateBad); }

        internal void invokeTradeRouteCb(TradeRouteInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TradeRoute(oInfo), ref m.PRO_iTradeRoute, ref m.PRO_iTradeRouteGood, ref m.PRO_iTradeRouteBad); }

        internal void invokeUserCb(UserInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.User(oInfo), ref m.PRO_iUser, ref m.PRO_iUserGood, ref m.PRO_iUserBad); }

        internal void invokeUserListCb(UserListInfo oInfo)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.UserList(oInfo), ref m.PRO_iUserList, ref m.PRO_iUserListGood, ref m.PRO_iUserListBad); }

        internal void invokeBustReportCb(OrderBustReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.BustReport(oReport), ref m.PRO_iBustReport, ref m.PRO_iBustReportGood, ref m.PRO_iBustReportBad); }

        internal void invokeCancelReportCb(OrderCancelReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.CancelReport(oReport), ref m.PRO_iCancelReport, ref m.PRO_iCancelReportGood, ref m.PRO_iCancelReportBad); }

        internal void invokeFailureReportCb(OrderFailureReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.FailureReport(oReport), ref m.PRO_iFailureReport, ref m.PRO_iFailureReportGood, ref m.PRO_iFailureReportBad); }

        internal void invokeFillReportCb(OrderFillReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.FillReport(oReport), ref m.PRO_iFillReport, ref m.PRO_iFillReportGood, ref m.PRO_iFillReportBad); }

        internal void invokeModifyReportCb(OrderModifyReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.ModifyReport(oReport), ref m.PRO_iModifyReport, ref m.PRO_iModifyReportGood, ref m.PRO_iModifyReportBad); }

        internal void invokeNotCancelledReportCb(OrderNotCancelledReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.NotCancelledReport(oReport), ref m.PRO_iNotCancelledReport, ref m.PRO_iNotCancelledReportGood, ref m.PRO_iNotCancelledReportBad); }

        internal void invokeNotModifiedReportCb(OrderNotModifiedReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.NotModifiedReport(oReport), ref m.PRO_iNotModifiedReport, ref m.PRO_iNotModifiedReportGood, ref m.PRO_iNotModifiedReportBad); }

        internal void invokeOtherReportCb(OrderReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.OtherReport(oReport), ref m.PRO_iOtherReport, ref m.PRO_iOtherReportGood, ref m.PRO_iOtherReportBad); }

        internal void invokeRejectReportCb(OrderRejectReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.RejectReport(oReport), ref m.PRO_iRejectReport, ref m.PRO_iRejectReportGood, ref m.PRO_iRejectReportBad); }

        internal void invokeStatusReportCb(OrderStatusReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.StatusReport(oReport), ref m.PRO_iStatusReport, ref m.PRO_iStatusReportGood, ref m.PRO_iStatusReportBad); }

        internal void invokeTradeCorrectReportCb(OrderTradeCorrectReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TradeCorrectReport(oReport), ref m.PRO_iTradeCorrectReport, ref m.PRO_iTradeCorrectReportGood, ref m.PRO_iTradeCorrectReportBad); }

        internal void invokeTriggerPulledReportCb(OrderTriggerPulledReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TriggerPulledReport(oReport), ref m.PRO_iTriggerPulledReport, ref m.PRO_iTriggerPulledReportGood, ref m.PRO_iTriggerPulledReportBad); }

        internal void invokeTriggerReportCb(OrderTriggerReport oReport)
        { RCallbackMeters m = INT_oCallbackMeters; invoke(c => c.TriggerReport(oReport), ref m.PRO_iTriggerReport, ref m.PRO_iTriggerReportGood, ref m.PRO_iTriggerReportBad); }

        #endregion callbacks
    }
}
