using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Sockets;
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
            Assert.Equal(2, devices.Count(d => d.OMgetType() == 1));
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

    static void AddClient(ZENBERIXVerse verse, string name, string connectionPoint) =>
        verse.OMaddClient(name, connectionPoint, null, ZENBERIXVerse.PAGES_ENC_NAME, ZENBERIXVerse.CALLBACKS_ENC_NAME, ZENBERIXVerse.ADMIN_CALLBACK, null, null, null, 1000, null, 1);
}
