// Stand-in for the Welteno servers the program names in Rithimic.startWelteno: licence server (TCP 56000, always
// refuses), logger (UDP 45454, a sink), domain server (TCP 65000), location broker (TCP 64100, a name registry) and
// market-data server (MarketDataServer.cs; it reads quotes from stdin, one a line, an empty line stops); with the broker,
// the admin server the programs' admin clients open (AdminServer.cs).
// One process, one role per file; Enter stops it (with stdin closed it runs until killed). With --admin it is the stand-in
// admin tool instead (AdminTool.cs).
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace WeltenoServer
{
	internal static class Program
	{
		public static bool bVerbose;
		public static bool bQuiet;
		private static readonly object PRI_oLock = new object();

		private const string USAGE =
			"usage: WeltenoServer [--bind ADDR] [--lic-port N] [--log-port N] [--ds-port N] [--lb-port N]\n" +
			"                     [--broker HOST:PORT]... [--register NAME=HOST:PORT]... [--print-log] [--verbose] [--quiet]\n" +
			"  defaults: bind 127.0.0.1, licence 56000, logger 45454 (UDP), domain server 65000, location broker 64100;\n" +
			"  port 0 leaves a role out; --broker sets the brokers the domain server names (default: <address reached>:<lb port>);\n" +
			"  --register preloads the broker's registry; --print-log prints each logger datagram; --verbose every request/answer.\n" +
			"market data: [--md-port N] [--md-name CONNECTION_POINT] [--users FILE] [--instruments FILE]\n" +
			"  port 0 (default) = any free port, negative = no market-data server; name default " + MarketDataServer.DEF_NAME + ",\n" +
			"  registered with this broker (else the one of --lb); FILE lines: user:password / see MarketDataServer.cs;\n" +
			"  stdin lines are quotes: \"exchange symbol bid ask [bid_size ask_size]\" or \"bid|ask exchange symbol price size\".\n" +
			"admin server: " + AdminServer.DEF_NAME + " on any free port, registered with this broker (with --lb-port 0 left out).\n" +
			"admin tool: WeltenoServer [--lb HOST:PORT] --admin TARGET PAGE [FIELD=VALUE]...\n" +
			"  runs one page on the admin connector TARGET (a connection point name resolved with the location broker --lb,\n" +
			"  default " + AdminTool.DEF_LB + ", or a literal HOST:PORT); FIELD is a field id; exit 0 = success, else the error code.";

		public static void Log(string sRole, string sText)
		{
			if (bQuiet)
				return;
			lock (PRI_oLock)
			{
				Console.WriteLine("[" + sRole + "] " + sText);
				Console.Out.Flush();
			}
		}

		private static int Main(string[] asArgs)
		{
			IPAddress oBind = IPAddress.Loopback;
			int iLicPort = 56000, iLogPort = 45454, iDsPort = 65000, iLbPort = 64100;
			bool bPrintLog = false;
			List<string> oBrokers = new List<string>();
			List<string> oRegister = new List<string>();
			string sLb = null, sTarget = null, sPage = null;
			Dictionary<int, string> oFields = new Dictionary<int, string>();
			int iMdPort = 0;
			string sMdName = MarketDataServer.DEF_NAME, sUsers = null, sInstruments = null;

			try
			{
				for (int i = 0; i < asArgs.Length; i++)
				{
					string sArg = asArgs[i];
					switch (sArg)
					{
						case "--bind": oBind = IPAddress.Parse(asArgs[++i]); break;
						case "--lic-port": iLicPort = int.Parse(asArgs[++i]); break;
						case "--log-port": iLogPort = int.Parse(asArgs[++i]); break;
						case "--ds-port": iDsPort = int.Parse(asArgs[++i]); break;
						case "--lb-port": iLbPort = int.Parse(asArgs[++i]); break;
						case "--broker": oBrokers.Add(asArgs[++i]); break;
						case "--register":
							if (asArgs[++i].IndexOf('=') <= 0)
								throw new FormatException(asArgs[i]);
							oRegister.Add(asArgs[i]);
							break;
						case "--print-log": bPrintLog = true; break;
						case "--verbose": bVerbose = true; break;
						case "--quiet": bQuiet = true; break;
						case "--help": Console.WriteLine(USAGE); return 0;
						case "--lb": sLb = asArgs[++i]; break;
						case "--md-port": iMdPort = int.Parse(asArgs[++i]); break;
						case "--md-name": sMdName = asArgs[++i]; break;
						case "--users": sUsers = asArgs[++i]; break;
						case "--instruments": sInstruments = asArgs[++i]; break;
						case "--admin":
							sTarget = asArgs[++i];
							sPage = asArgs[++i];
							while (i + 1 < asArgs.Length && !asArgs[i + 1].StartsWith("--"))
							{
								string sField = asArgs[++i];
								oFields[int.Parse(sField.Substring(0, sField.IndexOf('=')))] = sField.Substring(sField.IndexOf('=') + 1);
							}
							break;
						default: throw new FormatException(sArg);
					}
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("WeltenoServer: bad argument (" + e.Message + ")");
				Console.Error.WriteLine(USAGE);
				return 2;
			}
			if (sTarget != null)
				return AdminTool.Command(sTarget, sLb, sPage, oFields);

			LicenceServer oLicence = null;
			LoggerSink oLogger = null;
			DomainServer oDomain = null;
			LocationBroker oBroker = null;
			MarketDataServer oMd = null;
			AdminServer oAdmin = null;
			List<string> oRoles = new List<string>();
			try
			{
				if (iLicPort != 0)
				{
					oLicence = new LicenceServer();
					oLicence.Start(oBind, iLicPort);
					oRoles.Add("licence tcp " + oLicence.Port);
				}
				if (iLogPort != 0)
				{
					oLogger = new LoggerSink();
					oLogger.bPrint = bPrintLog;
					oLogger.Start(oBind, iLogPort);
					oRoles.Add("logger udp " + oLogger.Port);
				}
				if (iLbPort != 0)
				{
					oBroker = new LocationBroker();
					oBroker.Start(oBind, iLbPort);
					oRoles.Add("location broker tcp " + oBroker.Port);
					foreach (string sEntry in oRegister)
						oBroker.Register(sEntry.Substring(0, sEntry.IndexOf('=')), sEntry.Substring(sEntry.IndexOf('=') + 1));
				}
				if (iDsPort != 0)
				{
					oDomain = new DomainServer(oBrokers, oBroker != null ? oBroker.Port : iLbPort);
					oDomain.Start(oBind, iDsPort);
					oRoles.Add("domain server tcp " + oDomain.Port);
				}
				if (iMdPort >= 0)
				{
					oMd = new MarketDataServer();
					if (sUsers != null) oMd.LoadUsers(sUsers);
					if (sInstruments != null) oMd.LoadInstruments(sInstruments);
					oMd.Start(oBind, iMdPort);
					if (oBroker != null) oMd.Register(oBroker, sMdName);
					else oMd.Register(sLb ?? AdminTool.DEF_LB, sMdName);
					oRoles.Add("market data " + sMdName + " tcp " + oMd.Port);
				}
				if (oBroker != null)
				{
					oAdmin = new AdminServer();
					oAdmin.Start(oBind, 0);
					oBroker.Register(AdminServer.DEF_NAME, oAdmin.Address);
					oRoles.Add("admin server " + AdminServer.DEF_NAME + " tcp " + oAdmin.Port);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("WeltenoServer: cannot listen: " + e.Message);
				return 1;
			}

			Console.WriteLine("WeltenoServer ready on " + oBind + ": " + string.Join(", ", oRoles));
			Console.Out.Flush();

			string sLine;
			while ((sLine = Console.ReadLine()) != null && oMd != null && sLine.Trim().Length > 0)
				try { oMd.Publish(sLine); } catch (Exception e) { Console.Error.WriteLine("WeltenoServer: " + e.Message); }
			if (sLine == null)
				Thread.Sleep(Timeout.Infinite);

			if (oLicence != null) oLicence.Stop();
			if (oLogger != null) oLogger.Stop();
			if (oDomain != null) oDomain.Stop();
			if (oBroker != null) oBroker.Stop();
			if (oMd != null) oMd.Close();
			if (oAdmin != null) oAdmin.Stop();
			Console.WriteLine("WeltenoServer stopped: " + (oLicence != null ? oLicence.iRefused : 0) + " licence request(s) refused, "
				+ (oLogger != null ? oLogger.iDatagrams : 0) + " log datagram(s) received");
			return 0;
		}
	}
}
