/*
 * Wraps a native bus library so a quote feed can publish bid and ask prices for each instrument.
 * For each instrument, meldetec_AddBusConnector creates a native connector and maps the instrument
 * name to its id. It then creates or opens a bus of that name and attaches a connection to it.
 * meldetec_SendQuotes looks up the connector by symbol and forwards the prices, and
 * meldetec_CloseBus tears down every connector created so far. The static list and dictionary hold
 * this state for the whole process, so an instrument must be added before its quotes are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;



namespace Renvotia.Feed.To.Ipcbus
{
    class ipcbus
    {
		/// <summary>
		/// Every connector id created, in creation order; meldetec_CloseBus walks this list and
		/// then empties it.
		/// </summary>
		public static List<Int32> BusConnectors = new List<int>();

        /// <summary>
        /// Maps an instrument name to its connector id, so meldetec_SendQuotes can route quotes by
        /// symbol.
        /// </summary>
        static Dictionary<string, Int32> BusLists = new Dictionary<string, Int32>();

        public static string meldetec_AddBusConnector(string instrumentName)
        {
            // Stays at its initial value unless a step fails, in which case it holds the error
            // text returned to the caller.
            string outMsg = "";
            int connectionID;

            int busConnectorId = CreateBusConnector();
            // A zero id is taken as failure, and nothing is recorded for the instrument.
            if (busConnectorId == 0)
            {
                outMsg = "ERROR: unable to create new BusConnector for " + instrumentName + "...";
            }
            else
            {
                BusConnectors.Add(busConnectorId);
                System.Console.WriteLine("New BusConnector created (id: " + busConnectorId + ")");

                string busName = instrumentName;

                // Indexer assignment, so adding the same name twice replaces the earlier id
                // instead of throwing, while both connectors stay in BusConnectors.
                BusLists[busName] = busConnectorId;

                // When CreateBus returns false, OpenBus is tried on the same name, and an error is
                // reported only if both fail.
                if (CreateBus(busConnectorId, busName))
                {
                    connectionID = CreateConnection(busConnectorId, "datafeedConnector");
                    System.Console.WriteLine("Bus \"" + busName + "\" created, new connection created (id: " + connectionID + ")");
                }
                else
                {
                    if (OpenBus(busConnectorId, busName))
                    {
                        connectionID = CreateConnection(busConnectorId, "datafeedConnector");
                        System.Console.WriteLine("Bus \"" + busName + "\" opened, new connection created (id: " + connectionID + ")");
                    }
                    else
                    {
                        outMsg = "ERROR: unable to open bus...";
                    }
                }
            }
            return outMsg;
        }


        public static void meldetec_SendQuotes(string symbol, double Bid, double Ask)
        {
            // Symbols that were never added are dropped without any message, and the native result
            // in setOk is not checked.
            if (BusLists.ContainsKey(symbol))
            {
                var setOk = SendQuotes(BusLists[symbol], Bid, Ask);
            }
        }



        /// <summary>
        /// Managed overload of the native LastLatencyData: it passes a StringBuilder with capacity
        /// 400000 as the output buffer and converts it to a string only when the native call
        /// returns true; otherwise Value is string.Empty.
        /// </summary>
        public static bool LastLatencyData(string Name, out String Value)
        {
            StringBuilder sb = new StringBuilder(400000);

            if (!LastLatencyData(Name, sb))
            {
                Value = string.Empty;
                return false;
            }
            else
            {
                Value = sb.ToString();
                return true;
            }
        }



		public static void meldetec_CloseBus()
        {
            // Each connector is closed before it is destroyed, and clearing the list afterwards
            // makes a repeat call do nothing.
            for (int i = 0; i < BusConnectors.Count(); i++)
            {
                CloseBus(BusConnectors[i]);
                DestroyBusConnector(BusConnectors[i]);
            }
            BusConnectors.Clear();
        }



        #region dll functions
        /// <summary>
        /// Native entry points using the stdcall convention and ANSI string marshaling; all of them
        /// except CreateBusConnector, FreeBuf and LastLatencyData take the connector id that
        /// CreateBusConnector returns.
        /// </summary>
        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void CloseBus(Int32 BusConnectorID);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool CreateBus(Int32 BusConnectorID, String BusName);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CreateBusConnector();

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 CreateConnection(Int32 BusConnectorID, String ConnectionName);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void DestroyBusConnector(Int32 BusConnectorID);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool FreeBuf(String Name);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool GetQuotes(Int32 BusConnectorID, Double[] Bid, Double[] Ask);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool LastLatencyData(String Name, StringBuilder Value);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool OpenBus(Int32 BusConnectorID, String BusName);

        [DllImport("ipcbus.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SendQuotes(Int32 BusConnectorID, Double Bid, Double Ask);
        #endregion

    }
}
