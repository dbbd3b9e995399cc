/*
 * Turns bar and trade-history parameters into OMNM messages, where each message is a list of
 * numeric field ids paired with string values, and sends them on this connection's PRO_oOse.
 * One-off replays (getBars, rothTrade) go out through addRqDontStore, and the replies come back to
 * the matching callback together with a context object. Live bar subscriptions instead open a
 * watch on a fixed set of field values and, for some bar types, also send a publish request. Each
 * live watch is recorded in a dictionary keyed by a hash of those values, so unsubscribing must
 * rebuild exactly the same values to find it. Every entry point first asks the engine's verifyPrd
 * for price reference data and, when data is missing, starts a fetch instead of sending the bar
 * request.
 */
using System;
using System.Collections.Generic;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    /// <summary>
    /// History connection built on BaseConn. The request builders below only read the parameter
    /// objects, and this class keeps just one piece of shared mutable state, PRI_oBarDict, which it
    /// guards with lock.
    /// </summary>
    class IhConn : BaseConn
    {
        #region field ids and error codes

        /// <summary>
        /// Field ids written with OMaddData. The same ids, listed in order, also form the field
        /// arrays given to addWatch, so a watch and a message describe a bar definition with the
        /// same numbers.
        /// </summary>
        private const int FLD_MESSAGE_TYPE = 0;
        private const int FLD_USER_MSG_ID = 32734;
        private const int FLD_SYMBOL = 10100;
        private const int FLD_EXCHANGE = 10101;
        private const int FLD_BAR_TYPE_SPECIFIER = 19100;
        private const int FLD_INTERVAL_PERIOD = 19112;
        private const int FLD_BAR_TYPE = 19200;
        private const int FLD_RANGE = 19206;
        private const int FLD_BAR_SUB_TYPE = 19208;
        private const int FLD_OPEN_SSM = 19209;
        private const int FLD_CLOSE_SSM = 19210;
        private const int FLD_NTICKS = 19211;
        private const int FLD_VLMPERBAR = 19212;
        private const int FLD_TIME_PER_BAR = 19215;
        private const int FLD_BAR_OPTIONS = 20001;
        private const int FLD_PROFILE = 49376;
        private const int FLD_SSBOE = 50100;
        private const int FLD_USECS = 50101;
        private const int FLD_START = 53002;
        private const int FLD_END = 53003;
        private const int FLD_MAX_BAR_RESPONSES = 54020;
        /// <summary>
        /// Sits in the last slot of getBarStuff's field templates until the bar type replaces it
        /// with FLD_RANGE, FLD_NTICKS or FLD_VLMPERBAR. It stays there only when the type is none
        /// of those three.
        /// </summary>
        private const int FLD_PLACEHOLDER = -1;

        /// <summary>
        /// Codes passed to OMErrors.OMcreate when a method throws. ERR_NONE is also what the
        /// verifyPrd error code is compared against before a request may go out.
        /// </summary>
        private const int ERR_NONE = 0;
        private const int ERR_BAD_PARAM = 6;
        private const int ERR_NO_SUBSCRIPTION = 7;
        private const int ERR_OTHER = 8;
        private const int ERR_ENGINE_NOT_OPEN = 11;

        /// <summary>
        /// Key read by getMaxBars through OMMisc.OMgetEnv under this connection's EnvironmentKey.
        /// DEFAULT_MAX_BARS is used when the key is absent or its value does not parse as an
        /// integer.
        /// </summary>
        private const String ENV_MAX_BARS = "RAPI_MAX_BARS";
        private const int DEFAULT_MAX_BARS = 10000;

        #endregion //field ids and error codes

        #region private members

        /// <summary>
        /// Callback objects that init builds once, each bound to this connection. Every request or
        /// watch of the matching kind reuses the same instance and tells requests apart by the
        /// context object sent with them.
        /// </summary>
        private RothTradeRqCb PRI_oRothTradeRqCb = null;
        private PublishBarRqCb PRI_oPublishBarRqCb = null;
        private GetBarsRqCb PRI_oGetBarsRqCb = null;
        private BarWatchCb PRI_oBarWatchCb = null;

        //Dictionary to hold watch contexts, key = hash, value = ref to context
        private Dictionary<String, BarWatchCtx> PRI_oBarDict = null;
        protected internal Dictionary<string, SubTimeBarRqCtx> PRO_oPendingTimeBarDict = new Dictionary<string, SubTimeBarRqCtx>();
        #endregion //private members

        public override String Description()
        {
            return "Intraday History Connection";
        }

        public override ConnectionId ConnectionId
        {
            get { return ConnectionId.History; }
        }

        /// <summary>
        /// The base constructor runs before init. Every request method below relies on the
        /// callbacks and PRI_oBarDict that init creates being non-null.
        /// </summary>
        public IhConn(REngine oEngine, String sName)
            : base(oEngine, sName)
        {
            /* initialize data that depends on REngine */
            init(oEngine, sName);
        }

        /// <summary>
        /// Replaces the four callbacks and the watch dictionary with new instances. If this were
        /// called again after subscriptions exist, the old dictionary, and so the record of those
        /// watches, would no longer be reachable from this class.
        /// </summary>
        protected internal void init(REngine oEngine, String sName)
        {
            PRI_oRothTradeRqCb = new RothTradeRqCb(this);
            PRI_oPublishBarRqCb = new PublishBarRqCb(this);
            PRI_oGetBarsRqCb = new GetBarsRqCb(this);
            PRI_oBarWatchCb = new BarWatchCb(this);
            // Maps Utils.getHash of a watch's value array to its BarWatchCtx. Every subscribe and
            // unsubscribe below reads and writes it only inside lock (PRI_oBarDict).
            PRI_oBarDict = new Dictionary<string, BarWatchCtx>();

        }//end-init
        #region external methods

        #region IhRApi

        /// <summary>
        /// Requests a one-off replay of historical bars. Second, Minute, Daily and Weekly bars each
        /// get their own message builder; range, tick and volume bars fall through to the generic
        /// builder at the end of this method. The reply goes to PRI_oGetBarsRqCb along with the
        /// GetBarsRqCtx created here.
        /// </summary>
        protected internal void getBars(ReplayBarParams oParams)
        {
            if (oParams == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getBars");
            }

            if (!oParams.isValid())
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getBars");
            }

            // PRO_oOse is the session that messages are sent on. When it is null the engine is
            // treated as not open, and nothing is built.
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "getBars");
            }//endif

            GetBarsRqCtx oContext = new GetBarsRqCtx(this, oParams);

            PriceRefData prd;
            TickSizeTable tst;
            int iErrCode;
            Boolean givePriceRef;
            Boolean giveTstypeTbl;

            // Fills prd and tst and reports whether price reference data or a tick-size table must
            // be fetched first. Both flags are tested before iErrCode, so a needed fetch takes
            // priority over any error code returned here.
            PRO_oEngine.verifyPrd(oParams.Exchange, oParams.Symbol, out prd, out tst, out iErrCode, out givePriceRef, out giveTstypeTbl);

            // The request context is wrapped in a price-reference request and the method returns.
            // No bar message is sent from this call on this path.
            if (givePriceRef)
            {
                //pricereference rq
                PriceRefDataRqCtx oPriceRefCtx = new PriceRefDataRqCtx(oContext, prd);
                PRO_oEngine.priceRefData(oPriceRefCtx);
                return;
            }

            // This path reads prd.TickSizeType, so it depends on prd being set whenever
            // giveTstypeTbl is true.
            if (giveTstypeTbl)
            {
                //tick size table rq
                TstDefRqCtx oTstDefCtx = new TstDefRqCtx(oContext, prd.TickSizeType);
                PRO_oEngine.giveTstypeTbl(oTstDefCtx);
                return;
            }

            if (iErrCode != ERR_NONE)
            {
                throw OMErrors.OMcreate(iErrCode, this, "getBars");
            }

            // Each of these four types builds and sends its own message and returns. Only the
            // remaining types reach the generic message below.
            if (oParams.Type == BarType.Second)
            {
                getSecondBars(oParams, oContext);
                return;
            }

            if (oParams.Type == BarType.Minute)
            {
                // Profile selects the tick-based minute request. Otherwise time bars are
                // requested, with the start and end rounded to the bar interval in
                // getMinuteBarsTime.
                if (oParams.Profile)
                {
                    getMinuteBarsTick(oParams, oContext);
                    return;
                }
                else
                {
                    getMinuteBarsTime(oParams, oContext);
                    return;
                }
            }

            if (oParams.Type == BarType.Daily)
            {
                getDailyBars(oParams, oContext);
                return;
            }

            if (oParams.Type == BarType.Weekly)
            {
                getWeeklyBars(oParams, oContext);
                return;
            }

            int[] aiFldArray = null;
            String[] asDataArray = null;
            String requestType;

            // For the types that reach this point, the message type is a range, tick or volume
            // request, or GET_SINGLE_TICKS when SpecifiedTicks is 1. Any other type makes
            // getGetBarRq throw ERR_BAD_PARAM before anything is sent.
            getGetBarRq(oParams, out requestType);

            String sKey;
            // Supplies the exchange, symbol, bar type, sub type and size fields, plus open/close
            // SSM for custom sessions. This is the same builder subscribeBar uses, so replay and
            // live bars describe a definition with identical values.
            getBarStuff(oParams, prd, out sKey, out aiFldArray, out asDataArray);


            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();
            // The message type is added first; the fields that follow are added in a fixed order.
            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);

            int k;
            // aiFldArray and asDataArray are parallel arrays: entry k of the first names the field
            // whose value is entry k of the second.
            for (k = 0; k < aiFldArray.Length; k++)
            {
                omRq.OMaddData(aiFldArray[k], asDataArray[k]);
            }

            // The user message id is always sent, with an empty value.
            omRq.OMaddData(FLD_USER_MSG_ID, "");
            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            // Start and end each go out as an FLD_SSBOE followed by an FLD_USECS, with the start
            // pair before the end pair. The two pairs can therefore only be told apart by their
            // position. An SSBOE of 0 is sent as an empty value, not "0".
            if (oParams.StartSsboe != 0)
            {
                omRq.OMaddData(FLD_SSBOE, oParams.StartSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_SSBOE, String.Empty);
            }

            // The microseconds value is sent even when it is 0, as "0", unlike the SSBOE just
            // before it.
            omRq.OMaddData(FLD_USECS, oParams.StartUsecs.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));

            if (oParams.EndSsboe != 0)
            {
                omRq.OMaddData(FLD_SSBOE, oParams.EndSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_SSBOE, String.Empty);
            }

            omRq.OMaddData(FLD_USECS, oParams.EndUsecs.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));

            // Profile is sent explicitly as "yes" or "no" rather than being left out.
            if (oParams.Profile)
            {
                omRq.OMaddData(FLD_PROFILE, "yes");
            }
            else
            {
                omRq.OMaddData(FLD_PROFILE, "no");
            }

            // Sent without being stored. PRI_oGetBarsRqCb receives the replies together with
            // oContext, which carries the original parameters.
            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oContext);
        }//end-getBars

        /// <summary>
        /// Requests a replay of trades for one exchange and symbol over an optional SSBOE window.
        /// The caller's oContext travels inside RothTradeRqCtx to PRI_oRothTradeRqCb.
        /// </summary>
        protected internal void rothTrade(String sExch, String sSym, int iStartSsboe, int iEndSsboe, Object oContext)
        {

            // Exchange and symbol must be non-empty, and negative times are rejected. A time of 0
            // is allowed and means that bound is left off the message.
            if (String.IsNullOrEmpty(sExch) || String.IsNullOrEmpty(sSym) || iStartSsboe < 0 || iEndSsboe < 0)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "rothTrade");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "rothTrade");
            }//endif

            RothTradeRqCtx oRqCtx = new RothTradeRqCtx(this, sExch, sSym, iStartSsboe, iEndSsboe, oContext);

            PriceRefData prd;
            TickSizeTable tst;
            int iErrCode;
            Boolean givePriceRef;
            Boolean giveTstypeTbl;

            // Same reference-data gate as getBars. A pending fetch wraps the RothTradeRqCtx and
            // returns before any trade message is built.
            PRO_oEngine.verifyPrd(sExch, sSym, out prd, out tst, out iErrCode, out givePriceRef, out giveTstypeTbl);

            if (givePriceRef)
            {
                //pricereference rq
                PriceRefDataRqCtx oPriceRefCtx = new PriceRefDataRqCtx(oRqCtx, prd);
                PRO_oEngine.priceRefData(oPriceRefCtx);
                return;
            }

            if (giveTstypeTbl)
            {
                //tick size table rq
                TstDefRqCtx oTstDefCtx = new TstDefRqCtx(oRqCtx, prd.TickSizeType);
                PRO_oEngine.giveTstypeTbl(oTstDefCtx);
                return;
            }

            if (iErrCode != ERR_NONE)
            {
                throw OMErrors.OMcreate(iErrCode, this, "rothTrade");
            }

            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();
            omRq.OMaddData(FLD_MESSAGE_TYPE, Constants.ROTH_TRADE_RQ);
            omRq.OMaddData(FLD_SYMBOL, sSym);
            omRq.OMaddData(FLD_EXCHANGE, sExch);
            // A zero start or end is left out of the message altogether, whereas getBars sends an
            // empty value in that case.
            if (iStartSsboe != 0)
            {
                omRq.OMaddData(FLD_START, iStartSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }

            if (iEndSsboe != 0)
            {
                omRq.OMaddData(FLD_END, iEndSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            /* send the RQ_HANDLER to the ROth_Trade service */
            PRO_oOse.addRqDontStore(omRq, PRI_oRothTradeRqCb, oRqCtx);

        }//end-rothTrade

        /// <summary>
        /// Starts a live bar stream for the definition in oParams. Second, Minute and Daily bars
        /// use fixed five-field watches; range, tick and volume bars use getBarStuff's fields plus
        /// a publish request. oParams is dereferenced before any null check.
        /// </summary>
        protected internal void subscribeBar(BarParams oParams)
        {
            //get barstuff -> hash
            if (oParams.Type == BarType.Tick && oParams.SpecifiedTicks <= 1)
            {
                // Reached for tick subscriptions with fewer than 2 ticks per bar. A SpecifiedTicks
                // of 1 is only accepted for replay, where getGetBarRq maps it to GET_SINGLE_TICKS.
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "subscribeBar");
            }

            if (!oParams.isValid())
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "subscribeBar");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "subscribeBar");
            }//endif

            PriceRefData prd;
            TickSizeTable tst;
            int iErrCode;
            Boolean givePriceRef;
            Boolean giveTstypeTbl;

            PRO_oEngine.verifyPrd(oParams.Exchange, oParams.Symbol, out prd, out tst, out iErrCode, out givePriceRef, out giveTstypeTbl);

            // A fresh SubBarRqCtx wraps the parameters. No watch or dictionary entry is created on
            // this path or on the tick-size path below.
            if (givePriceRef)
            {
                //pricereference rq
                PriceRefDataRqCtx oPriceRefCtx = new PriceRefDataRqCtx(new SubBarRqCtx(this, oParams), prd);
                PRO_oEngine.priceRefData(oPriceRefCtx);
                return;
            }

            if (giveTstypeTbl)
            {
                //tick size table rq
                TstDefRqCtx oTstDefCtx = new TstDefRqCtx(new SubBarRqCtx(this, oParams), prd.TickSizeType);
                PRO_oEngine.giveTstypeTbl(oTstDefCtx);
                return;
            }

            if (iErrCode != ERR_NONE)
            {
                throw OMErrors.OMcreate(iErrCode, this, "subscribeBar");
            }

            // Bar types not handled here, such as Weekly, fall through to getPublishRqs, which
            // throws ERR_BAD_PARAM for them.
            if (oParams.Type == BarType.Second)
            {
                subscribeSecondBar(oParams, prd);
                return;
            }

            if (oParams.Type == BarType.Minute)
            {
                subscribeMinuteBar(oParams, prd);
                return;
            }

            if (oParams.Type == BarType.Daily)
            {
                subscribeDailyBar(oParams, prd);
                return;
            }

            BarWatchCtx oDictCtx = null;

            //first, generate hash key for dict lookup
            int[] aiFldArray = null;
            String[] asDataArray = null;

            String sPublishRq;
            String sUnpublishRq;

            // Picks the publish and unpublish message types for range, tick or volume bars, in
            // either a custom or a regular session. They are stored on the context so that
            // publishBars and unpublishBars can send them later.
            getPublishRqs(oParams, out sPublishRq, out sUnpublishRq);

            String sKey;
            getBarStuff(oParams, prd, out sKey, out aiFldArray, out asDataArray);

            // The lookup, addWatch, publishBars and Add all run under one lock, so two concurrent
            // subscribes with the same key cannot both pass the duplicate check. Add runs last, so
            // if addWatch or publishBars throws, no entry exists for the key.
            lock (PRI_oBarDict)
            {
                // A key that already exists means this exact definition is already watched. The
                // call raises ERR_OTHER instead of sharing the existing watch.
                if (PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, already subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "subscribeBar");
                }

                //create BarCtx
                BarWatchCtx oCtx = new BarWatchCtx(prd, aiFldArray, asDataArray, sPublishRq, sUnpublishRq, oParams.Context);

                //create OmWatch
                oCtx.Watch = PRO_oOse.addWatch(aiFldArray, asDataArray, PRI_oBarWatchCb, oCtx, false, 0L, true, false, true, false);

                //send out publishRq
                oCtx.Rq = publishBars(oCtx);

                //record in Dictionary
                PRI_oBarDict.Add(sKey, oCtx);
            }
        }//end-subscribeBar

        /// <summary>
        /// Ends a live stream set up by subscribeBar, using the same type dispatch. The key must be
        /// rebuilt from the same parameters that were used to subscribe.
        /// </summary>
        protected internal void unsubscribeBar(BarParams oParams)
        {
            //get barstuff -> hash
            if (!oParams.isValid())
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "unsubscribeBar");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "unsubscribeBar");
            }//endif

            PriceRefData prd;
            TickSizeTable tst;
            int iErrCode;
            Boolean givePriceRef;
            Boolean giveTstypeTbl;

            PRO_oEngine.verifyPrd(oParams.Exchange, oParams.Symbol, out prd, out tst, out iErrCode, out givePriceRef, out giveTstypeTbl);

            // Missing reference data is reported as ERR_NO_SUBSCRIPTION rather than triggering a
            // fetch, since subscribeBar returns on those paths without adding a dictionary entry.
            if (givePriceRef || giveTstypeTbl)
            {
                throw OMErrors.OMcreate(ERR_NO_SUBSCRIPTION, this, "unsubscribeBar");
            }

            if (iErrCode != ERR_NONE)
            {
                throw OMErrors.OMcreate(iErrCode, this, "unsubscribeBar");
            }

            // These three types have their own fixed-field keys, so they must be removed by their
            // matching helpers rather than through getBarStuff.
            if (oParams.Type == BarType.Second)
            {
                unsubscribeSecondBar(oParams);
                return;
            }

            if (oParams.Type == BarType.Minute)
            {
                unsubscribeMinuteBar(oParams);
                return;
            }

            if (oParams.Type == BarType.Daily)
            {
                unsubscribeDailyBar(oParams);
                return;
            }

            BarWatchCtx oDictCtx = null;

            //first, generate hash key for dict lookup
            int[] aiFldArray = null;
            String[] asDataArray = null;

            String sKey;
            // Rebuilds the key stored by subscribeBar. Any value that differs, for example
            // custom-session open or close times, gives a different hash, and the lookup then
            // fails with ERR_OTHER.
            getBarStuff(oParams, prd, out sKey, out aiFldArray, out asDataArray);

            lock (PRI_oBarDict)
            {
                if (!PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, not subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "unsubscribeBar");
                }

                // The entry is removed before the unpublish message and removeWatch, so the key is
                // already free for a new subscribe even if either of those throws.
                PRI_oBarDict.Remove(sKey);

                // The watch is unpublished and removed only when one is recorded. Watch is set to
                // null afterwards so the context keeps no handle to a removed watch.
                if (oDictCtx.Watch != null)
                {
                    //send any needed unpublish rqs
                    unpublishBars(oDictCtx);

                    //remove OmWatch
                    PRO_oOse.removeWatch(oDictCtx.Watch);
                    oDictCtx.Watch = null;
                }
            }

        }//end-unsubscribeBar

        #endregion //IhRApi

        /// <summary>
        /// Returns the bar cap as an invariant-culture string. For example, an unset value or "abc"
        /// gives "10000", while "0" or "-5" parse successfully and are passed through unchanged.
        /// </summary>
        private String getMaxBars()
        {
            String sMaxBars = OMMisc.OMgetEnv(EnvironmentKey, ENV_MAX_BARS);
            int iMaxBars = 0;

            if (String.IsNullOrEmpty(sMaxBars) || !Utils.TryParseInt32(sMaxBars, out iMaxBars))
            {
                iMaxBars = DEFAULT_MAX_BARS;
            }

            return iMaxBars.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }//end-getMaxBars

        /// <summary>
        /// Builds the watch and request field list for range, tick or volume bars, and a hash key
        /// of its values. A regular session uses five slots; a custom session uses seven, adding
        /// open and close SSM. For example, regular tick bars of 5 ticks give the fields [EXCHANGE,
        /// SYMBOL, BAR_TYPE, BAR_SUB_TYPE, NTICKS] with the values [exchange, symbol,
        /// BAR_TYPE_TICK, BAR_SUB_TYPE_REGULAR, "5"].
        /// </summary>
        private void getBarStuff(BarParams oParams, PriceRefData oPrd, out String sKeyOut, out int[] aiFldArrayOut, out String[] asDataArrayOut)
        {
            //regular session, last slot gets RANGE/TICK/VOL
            int[] aiGoodFlds = { 
                FLD_EXCHANGE, 
                FLD_SYMBOL, 
                FLD_BAR_TYPE, 
                FLD_BAR_SUB_TYPE,
                FLD_PLACEHOLDER,
            };

            //custom session, last slot gets RANGE/TICK/VOL
            int[] aifGoodCustomFlds = { 
                FLD_EXCHANGE, 
                FLD_SYMBOL, 
                FLD_BAR_TYPE, 
                FLD_BAR_SUB_TYPE, 
                FLD_OPEN_SSM,
                FLD_CLOSE_SSM,
                FLD_PLACEHOLDER,
            };

            int iArraySize = aiGoodFlds.Length;
            int iArraySize2 = aifGoodCustomFlds.Length;

            // Range bars read oPrd.QtofPrice below, and oParams is read throughout, so both must
            // be present.
            if (oParams == null || oPrd == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getBarStuff");
            }

            String[] sFldArray = null;
            int[] aiTempFldArray = null;
            int insertionIndex = 0;

            // In a custom session, value slots 4 and 5 hold OpenSsm and CloseSsm as
            // invariant-culture integers, and slot 2, the bar type, is filled in once the type is
            // known.
            if (oParams.CustomSession)
            {
                aiTempFldArray = new int[iArraySize2];
                sFldArray = new String[iArraySize2];

                for (int i = 0; i < aiTempFldArray.Length; i++)
                {
                    aiTempFldArray[i] = aifGoodCustomFlds[i];
                }

                // Index 6 is the last slot of the seven-entry custom template, where
                // FLD_PLACEHOLDER sits.
                insertionIndex = 6; //insert RANGE/TICK/VOL at end
                sFldArray[0] = oParams.Exchange;
                sFldArray[1] = oParams.Symbol;
                sFldArray[3] = Constants.BAR_SUB_TYPE_CUSTOM;
                sFldArray[4] = oParams.OpenSsm.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
                sFldArray[5] = oParams.CloseSsm.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            }//endif Custom
            else
            {
                aiTempFldArray = new int[iArraySize];
                sFldArray = new String[iArraySize];

                for (int i = 0; i < aiTempFldArray.Length; i++)
                {
                    aiTempFldArray[i] = aiGoodFlds[i];
                }

                // Index 4 is the last slot of the five-entry regular template, where
                // FLD_PLACEHOLDER sits.
                insertionIndex = 4; //insert RANGE/TICK/VOL at end
                sFldArray[0] = oParams.Exchange;
                sFldArray[1] = oParams.Symbol;
                sFldArray[3] = Constants.BAR_SUB_TYPE_REGULAR;

            }//endif Regular Session

            // If the type is not Range, Tick or Volume, slot 2 stays null and the placeholder id
            // stays in place. The key is still hashed from that array.
            if (oParams.Type == BarType.Range)
            {
                aiTempFldArray[insertionIndex] = FLD_RANGE;
                sFldArray[2] = Constants.BAR_TYPE_RANGE;

                // SpecifiedRange times oPrd.QtofPrice gives the range in feed units.
                // getFeedPricePrecision chooses the decimals for formatting, and the key and the
                // message carry the same formatted string.
                double feedRange = oParams.SpecifiedRange * oPrd.QtofPrice;
                int iPossiblePr = oPrd.getFeedPricePrecision(feedRange);
                String sTempStr = Utils.formatDouble(feedRange, iPossiblePr);

                sFldArray[insertionIndex] = sTempStr;
            }
            else if (oParams.Type == BarType.Tick)
            {
                aiTempFldArray[insertionIndex] = FLD_NTICKS;
                sFldArray[2] = Constants.BAR_TYPE_TICK;

                String stringToput = oParams.SpecifiedTicks.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
                sFldArray[insertionIndex] = stringToput;
            }
            else if (oParams.Type == BarType.Volume)
            {
                aiTempFldArray[insertionIndex] = FLD_VLMPERBAR;
                sFldArray[2] = Constants.BAR_TYPE_VOLUME;

                // The volume per bar is written as a 64-bit integer string in invariant culture.
                long longerVol = oParams.SpecifiedVolume;
                String stringToput = longerVol.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
                sFldArray[insertionIndex] = stringToput;

            }

            // Only the values are hashed, not the field ids. The bar type in slot 2 and the sub
            // type in slot 3 are what keep range, tick and volume definitions with equal sizes, or
            // equal sessions, under different keys.
            String sKey = Utils.getHash(sFldArray);

            sKeyOut = sKey;
            aiFldArrayOut = aiTempFldArray;
            asDataArrayOut = sFldArray;
        }//end-getBarStuff

        /// <summary>
        /// Builds a weekly replay. Dates are sent as CCYYMMDD strings in FLD_START and FLD_END,
        /// empty when not given, and no SSBOE or interval field is added. Apart from the message
        /// type chosen by getGetBarRq, the message is built the same way as in getDailyBars.
        /// </summary>
        private void getWeeklyBars(ReplayBarParams oParams, GetBarsRqCtx oCtx)
        {
            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();

            String requestType;
            getGetBarRq(oParams, out requestType);

            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);
            omRq.OMaddData(FLD_USER_MSG_ID, "");
            // Asks the server to leave out empty bars; the same option is added for daily, second
            // and minute time bars.
            omRq.OMaddData(FLD_BAR_OPTIONS, Constants.SUPPRESS_EMPTY_BARS);

            omRq.OMaddData(FLD_SYMBOL, oParams.Symbol);
            omRq.OMaddData(FLD_EXCHANGE, oParams.Exchange);

            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            if (!String.IsNullOrEmpty(oParams.StartCcyymmdd))
            {
                omRq.OMaddData(FLD_START, oParams.StartCcyymmdd);
            }
            else
            {
                omRq.OMaddData(FLD_START, String.Empty);
            }

            if (!String.IsNullOrEmpty(oParams.EndCcyymmdd))
            {
                omRq.OMaddData(FLD_END, oParams.EndCcyymmdd);
            }
            else
            {
                omRq.OMaddData(FLD_END, String.Empty);
            }

            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oCtx);

        }//end-getWeeklyBars

        /// <summary>
        /// Builds a daily replay with CCYYMMDD start and end dates; a missing date is sent as an
        /// empty value instead of being left out.
        /// </summary>
        private void getDailyBars(ReplayBarParams oParams, GetBarsRqCtx oCtx)
        {
            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();

            String requestType;
            getGetBarRq(oParams, out requestType);

            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);
            omRq.OMaddData(FLD_USER_MSG_ID, "");
            omRq.OMaddData(FLD_BAR_OPTIONS, Constants.SUPPRESS_EMPTY_BARS);

            omRq.OMaddData(FLD_SYMBOL, oParams.Symbol);
            omRq.OMaddData(FLD_EXCHANGE, oParams.Exchange);

            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            if (!String.IsNullOrEmpty(oParams.StartCcyymmdd))
            {
                omRq.OMaddData(FLD_START, oParams.StartCcyymmdd);
            }
            else
            {
                omRq.OMaddData(FLD_START, String.Empty);
            }

            if (!String.IsNullOrEmpty(oParams.EndCcyymmdd))
            {
                omRq.OMaddData(FLD_END, oParams.EndCcyymmdd);
            }
            else
            {
                omRq.OMaddData(FLD_END, String.Empty);
            }

            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oCtx);

        }//end-getDailyBars

        /// <summary>
        /// Daily subscriptions use a fixed five-field watch, with DAILY_TIME_BAR_PERIOD as the
        /// interval. Both message types stay empty, so no publish message is built, publishBars is
        /// not called and the context's Rq is never assigned.
        /// </summary>
        private void subscribeDailyBar(BarParams oParams, PriceRefData oPrd)
        {
            if (oPrd == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "subscribeDailyBar");
            }

            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;

            String sPublishRq = String.Empty;
            String sUnpublishRq = String.Empty;
            String sKey = String.Empty;

            // The bar type specifier is watched with an empty value, in the same way as in the
            // minute and second watches.
            sFldArray[0] = String.Empty;
            sFldArray[1] = Constants.DAILY_TIME_BAR_PERIOD;
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_DAILY;

            // unsubscribeDailyBar builds the same five values in the same order, so it arrives at
            // this same key.
            sKey = Utils.getHash(sFldArray);

            // The duplicate check and Add share one lock, so a second subscribe for the same
            // exchange and symbol raises ERR_OTHER.
            lock (PRI_oBarDict)
            {
                if (PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, already subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "subscribeDailyBar");
                }

                //create BarCtx
                BarWatchCtx oCtx = new BarWatchCtx(oPrd, aiGoodFlds, sFldArray, sPublishRq, sUnpublishRq, oParams.Context);

                //create OmWatch
                oCtx.Watch = PRO_oOse.addWatch(aiGoodFlds, sFldArray, PRI_oBarWatchCb, oCtx, false, 0L, true, false, true, false);

                //record in Dictionary
                PRI_oBarDict.Add(sKey, oCtx);
            }
        }//end-subscribeDailyBar

        /// <summary>
        /// Mirrors subscribeDailyBar to find the key. No unpublish message is sent, since none was
        /// published.
        /// </summary>
        private void unsubscribeDailyBar(BarParams oParams)
        {
            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;
            String sKey = String.Empty;

            sFldArray[0] = String.Empty;
            sFldArray[1] = Constants.DAILY_TIME_BAR_PERIOD;
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_DAILY;

            sKey = Utils.getHash(sFldArray);

            lock (PRI_oBarDict)
            {
                if (!PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, not subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "unsubscribeDailyBar");
                }

                // The entry is removed before removeWatch, so the key is free even if removing the
                // watch throws.
                PRI_oBarDict.Remove(sKey);

                if (oDictCtx.Watch != null)
                {
                    //remove OmWatch
                    PRO_oOse.removeWatch(oDictCtx.Watch);
                    oDictCtx.Watch = null;
                }
            }
        }//end-unsubscribeDailyBar

        /// <summary>
        /// Builds a profile minute replay. The interval goes in FLD_TIME_PER_BAR (SpecifiedMinutes
        /// times 60, e.g. 5 gives "300"), the times are sent unrounded and no empty-bar option is
        /// added.
        /// </summary>
        private void getMinuteBarsTick(ReplayBarParams oParams, GetBarsRqCtx oCtx)
        {
            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();

            String requestType;

            //calc NumSeconds
            int numSeconds = 60 * oParams.SpecifiedMinutes;

            getGetBarRq(oParams, out requestType);

            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);
            omRq.OMaddData(FLD_USER_MSG_ID, "");
            omRq.OMaddData(FLD_TIME_PER_BAR, numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            omRq.OMaddData(FLD_SYMBOL, oParams.Symbol);
            omRq.OMaddData(FLD_EXCHANGE, oParams.Exchange);

            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            // Start and end must be given together. With both set, two FLD_SSBOE values are added,
            // start first. With neither set, no time fields are added. With only one set,
            // ERR_BAD_PARAM is thrown after the message is built but before it is sent.
            if (oParams.StartSsboe != 0 && oParams.EndSsboe != 0)
            {
                omRq.OMaddData(FLD_SSBOE, oParams.StartSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
                omRq.OMaddData(FLD_SSBOE, oParams.EndSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (oParams.StartSsboe != 0 && oParams.EndSsboe == 0)
            {
                //fail
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getMinuteBarsTick");
            }
            else if (oParams.StartSsboe == 0 && oParams.EndSsboe != 0)
            {
                //fail
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getMinuteBarsTick");
            }

            /* send the RQ_HANDLER */
            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oCtx);

        }//end-getMinuteBarsTick

        /// <summary>
        /// Builds a time-based minute replay. The interval is sent in seconds in
        /// FLD_INTERVAL_PERIOD, and both bounds are rounded up to a bar boundary before going into
        /// FLD_START and FLD_END.
        /// </summary>
        private void getMinuteBarsTime(ReplayBarParams oParams, GetBarsRqCtx oCtx)
        {
            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();

            String requestType;

            //calc NumSeconds
            int numSeconds = 60 * oParams.SpecifiedMinutes;

            int modValue = 0;
            int modStart = 0;
            int modEnd = 0;

            getGetBarRq(oParams, out requestType);

            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);
            omRq.OMaddData(FLD_USER_MSG_ID, "");
            omRq.OMaddData(FLD_BAR_OPTIONS, Constants.SUPPRESS_EMPTY_BARS);
            omRq.OMaddData(FLD_INTERVAL_PERIOD, numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            omRq.OMaddData(FLD_SYMBOL, oParams.Symbol);
            omRq.OMaddData(FLD_EXCHANGE, oParams.Exchange);

            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            // Rounds the start up to the next multiple of numSeconds. With 5-minute bars (300 s)
            // and a StartSsboe of 1000, 1000 % 300 = 100, so modStart = 1000 + 200 = 1200. An
            // exact multiple still moves a whole interval: 1200 becomes 1500. When numSeconds is
            // 0, the % throws DivideByZeroException.
            if (oParams.StartSsboe != 0)
            {
                modValue = oParams.StartSsboe % numSeconds;
                modStart = oParams.StartSsboe + (numSeconds - modValue);

                omRq.OMaddData(FLD_START, modStart.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_START, String.Empty);
            }

            // The end uses the same rule. For example, an EndSsboe of 1450 with 300-second bars
            // gives 1450 % 300 = 250, so modEnd = 1500.
            if (oParams.EndSsboe != 0)
            {
                modValue = oParams.EndSsboe % numSeconds;
                modEnd = oParams.EndSsboe + (numSeconds - modValue);

                omRq.OMaddData(FLD_END, modEnd.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_END, String.Empty);
            }

            /* send the RQ_HANDLER */
            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oCtx);

        }//end-getMinuteBarsTime

        /// <summary>
        /// Minute subscriptions watch the interval in seconds together with the exchange, symbol
        /// and BAR_TYPE_MINUTE. Only aggregated intervals send a publish message, and the unpublish
        /// type is always empty.
        /// </summary>
        private void subscribeMinuteBar(BarParams oParams, PriceRefData oPrd)
        {
            if (oPrd == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "subscribeMinuteBar");
            }

            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;

            String sPublishRq = String.Empty;
            String sUnpublishRq = String.Empty;
            String sKey = String.Empty;
            // For example, 5 minutes gives 300, which is written into the interval slot as "300".
            int numSeconds = 60 * oParams.SpecifiedMinutes;

            // One-minute bars need no publish message and rely only on the watch. Longer intervals
            // send PUBLISH_AGG_MINUTE_BARS through publishBars.
            if (oParams.SpecifiedMinutes > 1)
            {
                sPublishRq = Constants.PUBLISH_AGG_MINUTE_BARS;
            }

            sFldArray[0] = String.Empty;
            sFldArray[1] = numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_MINUTE;

            // The interval is part of the key, so 1-minute and 5-minute subscriptions on the same
            // symbol are tracked separately.
            sKey = Utils.getHash(sFldArray);

            lock (PRI_oBarDict)
            {
                if (PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, already subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "subscribeMinuteBar");
                }


                //create BarCtx
                BarWatchCtx oCtx = new BarWatchCtx(oPrd, aiGoodFlds, sFldArray, sPublishRq, sUnpublishRq, oParams.Context);

                //create OmWatch
                oCtx.Watch = PRO_oOse.addWatch(aiGoodFlds, sFldArray, PRI_oBarWatchCb, oCtx, false, 0L, true, false, true, false);

                //send out publishRq
                oCtx.Rq = publishBars(oCtx);

                //record in Dictionary
                PRI_oBarDict.Add(sKey, oCtx);
            }
        }//end-subscribeMinuteBar

        /// <summary>
        /// The interval is rebuilt from SpecifiedMinutes, so that value must match the one used
        /// when subscribing for the key to be found.
        /// </summary>
        private void unsubscribeMinuteBar(BarParams oParams)
        {
            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;
            String sKey = String.Empty;

            int numSeconds = 60 * oParams.SpecifiedMinutes;

            sFldArray[0] = String.Empty;
            sFldArray[1] = numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_MINUTE;

            sKey = Utils.getHash(sFldArray);

            lock (PRI_oBarDict)
            {
                if (!PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, not subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "unsubscribeMinuteBar");
                }

                PRI_oBarDict.Remove(sKey);

                if (oDictCtx.Watch != null)
                {
                    //remove OmWatch
                    PRO_oOse.removeWatch(oDictCtx.Watch);
                    oDictCtx.Watch = null;
                }
            }
        }//end-unsubscribeMinuteBar

        /// <summary>
        /// Builds a second-bar replay. SpecifiedSeconds goes straight into FLD_INTERVAL_PERIOD, and
        /// unlike minute time bars, the start and end are sent unrounded; a value of 0 is sent as
        /// empty.
        /// </summary>
        private void getSecondBars(ReplayBarParams oParams, GetBarsRqCtx oCtx)
        {
            /* create the RQ_HANDLER */
            OMNM omRq = new OMNM();

            String requestType;
            getGetBarRq(oParams, out requestType);

            omRq.OMaddData(FLD_MESSAGE_TYPE, requestType);
            omRq.OMaddData(FLD_USER_MSG_ID, "");

            omRq.OMaddData(FLD_MAX_BAR_RESPONSES, getMaxBars());

            omRq.OMaddData(FLD_BAR_OPTIONS, Constants.SUPPRESS_EMPTY_BARS);
            omRq.OMaddData(FLD_INTERVAL_PERIOD, oParams.SpecifiedSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));

            omRq.OMaddData(FLD_SYMBOL, oParams.Symbol);
            omRq.OMaddData(FLD_EXCHANGE, oParams.Exchange);

            if (oParams.StartSsboe != 0)
            {
                omRq.OMaddData(FLD_START, oParams.StartSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_START, String.Empty);
            }

            if (oParams.EndSsboe != 0)
            {
                omRq.OMaddData(FLD_END, oParams.EndSsboe.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                omRq.OMaddData(FLD_END, String.Empty);
            }

            /* send the RQ_HANDLER */
            PRO_oOse.addRqDontStore(omRq, PRI_oGetBarsRqCb, oCtx);
        }//end-getSecondBars

        /// <summary>
        /// Like subscribeMinuteBar, but the interval slot takes SpecifiedSeconds directly, with no
        /// multiplication.
        /// </summary>
        private void subscribeSecondBar(BarParams oParams, PriceRefData oPrd)
        {
            if (oPrd == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "subscribeSecondBar");
            }

            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;

            String sPublishRq = String.Empty;
            String sUnpublishRq = String.Empty;
            String sKey = String.Empty;
            int numSeconds = oParams.SpecifiedSeconds;

            // Single-second bars rely only on the watch. Longer intervals send
            // PUBLISH_AGG_SECOND_BARS.
            if (oParams.SpecifiedSeconds > 1)
            {
                sPublishRq = Constants.PUBLISH_AGG_SECOND_BARS;
            }

            sFldArray[0] = String.Empty;
            sFldArray[1] = numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_SECOND;

            sKey = Utils.getHash(sFldArray);

            lock (PRI_oBarDict)
            {
                if (PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, already subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "subscribeSecondBar");
                }


                //create BarCtx
                BarWatchCtx oCtx = new BarWatchCtx(oPrd, aiGoodFlds, sFldArray, sPublishRq, sUnpublishRq, oParams.Context);

                //create OmWatch
                oCtx.Watch = PRO_oOse.addWatch(aiGoodFlds, sFldArray, PRI_oBarWatchCb, oCtx, false, 0L, true, false, true, false);

                //send out publishRq
                oCtx.Rq = publishBars(oCtx);

                //record in Dictionary
                PRI_oBarDict.Add(sKey, oCtx);
            }
        }//end-subscribeSecondBar

        /// <summary>
        /// The key is rebuilt from SpecifiedSeconds and BAR_TYPE_SECOND, matching
        /// subscribeSecondBar.
        /// </summary>
        private void unsubscribeSecondBar(BarParams oParams)
        {
            int[] aiGoodFlds = { 
                FLD_BAR_TYPE_SPECIFIER,  //0
                FLD_INTERVAL_PERIOD, //1
                FLD_EXCHANGE,        //2
                FLD_SYMBOL,          //3
                FLD_BAR_TYPE         //4  
             };

            int iArraySize = aiGoodFlds.Length;
            String[] sFldArray = new String[iArraySize];

            BarWatchCtx oDictCtx = null;
            String sKey = String.Empty;

            int numSeconds = oParams.SpecifiedSeconds;

            sFldArray[0] = String.Empty;
            sFldArray[1] = numSeconds.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            sFldArray[2] = oParams.Exchange;
            sFldArray[3] = oParams.Symbol;
            sFldArray[4] = Constants.BAR_TYPE_SECOND;

            sKey = Utils.getHash(sFldArray);

            lock (PRI_oBarDict)
            {
                if (!PRI_oBarDict.TryGetValue(sKey, out oDictCtx))
                {
                    //error, not subscribed
                    throw OMErrors.OMcreate(ERR_OTHER, this, "unsubscribeSecondBar");
                }

                PRI_oBarDict.Remove(sKey);

                if (oDictCtx.Watch != null)
                {
                    //remove OmWatch
                    PRO_oOse.removeWatch(oDictCtx.Watch);
                    oDictCtx.Watch = null;
                }
            }

        }//en-unsubscribeSecondBar

        /// <summary>
        /// Chooses the replay message type from the session, bar type and size. It always either
        /// sets sRq or throws ERR_BAD_PARAM.
        /// </summary>
        private void getGetBarRq(BarParams oParams, out String sRq)
        {
            // A custom session accepts only range, tick or volume bars. A custom Second or Minute
            // replay reaches this method from its own builder and throws here.
            if (oParams.CustomSession)
            {
                if (oParams.Type == BarType.Range)
                {
                    sRq = Constants.GET_CUSTOM_RANGE_BARS;
                    return;
                }
                else if (oParams.Type == BarType.Tick)
                {
                    // One tick per bar means single ticks in both session kinds; every other tick
                    // count, including 0 or a negative number, gets the tick-bar request.
                    if (oParams.SpecifiedTicks == 1)
                    {
                        sRq = Constants.GET_SINGLE_TICKS;
                        return;
                    }

                    sRq = Constants.GET_CUSTOM_TICK_BARS;
                    return;
                }
                else if (oParams.Type == BarType.Volume)
                {
                    sRq = Constants.GET_CUSTOM_VOLUME_BARS;
                    return;
                }

                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getGetBarRq");
            }//endif custom

            // Regular session: Weekly and Daily ignore every size field.
            if (oParams.Type == BarType.Weekly)
            {
                sRq = Constants.GET_WEEKLY_BARS;
                return;
            }

            if (oParams.Type == BarType.Daily)
            {
                sRq = Constants.GET_DAILY_BARS;
                return;
            }

            if (oParams.Type == BarType.Minute)
            {

                // Profile is checked before SpecifiedMinutes, so any minute count gives
                // GET_MINUTE_BARS_TICK when Profile is set.
                if (oParams.Profile)
                {
                    sRq = Constants.GET_MINUTE_BARS_TICK;
                    return;
                }

                // A count of 1 gives the plain request, a count above 1 gives the aggregated one,
                // and a count of 0 or below throws ERR_BAD_PARAM.
                if (oParams.SpecifiedMinutes == 1)
                {
                    sRq = Constants.GET_MINUTE_BARS;
                    return;
                }
                else if (oParams.SpecifiedMinutes > 1)
                {
                    sRq = Constants.GET_AGG_MINUTE_BARS;
                    return;
                }

                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getGetBarRq");
            }

            if (oParams.Type == BarType.Second)
            {
                // Follows the same 1 / above-1 / otherwise-throw rule as minutes.
                if (oParams.SpecifiedSeconds == 1)
                {
                    sRq = Constants.GET_SECOND_BARS;
                    return;
                }
                else if (oParams.SpecifiedSeconds > 1)
                {
                    sRq = Constants.GET_AGG_SECOND_BARS;
                    return;
                }

                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getGetBarRq");
            }

            if (oParams.Type == BarType.Range)
            {
                sRq = Constants.GET_RANGE_BARS;
                return;
            }
            else if (oParams.Type == BarType.Tick)
            {
                if (oParams.SpecifiedTicks == 1)
                {
                    sRq = Constants.GET_SINGLE_TICKS;
                    return;
                }

                sRq = Constants.GET_TICK_BARS;
                return;
            }
            else if (oParams.Type == BarType.Volume)
            {
                sRq = Constants.GET_VOLUME_BARS;
                return;
            }

            // Reached only by bar types that no branch above handles.
            throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getGetBarRq");
        }//end-getGetBarRq

        /// <summary>
        /// Returns matching publish and unpublish message types for range, tick or volume bars.
        /// Custom-session types are chosen when CustomSession is set; any other bar type throws
        /// ERR_BAD_PARAM.
        /// </summary>
        private void getPublishRqs(BarParams oParams, out String sPublishRq, out String sUnpublishRq)
        {
            if (oParams.CustomSession)
            {
                if (oParams.Type == BarType.Range)
                {
                    sPublishRq = Constants.PUBLISH_CUSTOM_RANGE_BARS;
                    sUnpublishRq = Constants.UNPUBLISH_CUSTOM_RANGE_BARS;
                    return;

                }
                else if (oParams.Type == BarType.Tick)
                {
                    sPublishRq = Constants.PUBLISH_CUSTOM_TICK_BARS;
                    sUnpublishRq = Constants.UNPUBLISH_CUSTOM_TICK_BARS;
                    return;
                }
                else if (oParams.Type == BarType.Volume)
                {
                    sPublishRq = Constants.PUBLISH_CUSTOM_VOLUME_BARS;
                    sUnpublishRq = Constants.UNPUBLISH_CUSTOM_VOLUME_BARS;
                    return;
                }
                // In a custom session, every bar type other than these three is rejected here.
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getPublishRqs");
            }

            //not custom session

            if (oParams.Type == BarType.Range)
            {
                sPublishRq = Constants.PUBLISH_RANGE_BARS;
                sUnpublishRq = Constants.UNPUBLISH_RANGE_BARS;
                return;

            }
            else if (oParams.Type == BarType.Tick)
            {
                sPublishRq = Constants.PUBLISH_TICK_BARS;
                sUnpublishRq = Constants.UNPUBLISH_TICK_BARS;
                return;
            }
            else if (oParams.Type == BarType.Volume)
            {
                sPublishRq = Constants.PUBLISH_VOLUME_BARS;
                sUnpublishRq = Constants.UNPUBLISH_VOLUME_BARS;
                return;
            }
           
            throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "getPublishRqs");
        }//end-getPublishRqs

        /// <summary>
        /// Sends the context's publish message, which preparePubRq fills in, through addRq with
        /// PRI_oPublishBarRqCb, and returns the resulting OMRequest. When the context has no
        /// publish message type, it returns null.
        /// </summary>
        private OMRequest publishBars(BarWatchCtx oCtx)
        {
            if (oCtx == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "publishBars");
            }

            OMRequest oRq = null;

            // An empty publish type skips the PRO_oOse check entirely, so daily and
            // single-interval subscriptions never need an open session at this step.
            if (!String.IsNullOrEmpty(oCtx.PublishRq))
            {
                if (PRO_oOse == null)
                {
                    throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "publishBars");
                }//endif

                //if valid type (already checked at SubBar
                OMNM omRq = new OMNM();
                oCtx.preparePubRq(omRq);

                oRq = PRO_oOse.addRq(omRq, PRI_oPublishBarRqCb, oCtx);
            }

            return oRq;
        }//end-publishBars

        /// <summary>
        /// Sends the context's unpublish message, filled in by prepareUnpubRq, through sendMsg. No
        /// callback or context is attached, so no handler in this class ever sees a reply.
        /// </summary>
        private void unpublishBars(BarWatchCtx oCtx)
        {
            if (oCtx == null)
            {
                throw OMErrors.OMcreate(ERR_BAD_PARAM, this, "unpublishBars");
            }

            // Nothing is sent when the unpublish type is empty, which is always the case for
            // minute, second and daily contexts built here.
            if (!String.IsNullOrEmpty(oCtx.UnpublishRq))
            {
                if (PRO_oOse == null)
                {
                    throw OMErrors.OMcreate(ERR_ENGINE_NOT_OPEN, this, "unpublishBars");
                }//endif

                //if valid type (already checked at SubBar
                OMNM oRq = new OMNM();
                oCtx.prepareUnpubRq(oRq);

                PRO_oOse.sendMsg(oRq);
            }
        }//end-unpublishBars

        #endregion //external methods
    }//end-class
}
