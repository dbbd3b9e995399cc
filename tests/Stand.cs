using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using com.prideren.zenberix.om;
using WeltenoServer;
using Xunit;

// The stand-in Welteno servers, started once in this process on free loopback ports.
static class Stand
{
    public static readonly LicenceServer Licence = new LicenceServer();
    public static readonly LoggerSink Logger = new LoggerSink();
    public static readonly LocationBroker Broker = new LocationBroker();
    public static readonly DomainServer Domain;
    public static readonly MarketDataServer Md = new MarketDataServer();
    public static readonly AdminServer Admin = new AdminServer();

    static Stand()
    {
        WeltenoServer.Program.bQuiet = true;
        Licence.Start(IPAddress.Loopback, 0);
        Logger.Start(IPAddress.Loopback, 0);
        Broker.Start(IPAddress.Loopback, 0);
        Domain = new DomainServer(new List<string>(), Broker.Port);
        Domain.Start(IPAddress.Loopback, 0);
        Md.AddUser("demo", "demo-pass");
        Md.AddInstruments(new[] { "CME,ESZ6,0.25,1,0.25,ES,ES,202612,Future", "CME,NQZ6,0.25,1,0.25,NQ,NQ,202612,Future",
            "CBOT,ZNZ6,0.015625,2,0.015625,ZN,ZN,202612,Future" });
        Md.Start(IPAddress.Loopback, 0);
        Md.Register(Broker, MarketDataServer.DEF_NAME);
        Admin.Start(IPAddress.Loopback, 0);
        Broker.Register(AdminServer.DEF_NAME, Admin.Address);
    }

    public static string At(int port) => "127.0.0.1:" + port;

    // a verse built as ZenberixStreamEngine builds its own, through the generator's static settings;
    // the broker list names a dead port, so names resolve through the domain server's brokers
    public static ZENBERIXVerse Verse(string adminName)
    {
        ZENBERIXVerseGenerator.setDmnSrvrAddr(At(Domain.Port));
        ZENBERIXVerseGenerator.setLocBrokAddr(At(1));
        ZENBERIXVerseGenerator.setLoggerAddr(At(Logger.Port));
        ZENBERIXVerseGenerator.PRI_sDomainName = "test_domain";
        ZENBERIXVerseGenerator.setLogType("log_file");
        ZENBERIXVerseGenerator.setLogFile(Path.Combine(Path.GetTempPath(), adminName + ".log"));
        return ZENBERIXVerseGenerator.create(adminName);
    }

    public static void Until(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
    {
        for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(50);
        Assert.True(condition(), "condition at line " + line);
    }
}

[CollectionDefinition("runtime", DisableParallelization = true)]
public class RuntimeCollection { }
