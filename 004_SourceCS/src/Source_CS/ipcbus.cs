/*
 * Wraps the native ipcbus.dll bus API and keeps one bus connector per instrument name.
 * meldetec_AddBusConnector creates a connector and records it in BusConnectors and, under the
 * name, in BusLists. It then creates the named bus, or opens it, and adds a connection.
 * meldetec_SendQuotes finds the connector by name, and meldetec_CloseBus closes and destroys every
 * connector listed in BusConnectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Pelnelin
{
    #region DLL Functions
    class ipcbus
    {



        #region Meldetec

        [DllImport(@"ipcbus.dll")]
        public static extern void CloseBus(int BusConnectorID);

        /// <summary>
        /// String parameters use DllImport's default ANSI marshaling, and bool results are
        /// marshaled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(@"ipcbus.dll")]
        public static extern bool CreateBus(int BusConnectorID, string BusName);

        [DllImport(@"ipcbus.dll")]
        public static extern int CreateBusConnector();

        [DllImport(@"ipcbus.dll")]
        public static extern int CreateConnection(int BusConnectorID, string ConnectionName);

        [DllImport(@"ipcbus.dll")]
        public static extern void DestroyBusConnector(int BusConnectorID);

        [DllImport(@"ipcbus.dll")]
        public static extern bool FreeBuf(string Name);

        [DllImport(@"ipcbus.dll")]
        public static extern bool GetQuotes(int BusConnectorID, double[] Bid, double[] Ask);

        [DllImport(@"ipcbus.dll")]
        public static extern bool LastLatencyData(string Name, StringBuilder Value);

        [DllImport(@"ipcbus.dll")]
        public static extern bool OpenBus(int BusConnectorID, string BusName);

        [DllImport(@"ipcbus.dll")]
        public static extern bool SendQuotes(int BusConnectorID, double Bid, double Ask);

        /// <summary>
        /// Creating a TBusConnector instance
        /// </summary>
        public static List<int> BusConnectors = new List<int>();
        /// <summary>
        /// Maps each bus name, which is the instrument name, to its connector id; Add throws on a
        /// name that is already present.
        /// </summary>
        private static Dictionary<string, int> BusLists = new Dictionary<string, int>();

        public static string meldetec_AddBusConnector(string instrumentName)
        {
            string errinfo = "";

            int busConnectorId = CreateBusConnector();
            // A zero id means the DLL couldn't create a connector, and nothing is recorded in that
            // case.
            if (busConnectorId == 0)
            {
                errinfo = "ERROR: unable to create new BusConnector for " + instrumentName + "...";
                return errinfo;
            }
            BusConnectors.Add(busConnectorId);
            Console.WriteLine("New BusConnector created (id: " + busConnectorId + ")");

            string BusName = instrumentName;
            // The name is mapped before the bus is set up, so if both CreateBus and OpenBus fail,
            // the connector still stays in BusConnectors and BusLists.
            BusLists.Add(BusName, busConnectorId);

            // CreateBus is tried first; when it returns false, OpenBus is tried on the same name
            // before giving up.
            if (CreateBus(busConnectorId, BusName))
            {
                int connectionId = CreateConnection(busConnectorId, "datafeedConnector");
                Console.WriteLine("Bus \"" + BusName + "\" created, new connection created (id: " + connectionId + ")");
            }
            else if (OpenBus(busConnectorId, BusName))
            {
                int connectionId = CreateConnection(busConnectorId, "datafeedConnector");
                Console.WriteLine("Bus \"" + BusName + "\" opened, new connection created (id: " + connectionId + ")");
            }
            else
            {
                errinfo = "ERROR: unable to open bus...";
                return errinfo;
            }

            return errinfo;
        }

        public static void meldetec_CreateBusConnector(List<InfoSymbol> symbols)
        {
            for (int i = 0; i < symbols.Count(); ++i)
            {
                string instrumentName = symbols[i].InstrumentName;

                // Errors are printed rather than returned, and a failure for one symbol doesn't
                // stop the rest; a name already in BusLists throws out of the loop.
                string errinfo = meldetec_AddBusConnector(instrumentName);
                if (errinfo != "")
                {
                    Console.WriteLine(errinfo);
                }
            }
        }

        public static void meldetec_SendQuotes(string symbol, System.Double Bid, System.Double Ask)
        {
            // Symbols with no mapped connector are ignored, and the native call's result is
            // discarded.
            if (BusLists.ContainsKey(symbol))
            {
                bool res = SendQuotes(BusLists[symbol], Bid, Ask);
            }
        }

        public static bool LastLatencyData(string Name, out string Value)
        {
            // The native call fills this 400000-character buffer, and its text is read only when
            // the call returns true.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(400000);
            bool res = LastLatencyData(Name, sb);

            if (!res)
            {
                Value = string.Empty;
                return false;
            }

            Value = sb.ToString();
            return true;
        }

        public static void meldetec_CloseBus()
        {
            for (int i = 0; i < BusConnectors.Count(); ++i)
            {
                // Each connector is closed before it is destroyed, and the list is emptied once
                // all of them are done.
                CloseBus(BusConnectors[i]);
                DestroyBusConnector(BusConnectors[i]);
            }

            BusConnectors.Clear();
        }

        #endregion
    }
    #endregion
}
