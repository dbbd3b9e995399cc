using System.Collections.Generic;
using System.Text;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using WeltenoServer;
using Xunit;

[Collection("runtime")]
public class PageTests
{
    static int Run(string verse, string page, out string text, params (int, string)[] fields)
    {
        var map = new Dictionary<int, string>();
        foreach (var (id, value) in fields) map[id] = value;
        return AdminTool.Run(verse, Stand.At(Stand.Broker.Port), page, map, out text);
    }

    [Fact]
    public void PagesRunByNameThroughTheAdminConnector()
    {
        OMPrimal.PRO_bLicensed = true;
        ZENBERIXVerse verse = Stand.Verse("verse_pages");
        try
        {
            Assert.Equal(0, Run("verse_pages", "help", out string text));
            Assert.Contains("display_uptime", text);
            Assert.Contains("unset_env", text);

            Assert.Equal(0, Run("verse_pages", "list_devices", out text));
            Assert.Contains("log_timer", text);

            Assert.Equal(0, Run("verse_pages", "set_env", out text, (OMTags.MNM_ENVIRONMENT_VARIABLE, "PAGE_VAR"), (OMTags.MNM_ENVIRONMENT_VALUE, "page value")));
            Assert.Equal(0, Run("verse_pages", "display_env", out text, (OMTags.MNM_ENVIRONMENT_VARIABLE, "PAGE_VAR")));
            Assert.Contains("PAGE_VAR=page value", text);
            Assert.Equal(0, Run("verse_pages", "unset_env", out text, (OMTags.MNM_ENVIRONMENT_VARIABLE, "PAGE_VAR")));
            Assert.Equal(7, Run("verse_pages", "display_env", out text, (OMTags.MNM_ENVIRONMENT_VARIABLE, "PAGE_VAR")));

            Assert.Equal(0, Run("verse_pages", "reset_device_meters", out text, (OMTags.MNM_DEVICE_NAME, "log_timer")));

            new ZenberixStreamEngine(verse, Stand.At(1));
            Assert.Equal(0, Run("verse_pages", "display_streamengine_info", out text));
            Assert.Contains("ose_channel", text);

            Assert.Equal(7, Run("verse_pages", "no_such_page", out text));
            Assert.Equal(11, Run("verse_pages", "set_env", out text, (OMTags.MNM_ENVIRONMENT_VARIABLE, "PAGE_VAR")));
        }
        finally { verse.OMshutdown(); }
    }

    [Fact]
    public void VerseRunsAPageInProcess()
    {
        OMPrimal.PRO_bLicensed = true;
        ZENBERIXVerse verse = Stand.Verse("verse_inproc");
        try
        {
            verse.OMrunPage("0 1 set_env 31100 1 INPROC_VAR 31101 1 inproc", new StringBuilder());
            var text = new StringBuilder();
            verse.OMrunPage("0 1 display_env 31100 1 INPROC_VAR", text);
            Assert.Contains("INPROC_VAR=inproc", text.ToString());
        }
        finally { verse.OMshutdown(); }
    }
}
