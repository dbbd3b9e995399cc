using System;
using System.Collections.Generic;
using System.Configuration;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    class Settings
    {
        public struct WeltenoSetting
        {
            public string amdcnctPt;
            public string appName;
            public string appVersion;
            public string certFile;
            public string dnsServerAddr;
            public string domianName;
            public string LicSrvrAddr;
            public string LocBrokAddr;
            public string LoggerAddr;
            public string LogFilePath;
        }

        public struct weltenoSubscription
        {
            public string exchange;
            public string symbol;
            public string Description;

            public string name;
            public int instrumentID;

        }

        public string Config { get; set; }
        public string configFileName { get; set; }
        public string MdConnectionPoint { get; set; }
        public string Port { get; set; }
        public string RExch { get; set; }
        public List<string> RithimicInstruments { get; set; }
        public Dictionary<string, weltenoSubscription> weltenoSubscriptions;
        public WeltenoSetting weltenoSettings { get; set; }
        public string RPass { get; set; }
        public string RUser { get; set; }
        public string TsConnectionPoint { get; set; }
        public static Settings LocalSetting;

        public void GetInstruments()
        {
            weltenoSubscriptions = new Dictionary<string, weltenoSubscription>();
            StartupSymbolsConfigSection startupSymbols = (StartupSymbolsConfigSection)ConfigurationManager.GetSection("StartupSymbols");
            if (startupSymbols != null)
            {
                for (int i = 0; i < startupSymbols.SymbolItems.Count; i++)
                {
                    if (startupSymbols.SymbolItems[i].Enable.ToLower() == "true")
                    {
                        string symbol = startupSymbols.SymbolItems[i].Symbol.Trim();
                        weltenoSubscription rs = new weltenoSubscription()
                        {
                            name = startupSymbols.SymbolItems[i].Name.Trim(),
                            Description = startupSymbols.SymbolItems[i].Desc.Trim(),
                            exchange = startupSymbols.SymbolItems[i].Exchange.Trim(),
                            symbol = symbol
                        };
                        weltenoSubscriptions.Add(symbol, rs);
                    }
                }
            }
        }
    }

    public class StartupSymbolsConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("Symbols")]
        public SymbolsCollection SymbolItems
        {
            get { return ((SymbolsCollection)(base["Symbols"])); }
        }
    }

    [ConfigurationCollection(typeof(SymbolsFolderElement))]
    public class SymbolsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SymbolsFolderElement();
        }
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((SymbolsFolderElement)element).Name;
        }
        public SymbolsFolderElement this[int idx]
        {
            get { return (SymbolsFolderElement)BaseGet(idx); }
        }
    }
}
