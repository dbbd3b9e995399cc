using System;
using System.IO;
using Renvotia.Feed.To.Ipcbus;

// Reads a bus as another reader would: a connector of its own that opens the bus by name.
static class Bus
{
    public static double[] Read(string name)
    {
        int id = ipcbus.CreateBusConnector();
        try
        {
            if (!ipcbus.OpenBus(id, name)) return null;
            double[] bid = new double[1], ask = new double[1];
            return ipcbus.GetQuotes(id, bid, ask) ? new[] { bid[0], ask[0] } : null;
        }
        finally { ipcbus.DestroyBusConnector(id); }
    }

    public static string Unique(string prefix) => prefix + "." + Guid.NewGuid().ToString("N").Substring(0, 8);

    public static string Output(Action action)
    {
        var writer = new StringWriter();
        var old = Console.Out;
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
