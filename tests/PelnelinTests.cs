using System.Collections.Generic;
using Pelnelin;
using Xunit;

public class PelnelinTests
{
    static readonly string Sub = @"Software\Pelnelin.Tests." + Bus.Unique("run");

    [Fact]
    public void TestFunctionsAnswer()
    {
        Assert.Equal(5, Functions.Add(2, 3));
        Assert.Equal("The quick brown fox jumps over the lazy dog.", Functions.Test());
        Assert.Equal("hello", Functions.SayHello("hello"));
    }

    [Fact]
    public void DataRoundTripsWithUpperCasedKeys()
    {
        string sub = Sub + ".data";
        Assert.Equal("", Functions.SendData(sub, "price", "1.25"));
        Assert.Equal("1.25", Functions.GetData(sub, "price"));
        Assert.Equal("1.25", Functions.GetData(sub, "PRICE"));

        Assert.Equal("", Functions.SendData("", "price", "2"));
        Assert.Equal("", Functions.GetData("", "price"));
        Assert.Equal("", Functions.SendData(sub, "", "2"));
        Assert.Equal("", Functions.GetData(sub, ""));

        Assert.Equal("", Functions.Deinit(sub));
        Assert.Equal("", Functions.GetData(sub, "price"));
    }

    [Fact]
    public void QueueGivesOneValueAndRemovesIt()
    {
        string sub = Sub + ".queue";
        Functions.SendData(sub + @"\orders", "o1", "BUY");
        Assert.Equal("BUY", Functions.GetData_Queue(sub, "orders"));
        Assert.Equal("", Functions.GetData_Queue(sub, "orders"));
        Assert.Equal("", Functions.GetData_Queue(sub, "missing"));
        Functions.Deinit(sub);
    }

    [Fact]
    public void AddSymbolRegistersOnceAndQuotesReachItsBus()
    {
        string name = Bus.Unique("EURUSD");
        int before = ipcbus.BusConnectors.Count;
        string output = Bus.Output(() =>
        {
            Assert.Equal("", Functions.AddSymbol(name));
            Assert.Equal("", Functions.AddSymbol(name));
        });
        Assert.Equal(before + 1, ipcbus.BusConnectors.Count);
        Assert.Contains("Bus \"" + name + "\" created", output);

        Functions.SendQuotes(name, 1.0841, 1.0843);
        Assert.Equal(new[] { 1.0841, 1.0843 }, Bus.Read(name));
    }

    [Fact]
    public void CreateBusConnectorOpensABusPerSymbol()
    {
        var symbols = new List<InfoSymbol> { new InfoSymbol { InstrumentName = Bus.Unique("A") }, new InfoSymbol { InstrumentName = Bus.Unique("B") } };
        Bus.Output(() => ipcbus.meldetec_CreateBusConnector(symbols));
        foreach (var symbol in symbols)
        {
            ipcbus.meldetec_SendQuotes(symbol.InstrumentName, 3, 4);
            Assert.Equal(new double[] { 3, 4 }, Bus.Read(symbol.InstrumentName));
        }
    }
}
