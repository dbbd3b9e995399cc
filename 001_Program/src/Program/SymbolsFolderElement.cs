using System.Configuration;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    // one symbol of the StartupSymbols section: <add Name=".." Desc=".." Exchange=".." Symbol=".." Enable="true|false" />
    public class SymbolsFolderElement : ConfigurationElement
    {
        [ConfigurationProperty("Name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)base["Name"]; }
        }

        [ConfigurationProperty("Desc", DefaultValue = "")]
        public string Desc
        {
            get { return (string)base["Desc"]; }
        }

        [ConfigurationProperty("Exchange", IsRequired = true)]
        public string Exchange
        {
            get { return (string)base["Exchange"]; }
        }

        [ConfigurationProperty("Symbol", IsRequired = true)]
        public string Symbol
        {
            get { return (string)base["Symbol"]; }
        }

        [ConfigurationProperty("Enable", DefaultValue = "true")]
        public string Enable
        {
            get { return (string)base["Enable"]; }
        }
    }
}
