using Renvotia.Feed.Welteno.To.WelvoRix;
using Renvotia.Feed.To.Ipcbus;
using com.prideren.rapi;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    class Rithimic
    {
        private static readonly String welteno_username = ConfigurationManager.AppSettings["welteno_username"];
        private static readonly String welteno_password = ConfigurationManager.AppSettings["welteno_password"];

        public static Rithimic rithimic = new Rithimic();
        public REngine engine;
        private bool isConnected = false;
        public List<string> exchanges { get; set; }
        public Dictionary<String, List<string>> ProductMap { get; set; }
        public List<RefDataInfo> weltenoProducts { get; set; }
        public Dictionary<string, rValues> currentvalues;
        public int InstrumentsCount { get; set; }
        public int InstrumentsLoaded { get; set; }

        public Rithimic()
        {
        }

        public void closeConnection()
        {
            if (rithimic.currentvalues != null)
            {
                rithimic.currentvalues.Clear();
            }
            if (engine != null)
            {
                try
                {
                    engine.logout();
                    engine.shutdown();
                }
                catch
                {
                }
            }
            isConnected = false;
        }

        static Thread threadWelteno;
        static void connectToWelteno()
        {
            if (rithimic != null)
            {
                rithimic.closeConnection();
            }
            rithimic.startWelteno(welteno_username, welteno_password);
        }

        public void getInstruments(string exchange = "")
        {
            if (InstrumentsLoaded > 0)
            {
                return;
            }
            rithimic.InstrumentsCount = 0;
            rithimic.InstrumentsLoaded = 0;
            if (!isConnected)
            {

            }
            else
            {
                InstrumentByUnderlyingInfo instrumentByUnderlying = new InstrumentByUnderlyingInfo();
                OptionListInfo optionListInfo = new OptionListInfo();
                engine.getInstrumentByUnderlying("", "", "", instrumentByUnderlying);
            }
        }

        public static void ReStartWelteno()
        {
            StopWelteno();
            StartWelteno();
        }

        public void startWelteno(string user, string password)
        {
            REngineParams serviceParameters = new REngineParams();
            if (engine != null)
            {
                closeConnection();
            }
            engine = null;
            this.weltenoProducts = new List<RefDataInfo>();
            serviceParameters.AdmCnnctPt = "dd_admin_sslc";
            serviceParameters.AppName = "YOUR_APP_NAME";
            serviceParameters.AppVersion = "1.0.0.0";
            serviceParameters.CertFile = "WeltenoCertificate.pk12";
            serviceParameters.LogFilePath = "smd.log";
            serviceParameters.DmnSrvrAddr = "ritpa11120.11.welteno.com:65000~ritpa11120.11.welteno.net:65000~ritpa11120.11.theomne.net:65000~ritpa11120.11.theomne.com:65000";
            serviceParameters.DomainName = "welteno_paper_prod_domain";
            serviceParameters.LicSrvrAddr = "ritpa11120.11.welteno.com:56000~ritpa11120.11.welteno.net:56000~ritpa11120.11.theomne.net:56000~ritpa11120.11.theomne.com:56000";
            serviceParameters.LocBrokAddr = "ritpa11120.11.welteno.com:64100";
            serviceParameters.LoggerAddr = "ritpa11120.11.welteno.com:45454~ritpa11120.11.welteno.net:45454~ritpa11120.11.theomne.net:45454~ritpa11120.11.theomne.com:45454";
            serviceParameters.AdmCallbacks = new MyAdmCallbacks();
            MyCallbacks serviceCallbacks = new MyCallbacks();
            try
            {
                engine = new REngine(serviceParameters);
                engine.login(serviceCallbacks, user, password, "login_agent_tp_aws_europec", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                //wait until we get a return values, so the flow stops until we are logged.
                while (serviceCallbacks.LoggedIntoMd == false)
                {
                    if (serviceCallbacks.LoginFailedMd)
                    {
                        return;
                    }
                    Thread.Sleep(1000);
                }
                isConnected = true;
                Settings.LocalSetting = new Settings();
                Settings.LocalSetting.GetInstruments();
                if (Settings.LocalSetting.weltenoSubscriptions != null)
                {
                    foreach (var kvp in Settings.LocalSetting.weltenoSubscriptions.ToList())
                    {
                        Settings.weltenoSubscription rs = kvp.Value;
                        string _status = ipcbus.meldetec_AddBusConnector(rs.name);
                        if (_status != "")
                        {
                            Console.WriteLine(_status);
                        }
                        else
                        {
                            engine.subscribe(rs.exchange, rs.symbol, SubscriptionFlags.Best, null);
                        }
                    }
                }
            }
            catch (System.Exception serviceException)
            {
                Console.Out.WriteLine("exception : {0}", serviceException.Message);
            }
        }

        public static void StartWelteno()
        {
            if (rithimic != null)
            {
                rithimic.closeConnection();
            }
            connectToWelteno();
        }

        public static void StopWelteno()
        {
            rithimic.closeConnection();
        }

        public struct rValues
        {
            public double bid;
            public double ask;
        }
    }
}
