/*
 * Provides the market-data connection: it builds numbered-field request messages (OMNM) and sends
 * each through PRO_oOse with a callback for that request kind and a context object, and it turns
 * subscriptions into watches. Most symbol-level calls first ask the engine's verifyPrd for price
 * reference data (PRD), a tick size table and a report code. They defer with a wrapped context
 * when something is missing, report a nonzero code, and only then send or watch. Active and
 * pending subscriptions live in dictionaries keyed by hashed key values. Each dictionary group is
 * read and written only between a pair of OMsignal calls on its own rendezvous. The constructor
 * runs init, so the callbacks and dictionaries exist before any other method is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    /// <summary>
    /// The MdConn class is for Market Data connections.  
    /// </summary>
    internal class MdConn : BaseConn
    {
        /// <summary>
        /// Static, so one value is shared by every MdConn instance.
        /// </summary>
        protected internal static string PRO_sClearOrderBook = "clear order book";

        /// <summary>
        /// Request callbacks, one per request kind. init builds each with this connection, and
        /// every send passes the matching one to PRO_oOse.addRq together with a per-request context
        /// object.
        /// </summary>
        protected internal AuxRefDataRqCb PRO_oAuxRefDataRqCb;
        protected internal GetVolumeAtPriceRqCb PRO_oGetVolumeAtPriceRqCb ;
        protected internal IsThereAnAggregatorRqCb PRO_oIsThereAnAggregatorRqCb;
        protected internal MrvBinaryContractRqCb PRO_oMrvBinaryContractRqCb;
        protected internal MrvEquityOptionStrategyRqCb PRO_oMrvEquityOptionStrategyRqCb;
        protected internal MrvOptionRqCb PRO_oMrvOptionRqCb;
        protected internal MrvRefDataRqCb PRO_oMrvRefDataRqCb;
        protected internal MrvStrategyRqCb PRO_oMrvStrategyRqCb;
        protected internal MrvStrategyExRqCb PRO_oMrvStrategyExRqCb;
        protected internal MrvUnderlyingRqCb PRO_oMrvUnderlyingRqCb;
        protected internal SelectOncniRqCb PRO_oSelectOncniRqCb; 
        
        /// <summary>
        /// Watch callbacks. PRO_oGobWatchCb serves the order-book watches opened by rebuildBook;
        /// PRO_oNewWatchCb serves both the per-symbol watches from addNewWatch and the underlying
        /// watches from addOuxsWatch.
        /// </summary>
        protected internal GobWatchCb PRO_oGobWatchCb;
        protected internal NewWatchCb PRO_oNewWatchCb;

        /// <summary>
        /// Per-symbol subscriptions. PRI_oSymDict holds active SymWatchCtx entries, and
        /// PRO_oPendingSymDict holds SubscribeRqCtx entries still waiting for a PRD or tick size
        /// table; both are keyed by Utils.getHash of exchange and symbol. subscribe and unsubscribe
        /// touch them only between the paired OMsignal calls on PRI_oSymRendezvous.
        /// </summary>
        private OMRendezvous PRI_oSymRendezvous;
        private Dictionary<string, SymWatchCtx> PRI_oSymDict;
        protected internal Dictionary<string, SubscribeRqCtx> PRO_oPendingSymDict;

        /// <summary>
        /// Underlying subscriptions, keyed by the hash of underlying, exchange and expiration and
        /// accessed only inside the PRI_oOuxsRendezvous bracket.
        /// </summary>
        private OMRendezvous PRI_oOuxsRendezvous;
        private Dictionary<string, OuxsWatchCtx> PRI_oOuxsDict;

        /// <summary>
        /// DBO subscriptions. PRI_oDboWatchDict holds live watches keyed by DboWatchCtx.buildKey
        /// over exchange, symbol, formatted feed price and context. PRO_oSubDboDict holds SubDboCtx
        /// entries waiting for a PRD or tick size table, keyed from the raw double price. Both are
        /// used under PRI_oDboWatchRendezvous.
        /// </summary>
        private OMRendezvous PRI_oDboWatchRendezvous;
        private Dictionary<string, DboWatchCtx> PRI_oDboWatchDict;
        protected internal Dictionary<string, SubDboCtx> PRO_oSubDboDict;
        protected internal DboBookRqCb PRO_oDboBookRqCb;
        protected internal DboWatchCb PRO_oDboWatchCb;
        
        /// <summary>
        /// Field lists whose first two entries, 10101 and 10100, are the exchange and symbol key
        /// fields (the order of PRO_aiSymKeyFlds) and whose remaining entries are the data fields.
        /// getFieldArrays hands the flag-specific lists out, and the expand methods prefix them
        /// with the watch key.
        /// </summary>
        protected static int[] PRO_aiBidFlds = {10101, 10100, 54282, 54283};
        
        protected static int[] PRO_aiAskFlds = { 10101, 10100, 54284, 54285 };
        
        /// <summary>
        /// Best bid and best ask are separate arrays, so the Best flag yields two field sets and
        /// two expandWatch calls.
        /// </summary>
        protected static int[] PRO_aiBestBidFlds = {10101, 10100, 
                                                          22,    /*bidpr*/
                                                          30};   /*bidsz*/
        
        protected static int[] PRO_aiBestAskFlds = {10101, 
                                                          10100, 
                                                          25,    /*askpr*/
                                                          31};   /*asksz*/
        
        protected static int[] PRO_aiCloseFlds = {10101, 10100, 21 /*closepr*/};
        
        protected static int[] PRO_aiCloseMidPriceFlds = {10101, 10100, 54776 /*close_midpr*/};
        
        protected static int[] PRO_aiClosingIndicatorFlds = { 10101, 10100, 54064 /*closingindicator*/};
        
        protected static int[] PRO_aiHighFlds = {10101, 10100, 12 /*highpr*/};
        
        protected static int[] PRO_aiHighBidFlds = { 10101, 10100, 54195 /*high_bidpr*/ };
        
        protected static int[] PRO_aiHighPriceLimitFlds = {10101, 10100, 54079 /*high_pricelimit*/};
        
        protected static int[] PRO_aiLowFlds = {10101, 10100, 13 /*lowpr*/};
        
        protected static int[] PRO_aiLowAskFlds = { 10101, 10100, 54197 /*low_askpr*/ };
        
        protected static int[] PRO_aiLowPriceLimitFlds = {10101, 10100, 54101 /*low_pricelimit*/};
        
        protected static int[] PRO_aiMarketDepthFlds = { 10101, 10100, 57608 /*btq_marketcenter*/};
        
        protected static int[] PRO_aiMarketModeFlds = { 10101, 10100, 54106 /*marketmode*/ };

        protected static int[] PRO_aiMidPriceFlds = { 10101, 10100, 54826 /*midpr*/ };

        protected static int[] PRO_aiOpenFlds = {10101, 10100, 19 /*openpr*/};
        
        protected static int[] PRO_aiOpenInterestFlds = {10101, 10100, 64 /*oi*/};
        
        protected static int[] PRO_aiOpeningIndicatorFlds = { 10101, 10100, 54522 /*openingindicator*/ };
        
        protected static int[] PRO_aiProjectedSettlementFlds = {10101, 10100, 55005 /*projectedsettplprice*/};

        /// <summary>
        /// Reference data lists both a type field and a precision description after the key fields,
        /// so the RefData flag watches two data fields in one set.
        /// </summary>
        protected static int[] PRO_aiRefDataFlds = {10101, 10100, 10116 /*bztype*/, 
                                                          54382 /*decimalprecision_desc*/};

        protected static int[] PRO_aiSettlementFlds = {10101, 10100, 70 /*settlementprice*/};
        
        protected static int[] PRO_aiTradeFlds = {10101, 10100, 6 /*lastpr*/};
        
        protected static int[] PRO_aiTradeCondFlds = {10101, 10100, 54031 /*omnetradecond*/};
        
        protected static int[] PRO_aiTradeVolumeFlds = {10101, 10100, 32 /*sizepr*/};

        /// <summary>
        /// Fields of interest attached to every auxRefData request through
        /// Utils.addFieldsOfInterest.
        /// </summary>
        private static int[] PRI_aiAuxRefDataFlds = { 54932 /* strike price */,
                                                      54933 /* native strike price*/,
                                                      54996 /* actual expiration date */,
                                                      54236 /* days to expiration */,
                                                      54994 /* contract value */,
                                                      54995 /* deliver multiplier */,
                                                      54997 /* decimal precision */,
                                                      54998 /* standard tick size */,
                                                      53294 /* effective symbol */,
                                                      57023 /* tick increment */,
                                                      57024 /* tick multiplier */,
                                                      50100 /* native symbol */};

        /// <summary>
        /// Watch fields for subscribeDbo. Its key-value array lines up exchange, symbol and the
        /// feed price with the first three entries and leaves the last three null.
        /// </summary>
        protected static int[] PRO_aiDboFlds = {10101, 10100, 
                                                    54405, /*Order Price*/
                                                    53612, /*Sequence*/ 
                                                    54406, /*Size*/ 
                                                    49238}; /*Side*/

        /// <summary>
        /// Same layout as PRO_aiDboFlds with 54906 in the price slot. subscribeDbo expands the
        /// watch with it only when a price was given, reusing the same key values, so the feed
        /// price is matched against 54906 as well.
        /// </summary>
        protected static int[] PRO_aiDboPreviousPriceFlds = {10101, 10100, 54906, 53612, 54406, 49238};
        /// <summary>
        /// Key fields of underlying watches. Every key array built for them uses this order:
        /// underlying, exchange, expiration.
        /// </summary>
        protected internal static int[] PRO_aiOuxsKeyFlds = {1026 /*underlying*/,
						      10101 /*exch*/,
						      67 /*prod_exp*/};
        /// <summary>
        /// Key fields of per-symbol watches; index 0 carries the exchange and index 1 the symbol in
        /// every key array built for them.
        /// </summary>
        protected internal static int[] PRO_aiSymKeyFlds = {10101 /*exch*/,
                                                  10100 /*sym*/};

        /// <summary>
        /// Fields of interest for mrvRefData and selectOncni requests. initMrvRqInfo also appends
        /// them after aiNewCompFlds as interest-field selector values.
        /// </summary>
        private static int[] PRI_aiMrvRefDataFlds = {3 /*sym*/,
                                                           749 /*prod*/,
                                                           10116 /*bztype*/,
                                                           1026 /*underlying*/,
                                                           67 /*prod_exp*/,
                                                           66 /*expdt*/,
                                                           109 /*strikept*/,
                                                           54393 /*decimalprecision*/,
                                                           54384 /*initial_spd*/,
                                                           54389 /*qtofprice*/,
                                                           54382 /*decimalprecision_desc*/,
                                                           285 /*highlmtpr*/,
                                                           54373 /*intticksize*/,
                                                           54810 /*optval/bin_settlement_value*/,
                                                           54811 /*optval_code/bin_settlement_state*/,
                                                           54813 /*exchadj_settlementid*/,
                                                           54815 /*exchadj_risklevel*/,
                                                           54827 /*expirationgroup*/,
                                                           54794 /*levelin_tick*/,
                                                           54844 /*native_symbol*/,
                                                           57096 /*min_life_of_contract*/,
                                                           57095 /*min_sltp_age_for_t1fills*/,
                                                           54950 /*cfi*/,
                                                           54940 /*symbol_name*/,
                                                           50100 /*native_symbol*/};

        private static int[] PRI_aiSearchFlds = {10101 /*exch*/,
                                                    749 /*prod*/,
                                                    10116 /*bztype*/,
                                                    10100 /*sym*/,
                                                    3 /*rootsym*/,
                                                    67 /*prod_exp*/};

        /// <summary>
        /// Base construction runs first; then init creates every callback, rendezvous and
        /// dictionary, so the other methods can assume they exist.
        /// </summary>
        public MdConn(REngine oEngine, string sName) : base(oEngine, sName)
        {
            init(oEngine, sName);
        }

        protected internal void init(REngine oEngine, string sName)
        {
            // Callback fields set here without a declaration in this class belong to the base
            // class; each receives this connection, as the local ones do.
            PRO_oPriceRefDataRqCb = new PriceRefDataRqCb(this);
            
            PRO_oPriceRefDataWatchCb = new PriceRefDataWatchCb(this);
            
            PRO_oTstDefRqCb = new TstDefRqCb(this);
            
            PRO_oAuxRefDataRqCb = new AuxRefDataRqCb(this);
            
            PRO_oGetVolumeAtPriceRqCb = new GetVolumeAtPriceRqCb(this);
            
            PRO_oIsThereAnAggregatorRqCb = new IsThereAnAggregatorRqCb(this);
            
            PRO_oMrvBinaryContractRqCb = new MrvBinaryContractRqCb(this);
            
            PRO_oMrvEquityOptionStrategyRqCb = new MrvEquityOptionStrategyRqCb(this);
            
            PRO_oMrvOptionRqCb = new MrvOptionRqCb(this);
            
            PRO_oMrvRefDataRqCb = new MrvRefDataRqCb(this);
            
            PRO_oMrvStrategyRqCb = new MrvStrategyRqCb(this);
            
            PRO_oMrvStrategyExRqCb = new MrvStrategyExRqCb(this);
            
            PRO_oMrvUnderlyingRqCb = new MrvUnderlyingRqCb(this);
            
            PRO_oSelectOncniRqCb = new SelectOncniRqCb(this);

            PRO_oGobWatchCb = new GobWatchCb(this);
            PRO_oNewWatchCb = new NewWatchCb(this);

            // Each rendezvous is created together with the dictionaries it brackets.
            PRI_oSymRendezvous = new OMRendezvous();
            PRO_oPendingSymDict = new Dictionary<string, SubscribeRqCtx>();
            PRI_oSymDict = new Dictionary<string, SymWatchCtx>();

            PRI_oOuxsRendezvous = new OMRendezvous();
            PRI_oOuxsDict = new Dictionary<string, OuxsWatchCtx>();
            
            PRI_oDboWatchRendezvous = new OMRendezvous();
            PRI_oDboWatchDict = new Dictionary<string, DboWatchCtx>();
            PRO_oSubDboDict = new Dictionary<string, SubDboCtx>();
            PRO_oDboBookRqCb = new DboBookRqCb(this);
            
            PRO_oDboWatchCb = new DboWatchCb(this);
        }

        /// <summary>
        /// Fixed text naming this connection kind.
        /// </summary>
        public override string Description()
        {
            return "Market Data Connection";
        }

        /// <summary>
        /// Identifies this connection as the market-data one among the base class's connection
        /// kinds.
        /// </summary>
        public override ConnectionId ConnectionId
        {
            get
            {
                return ConnectionId.MarketData;
            }
        }

        /// <summary>
        /// Lets each active symbol watch context and underlying watch context handle the lost
        /// connection. It then resets the engine's PRD store and lets the base class finish.
        /// Entries stay in both dictionaries; nothing is removed here.
        /// </summary>
        public override void connBroken()
        {
            foreach (KeyValuePair<string, SymWatchCtx> oKVP in PRI_oSymDict)
            {
                oKVP.Value.connBroken();
            }

            foreach (KeyValuePair<string, OuxsWatchCtx> oKVP in PRI_oOuxsDict)
            {
                oKVP.Value.connBroken();
            }

            PRO_oEngine.resetPrd();

            base.connBroken();
        }

        /// <summary>
        /// No work is needed before start or after stop for this connection.
        /// </summary>
        protected override void preStart()
        {
        }

        protected override void postStop()
        {
        }

        /// <summary>
        /// Registers the order-book request type for event get_order_book, keyed by exchange and
        /// symbol, with PRO_aiMarketDepthFlds as selectors and a null value for each. rebuildBook
        /// calls this for every new order-book watch, so each watch gets its own RqInfo.
        /// </summary>
        private RqInfo initGobRqInfo()
        {
            string sEvent = "get_order_book";
            int[] aiKeyFlds = { 10101, 10100 };
            RqInfo oRqInfo = PRO_oOse.addRqInfo(aiKeyFlds,
                                                sEvent);

            // A new string array already holds nulls; the loop sets them explicitly, so every
            // selector field is given without a value.
            string[] asSelectorValues = new string[PRO_aiMarketDepthFlds.Length];
            for (int i = 0; i < asSelectorValues.Length; i++)
            {
                asSelectorValues[i] = null;
            }
            oRqInfo.setSelectors(PRO_aiMarketDepthFlds, asSelectorValues);

            return oRqInfo;
        }

        /// <summary>
        /// Registers the mrv request type used by per-symbol subscriptions, keyed by exchange and
        /// symbol. Interest fields are passed as parallel arrays: every field id in aiFlds is
        /// 20003, and the matching selector value names one field as an invariant-culture string.
        /// The aiNewCompFlds entries come first, then the PRI_aiMrvRefDataFlds entries. The base
        /// class's price reference data fields are then set as selectors with null values.
        /// </summary>
        private RqInfo initMrvRqInfo()
        {
            string sEvent = "mrv";
            int[] aiKeyFlds = { 10101, 10100 };
            RqInfo oRqInfo = PRO_oOse.addRqInfo(aiKeyFlds,
                                                sEvent);

            // Fields asked for on every per-symbol mrv watch in addition to the reference data
            // list.
            int[] aiNewCompFlds = {54384 /*initial_spd*/, 
                                      54385 /*initial_spd_color*/, 
                                      54387 /*spd_mltplr*/, 
                                      54386 /*initial_spd_invert*/, 
                                      54167 /*eff_strat*/,
                                      6 /*last_px*/,
                                      178 /*netchgpt*/,
                                      11 /*perchgpt*/,
                                      56 /*totvolpr*/,
                                      12003 /*last_px_ticktype*/,
                                      32 /*sizepr*/,
                                      54715 /*cncl_factor*/,
                                      54716 /*cncl_factor_eff*/,
                                      1379 /*tickincr*/,
                                      53629 /*lvl1_px*/,
                                      70 /*settlementPrice*/,
                                      54637 /*marketmode*/,
                                      54132 /*lvl2Closing*/,
                                      12 /*highpr*/,
                                      13 /*lowpr*/,
                                      22 /*bidpr*/,
                                      30 /*bidsz*/,
                                      54403 /*bidpr_ticktype*/,
                                      25 /*askpr*/,
                                      31 /*asksz*/,
                                      54404 /*askpr_ticktype*/,
                                      21 /*closepr*/,
                                      19 /*openpr*/,
                                      54106 /*matchalg*/,
                                      54064 /*pit_close*/,
                                      54522 /*pit_open*/,
                                      54697 /*pitbestbidpr*/,
                                      64 /*oi*/,
                                      54826 /*midpr*/, 
                                      54823 /*midpr_interval*/,
                                      54824 /*high_midpr*/, 
                                      54825 /*low_midpr*/, 
                                      54779 /*close_midpr*/, 
                                      54780 /*tight_close*/, 
                                      54776 /*close_midpr1*/, 
                                      54777 /*close_midpr2*/,
                                      54195 /*high_bidpr*/,
                                      54197 /*low_askpr*/,
                                      54079 /*high_pricelimit*/,
                                      54101 /*low_pricelimit*/,
                                      54838 /* theoretical price */,
                                      54839 /* theoretical volume */,
                                      55005 /*projectedsettplprice*/,
                                      54932 /* strike price */,
                                      54933 /* native strike price*/,
                                      54996 /* actual expiration date */,
                                      54236 /* days to expiration */,
                                      54994 /* contract value */,
                                      54995 /* deliver multiplier */,
                                      54997 /* decimal precision */,
                                      54998 /* standard tick size */,
                                      53294 /* effective symbol */,
                                      57023 /* tick increment */,
                                      57024 /* tick multiplier */,
                                      50400 /* tick size */,
                                      50401 /* qtty of prod */,
                                      50404 /* price of production */,
                                      50600 /* config name */,
                                      50604 /* product class */,
                                      50100, /* mk */
                                      50101}; /* pg */


            // The 66 entries of aiNewCompFlds plus the 25 of PRI_aiMrvRefDataFlds give 91 slots,
            // all filled with 20003.
            int[] aiFlds = new int[aiNewCompFlds.Length + PRI_aiMrvRefDataFlds.Length];
            int i;
            for (i = 0; i < aiFlds.Length; i++)
            {
                aiFlds[i] = 20003;
            }
            string[] asSelectorValues = new string[aiFlds.Length];

            int j;
            // Invariant culture keeps the digits free of locale formatting; for example j = 5
            // stores "6", the entry commented last_px.
            for (j = 0; j < aiNewCompFlds.Length; j++)
            {
                asSelectorValues[j] =
                    aiNewCompFlds[j].ToString(CultureInfo.InvariantCulture);
            }

            // Continues where the first loop stopped. With 66 entries in aiNewCompFlds, j = 66
            // stores PRI_aiMrvRefDataFlds[0] as "3", and j = 90 stores its last entry, "50100".
            for (j = aiNewCompFlds.Length;
                 j < (aiNewCompFlds.Length + PRI_aiMrvRefDataFlds.Length);
                 j++)
            {
                asSelectorValues[j] =
                    PRI_aiMrvRefDataFlds[j-aiNewCompFlds.Length].
                        ToString(CultureInfo.InvariantCulture);
            }

            oRqInfo.setInterestFields(aiFlds, asSelectorValues);
            // A fresh all-null array sized to the base class's price reference data fields serves
            // as the selector values.
            asSelectorValues = new string[PRO_aiPriceRefDataFlds.Length];
            for (int k = 0; k < asSelectorValues.Length; k++)
            {
                asSelectorValues[k] = null;
            }
            oRqInfo.setSelectors(PRO_aiPriceRefDataFlds, 
                                 asSelectorValues);

            return oRqInfo;
        }

        /// <summary>
        /// Registers the ouxs request type keyed by PRO_aiOuxsKeyFlds, with the price reference
        /// data fields as null-valued selectors. subscribeByUnderlying calls it once for each new
        /// underlying watch.
        /// </summary>
        protected internal RqInfo initOuxsRqInfo()
        {
            string sEvent = "ouxs";
            RqInfo oRqInfo = PRO_oOse.addRqInfo(PRO_aiOuxsKeyFlds,
                                                sEvent);

            string[] asSelectorValues = new string[PRO_aiPriceRefDataFlds.Length];
            for (int i = 0; i < asSelectorValues.Length; i++)
            {
                asSelectorValues[i] = null;
            }
            oRqInfo.setSelectors(PRO_aiPriceRefDataFlds, 
                                 asSelectorValues);

            return oRqInfo;
        }

        /// <summary>
        /// Sends one reference data request for a single exchange and symbol, asking for
        /// PRI_aiAuxRefDataFlds. An empty or null exchange or symbol throws code 6, and a missing
        /// PRO_oOse throws code 11, before any message is built. The reply goes to
        /// PRO_oAuxRefDataRqCb with the context, and the caller gets the OMRequest that addRq
        /// returns.
        /// </summary>
        protected internal OMRequest auxRefData(string sExch,
                                        string sSym,
                                        object oUserCtx)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "auxRefData");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "auxRefData");
            }

            OMNM oNMOut = new OMNM();

            // The context takes symbol before exchange, the reverse of this method's parameter
            // order.
            AuxRefDataRqCtx oRqCtx =
                new AuxRefDataRqCtx(this, sSym, sExch, oUserCtx);

            // Field 0 takes the request constant, as in every message built in this class; the key
            // fields follow.
            oNMOut.OMaddData(0, Constants.AUX_REF_DATA_RQ);
            oNMOut.OMaddData(10101, sExch);
            oNMOut.OMaddData(10100, sSym);

            Utils.addFieldsOfInterest(oNMOut, PRI_aiAuxRefDataFlds);

            return PRO_oOse.addRq(oNMOut, PRO_oAuxRefDataRqCb, oRqCtx);
        }

        /// <summary>
        /// Asks for volume at each price of one symbol, but only once the engine holds its PRD and
        /// tick size table. A missing PRD sends a price reference data request carrying this call's
        /// context. A missing table requests the table for the PRD's tick size type, and a nonzero
        /// report code goes straight to the volume-at-price callback. Only when all three checks
        /// pass is the request sent, with the reply routed to PRO_oGetVolumeAtPriceRqCb.
        /// </summary>
        public void getVolumeAtPrice(string sExch,
                                       string sSym,
                                       object oContext)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "getVolumeAtPrice");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "getVolumeAtPrice");
            }

            // Built before the checks so the same context travels with whichever deferred request
            // is made.
            GetVolumeAtPriceRqCtx oCtx =
                new GetVolumeAtPriceRqCtx(this, sExch, sSym, oContext);

            PriceRefData oPrd = null;
            TickSizeTable oTstTbl = null;
            int nRpCode;
            bool bMissingPrd;
            bool bMissingTstTbl;

            PRO_oEngine.verifyPrd(sExch,
                                  sSym,
                                  out oPrd,
                                  out oTstTbl,
                                  out nRpCode,
                                  out bMissingPrd,
                                  out bMissingTstTbl);

            if (bMissingPrd)
            {
                PriceRefDataRqCtx oPrdRqCtx =
                    new PriceRefDataRqCtx(oCtx, oPrd); 
                PRO_oEngine.priceRefData(oPrdRqCtx);
                return;
            }

            // Checked after the PRD branch, so if both are reported missing only the PRD request
            // goes out on this call.
            if (bMissingTstTbl)
            {
                TstDefRqCtx oTstRqCtx =
                    new TstDefRqCtx(oCtx, oPrd.TickSizeType);
                giveTstypeTbl(oTstRqCtx);
                return;
            }

            // A nonzero code ends the call without a request. The caller learns of it through
            // invokeVolumeAtPriceCb, with exchange, symbol, context and the code filled in.
            if (nRpCode != 0)
            {
                VolumeAtPriceInfo oInfo = new VolumeAtPriceInfo();
                oInfo.Exchange = sExch;
                oInfo.Symbol = sSym;
                oInfo.Context = oContext;
                oInfo.RpCode = nRpCode;
                PRO_oEngine.invokeVolumeAtPriceCb(oInfo);
                return;
            }

            OMNM oNMOut = new OMNM();
            oNMOut.OMaddData(0, Constants.GET_VOLUME_AT_PRICE_RQ);
            oNMOut.OMaddData(10101, sExch);
            oNMOut.OMaddData(10100, sSym);

            PRO_oOse.addRq(oNMOut,
                             PRO_oGetVolumeAtPriceRqCb,
                             oCtx);
        }

        /// <summary>
        /// Sends a request with no key fields and a null context, so the reply carries nothing
        /// specific to a caller; a missing PRO_oOse is the only thing rejected.
        /// </summary>
        protected internal void isThereAnAggregator()
        {
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "isThereAnAggregator");
            }

            OMNM oNMOut = new OMNM();
            oNMOut.OMaddData(0, Constants.IS_THERE_AN_AGGREGATOR_RQ);

            PRO_oOse.addRq(oNMOut,
                             PRO_oIsThereAnAggregatorRqCb,
                             null);
        }

        /// <summary>
        /// Lists binary contracts, either unfiltered or narrowed by exchange and product. A product
        /// without an exchange throws code 6, while an exchange alone is allowed. With a product,
        /// the STK request variant is used and field 20103 is set to "10100"; otherwise the plain
        /// variant is used. Example: an exchange with an empty product sends the plain request with
        /// only field 10101 added.
        /// </summary>
        protected internal OMRequest mrvBinaryContract(string sExchange,
                                               string sProductCode,
                                               object oContext)
        {
            bool bHaveExchange = true;
            bool bHaveProductCode = true;

            if (string.IsNullOrEmpty(sExchange))
            {
                bHaveExchange = false;
            }
            if (string.IsNullOrEmpty(sProductCode))
            {
                bHaveProductCode = false;
            }
            if (bHaveProductCode && !bHaveExchange)
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvBinaryContract");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvBinaryContract");
            }

            OMNM oNMOut = new OMNM();

            if (bHaveProductCode)
            {
                oNMOut.OMaddData(0, Constants.MRV_BINARY_CONTRACT_STK_RQ);
            }
            else
            {
                oNMOut.OMaddData(0, Constants.MRV_BINARY_CONTRACT_RQ);
            }
            if (bHaveExchange)
            {
                oNMOut.OMaddData(10101, sExchange);
            }
            if (bHaveProductCode)
            {
                oNMOut.OMaddData(749, sProductCode);
                oNMOut.OMaddData(20103, "10100");
            }

            MrvBinaryContractRqCtx oRqCtx =
                new MrvBinaryContractRqCtx(this, 
                                            sExchange,
                                            sProductCode,
                                            oContext);

            return PRO_oOse.addRq(oNMOut,
                                    PRO_oMrvBinaryContractRqCb,
                                    oRqCtx);
        }

        /// <summary>
        /// The filters form a chain. Expiration needs strategy, underlying and exchange; strategy
        /// needs underlying and exchange; underlying needs exchange. Any gap throws code 6, so
        /// valid calls give a prefix such as exchange only, or exchange plus underlying. Example:
        /// exchange and expiration set with strategy empty fails the first check. The request
        /// constant never changes here; only an expiration adds field 20103 = "10100".
        /// </summary>
        protected internal OMRequest mrvEquityOptionStrategy(string sExch,
                                                     string sUnderlying,
                                                     string sStrat,
                                                     string sExp,
                                                     object oUserCtx)
        {
            bool bHaveExch = true;
            bool bHaveUnderlying = true;
            bool bHaveStrat = true;
            bool bHaveExp = true;

            if (string.IsNullOrEmpty(sExch))
            {
                bHaveExch = false;
            }
            if (string.IsNullOrEmpty(sUnderlying))
            {
                bHaveUnderlying = false;
            }
            if (string.IsNullOrEmpty(sStrat))
            {
                bHaveStrat = false;
            }
            if (string.IsNullOrEmpty(sExp))
            {
                bHaveExp = false;
            }
            if (bHaveExp)
            {
                if (!bHaveStrat || !bHaveUnderlying || !bHaveExch)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvEquityOptionStrategy");
                }
            }
            if (bHaveStrat)
            {
                if (!bHaveUnderlying || !bHaveExch)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvEquityOptionStrategy");
                }
            }
            if (bHaveUnderlying && !bHaveExch)
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvEquityOptionStrategy");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvEquityOptionStrategy");
            }

            OMNM oNMOut = new OMNM();

            oNMOut.OMaddData(0, Constants.MRV_EQUITY_OPTION_STRATEGY_RQ);
            if (bHaveExch)
            {
                oNMOut.OMaddData(10101, sExch);
            }
            if (bHaveUnderlying)
            {
                oNMOut.OMaddData(1026, sUnderlying);
            }
            if (bHaveStrat)
            {
                oNMOut.OMaddData(54139, sStrat);
            }
            if (bHaveExp)
            {
                oNMOut.OMaddData(67, sExp);
                oNMOut.OMaddData(20103, "10100");
            }

            MrvEquityOptionStrategyRqCtx oRqCtx =
                new MrvEquityOptionStrategyRqCtx(this,
                                                   sExch,
                                                   sUnderlying,
                                                   sStrat,
                                                   sExp,
                                                   oUserCtx);

            return PRO_oOse.addRq(oNMOut, 
                                    PRO_oMrvEquityOptionStrategyRqCb, 
                                    oRqCtx);
        }
        
        /// <summary>
        /// Option listing with a chain of exchange, product and expiration. Expiration needs
        /// product and exchange; product needs exchange. An expiration switches to the STK request
        /// variant and is sent in field 54322 with 20103 = "10100". MrvOptionRqCtx keeps only the
        /// caller context, not the filter values.
        /// </summary>
        protected internal OMRequest mrvOption(string sExch,
                                       string sProd,
                                       string sExp,
                                       object oUserCtx)
        {
            bool bHaveExch = true;
            bool bHaveProd = true;
            bool bHaveExp = true;

            if (string.IsNullOrEmpty(sExch))
            {
                bHaveExch = false;
            }
            if (string.IsNullOrEmpty(sProd))
            {
                bHaveProd = false;
            }
            if (string.IsNullOrEmpty(sExp))
            {
                bHaveExp = false;
            }
            if (bHaveExp)
            {
                if (!bHaveProd || !bHaveExch)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvOption");
                }
            }
            if (bHaveProd && !bHaveExch)
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvOption");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvOption");
            }

            OMNM oNMOut = new OMNM();

            if (bHaveExp)
            {
                oNMOut.OMaddData(0, Constants.MRV_OPTION_STK_RQ);
            }
            else
            {
                oNMOut.OMaddData(0, Constants.MRV_OPTION_RQ);
            }
            if (bHaveExch)
            {
                oNMOut.OMaddData(10101, sExch);
            }
            if (bHaveProd)
            {
                oNMOut.OMaddData(749, sProd);
            }
            if (bHaveExp)
            {
                oNMOut.OMaddData(54322, sExp);
                oNMOut.OMaddData(20103, "10100");
            }

            MrvOptionRqCtx oRqCtx =
                new MrvOptionRqCtx(this,
                                     oUserCtx);

            return PRO_oOse.addRq(oNMOut, PRO_oMrvOptionRqCb, oRqCtx);
        }

        /// <summary>
        /// Reference data for one exchange and symbol, asking for the PRI_aiMrvRefDataFlds list;
        /// both values are required. As in auxRefData, the context takes symbol before exchange.
        /// </summary>
        protected internal OMRequest mrvRefData(string sExch,
                                        string sSym,
                                        object oUserCtx)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvRefData");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvRefData");
            }

            OMNM oNMOut = new OMNM();

            MrvRefDataRqCtx oRqCtx =
                new MrvRefDataRqCtx(this, sSym, sExch, oUserCtx);

            oNMOut.OMaddData(0, Constants.MRV_REF_DATA_RQ);
            oNMOut.OMaddData(10101, sExch);
            oNMOut.OMaddData(10100, sSym);

            Utils.addFieldsOfInterest(oNMOut, PRI_aiMrvRefDataFlds);

            return PRO_oOse.addRq(oNMOut, PRO_oMrvRefDataRqCb, oRqCtx);
        }
        
        /// <summary>
        /// Requires exchange and symbol. It always sends the STK strategy variant with field 20103
        /// set to "54326", keyed by both values. The context keeps only the caller context.
        /// </summary>
        protected internal OMRequest mrvStrategy(string sExch,
                                         string sSym,
                                         object oUserCtx)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvStrategy");
            }

            OMNM oNMOut = new OMNM();

            MrvStrategyRqCtx oRqCtx = new MrvStrategyRqCtx(this, oUserCtx);

            oNMOut.OMaddData(0, Constants.MRV_STRATEGY_STK_RQ);
            oNMOut.OMaddData(20103, "54326");
            oNMOut.OMaddData(10101, sExch);
            oNMOut.OMaddData(10100, sSym);

            return PRO_oOse.addRq(oNMOut, PRO_oMrvStrategyRqCb, oRqCtx);
        }
        
        /// <summary>
        /// Same chain as mrvEquityOptionStrategy, with product in place of underlying. Expiration
        /// needs strategy, product and exchange; strategy needs product and exchange; product needs
        /// exchange. Product goes in field 749, strategy in 54139 and expiration in 54322; an
        /// expiration also adds 20103 = "10100".
        /// </summary>
        protected internal OMRequest mrvStrategyEx(string sExch,
                                           string sProd,
                                           string sStrat,
                                           string sExp,
                                           object oUserCtx)
        {
            bool bHaveExch = true;
            bool bHaveProd = true;
            bool bHaveStrat = true;
            bool bHaveExp = true;

            if (string.IsNullOrEmpty(sExch))
            {
                bHaveExch = false;
            }
            if (string.IsNullOrEmpty(sProd))
            {
                bHaveProd = false;
            }
            if (string.IsNullOrEmpty(sStrat))
            {
                bHaveStrat = false;
            }
            if (string.IsNullOrEmpty(sExp))
            {
                bHaveExp = false;
            }
            if (bHaveExp)
            {
                if (!bHaveStrat || !bHaveProd || !bHaveExch)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvStrategyEx");
                }
            }
            if (bHaveStrat)
            {
                if (!bHaveProd || !bHaveExch)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvStrategyEx");
                }
            }
            if (bHaveProd && !bHaveExch)
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvStrategyEx");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvStrategyEx");
            }

            OMNM oNMOut = new OMNM();
            oNMOut.OMaddData(0, Constants.MRV_STRATEGY_EX_RQ);
            if (bHaveExch)
            {
                oNMOut.OMaddData(10101, sExch);
            }
            if (bHaveProd)
            {
                oNMOut.OMaddData(749, sProd);
            }
            if (bHaveStrat)
            {
                oNMOut.OMaddData(54139, sStrat);
            }
            if (bHaveExp)
            {
                oNMOut.OMaddData(54322, sExp);
                oNMOut.OMaddData(20103, "10100");
            }

            MrvStrategyExRqCtx oRqCtx = new MrvStrategyExRqCtx(this, oUserCtx);

            return PRO_oOse.addRq(oNMOut, PRO_oMrvStrategyExRqCb, oRqCtx);
        }

        /// <summary>
        /// Here the underlying heads the chain: an exchange needs an underlying, and an expiration
        /// needs both. So an underlying alone is valid, while an exchange alone throws code 6. An
        /// expiration selects the STK variant and is sent in field 67 with 20103 = "10100".
        /// </summary>
        protected internal OMRequest mrvUnderlying(string sUnderlying,
                                           string sExch,
                                           string sExp,
                                           object oContext)
        {
            bool bHaveUnderlying = true;
            bool bHaveExch = true;
            bool bHaveExp = true;

            if (string.IsNullOrEmpty(sUnderlying))
            {
                bHaveUnderlying = false;
            }
            if (string.IsNullOrEmpty(sExch))
            {
                bHaveExch = false;
            }
            if (string.IsNullOrEmpty(sExp))
            {
                bHaveExp = false;
            }
            if (bHaveExch && !bHaveUnderlying)
            {
                throw OMErrors.OMcreate(6, 
                                        this,
                                        "mrvUnderlying");
            }
            if (bHaveExp)
            {
                if (!bHaveExch || !bHaveUnderlying)
                {
                    throw OMErrors.OMcreate(6, 
                                            this,
                                            "mrvUnderlying");
                }
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11,
                                        this,
                                        "mrvUnderlying");
            }

            OMNM oNMOut = new OMNM();
            if (bHaveExp)
            {
                oNMOut.OMaddData(0, Constants.MRV_UNDERLYING_STK_RQ);
            }
            else
            {
                oNMOut.OMaddData(0, Constants.MRV_UNDERLYING_RQ);                
            }
            if (bHaveUnderlying)
            {
                oNMOut.OMaddData(1026, sUnderlying);
            }
            if (bHaveExch)
            {
                oNMOut.OMaddData(10101, sExch);
            }
            if (bHaveExp)
            {
                oNMOut.OMaddData(67, sExp);
                oNMOut.OMaddData(20103, "10100");
            }

            MrvUnderlyingRqCtx oRqCtx =
                new MrvUnderlyingRqCtx(this, oContext);

            return PRO_oOse.addRq(oNMOut, PRO_oMrvUnderlyingRqCb, oRqCtx);
        }

        /// <summary>
        /// Maps one subscription flag value to the field lists to watch, each starting with the
        /// exchange and symbol fields. Best, HighLow, MidPrice, HighBidLowAsk and PriceLimit return
        /// two arrays; the other listed cases return one. Any value matching no case returns an
        /// empty list, which both expand methods reject with code 6. The returned arrays are the
        /// shared static ones, so a caller changing them changes every later subscription.
        /// </summary>
        protected internal static List<int[]> getFieldArrays(SubscriptionFlags eFlag)
        {
            // Capacity 3 covers the largest case, which adds two arrays.
            List<int[]> oRetVal = new List<int[]>(3);

            switch (eFlag)
            {
                case SubscriptionFlags.Prints:
                    oRetVal.Add(PRO_aiTradeFlds);
                    break;
                case SubscriptionFlags.Best:
                    oRetVal.Add(PRO_aiBestAskFlds);
                    oRetVal.Add(PRO_aiBestBidFlds);
                    break;
                case SubscriptionFlags.Close:
                    oRetVal.Add(PRO_aiCloseFlds);
                    break;
                case SubscriptionFlags.PrintsCond:
                    oRetVal.Add(PRO_aiTradeCondFlds);
                    break;
                case SubscriptionFlags.Quotes:
                    oRetVal.Add(PRO_aiMarketDepthFlds);
                    break;
                case SubscriptionFlags.Settlement:
                    oRetVal.Add(PRO_aiSettlementFlds);
                    break;
                case SubscriptionFlags.Open:
                    oRetVal.Add(PRO_aiOpenFlds);
                    break;
                case SubscriptionFlags.MarketMode:
                    oRetVal.Add(PRO_aiMarketModeFlds);
                    break;
                case SubscriptionFlags.HighLow:
                    oRetVal.Add(PRO_aiHighFlds);
                    oRetVal.Add(PRO_aiLowFlds);
                    break;
                case SubscriptionFlags.TradeVolume:
                    oRetVal.Add(PRO_aiTradeVolumeFlds);
                    break;
                case SubscriptionFlags.ClosingIndicator:
                    oRetVal.Add(PRO_aiClosingIndicatorFlds);
                    break;
                case SubscriptionFlags.OpeningIndicator:
                    oRetVal.Add(PRO_aiOpeningIndicatorFlds);
                    break;
                case SubscriptionFlags.OpenInterest:
                    oRetVal.Add(PRO_aiOpenInterestFlds);
                    break;
                case SubscriptionFlags.RefData:
                    oRetVal.Add(PRO_aiRefDataFlds);
                    break;
                case SubscriptionFlags.MidPrice:
                    oRetVal.Add(PRO_aiMidPriceFlds);
                    oRetVal.Add(PRO_aiCloseMidPriceFlds);
                    break;
                case SubscriptionFlags.HighBidLowAsk:
                    oRetVal.Add(PRO_aiHighBidFlds);
                    oRetVal.Add(PRO_aiLowAskFlds);
                    break;
                case SubscriptionFlags.PriceLimit:
                    oRetVal.Add(PRO_aiHighPriceLimitFlds);
                    oRetVal.Add(PRO_aiLowPriceLimitFlds);
                    break;
                case SubscriptionFlags.ProjectedSettlement:
                    oRetVal.Add(PRO_aiProjectedSettlementFlds);
                    break;
            }

            return oRetVal;
        }

        /// <summary>
        /// Order-book rebuild by exchange and symbol. It runs the same PRD, tick size table and
        /// report code checks as getVolumeAtPrice, and each deferral wraps a RebuildBookRqCtx. A
        /// nonzero code is reported through invokeLimitOrderBookCb. When everything is present, it
        /// hands off to the overload that opens the watch, and the GobWatchCtx that overload
        /// returns is not kept here.
        /// </summary>
        public void rebuildBook(string sExch, string sSym, object oContext)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "rebuildBook");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "rebuildBook");
            }

            PriceRefData oPrd = null;
            TickSizeTable oTstTbl = null;
            int nRpCode;
            bool bMissingPrd;
            bool bMissingTstTbl;
            
            PRO_oEngine.verifyPrd(sExch,
                                  sSym,
                                  out oPrd,
                                  out oTstTbl,
                                  out nRpCode,
                                  out bMissingPrd,
                                  out bMissingTstTbl);

            if (bMissingPrd)
            {
                PriceRefDataRqCtx oCtx =
                    new PriceRefDataRqCtx(new RebuildBookRqCtx(this, sExch, sSym, oContext), oPrd);
                PRO_oEngine.priceRefData(oCtx);
                return;
            }

            if (bMissingTstTbl)
            {
                TstDefRqCtx oCtx =
                    new TstDefRqCtx(new RebuildBookRqCtx(this, sExch, sSym, oContext), oPrd.TickSizeType);
                giveTstypeTbl(oCtx);
                return;
            }

            if (nRpCode != 0)
            {
                // Exchange and symbol are taken from the PRD here, not from the arguments.
                OrderBookInfo oInfo = new OrderBookInfo();
                oInfo.Exchange = oPrd.Exchange;
                oInfo.Symbol = oPrd.Symbol;
                oInfo.Context = oContext;
                oInfo.RpCode = nRpCode;
                PRO_oEngine.invokeLimitOrderBookCb(oInfo);
                return;
            }

            rebuildBook(sExch, sSym, oPrd, oContext);
        }

        /// <summary>
        /// Opens an order-book watch for a symbol whose PRD is already at hand. A new
        /// get_order_book request type is registered, and the watch is added with PRO_oGobWatchCb
        /// and the new context, flagged auto delete. The watch is then activated at once. subscribe
        /// stores the returned context so that unsubscribe can remove the watch later.
        /// </summary>
        public GobWatchCtx rebuildBook(string sExch,
                                       string sSym,
                                       PriceRefData oPrd,
                                       object oContext)
        {
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "rebuildBook");
            }
            if (oPrd == null)
            {
                throw OMErrors.OMcreate(6, this, "rebuildBook");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "rebuildBook");
            }

            GobWatchCtx oNewCtx = new GobWatchCtx(oPrd, oContext);

            // Key values follow the key fields {10101, 10100} given in initGobRqInfo: exchange,
            // then symbol.
            string[] asKeyData = { sExch, sSym };

            oNewCtx.RqInfo = initGobRqInfo();
            oNewCtx.Watch = PRO_oOse.addWatch(oNewCtx.RqInfo,
                                              asKeyData,
                                              3,
                                              PRO_oGobWatchCb,
                                              oNewCtx,
                                              false,
                                              0,
                                              false,
                                              0,
                                              true, /* auto delete */
                                              false,
                                              false);

            PRO_oOse.activateWatch(oNewCtx.Watch);

            return oNewCtx;
        }

        /// <summary>
        /// Requests a DBO book rebuild for a given product and optional price.
        /// </summary>
        /// <param name="sExch">The exchange of the product.</param>
        /// <param name="sSym">The symbol of the product.</param>
        /// <param name="dPrice">
        /// The order price to include in the rebuild; NaN leaves the price out.
        /// </param>
        /// <param name="oContext">Context to be returned</param>
        public void rebuildDboBook(string sExch, string sSym, double dPrice, object oContext)
        {
            // Inputs are checked before verifyPrd, so a rejected call never triggers a reference
            // data request.
            if (string.IsNullOrEmpty(sExch) || string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "rebuildDboBook");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "rebuildDboBook");
            }

            // One DboBookRqCtx carries exchange, symbol, raw price and context through any
            // deferral and through the final request.
            DboBookRqCtx oCtx =
                new DboBookRqCtx(this, sExch, sSym, dPrice, oContext);

            PriceRefData oPrd = null;
            TickSizeTable oTstTbl = null;
            int nRpCode;
            bool bMissingPrd;
            bool bMissingTstTbl;
            
            PRO_oEngine.verifyPrd(sExch,
                                  sSym,
                                  out oPrd,
                                  out oTstTbl,
                                  out nRpCode,
                                  out bMissingPrd,
                                  out bMissingTstTbl);

            if (bMissingPrd)
            {
                PriceRefDataRqCtx oPrdRqCtx =
                    new PriceRefDataRqCtx(oCtx, oPrd);
                PRO_oEngine.priceRefData(oPrdRqCtx);
                return;
            }

            if (bMissingTstTbl)
            {
                TstDefRqCtx oTstRqCtx =
                    new TstDefRqCtx(oCtx, oPrd.TickSizeType);
                giveTstypeTbl(oTstRqCtx);
                return;
            }

            // A nonzero report code goes to invokeDboBookRebuildCb with the raw price, and no
            // request is sent.
            if (nRpCode != 0)
            {
                DboBookRebuildInfo oInfo = new DboBookRebuildInfo();
                oInfo.Exchange = sExch;
                oInfo.Symbol = sSym;
                oInfo.Price = dPrice;
                oInfo.Context = oContext;
                oInfo.RpCode = nRpCode;
                PRO_oEngine.invokeDboBookRebuildCb(oInfo);
                return;
            }

            OMNM oNMOut = new OMNM();

            oNMOut.OMaddData(0, Constants.GET_POSITION_IN_QUEUE_INFO_RQ);
            oNMOut.OMaddData(10101, sExch);
            oNMOut.OMaddData(10100, sSym);

            // Converts the caller's price to feed units: dPrice times the PRD's QtofPrice,
            // formatted at the precision getFeedPricePrecision picks for that value. For example,
            // with QtofPrice 100 a price of 1.25 becomes 125 before formatting. The text goes in
            // field 54405, the order price field of the DBO watch lists.
            if (!double.IsNaN(dPrice))
            {
                double dFeedPrice =
                    dPrice *
                    oPrd.QtofPrice;

                int nPrecision =
                    oPrd.getFeedPricePrecision(dFeedPrice);

                string sFeedPrice =
                    Utils.formatDouble(dFeedPrice, nPrecision);

                oNMOut.OMaddData(54405, sFeedPrice);
            }

            // Sent with addRqDontStore, unlike the other requests here, and no OMRequest is handed
            // back to the caller.
            PRO_oOse.addRqDontStore(oNMOut, PRO_oDboBookRqCb, oCtx);
        }

        /// <summary>
        /// Searches instruments on one exchange by the caller's terms, with at most one search in
        /// flight per connection. The request text is the exchange equality term, then " and ",
        /// then the formatted caller terms. The reply fields are PRI_aiMrvRefDataFlds. A call while
        /// PRO_oSelectOncniRqCb still holds an in-flight request throws code 9.
        /// </summary>
        public OMRequest selectOncni(string sExch,
                                       ReadOnlyCollection<SearchTerm> oTerms,
                                       object oContext)
        {
            if (string.IsNullOrEmpty(sExch))
            {
                throw OMErrors.OMcreate(6, this, "MdConn::selectOncni()");
            }
            // A null or empty term collection throws code 6; the exchange term alone is never
            // sent.
            if (oTerms == null || oTerms.Count < 1)
            {
                throw OMErrors.OMcreate(6, this, "MdConn::selectOncni()");
            }
            if (PRO_oSelectOncniRqCb.getInFlightRq() != null)
            {
                throw OMErrors.OMcreate(9, this, "MdConn::selectOncni()");
            }
            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "MdConn::selectOncni()");
            }

            StringBuilder sbRqValue = new StringBuilder();

            OMNM oNMOut = new OMNM();

            string sTerm = Utils.FormatSearchTerm(
                               new SearchTerm(SearchField.Exchange,
                                              SearchOperator.Equals, 
                                              sExch,
                                              true));

            // Exchange term first, so every search is limited to sExch before the caller's terms
            // are joined with "and".
            sbRqValue.AppendFormat("{0}", sTerm);
            sbRqValue.AppendFormat("{0}", " and ");

            sTerm = Utils.FormatSearchTerms(oTerms);
            sbRqValue.AppendFormat("{0}", sTerm);

            oNMOut.OMaddData(0, Constants.SELECT_ONCNI_RQ);
            oNMOut.OMaddData(20008, sbRqValue.ToString());

            Utils.addFieldsOfInterest(oNMOut, PRI_aiMrvRefDataFlds);

            SelectOncniRqCtx oCtx =
                new SelectOncniRqCtx(sExch, oTerms, oContext);

            // The context keeps the exchange and the original terms, not the built request text.
            OMRequest oReq = PRO_oOse.addRq(oNMOut,
                                              PRO_oSelectOncniRqCb,
                                              oCtx);

            // The request is marked in flight after addRq. An OMException from setInFlightRq is
            // caught and ignored, so the request is still returned and already sent.
            try
            {
                PRO_oSelectOncniRqCb.setInFlightRq(oReq);
            }
            catch (OMException)
            {
            }

            return oReq;
        }

        /// <summary>
        /// Starts a market-data watch on one exchange and symbol for a set of flags. Inside the
        /// symbol rendezvous, it rejects a key that is already active or pending with code 8, then
        /// checks the PRD and tick size table. If either is missing, a SubscribeRqCtx is parked in
        /// PRO_oPendingSymDict behind the deferred request and the call returns. Otherwise one mrv
        /// watch is built, expanded once per set flag bit, stored in PRI_oSymDict and activated. A
        /// nonzero report code is thrown, not delivered by callback.
        /// </summary>
        public void subscribe(string sExch,
                              string sSym,
                              SubscriptionFlags eFlags,
                              object oContext)
        {
            // At least one bit inside SubscriptionFlags.All must be set; flags with no bit in All
            // are rejected here.
            if ((eFlags & SubscriptionFlags.All) == 0)
            {
                throw OMErrors.OMcreate(6, this, "subscribe");
            }

            if (string.IsNullOrEmpty(sExch) ||
                  string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "subscribe");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "subscribe");
            }

            string[] asKeyData = new string[PRO_aiSymKeyFlds.Length];
            asKeyData[0] = sExch;
            asKeyData[1] = sSym;

            // The same hash serves both symbol dictionaries, so through this method a key is never
            // pending and active at once.
            string sHashKey = Utils.getHash(asKeyData);
            
            PriceRefData oPrd = null;
            SymWatchCtx oSymWatch = null;
            SubscribeRqCtx oSubRqCtx = null;

            PriceRefDataRqCtx oPrdRqCtx = null;
            TstDefRqCtx oTstRqCtx = null;
            SubscribeRqCtx oSubRqCtx2 = null;
            TickSizeTable oTstTbl = null;
            int nRpCode;
            bool bMissingPrd;
            bool bMissingTstTbl;

            // Entered before the duplicate checks and left in the finally block, so every return
            // and throw below, including the deferral returns, passes the matching OMsignal(-1, 1,
            // true).
            PRI_oSymRendezvous.OMsignal(0, -1, true);

            try
            {
                if (PRI_oSymDict.TryGetValue(sHashKey, out oSymWatch))
                {
                    throw OMErrors.OMcreate(8, this, "subscribe");
                }

                if (PRO_oPendingSymDict.TryGetValue(sHashKey, out oSubRqCtx))
                {
                    throw OMErrors.OMcreate(8, this, "subscribe");
                }

                PRO_oEngine.verifyPrd(sExch,
                                      sSym,
                                      out oPrd,
                                      out oTstTbl,
                                      out nRpCode,
                                      out bMissingPrd,
                                      out bMissingTstTbl);

                // The deferred request goes out before the pending entry is added; if priceRefData
                // throws, nothing is recorded and the key stays free.
                if (bMissingPrd)
                {
                    oSubRqCtx2 = new SubscribeRqCtx(this,
                                                    sExch,
                                                    sSym,
                                                    eFlags,
                                                    oContext);
                    oPrdRqCtx =
                        new PriceRefDataRqCtx(oSubRqCtx2, oPrd);
                    PRO_oEngine.priceRefData(oPrdRqCtx);
                    PRO_oPendingSymDict.Add(sHashKey, oSubRqCtx2);
                    return;
                }

                // Reached only when the PRD is present; the tick size type read from it selects
                // which table giveTstypeTbl must supply.
                if (bMissingTstTbl)
                {
                    oSubRqCtx2 = new SubscribeRqCtx(this,
                                                    sExch,
                                                    sSym,
                                                    eFlags,
                                                    oContext);
                    oTstRqCtx =
                        new TstDefRqCtx(oSubRqCtx2, oPrd.TickSizeType);
                    giveTstypeTbl(oTstRqCtx);
                    PRO_oPendingSymDict.Add(sHashKey, oSubRqCtx2);
                    return;
                }

                // Unlike getVolumeAtPrice and rebuildBook, a nonzero code surfaces as an exception
                // carrying that code.
                if (nRpCode != 0)
                {
                    throw OMErrors.OMcreate(nRpCode, this, "subscribe");
                }

                // Past the checks, the PRD, tick size table and report code are all in order, so
                // the watch can be built.
                oSymWatch = new SymWatchCtx(asKeyData, eFlags, oContext);

                oSymWatch.Prd = oPrd;
                oSymWatch.RqInfo = initMrvRqInfo();
                oSymWatch.Watch = addNewWatch(oSymWatch);

                SubscriptionFlags eFlag = SubscriptionFlags.None;

                // Walks the single-bit values 1, 2, 4 … 131072; the next doubling, 262144, exceeds
                // 262143, so 18 bits are tested. Each set bit gets its own expandNewWatch call;
                // for example, Best plus HighLow adds four field lists in two calls. A set bit
                // that getFieldArrays does not map throws code 6 from expandNewWatch before the
                // dictionary is updated.
                for (int i = 1; i <= 262143; i *= 2)
                {
                    eFlag = (SubscriptionFlags)i;
                    
                    if ((eFlags & eFlag) != SubscriptionFlags.None)
                    {
                        expandNewWatch(oSymWatch.Watch, oSymWatch, eFlag);
                        // Quotes also opens a separate order-book watch through rebuildBook. It is
                        // kept on SubSymCtx so unsubscribe can find and remove it.
                        if (eFlag == SubscriptionFlags.Quotes)
                        {
                            oSymWatch.SubSymCtx.GobWatchCtx =
                                rebuildBook(sExch,
                                            sSym,
                                            oSymWatch.Prd,
                                            oSymWatch.Context);
                        }
                    }
                }

                // Stored before activation, so the watch is already reachable through the
                // dictionary when it starts.
                PRI_oSymDict.Add(sHashKey, oSymWatch);

                PRO_oOse.activateWatch(oSymWatch.Watch);
            }
            finally
            {
                PRI_oSymRendezvous.OMsignal(-1, 1, true);
            }
        }

        /// <summary>
        /// Watches all instruments of an underlying on one exchange and expiration, and all three
        /// values are required. A repeat of the same three values throws code 8. Unlike subscribe,
        /// there is no PRD or tick size check. Within the underlying rendezvous, an ouxs watch is
        /// added with PRO_oNewWatchCb, expanded per set flag bit with the underlying key fields,
        /// then stored and activated.
        /// </summary>
        public void subscribeByUnderlying(string sUnderlying,
                                          string sExchange,
                                          string sExpiration,
                                          SubscriptionFlags eFlags,
                                          object oContext)
        {
            if ((eFlags & SubscriptionFlags.All) == 0)
            {
                throw OMErrors.OMcreate(6, this, "subscribeByUnderlying");
            }

            if (string.IsNullOrEmpty(sUnderlying) ||
                string.IsNullOrEmpty(sExchange) ||
                string.IsNullOrEmpty(sExpiration))
            {
                throw OMErrors.OMcreate(6, this, "subscribeByUnderlying");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "subscribeByUnderlying");
            }

            // The order must match PRO_aiOuxsKeyFlds (underlying, exchange, expiration), because
            // expandOuxsWatch pairs KeyData[i] with that array's field i.
            string[] asKeyData = new string[PRO_aiOuxsKeyFlds.Length];
            asKeyData[0] = sUnderlying;
            asKeyData[1] = sExchange;
            asKeyData[2] = sExpiration;

            string sHashKey = Utils.getHash(asKeyData);

            OuxsWatchCtx oOuxsWatchCtx = null;
            OuxsWatchCtx oOuxsWatchCtxDuplicate = null;
            WatchInfo oWatch = null;
            RqInfo oRqInfo = null;

            PRI_oOuxsRendezvous.OMsignal(0, -1, true);

            try
            {
                // Only active entries exist for underlyings; there is no pending dictionary, so
                // this one lookup covers duplicates.
                if (PRI_oOuxsDict.TryGetValue(sHashKey, out oOuxsWatchCtxDuplicate))
                {
                    throw OMErrors.OMcreate(8, this, "subscribeByUnderlying");
                }
                oOuxsWatchCtx = new OuxsWatchCtx(asKeyData, eFlags, oContext);

                oRqInfo = initOuxsRqInfo();
                oOuxsWatchCtx.RqInfo = oRqInfo;
                oWatch = addOuxsWatch(oOuxsWatchCtx);

                SubscriptionFlags eFlag = SubscriptionFlags.None;

                // Same 18-bit walk as in subscribe, each set bit expanding the watch with that
                // flag's field lists.
                for (int i = 1; i <= 262143; i *= 2)
                {
                    eFlag = (SubscriptionFlags)i;

                    if ((eFlags & eFlag) != SubscriptionFlags.None)
                    {
                        expandOuxsWatch(oWatch, oOuxsWatchCtx, eFlag);
                    }
                }

                // The watch is attached to the context only after every expansion succeeded; a
                // throw in the loop leaves the dictionary unchanged.
                oOuxsWatchCtx.Watch = oWatch;
                PRI_oOuxsDict.Add(sHashKey, oOuxsWatchCtx);

                PRO_oOse.activateWatch(oWatch);
            }
            finally
            {
                PRI_oOuxsRendezvous.OMsignal(-1, 1, true);
            }
        }

        /// <summary>
        /// Watches depth-by-order data for one symbol, optionally at a single price, where NaN
        /// means no price. verifyPrd runs before the DBO rendezvous is entered. A missing PRD or
        /// tick size table parks a SubDboCtx in PRO_oSubDboDict after the deferred request is made,
        /// and a repeat of that key throws code 8. Otherwise the price is converted to feed text, a
        /// repeat DboWatchCtx key throws code 8, and a watch on PRO_aiDboFlds is added and
        /// recorded.
        /// </summary>
        public void subscribeDbo(string sExch,
                                 string sSym,
                                 double dPrice,
                                 object oContext)
        {
            if (string.IsNullOrEmpty(sExch) ||
                  string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "subscribeDbo");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "subscribeDbo");
            }

            PriceRefData oPrd = null;
            TickSizeTable oTstTbl = null;
            int nRpCode;
            bool bMissingPrd;
            bool bMissingTstTbl;

            PRO_oEngine.verifyPrd(sExch,
                                  sSym,
                                  out oPrd,
                                  out oTstTbl,
                                  out nRpCode,
                                  out bMissingPrd,
                                  out bMissingTstTbl);

            PRI_oDboWatchRendezvous.OMsignal(0, -1, true);

            try
            {
                // The pending key is built from the raw double price and the context;
                // unsubscribeDbo rebuilds it the same way to find the entry.
                if (bMissingPrd)
                {
                    SubDboCtx oSubDboCtxDuplicate = null;
                    string sKey =
                        SubDboCtx.buildKey(sExch,
                                           sSym,
                                           dPrice,
                                           oContext);

                    if (PRO_oSubDboDict.TryGetValue(sKey,
                                                    out oSubDboCtxDuplicate))
                    {
                        throw OMErrors.OMcreate(8,
                                                this,
                                                "subscribeDbo");
                    }
                    SubDboCtx oSubDboCtx =
                        new SubDboCtx(this,
                                      sExch,
                                      sSym,
                                      dPrice,
                                      oContext);
                    PriceRefDataRqCtx oPrdRqCtx =
                        new PriceRefDataRqCtx(oSubDboCtx,
                                              oPrd);
                    PRO_oEngine.priceRefData(oPrdRqCtx);
                    PRO_oSubDboDict.Add(oSubDboCtx.Key, oSubDboCtx);
                    return;
                }

                // Same parking as the PRD case above, but the deferred request asks for the tick
                // size table of the PRD's tick size type.
                if (bMissingTstTbl)
                {
                    SubDboCtx oSubDboCtxDuplicate = null;
                    string sKey =
                        SubDboCtx.buildKey(sExch,
                                           sSym,
                                           dPrice,
                                           oContext);

                    if (PRO_oSubDboDict.TryGetValue(sKey,
                                                    out oSubDboCtxDuplicate))
                    {
                        throw OMErrors.OMcreate(8,
                                                this,
                                                "subscribeDbo");
                    }
                    SubDboCtx oSubDboCtx =
                        new SubDboCtx(this,
                                      sExch,
                                      sSym,
                                      dPrice,
                                      oContext);
                    TstDefRqCtx oTstRqCtx =
                        new TstDefRqCtx(oSubDboCtx,
                                        oPrd.TickSizeType);
                    giveTstypeTbl(oTstRqCtx);
                    PRO_oSubDboDict.Add(oSubDboCtx.Key, oSubDboCtx);
                    return;
                }

                // A nonzero report code is thrown as an exception with that code, inside the
                // rendezvous.
                if (nRpCode != 0)
                {
                    throw OMErrors.OMcreate(nRpCode, this, "subscribeDbo");
                }

                string sFeedPrice;
                
                // NaN gives an empty feed price, which then serves both in the watch key and as
                // the value for the price field.
                if (double.IsNaN(dPrice))
                {
                    sFeedPrice = string.Empty;
                }
                else                
                {
                    // Same conversion as rebuildDboBook: for example, 1.25 with QtofPrice 100
                    // becomes 125, formatted at the precision the PRD gives for it.
                    double dFeedPrice =
                       dPrice *
                       oPrd.QtofPrice;

                    int nPrecision =
                        oPrd.getFeedPricePrecision(dFeedPrice);

                    sFeedPrice =
                        Utils.formatDouble(dFeedPrice,
                                            nPrecision);
                }

                // The live key uses the formatted feed price, not the raw double, so two prices
                // that format alike map to the same key.
                string sDboWatchKey =
                    DboWatchCtx.buildKey(sExch,
                                            sSym,
                                            sFeedPrice,
                                            oContext);
                DboWatchCtx oDboWatchCtx = null;

                if (PRI_oDboWatchDict.TryGetValue(sDboWatchKey,
                                                  out oDboWatchCtx))
                {
                    throw OMErrors.OMcreate(8, this, "subscribeDbo");
                }

                oDboWatchCtx = new DboWatchCtx(this, 
                                               sExch,
                                               sSym,
                                               sFeedPrice,
                                               oContext);
                oDboWatchCtx.Prd = oPrd;

                // Six slots for the six fields of PRO_aiDboFlds; only exchange, symbol and feed
                // price are filled, and the last three stay null.
                string[] asKeyValues = new string[PRO_aiDboFlds.Length];
                asKeyValues[0] = sExch;
                asKeyValues[1] = sSym;
                asKeyValues[2] = sFeedPrice;

                WatchInfo oWatchInfo = 
                    PRO_oOse.addWatch(PRO_aiDboFlds,
                                           asKeyValues,
                                           PRO_oDboWatchCb,
                                           oDboWatchCtx,
                                           false,
                                           0,
                                           true,
                                           false,
                                           true,
                                           false);

                // Only a real price also expands the watch with PRO_aiDboPreviousPriceFlds,
                // reusing the same key values.
                if (!double.IsNaN(dPrice))
                {
                    PRO_oOse.expandWatch(oWatchInfo,
                                         PRO_aiDboPreviousPriceFlds,
                                         asKeyValues);
                }

                oDboWatchCtx.Watch = oWatchInfo;
                PRI_oDboWatchDict.Add(oDboWatchCtx.Key, oDboWatchCtx);
            }
            finally
            {
                PRI_oDboWatchRendezvous.OMsignal(-1, 1, true);
            }
        }

        /// <summary>
        /// Ends a symbol subscription. A key that is only pending has its SubscribeRqCtx dropped
        /// and nothing more; a key that is neither pending nor active throws code 7. An active
        /// entry is removed from PRI_oSymDict inside the rendezvous, and its watches are removed
        /// afterwards, outside it.
        /// </summary>
        public void unsubscribe(string sExch,
                                string sSym)
        {
            if (string.IsNullOrEmpty(sExch) || 
                string.IsNullOrEmpty(sSym))
            {
                throw OMErrors.OMcreate(6, this, "unsubscribe");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "unsubscribe");
            }

            // Uses the two-argument getHash; entries are found only when it gives the same key as
            // the array form used in subscribe.
            string sHashKey = Utils.getHash(sExch, sSym);
            SymWatchCtx oCtx = null;
            SubscribeRqCtx oSubRqCtx = null;

            PRI_oSymRendezvous.OMsignal(0, -1, true);

            try
            {
                // The active dictionary is checked first; the pending one is consulted only when
                // the key is not active.
                if (!PRI_oSymDict.TryGetValue(sHashKey, out oCtx))
                {
                    if (!PRO_oPendingSymDict.TryGetValue(sHashKey, out oSubRqCtx))
                    {
                        throw OMErrors.OMcreate(7, this, "unsubscribe");
                    }
                    PRO_oPendingSymDict.Remove(sHashKey);
                    return;
                }
                PRI_oSymDict.Remove(sHashKey);
            }
            finally
            {
                PRI_oSymRendezvous.OMsignal(-1, 1, true);
            }

            // The order-book watch opened for Quotes is removed first, then its handles are
            // cleared. The chain of null checks covers subscriptions made without Quotes.
            if (oCtx != null && 
                oCtx.SubSymCtx != null && 
                oCtx.SubSymCtx.GobWatchCtx != null && 
                oCtx.SubSymCtx.GobWatchCtx.Watch != null)
            {
                PRO_oOse.removeWatch(oCtx.SubSymCtx.GobWatchCtx.Watch);
                oCtx.SubSymCtx.GobWatchCtx.clearHandles();
            }
            
            // oCtx is non-null here, because a missing entry either returned or threw inside the
            // try block.
            if (oCtx.Watch != null)
            {
                PRO_oOse.removeWatch(oCtx.Watch);
            }

            oCtx = null;

            return;
        }

        /// <summary>
        /// Removes an underlying watch; all three values are required and an unknown key throws
        /// code 8. The dictionary entry is removed inside the underlying rendezvous, the watch
        /// after it, and the context's Watch is then cleared.
        /// </summary>
        public void unsubscribeByUnderlying(string sUnderlying,
                                            string sExchange,
                                            string sExpiration)
        {
            if (string.IsNullOrEmpty(sUnderlying) ||
                string.IsNullOrEmpty(sExchange) ||
                string.IsNullOrEmpty(sExpiration))
            {
                throw OMErrors.OMcreate(6, this, "unsubscribeByUnderlying");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "unsubscribeByUnderlying");
            }

            string[] asKeyData = new string[PRO_aiOuxsKeyFlds.Length];
            asKeyData[0] = sUnderlying;
            asKeyData[1] = sExchange;
            asKeyData[2] = sExpiration;

            string sHashKey = Utils.getHash(asKeyData);
            OuxsWatchCtx oCtx = null;

            PRI_oOuxsRendezvous.OMsignal(0, -1, true);

            try
            {
                if (! PRI_oOuxsDict.TryGetValue(sHashKey, out oCtx))
                {
                    throw OMErrors.OMcreate(8, this, "unsubscribeByUnderlying");
                }

                PRI_oOuxsDict.Remove(sHashKey);
            }
            finally
            {
                PRI_oOuxsRendezvous.OMsignal(-1, 1, true);
            }

            if (oCtx.Watch != null)
            {
                PRO_oOse.removeWatch(oCtx.Watch);
                oCtx.Watch = null;
            }
        }

        /// <summary>
        /// Ends a DBO subscription. It looks first for a pending SubDboCtx keyed by raw price and
        /// context, which is simply dropped if found. Otherwise the symbol must have a PRD that is
        /// not still being requested, since the feed price in the watch key is rebuilt from it. The
        /// same conversion as in subscribeDbo then produces the DboWatchCtx key, and the entry and
        /// its watch are removed. Each failed lookup throws code 8.
        /// </summary>
        public void unsubscribeDbo(string sExchange,
                                   string sSymbol,
                                   double dPrice,
                                   object oContext)
        {
            if (string.IsNullOrEmpty(sExchange) ||
                string.IsNullOrEmpty(sSymbol))
            {
                throw OMErrors.OMcreate(6, this, "unsubscribeDbo");
            }

            if (PRO_oOse == null)
            {
                throw OMErrors.OMcreate(11, this, "unsubscribeDbo");
            }

            PriceRefData oPrd = null;
            // This hash is used only for the engine's PRD lookup, not for either DBO dictionary.
            string sHashKey = Utils.getHash(sExchange, sSymbol);
            
            PRI_oDboWatchRendezvous.OMsignal(0, -1, true);

            try
            {
                SubDboCtx oSubDboCtx = null;
                string sKey =
                    SubDboCtx.buildKey(sExchange,
                                        sSymbol,
                                        dPrice,
                                        oContext);

                // A pending entry has no watch yet, so removing it from the dictionary is all that
                // is needed.
                if (PRO_oSubDboDict.TryGetValue(sKey,
                                                out oSubDboCtx))
                {
                    PRO_oSubDboDict.Remove(sKey);
                    return;
                }

                if (!PRO_oEngine.TryGetPrd(sHashKey, out oPrd))
                {
                    throw OMErrors.OMcreate(8, this, "unsubscribeDbo");
                }

                // A PRD still in the RqNeeded or RqSent state ends the call with code 8 before its
                // QtofPrice is used.
                if (oPrd.PRO_eRqState == RqState.RqNeeded ||
                    oPrd.PRO_eRqState == RqState.RqSent)
                {
                    throw OMErrors.OMcreate(8, this, "unsubscribeDbo");
                }

                string sFeedPrice;

                // This conversion must stay identical to the one in subscribeDbo, or the rebuilt
                // key will not match the stored one.
                if (double.IsNaN(dPrice))
                {
                    sFeedPrice = string.Empty;
                }
                else
                {
                    double dFeedPrice =
                       dPrice *
                       oPrd.QtofPrice;

                    int nPrecision =
                        oPrd.getFeedPricePrecision(dFeedPrice);

                    sFeedPrice =
                        Utils.formatDouble(dFeedPrice,
                                           nPrecision);
                }

                string sDboWatchKey =
                    DboWatchCtx.buildKey(sExchange,
                                         sSymbol,
                                         sFeedPrice,
                                         oContext);
                DboWatchCtx oDboWatchCtx = null;

                if (!PRI_oDboWatchDict.TryGetValue(sDboWatchKey,
                                                   out oDboWatchCtx))
                {
                    throw OMErrors.OMcreate(8, this, "unsubscribeDbo");
                }

                // Removed from the dictionary first, then from PRO_oOse, both still inside the
                // rendezvous.
                PRI_oDboWatchDict.Remove(sDboWatchKey);
                PRO_oOse.removeWatch(oDboWatchCtx.Watch);
            }
            finally
            {
                PRI_oDboWatchRendezvous.OMsignal(-1, 1, true);
            }
        }

        /// <summary>
        /// Adds an ouxs watch from the context's RqInfo and key data, with PRO_oNewWatchCb and auto
        /// delete set, without activating it. subscribeByUnderlying activates it after all
        /// expansions.
        /// </summary>
        private WatchInfo addOuxsWatch(OuxsWatchCtx oCtx)
        {
            WatchInfo oWatch = 
                    PRO_oOse.addWatch(oCtx.RqInfo,
                                      oCtx.KeyData,
                                      3,
                                      PRO_oNewWatchCb,
                                      oCtx,
                                      false,
                                      0,
                                      false,
                                      0,
                                      true, /* auto delete */
                                      false,
                                      false);
            return oWatch;
        }

        /// <summary>
        /// Adds one field set per array from getFieldArrays. Each set is the three underlying key
        /// fields with the context's key values, followed by the flag's fields with empty values.
        /// For Prints the set is {1026, 10101, 67, 10101, 10100, 6}, with values {underlying,
        /// exchange, expiration, "", "", ""}. A flag with no mapping throws code 6 before any
        /// expansion.
        /// </summary>
        private void expandOuxsWatch(WatchInfo oWatch, OuxsWatchCtx oCtx, SubscriptionFlags eFlag)
        {
            List<int[]> oListOfFieldArrays = getFieldArrays(eFlag);

            int nHowManyKeyItems = PRO_aiOuxsKeyFlds.Length;

            if (oListOfFieldArrays.Count < 1)
            {
                throw OMErrors.OMcreate(6, this, "expandOuxsWatch");
            }

            foreach (int[] aiFields in oListOfFieldArrays)
            {
                int[] aiNewFields = new int[aiFields.Length + nHowManyKeyItems];

                string[] asValues = new string[aiFields.Length + nHowManyKeyItems];

                for (int i = 0; i < nHowManyKeyItems; i++)
                {
                    asValues[i] = oCtx.KeyData[i];
                    aiNewFields[i] = PRO_aiOuxsKeyFlds[i];
                }

                for (int i = nHowManyKeyItems; i < aiFields.Length + nHowManyKeyItems; i++)
                {
                    asValues[i] = string.Empty;
                    aiNewFields[i] = aiFields[i - nHowManyKeyItems];
                }

                PRO_oOse.expandWatch(oWatch, aiNewFields, asValues);
            }
            return;
        }

        /// <summary>
        /// Same watch settings as addOuxsWatch, but for a per-symbol NewWatchCtx, which subscribe
        /// then expands and activates.
        /// </summary>
        private WatchInfo addNewWatch(NewWatchCtx oCtx)
        {
            WatchInfo oWatch =
                PRO_oOse.addWatch(oCtx.RqInfo,
                                  oCtx.KeyData,
                                  3,
                                  PRO_oNewWatchCb,
                                  oCtx,
                                  false,
                                  0,
                                  false,
                                  0,
                                  true, /* auto delete */
                                  false,
                                  false);
            return oWatch;
        }

        /// <summary>
        /// Works like expandOuxsWatch, except the key fields come from the context's
        /// RqInfo.getKeys() rather than a fixed array, so KeyData must hold at least that many
        /// values in the same order. If getKeys returns the {10101, 10100} given to addRqInfo in
        /// initMrvRqInfo, Prints adds {10101, 10100, 10101, 10100, 6} with values {exchange,
        /// symbol, "", "", ""}.
        /// </summary>
        private void expandNewWatch(WatchInfo oWatch, NewWatchCtx oCtx, SubscriptionFlags eFlag)
        {
            // Checked first because getKeys is called on RqInfo below.
            if (oCtx == null || oCtx.RqInfo == null)
            {
                throw OMErrors.OMcreate(6, this, "expandNewWatch");
            }

            List<int[]> oListOfFieldArrays = getFieldArrays(eFlag);

            int[] aiKeyFlds = oCtx.RqInfo.getKeys();
            int nHowManyKeyItems = aiKeyFlds.Length;

            if (oListOfFieldArrays.Count < 1)
            {
                throw OMErrors.OMcreate(6, this, "expandNewWatch");
            }

            foreach (int[] aiFields in oListOfFieldArrays)
            {
                int[] aiNewFields = new int[aiFields.Length + nHowManyKeyItems];

                string[] asValues = new string[aiFields.Length + nHowManyKeyItems];

                for (int i = 0; i < nHowManyKeyItems; i++)
                {
                    asValues[i] = oCtx.KeyData[i];
                    aiNewFields[i] = aiKeyFlds[i];
                }

                // Data fields get empty strings rather than values, so only the key positions
                // carry the context's data.
                for (int i = nHowManyKeyItems; i < aiFields.Length + nHowManyKeyItems; i++)
                {
                    asValues[i] = string.Empty;
                    aiNewFields[i] = aiFields[i - nHowManyKeyItems];
                }

                PRO_oOse.expandWatch(oWatch, aiNewFields, asValues);
            }
            return;
        }
    }
}
