using System.Text;
using Microsoft.Win32;
using Renvotia.Feed.To.Ipcbus;
using Xunit;

public class FeedToIpcbusTests
{
    [Fact]
    public void AddBusConnectorCreatesBusAndQuotesReachIt()
    {
        string name = Bus.Unique("ES");
        string output = Bus.Output(() => Assert.Equal("", ipcbus.meldetec_AddBusConnector(name)));
        Assert.Contains("Bus \"" + name + "\" created", output);

        ipcbus.meldetec_SendQuotes(name, 4501.25, 4501.5);
        Assert.Equal(new[] { 4501.25, 4501.5 }, Bus.Read(name));

        ipcbus.meldetec_SendQuotes(Bus.Unique("unknown"), 1, 2);
        Assert.Equal(new[] { 4501.25, 4501.5 }, Bus.Read(name));

        Assert.True(ipcbus.LastLatencyData(name, out string latency));
        Assert.Contains("bid=4501.25;ask=4501.5;latency_us=", latency);
        Assert.False(ipcbus.LastLatencyData(Bus.Unique("unknown"), out latency));
        Assert.Equal("", latency);
    }

    [Fact]
    public void AddBusConnectorOpensAnExistingBus()
    {
        string name = Bus.Unique("NQ");
        int owner = ipcbus.CreateBusConnector();
        Assert.True(ipcbus.CreateBus(owner, name));
        try
        {
            string output = Bus.Output(() => Assert.Equal("", ipcbus.meldetec_AddBusConnector(name)));
            Assert.Contains("Bus \"" + name + "\" opened", output);
            ipcbus.meldetec_SendQuotes(name, 1.5, 1.75);
            double[] bid = new double[1], ask = new double[1];
            Assert.True(ipcbus.GetQuotes(owner, bid, ask));
            Assert.Equal(1.75, ask[0]);
        }
        finally { ipcbus.DestroyBusConnector(owner); }
    }

    [Fact]
    public void CloseBusClosesAndDestroysEveryConnector()
    {
        string name = Bus.Unique("CL");
        Bus.Output(() => ipcbus.meldetec_AddBusConnector(name));
        int id = ipcbus.BusConnectors[ipcbus.BusConnectors.Count - 1];
        ipcbus.meldetec_CloseBus();
        Assert.Empty(ipcbus.BusConnectors);
        Assert.False(ipcbus.SendQuotes(id, 1, 2));
        Assert.Null(Bus.Read(name));
    }

    [Fact]
    public void RainReportRoundTripsThroughTheRegistry()
    {
        string key = Bus.Unique("report");
        Assert.Equal(0, RegistryDataProvider.Lib_RainReport_Write(key, "rain=12mm"));
        var sb = new StringBuilder();
        RegistryDataProvider.Lib_RainReport_Read(key, sb);
        Assert.Equal("rain=12mm", sb.ToString());
        Assert.Equal("", General.lastErrorMessage);
    }

    [Fact]
    public void RainReportFailuresLeaveTheirMessage()
    {
        Assert.Equal(-1, RegistryDataProvider.Lib_RainReport_Write(Bus.Unique("report"), null));
        Assert.NotEqual("", General.lastErrorMessage);

        string key = Bus.Unique("report");
        Registry.CurrentUser.CreateSubKey("Renvotia.Feed.MT5.To.WelvoRix").SetValue(key, 7, RegistryValueKind.DWord);
        var sb = new StringBuilder();
        RegistryDataProvider.Lib_RainReport_Read(key, sb);
        Assert.Equal("", sb.ToString());
        Assert.NotEqual("", General.lastErrorMessage);
    }
}
