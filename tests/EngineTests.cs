using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.prideren.rapi;
using com.prideren.zenberix.om;
using WeltenoServer;
using Xunit;

[Collection("runtime")]
public class EngineTests
{
    class Recorder : RCallbacks
    {
        public readonly ConcurrentQueue<AlertInfo> Alerts = new ConcurrentQueue<AlertInfo>();
        public readonly ConcurrentQueue<BidInfo> Bids = new ConcurrentQueue<BidInfo>();
        public readonly ConcurrentQueue<AskInfo> Asks = new ConcurrentQueue<AskInfo>();
        public readonly ConcurrentQueue<InstrumentByUnderlyingInfo> Instruments = new ConcurrentQueue<InstrumentByUnderlyingInfo>();
        public override void Alert(AlertInfo info) => Alerts.Enqueue(info);
        public override void BestBidQuote(BidInfo info) => Bids.Enqueue(info);
        public override void BestAskQuote(AskInfo info) => Asks.Enqueue(info);
        public override void InstrumentByUnderlying(InstrumentByUnderlyingInfo info) => Instruments.Enqueue(info);
        public bool Has(AlertType type) => Alerts.Any(a => a.AlertType == type && a.ConnectionId == ConnectionId.MarketData);
    }

    static REngine Engine(string name, string admin = null)
    {
        OMPrimal.PRO_bLicensed = true;
        return new REngine(new REngineParams
        {
            AppName = name, AppVersion = "1.0", DomainName = "test_domain", DmnSrvrAddr = Stand.At(Stand.Domain.Port),
            LicSrvrAddr = Stand.At(Stand.Licence.Port), LocBrokAddr = Stand.At(Stand.Broker.Port),
            LoggerAddr = Stand.At(Stand.Logger.Port), LogFilePath = Path.Combine(Path.GetTempPath(), name + ".log"), AdmCnnctPt = admin
        });
    }

    static Recorder Login(REngine engine, string password = "demo-pass")
    {
        var callbacks = new Recorder();
        engine.login(callbacks, "demo", password, MarketDataServer.DEF_NAME, "", "", "", "", "");
        Stand.Until(() => callbacks.Has(AlertType.LoginComplete) || callbacks.Has(AlertType.LoginFailed));
        return callbacks;
    }

    [Fact]
    public void LoginCompletesAndAWrongPasswordFails()
    {
        REngine engine = Engine("engine_login");
        try
        {
            Assert.True(Login(engine, "wrong").Has(AlertType.LoginFailed));
            Assert.True(Login(engine).Has(AlertType.LoginComplete));
            Assert.Equal(1, Stand.Md.LoggedIn);
            engine.logout();
            Stand.Until(() => Stand.Md.LoggedIn == 0);
        }
        finally { engine.shutdown(); }
        Assert.Empty(engine.ZENBERIXVerse.OMgetDeviceList());
    }

    [Fact]
    public void SubscribedBestBidAndAskArriveScaledUntilUnsubscribed()
    {
        REngine engine = Engine("engine_quotes");
        try
        {
            Recorder callbacks = Login(engine);
            engine.subscribe("CME", "ESZ6", SubscriptionFlags.Best, "es");
            Stand.Until(() => Stand.Md.Subscribers("CME", "ESZ6") == 1);
            Assert.Equal(8, Assert.Throws<OMException>(() => engine.subscribe("CME", "ESZ6", SubscriptionFlags.Best, null)).OMgetFirstError());

            Stand.Md.PublishBid("CME", "ESZ6", "4000", "5");
            Stand.Md.PublishAsk("CME", "ESZ6", "4001", "7");
            Stand.Until(() => callbacks.Bids.Any() && callbacks.Asks.Any());
            Assert.Equal(1000, callbacks.Bids.Last().Price);
            Assert.Equal(5, callbacks.Bids.Last().Size);
            Assert.Equal(1000.25, callbacks.Asks.Last().Price);
            Assert.Equal("ESZ6", callbacks.Asks.Last().Symbol);

            engine.subscribe("CME", "NOSUCH", SubscriptionFlags.Best, null);
            Stand.Until(() => callbacks.Alerts.Any(a => a.AlertType == AlertType.ServiceError && a.RpCode == 7));

            engine.unsubscribe("CME", "ESZ6");
            Stand.Until(() => Stand.Md.Subscribers("CME", "ESZ6") == 0);
            Assert.Equal(0, Stand.Md.PublishBid("CME", "ESZ6", "4002", "1"));
        }
        finally { engine.shutdown(); }
    }

    [Fact]
    public void BidAndAskOutsideTheDepthAreReadFromTheBestFieldsNotTheLastTrade()
    {
        var nm = new OMNM();
        nm.OMaddData(FieldIds.MNM_FPRICE_TO_QPRICE, "0.25");
        foreach (var (id, value) in new[] { (Fields.BEST_BID_PRICE, "4000"), (Fields.BEST_BID_SIZE, "5"), (Fields.BEST_ASK_PRICE, "4001"),
            (Fields.BEST_ASK_SIZE, "7"), (Fields.LAST_TRADE_PRICE, "3999"), (Fields.TOTAL_SIZE_TRADED, "900") })
            nm.OMaddData(id, value);
        var prd = new PriceRefData("CME", "ESZ6");
        prd.extract(nm);
        var bid = new BidInfo(nm, prd, false);
        var ask = new AskInfo(nm, prd, false);
        Assert.Equal((1000.0, 5L), (bid.Price, bid.Size));
        Assert.Equal((1000.25, 7L), (ask.Price, ask.Size));
    }

    [Fact]
    public void InstrumentsByUnderlyingAnswerThroughTheCallbacks()
    {
        REngine engine = Engine("engine_instruments");
        try
        {
            Recorder callbacks = Login(engine);
            engine.getInstrumentByUnderlying("ES", "CME", "", "ctx");
            Stand.Until(() => callbacks.Instruments.Count == 1);
            InstrumentByUnderlyingInfo info = callbacks.Instruments.Single();
            Assert.Equal("ctx", info.Context);
            Assert.Equal(new[] { "ESZ6" }, info.Instruments.Select(i => i.Symbol));
        }
        finally { engine.shutdown(); }
    }

    [Fact]
    public void AdminClientRegistersAndRapiPagesRunThroughTheAdminConnector()
    {
        REngine engine = Engine("engine_pages", AdminServer.DEF_NAME);
        try
        {
            Stand.Until(() => Stand.Admin.Registered.Contains("engine_pages@test_domain"));
            Assert.Equal(0, AdminTool.Run("engine_pages", Stand.At(Stand.Broker.Port), "enable_trading", null, out string text));
            Assert.Contains("Trading was already enabled.", text);
            Assert.Equal(0, AdminTool.Run("engine_pages", Stand.At(Stand.Broker.Port), "reset_meters", null, out text));
            // the verse's own name runs a page of the device the request came on: in process there is none
            Assert.Equal(OMErrors.VIR_DEVICE_NOT_FOUND, Assert.Throws<OMException>(() =>
                engine.ZENBERIXVerse.OMrunPage("0 1 engine_pages@test_domain 0 1 help", new System.Text.StringBuilder())).OMgetFirstError());
        }
        finally { engine.shutdown(); }
    }
}
