using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.zenberix.om;
using Xunit;

[Collection("runtime")]
public class RuntimeTests
{
    [Fact]
    public void LicenceRefusedKeepsTheVerseFromStarting()
    {
        OMPrimal.PRO_bLicensed = false;
        var stderr = new StringWriter();
        var old = System.Console.Error;
        System.Console.SetError(stderr);
        try { OMPrimal.checkLicense(new ArrayList { Stand.At(Stand.Licence.Port) }, null, 1, 0.1, 2.0); }
        finally { System.Console.SetError(old); }
        Assert.False(OMPrimal.PRO_bLicensed);
        Assert.Contains("refused the license: license refused", stderr.ToString());

        var x = Assert.Throws<OMException>(() => Stand.Verse("unlicensed_verse"));
        Assert.Equal(13, x.OMgetFirstError());
    }

    [Fact]
    public void UnreachableLicenceServerIsReportedAndRefused()
    {
        OMPrimal.PRO_bLicensed = false;
        var stderr = new StringWriter();
        var old = System.Console.Error;
        System.Console.SetError(stderr);
        try { OMPrimal.checkLicense(new ArrayList { Stand.At(1) }, null, 1, 0.1, 0.5); }
        finally { System.Console.SetError(old); }
        Assert.False(OMPrimal.PRO_bLicensed);
        Assert.Contains("Failed to contact any license server", stderr.ToString());
    }

    [Fact]
    public void VerseStartsRegistersItsConnectorAndShutsDown()
    {
        OMPrimal.PRO_bLicensed = true;
        int datagrams = Stand.Logger.iDatagrams;
        ZENBERIXVerse verse = Stand.Verse("verse_start");
        try
        {
            Stand.Until(() => Stand.Logger.iDatagrams > datagrams);
            var devices = verse.OMgetDeviceList().Cast<OMDeviceInfo>().ToList();
            Assert.Equal(2, devices.Count(d => d.OMgetType() == OMUtilityConstants.OM_DEV_TIMER_TYPE));
            Assert.NotNull(verse.PRO_oCallOut);

            string address = Stand.Broker.Lookup("verse_start");
            Assert.NotNull(address);
            using (var client = new TcpClient())
                client.Connect("127.0.0.1", int.Parse(address.Substring(address.LastIndexOf(':') + 1)));
        }
        finally { verse.OMshutdown(); }
        Assert.Empty(verse.OMgetDeviceList());
        Stand.Until(() => Stand.Broker.Lookup("verse_start") == null);
    }

    [Fact]
    public void ClientResolvesItsConnectionPointAndConnects()
    {
        OMPrimal.PRO_bLicensed = true;
        ZENBERIXVerse verse = Stand.Verse("verse_client");
        try
        {
            AddClient(verse, "to_self", "verse_client");
            verse.OMopenClient("to_self");
            Stand.Until(() => verse.OMgetDeviceList().Cast<OMDeviceInfo>().Count(d => d.OMgetDeviceName().StartsWith("verse_client:")) == 1);

            AddClient(verse, "to_nowhere", "no_such_point");
            var x = Assert.Throws<OMException>(() => verse.OMopenClient("to_nowhere"));
            Assert.Equal(7, x.OMgetFirstError());
        }
        finally { verse.OMshutdown(); }
    }

    class Hit : Observable
    {
        public readonly ManualResetEventSlim Fired = new ManualResetEventSlim();
        public override void notifyObservers(object oContext) => Fired.Set();
    }

    [Fact]
    public void ACallOutBeyondTheLongestSleepLeavesTheSchedulerServing()
    {
        var callOut = new OMCallOut();
        try
        {
            callOut.OMinsert(new Hit(), null, false, 40L * 24 * 3600 * 1000);
            Thread.Sleep(300);
            var hit = new Hit();
            callOut.OMinsert(hit, null, false, 50);
            Assert.True(hit.Fired.Wait(5000));
        }
        finally { callOut.OMclose(); }
    }

    [Fact]
    public void ATableWrittenOverALongerOneReadsBackAlone()
    {
        string file = Path.GetTempFileName();
        var table = new OMTbl();
        table.OMupdateItem(0, 0, "first");
        table.OMupdateItem(1, 0, "second");
        table.OMwriteTbl(file);
        table = new OMTbl();
        table.OMupdateItem(0, 0, "again");
        table.OMwriteTbl(file);

        table = new OMTbl();
        table.OMloadTbl(file);
        Assert.Equal(1, table.OMgetNumRows());
        Assert.Equal("again", table.OMgetItem(0, 0));
    }

    [Fact]
    public void ATunnelClientSendsItsMessagesBehindAnHttpHeader()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var stream = new OMTnlClientStream("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "tunnel");
            var nm = new OMNM();
            nm.OMaddData(1, "quote");
            stream.OMputMessage(nm.OMwriteMsg());
            using (var server = listener.AcceptTcpClient())
            {
                var bytes = new byte[512];
                string text = System.Text.Encoding.ASCII.GetString(bytes, 0, server.GetStream().Read(bytes, 0, bytes.Length));
                Assert.StartsWith(OMHttp.METHOD + " ", text);
                Assert.Contains("quote", text);
            }
            stream.OMcloseStream();
        }
        finally { listener.Stop(); }
    }

    static void AddClient(ZENBERIXVerse verse, string name, string connectionPoint) =>
        verse.OMaddClient(name, connectionPoint, null, ZENBERIXVerse.PAGES_ENC_NAME, ZENBERIXVerse.CALLBACKS_ENC_NAME, ZENBERIXVerse.ADMIN_CALLBACK, null, null, null, 1000, null, 1);
}
