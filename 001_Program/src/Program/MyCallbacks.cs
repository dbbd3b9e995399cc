using System;
using System.Collections.Generic;
using com.prideren.rapi;
using Renvotia.Feed.To.Ipcbus;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    // market data callbacks: the login flags the start waits for, alerts, best bid/ask onto the symbol's bus
    class MyCallbacks : RCallbacks
    {
        public volatile bool LoggedIntoMd = false;
        public volatile bool LoginFailedMd = false;

        public override void Alert(AlertInfo oInfo)
        {
            Console.WriteLine("Alert : " + oInfo.ConnectionId + " " + oInfo.AlertType + " (" + oInfo.RpCode + ") " + oInfo.Message);
            if (oInfo.ConnectionId == ConnectionId.MarketData && oInfo.AlertType == AlertType.LoginComplete)
            {
                LoggedIntoMd = true;
            }
            if (oInfo.ConnectionId == ConnectionId.MarketData && oInfo.AlertType == AlertType.LoginFailed)
            {
                LoginFailedMd = true;
            }
        }

        public override void BestBidQuote(BidInfo oBid)
        {
            quote(oBid.Symbol, oBid.Price, null);
        }

        public override void BestAskQuote(AskInfo oAsk)
        {
            quote(oAsk.Symbol, null, oAsk.Price);
        }

        public override void BestBidAskQuote(BidInfo oBid, AskInfo oAsk)
        {
            quote(oBid.Symbol, oBid.Price, oAsk.Price);
        }

        public override void InstrumentByUnderlying(InstrumentByUnderlyingInfo oInfo)
        {
            Rithimic.rithimic.weltenoProducts.AddRange(oInfo.Instruments);
            Rithimic.rithimic.InstrumentsCount = Rithimic.rithimic.weltenoProducts.Count;
            Rithimic.rithimic.InstrumentsLoaded = oInfo.Instruments.Count;
            Console.WriteLine("InstrumentByUnderlying : " + oInfo.Instruments.Count + " instrument(s), rp code " + oInfo.RpCode);
        }

        // keeps the symbol's last bid/ask and sends both to the bus opened under the symbol's name
        private void quote(string sSymbol, double? dBid, double? dAsk)
        {
            Rithimic.rValues oValues;
            lock (Rithimic.rithimic)
            {
                if (Rithimic.rithimic.currentvalues == null)
                {
                    Rithimic.rithimic.currentvalues = new Dictionary<string, Rithimic.rValues>();
                }
                Rithimic.rithimic.currentvalues.TryGetValue(sSymbol, out oValues);
                oValues.bid = dBid ?? oValues.bid;
                oValues.ask = dAsk ?? oValues.ask;
                Rithimic.rithimic.currentvalues[sSymbol] = oValues;
            }
            Settings.weltenoSubscription oSub;
            if (Settings.LocalSetting?.weltenoSubscriptions != null && Settings.LocalSetting.weltenoSubscriptions.TryGetValue(sSymbol, out oSub))
            {
                ipcbus.meldetec_SendQuotes(oSub.name, oValues.bid, oValues.ask);
            }
        }
    }
}
