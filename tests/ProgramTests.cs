using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using com.prideren.zenberix.om;
using Renvotia.Feed.Welteno.To.WelvoRix;
using WeltenoServer;
using Xunit;

// The stand-ins on the fixed ports the program names (hosts-file entry: its host names are this machine), the
// market-data server registered as the program's connection point with the user and symbols of its App.config.
// The program is started once for the tests that need it logged in, and stopped at the end (its verse's threads
// would keep the test process alive). The buses are the ipcbus stand-in's shared-memory files: old ones are removed,
// and NQZ6's is taken by a directory during the first start, so that its bus fails then.
public class ProgramStand : IDisposable
{
    internal static readonly LocationBroker Broker = new LocationBroker();
    internal static readonly DomainServer Domain = new DomainServer(new List<string>(), 64100);
    internal static readonly LoggerSink Logger = new LoggerSink();
    internal static readonly MarketDataServer Md = new MarketDataServer();

    const string BlockedBus = "/dev/shm/ipcbus.WELTENO.NQZ6";

    static ProgramStand()
    {
        foreach (string shm in Directory.GetFiles("/dev/shm", "ipcbus.WELTENO.*")) File.Delete(shm);
        Directory.CreateDirectory(BlockedBus);
        WeltenoServer.Program.bQuiet = true;
        Broker.Start(IPAddress.Loopback, 64100);
        Domain.Start(IPAddress.Loopback, 65000);
        Logger.Start(IPAddress.Loopback, 45454);
        Md.AddUser("demo_user", "demo_password");
        Md.AddInstruments(new[] { "CME,ESZ6,1,es,0.25,ES,ES,202612,Future", "CME,NQZ6,1,nq,0.25,NQ,NQ,202612,Future",
            "CME,6EZ6,1,6e,0.00005,6E,6E,202612,Future" });
        Md.Start(IPAddress.Loopback, 0);
        Md.Register(Broker, MarketDataServer.DEF_NAME);
    }

    // Rithimic.StartWelteno (or ReStartWelteno) behind the licence (the test's own grant); it waits for the market-data login
    public static string Run(Action start)
    {
        OMPrimal.PRO_bLicensed = true;
        string output = null;
        Assert.True(Task.Run(() => output = Bus.Output(start)).Wait(60000), "no market-data login");
        return output;
    }

    // the output of the first start
    public static string Started;
    public static void EnsureStarted()
    {
        if (Started == null)
        {
            try { Started = Run(Rithimic.StartWelteno); }
            finally { Directory.Delete(BlockedBus); }
        }
        Stand.Until(() => Md.LoggedIn == 1);
    }

    public void Dispose()
    {
        Rithimic.StopWelteno();
        Md.Close();
        Domain.Stop();
        Broker.Stop();
        Logger.Stop();
    }
}

[Collection("runtime")]
public class ProgramTests : IClassFixture<ProgramStand>
{
    static void Publish(string exch, string sym, double bid, double ask, string bus)
    {
        Stand.Until(() => ProgramStand.Md.Subscribers(exch, sym) == 1);
        ProgramStand.Md.Publish(exch + " " + sym + " " + bid + " " + ask);
        Stand.Until(() => Bus.Read(bus)?.SequenceEqual(new[] { bid, ask }) == true);
    }

    [Fact]
    public void StartPrintsTheBannerAndTheRefusedLicenceThenEndsOnEnter()
    {
        var licence = new LicenceServer();
        licence.Start(IPAddress.Loopback, 56000);
        try
        {
            string exe = new Uri(typeof(Rithimic).Assembly.CodeBase).LocalPath; // the build output, not a shadow copy
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(exe)
            };
            using (Process program = Process.Start(info))
            {
                program.StandardInput.WriteLine();
                string output = program.StandardOutput.ReadToEnd();
                string errors = program.StandardError.ReadToEnd(); // a few lines: no pipe fills up meanwhile
                Assert.True(program.WaitForExit(60000));
                Assert.Contains("//|                    Renvotia.Feed.Welteno.To.WelvoRix v1.0.0 |", output);
                Assert.Contains("Today TimeStamp: " + DateTime.Now.ToString("yyyy-MM-dd"), output);
                Assert.True(output.Contains("exception : error 13 (not licensed)"), output + "\n--- stderr:\n" + errors);
                Assert.Contains("refused the license: license refused", errors);
                Assert.Equal(0, program.ExitCode);
            }
            Assert.True(licence.iRefused >= 1);
        }
        finally { licence.Stop(); }
    }

    [Fact]
    public void StartLogsInOpensABusPerEnabledSymbolAndForwardsQuotes()
    {
        ProgramStand.EnsureStarted();
        string output = ProgramStand.Started;
        Assert.True(output.Contains("Alert : MarketData LoginComplete"), output);
        Assert.Contains("\"WELTENO.ESZ6\"", output);
        Assert.Contains("ERROR: unable to open bus...", output);
        Assert.DoesNotContain("\"WELTENO.NQZ6\"", output);
        Assert.DoesNotContain("6EZ6", output);
        Assert.Equal(new[] { "ESZ6", "NQZ6" }, Settings.LocalSetting.weltenoSubscriptions.Keys.OrderBy(s => s));

        Publish("CME", "ESZ6", 5000.25, 5000.5, "WELTENO.ESZ6");
        Assert.Equal("5000.25 5000.5", Bus.ReadFromAnotherProcess("WELTENO.ESZ6"));
        Assert.Equal(5000.5, Rithimic.rithimic.currentvalues["ESZ6"].ask);
        Assert.Equal(0, ProgramStand.Md.Subscribers("CME", "6EZ6"));
        Assert.Null(Bus.Read("WELTENO.6EZ6"));

        ProgramStand.Md.Publish("bid CME ESZ6 4999.75 3");
        Stand.Until(() => Bus.Read("WELTENO.ESZ6")?.SequenceEqual(new[] { 4999.75, 5000.5 }) == true);
    }

    [Fact]
    public void StopLogsOutAndRestartLogsInAgain()
    {
        ProgramStand.EnsureStarted();
        Rithimic.StopWelteno();
        Stand.Until(() => ProgramStand.Md.LoggedIn == 0);
        Assert.Empty(Rithimic.rithimic.currentvalues ?? new Dictionary<string, Rithimic.rValues>());

        ProgramStand.Md.AddUser("demo_user", "another_password");
        try { Assert.Contains("Alert : MarketData LoginFailed", ProgramStand.Run(Rithimic.ReStartWelteno)); }
        finally { ProgramStand.Md.AddUser("demo_user", "demo_password"); }

        string output = ProgramStand.Run(Rithimic.ReStartWelteno);
        Assert.True(output.Contains("Alert : MarketData LoginComplete"), output);
        Assert.DoesNotContain("exception", output);
        Assert.DoesNotContain("ERROR", output);
        Assert.Contains("\"WELTENO.NQZ6\"", output);
        Stand.Until(() => ProgramStand.Md.LoggedIn == 1);
        Publish("CME", "NQZ6", 21002.5, 21002.75, "WELTENO.NQZ6");
    }

    [Fact]
    public void GetInstrumentsAsksForTheInstrumentsByUnderlying()
    {
        ProgramStand.EnsureStarted();
        Rithimic.rithimic.InstrumentsLoaded = 0;
        Rithimic.rithimic.getInstruments();
        Stand.Until(() => Rithimic.rithimic.InstrumentsLoaded > 0);
        Assert.Equal(new[] { "6EZ6", "ESZ6", "NQZ6" }, Rithimic.rithimic.weltenoProducts.Select(p => p.Symbol).OrderBy(s => s));
        Assert.Equal(3, Rithimic.rithimic.InstrumentsCount);
    }
}
