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

    // the same through the stand-in library from another process (python's ctypes)
    public static string ReadFromAnotherProcess(string name)
    {
        string lib = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Bus).Assembly.CodeBase).LocalPath), "libipcbus.so");
        var info = new System.Diagnostics.ProcessStartInfo("python3", "-c \"import ctypes,sys; l=ctypes.CDLL(sys.argv[1]); c=l.CreateBusConnector(); " +
            "b=(ctypes.c_double*1)(); a=(ctypes.c_double*1)(); print(l.OpenBus(c, sys.argv[2].encode()) and l.GetQuotes(c, b, a) and '%r %r' % (b[0], a[0]))\" " +
            lib + " " + name) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = System.Diagnostics.Process.Start(info)) return process.StandardOutput.ReadToEnd().Trim();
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
