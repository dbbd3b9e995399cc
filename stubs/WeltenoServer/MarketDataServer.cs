// Stand-in for the Welteno market-data server (the connection point REngine.login is given, by default
// login_agent_tp_aws_europec). It registers its connection point with the location broker (host:port), then serves the
// client's market-data channel: the RU/IM handshake, then frames of OMNMs, raw (encoding 1) or zlib (encoding 2, chosen
// by the client's first frame). Requests carry 0 = name and 32760 = mark; every answer is data NMs, then one final NM
// with 32767 = name, the mark echoed, 32764 = rp code (0 = ok) and 32766 = "".
//   {0:"are_you_there", 32752:secs, 32752:usecs}        -> {32767, 32752.., 50100, 50101, 32766:""}
//   {0:"set_device_*"/"set_io_device_remote_info", ..}   -> nothing (no mark)
//   {0:"destroy_device"} (the client closing its device)  -> the connection is closed (the runtime's destroy_device page)
//   {0:"login", 31003:user, 30004:MD5(password) "X2" '-'} -> 32764 "0", or "1003" (unknown user, wrong password)
//   {0:"login_info"}, {0:"ping"}                         -> 31003:user / nothing, 32764 "0"
//   {0:"price_ref_data", (10101:exch, 10100:sym)..}      -> one data NM per known instrument: 10101, 10100, 54384 feed to
//        quote price, 54385 its inverse, 54386 min tick, 54387 min feed price change, 54167 tick size type, 54940, 54950,
//        749, 10116; the final NM has 32764 "7" if one of them is unknown
//   {0:"tick_size_table", 54167:type..}                  -> one data NM per known type: 54167, and per row 54386 min tick,
//        54168 first price, 54170 its operator, 54169 last price, 54171 its operator; 32764 "7" for an unknown type
//   {0:"mrv", 10101, 10100}                              -> the subscription image (or reference data): a data NM and the
//        final NM both with the instrument's reference and price reference data; 32764 "7" if unknown; then the
//        best bid and best ask known so far, each as an update, when the connection subscribed to them
//   {0:"mrv_underlying"/"mrv_underlying_stk", [1026:underlying], [10101:exch], [67:expiration]}
//                                                        -> one data NM (reference data) per instrument that matches;
//        32764 "7" if none
//   {0:"subscribe"/"unsubscribe", <fid>:<value>.., 32762:<fid>..} -> kept per connection, no answer
//   another request with a mark                          -> 32764 "6", 32766 "6", "unknown request"
// Data requests before a successful login end in 32764 "11". Quote updates (no 0, no 32767) go to each logged-in
// connection one of whose subscriptions they match (valued fields equal, wildcard fields present):
//   best bid {10101, 10100, 22:price, 30:size, 50100:secs, 50101:usecs}, best ask {10101, 10100, 25:price, 31:size, ..}.
// Prices are feed prices, sent as given; the client's price is feed price * fprice_to_qprice.
// Users: lines "user:password". Instruments: lines
//   exchange,symbol,fprice_to_qprice,tick_size_type,min_tick[,product_code,underlying,expiration,instrument_type,description,currency]
//   tick,tick_size_type,min_tick,first_price,first_price_operator,last_price,last_price_operator   (rows of a tick size table;
//        a type without rows gets one row of its instrument's min tick)
// '#' starts a comment line. Quotes (Publish): "exchange symbol bid ask [bid_size ask_size]" or "bid|ask exchange symbol price size".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ComponentAce.Compression.Libs.zlib;
using com.prideren.rapi;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class MarketDataServer : TcpRole
	{
		public const string DEF_NAME = "login_agent_tp_aws_europec";

		// the subscription requests (ZenberixStreamEngine) and the runtime's destroy_device page; the other request
		// names, field ids and codes are the library's (Constants, Fields, FieldIds, OMErrors)
		public const string SUBSCRIBE = "subscribe";
		public const string UNSUBSCRIBE = "unsubscribe";
		public const string DESTROY_DEVICE = "destroy_device";

		private class Instrument
		{
			public string sExch, sSym, sFtoq, sTickType, sMinTick, sProduct, sUnderlying, sExpiration, sType, sDescription, sCurrency;
		}

		private class Subscription
		{
			public Dictionary<int, string> oValues = new Dictionary<int, string>();
			public SortedSet<int> oWildcards = new SortedSet<int>();
			public string sKey;
		}

		private class Client
		{
			public NetworkStream oStream;
			public int iEncoding = OMStream.NO_ENCODING;
			public MemStream oInMem, oOutMem;
			public ZOutputStream oInflate, oDeflate;
			public string sUser;
			public bool bLoggedIn;
			public bool bDestroyed;
			public List<Subscription> oSubs = new List<Subscription>();
		}

		private readonly Dictionary<string, string> PRI_oUsers = new Dictionary<string, string>();
		private readonly Dictionary<string, Instrument> PRI_oInstruments = new Dictionary<string, Instrument>();
		private readonly List<string> PRI_oOrder = new List<string>();
		private readonly Dictionary<string, List<string[]>> PRI_oTickRows = new Dictionary<string, List<string[]>>();
		private readonly Dictionary<string, Dictionary<int, string>> PRI_oLastBid = new Dictionary<string, Dictionary<int, string>>();
		private readonly Dictionary<string, Dictionary<int, string>> PRI_oLastAsk = new Dictionary<string, Dictionary<int, string>>();
		private readonly List<Client> PRI_oClients = new List<Client>();
		private LocationBroker PRI_oBroker;
		private string PRI_sName;

		public MarketDataServer() : base("md")
		{
		}

		// ---- configuration

		public void AddUser(string sUser, string sPassword)
		{
			lock (PRI_oUsers)
				PRI_oUsers[sUser] = sPassword;
		}

		// "user:password" lines
		public void AddUsers(IEnumerable<string> oLines)
		{
			foreach (string sLine in content(oLines))
			{
				int iSep = sLine.IndexOf(':');
				if (iSep <= 0)
					throw new FormatException("user line \"" + sLine + "\" is not user:password");
				AddUser(sLine.Substring(0, iSep), sLine.Substring(iSep + 1));
			}
		}

		public void LoadUsers(string sFile)
		{
			AddUsers(File.ReadAllLines(sFile));
		}

		// instrument lines and "tick,..." lines (see the top of the file)
		public void AddInstruments(IEnumerable<string> oLines)
		{
			foreach (string sLine in content(oLines))
			{
				string[] asCol = sLine.Split(',');
				for (int i = 0; i < asCol.Length; i++)
					asCol[i] = asCol[i].Trim();
				if (asCol[0] == "tick")
				{
					if (asCol.Length < 3 || !isNumber(asCol[2]))
						throw new FormatException("tick line \"" + sLine + "\" needs tick,type,min_tick[,fp,fp_op,lp,lp_op]");
					lock (PRI_oInstruments)
					{
						if (!PRI_oTickRows.ContainsKey(asCol[1]))
							PRI_oTickRows[asCol[1]] = new List<string[]>();
						PRI_oTickRows[asCol[1]].Add(new[] { asCol[2], col(asCol, 3), col(asCol, 4), col(asCol, 5), col(asCol, 6) });
					}
					continue;
				}
				if (asCol.Length < 5 || asCol[0] == "" || asCol[1] == "" || !isNumber(asCol[2]) || asCol[3] == "" || !isNumber(asCol[4]))
					throw new FormatException("instrument line \"" + sLine + "\" needs exchange,symbol,fprice_to_qprice,tick_size_type,min_tick");
				Instrument oInst = new Instrument
				{
					sExch = asCol[0], sSym = asCol[1], sFtoq = asCol[2], sTickType = asCol[3], sMinTick = asCol[4],
					sProduct = col(asCol, 5), sUnderlying = col(asCol, 6), sExpiration = col(asCol, 7), sType = col(asCol, 8),
					sDescription = col(asCol, 9), sCurrency = col(asCol, 10)
				};
				lock (PRI_oInstruments)
				{
					string sKey = key(oInst.sExch, oInst.sSym);
					if (!PRI_oInstruments.ContainsKey(sKey))
						PRI_oOrder.Add(sKey);
					PRI_oInstruments[sKey] = oInst;
				}
			}
		}

		public void LoadInstruments(string sFile)
		{
			AddInstruments(File.ReadAllLines(sFile));
		}

		// ---- registration with the location broker

		// in process
		public void Register(LocationBroker oBroker, string sName)
		{
			PRI_oBroker = oBroker;
			PRI_sName = sName;
			oBroker.Register(sName, Address);
		}

		// over the wire: {0:"update", 30110:name, 30101:host:port} to the broker at sBrokerAddr (host:port)
		public void Register(string sBrokerAddr, string sName)
		{
			int iSep = sBrokerAddr.LastIndexOf(':');
			using (TcpClient oTcp = new TcpClient(sBrokerAddr.Substring(0, iSep), int.Parse(sBrokerAddr.Substring(iSep + 1))))
			{
				OMNM oRq = new OMNM();
				oRq.OMaddData(Fields.COMMON_USE_REQUEST_ID, OMResolver.RQ_UPDATE);
				oRq.OMaddData(OMResolver.FLD_NAME, sName);
				oRq.OMaddData(OMResolver.FLD_ADDRESS, Address);
				Wire.WriteFrame(oTcp.GetStream(), Wire.Join(new[] { oRq }));
				byte[] ayRp = Wire.ReadFrame(oTcp.GetStream());
				List<OMNM> oRp = ayRp == null ? new List<OMNM>() : Wire.Parse(ayRp);
				if (oRp.Count == 0 || oRp[0].OMgetFieldCount(OMTags.OM_FIELD_ERROR) != 1)
					throw new IOException("the location broker " + sBrokerAddr + " refused " + sName);
			}
			PRI_sName = sName;
			Program.Log(PRO_sRole, sName + " registered at " + sBrokerAddr + " as " + Address);
		}

		// stops listening, unregisters (in process) and closes every connection
		public void Close()
		{
			Stop();
			if (PRI_oBroker != null)
				PRI_oBroker.Unregister(PRI_sName);
			lock (PRI_oClients)
				foreach (Client oClient in PRI_oClients)
					oClient.oStream.Close();
		}

		// ---- quotes

		public int PublishBid(string sExch, string sSym, string sPrice, string sSize)
		{
			return publish(sExch, sSym, Fields.BEST_BID_PRICE, Fields.BEST_BID_SIZE, sPrice, sSize, PRI_oLastBid);
		}

		public int PublishAsk(string sExch, string sSym, string sPrice, string sSize)
		{
			return publish(sExch, sSym, Fields.BEST_ASK_PRICE, Fields.BEST_ASK_SIZE, sPrice, sSize, PRI_oLastAsk);
		}

		// one input line (see the top of the file); returns the number of messages sent
		public int Publish(string sLine)
		{
			string[] asWord = sLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if ((asWord.Length == 5) && (asWord[0] == "bid" || asWord[0] == "ask"))
			{
				if (asWord[0] == "bid")
					return PublishBid(asWord[1], asWord[2], asWord[3], asWord[4]);
				return PublishAsk(asWord[1], asWord[2], asWord[3], asWord[4]);
			}
			if (asWord.Length == 4 || asWord.Length == 6)
			{
				string sBidSize = asWord.Length == 6 ? asWord[4] : "1";
				string sAskSize = asWord.Length == 6 ? asWord[5] : "1";
				checkQuote(asWord[0], asWord[1], asWord[3], sAskSize);
				return PublishBid(asWord[0], asWord[1], asWord[2], sBidSize) + PublishAsk(asWord[0], asWord[1], asWord[3], sAskSize);
			}
			throw new FormatException("quote \"" + sLine + "\" is not \"exchange symbol bid ask [bid_size ask_size]\" or \"bid|ask exchange symbol price size\"");
		}

		// logged-in connections subscribed to the best bid or ask of an instrument
		public int Subscribers(string sExch, string sSym)
		{
			int iCount = 0;
			lock (PRI_oClients)
				foreach (Client oClient in PRI_oClients)
					lock (oClient)
						if (oClient.bLoggedIn &&
							(matches(oClient, quoteFields(sExch, sSym, Fields.BEST_BID_PRICE, Fields.BEST_BID_SIZE, "0", "0")) ||
							matches(oClient, quoteFields(sExch, sSym, Fields.BEST_ASK_PRICE, Fields.BEST_ASK_SIZE, "0", "0"))))
							iCount++;
			return iCount;
		}

		public int LoggedIn
		{
			get
			{
				int iCount = 0;
				lock (PRI_oClients)
					foreach (Client oClient in PRI_oClients)
						if (oClient.bLoggedIn)
							iCount++;
				return iCount;
			}
		}

		private int publish(string sExch, string sSym, int iPriceFld, int iSizeFld, string sPrice, string sSize,
			Dictionary<string, Dictionary<int, string>> oLast)
		{
			checkQuote(sExch, sSym, sPrice, sSize);
			Dictionary<int, string> oFields = quoteFields(sExch, sSym, iPriceFld, iSizeFld, sPrice, sSize);
			lock (PRI_oInstruments)
				oLast[key(sExch, sSym)] = oFields;
			int iSent = 0;
			List<Client> oClients;
			lock (PRI_oClients)
				oClients = new List<Client>(PRI_oClients);
			foreach (Client oClient in oClients)
			{
				bool bMatch;
				lock (oClient)
					bMatch = oClient.bLoggedIn && matches(oClient, oFields);
				if (bMatch && send(oClient, new List<OMNM> { toNM(oFields) }))
					iSent++;
			}
			if (Program.bVerbose || iSent > 0)
				Program.Log(PRO_sRole, (iPriceFld == Fields.BEST_BID_PRICE ? "bid " : "ask ") + sExch + " " + sSym + " " + sPrice +
					" x " + sSize + " -> " + iSent + " connection(s)");
			return iSent;
		}

		private void checkQuote(string sExch, string sSym, string sPrice, string sSize)
		{
			long lSize;
			if (find(sExch, sSym) == null)
				throw new ArgumentException("unknown instrument " + sExch + " " + sSym);
			if (!isNumber(sPrice) || !long.TryParse(sSize, NumberStyles.Integer, CultureInfo.InvariantCulture, out lSize))
				throw new FormatException("bad price \"" + sPrice + "\" or size \"" + sSize + "\"");
		}

		private static Dictionary<int, string> quoteFields(string sExch, string sSym, int iPriceFld, int iSizeFld, string sPrice, string sSize)
		{
			int iSecs, iUsecs;
			Utils.getTimestamp(out iSecs, out iUsecs);
			return new Dictionary<int, string>
			{
				{ Fields.EXCHANGE, sExch }, { Fields.SYMBOL, sSym }, { iPriceFld, sPrice }, { iSizeFld, sSize },
				{ Fields.SSBOE, iSecs.ToString() }, { Fields.USECS, iUsecs.ToString() }
			};
		}

		// the client's matching (omsubscriptions): every valued field equal, every wildcard field present
		private static bool matches(Client oClient, Dictionary<int, string> oFields)
		{
			foreach (Subscription oSub in oClient.oSubs)
			{
				bool bMatch = true;
				foreach (KeyValuePair<int, string> oKvp in oSub.oValues)
				{
					string sValue;
					bMatch &= oFields.TryGetValue(oKvp.Key, out sValue) && sValue == oKvp.Value;
				}
				foreach (int iField in oSub.oWildcards)
					bMatch &= oFields.ContainsKey(iField);
				if (bMatch)
					return true;
			}
			return false;
		}

		// ---- the connection

		protected override void serve(Socket oSocket, NetworkStream oStream)
		{
			Client oClient = new Client();
			oClient.oStream = oStream;

			// RU/IM: 'R' 'U' | uint16 BE len | name, raw or zlib; answered "IM" the same way
			byte[] ayAuth = Wire.ReadFrame(oStream);
			if (ayAuth == null)
				return;
			if (!Wire.IsAuthRequest(ayAuth))
			{
				oClient.iEncoding = OMStream.DFL_ENCODING;
				oClient.oInMem = new MemStream();
				oClient.oInflate = new ZOutputStream(oClient.oInMem);
				oClient.oOutMem = new MemStream();
				oClient.oDeflate = new ZOutputStream(oClient.oOutMem, 6);
				ayAuth = decode(oClient, ayAuth);
			}
			if (!Wire.IsAuthRequest(ayAuth))
			{
				Program.Log(PRO_sRole, "no RU handshake, refused");
				writeFrame(oClient, OMTags.AUTH_REPLY_NO);
				return;
			}
			Program.Log(PRO_sRole, "auth " + Encoding.ASCII.GetString(ayAuth, 4, ayAuth.Length - 4) + ", encoding " + oClient.iEncoding);
			writeFrame(oClient, OMTags.AUTH_REPLY_YES);

			lock (PRI_oClients)
				PRI_oClients.Add(oClient);
			try
			{
				byte[] ayFrame;
				while (!oClient.bDestroyed && (ayFrame = Wire.ReadFrame(oStream)) != null)
				{
					List<OMNM> oOut = new List<OMNM>();
					foreach (OMNM oNM in Wire.Parse(decode(oClient, ayFrame)))
						handle(oClient, oNM, oOut);
					if (oOut.Count > 0)
						send(oClient, oOut);
				}
			}
			finally
			{
				lock (PRI_oClients)
					PRI_oClients.Remove(oClient);
				if (oClient.sUser != null)
					Program.Log(PRO_sRole, oClient.sUser + " gone");
			}
		}

		private void handle(Client oClient, OMNM oNM, List<OMNM> oOut)
		{
			string sRq = Wire.Get(oNM, Fields.COMMON_USE_REQUEST_ID);
			if (sRq == null)
				return;
			if (Program.bVerbose)
				Program.Log(PRO_sRole, "<- " + Wire.Dump(oNM));
			if (sRq == SUBSCRIBE || sRq == UNSUBSCRIBE)
			{
				subscription(oClient, oNM, sRq == SUBSCRIBE);
				return;
			}
			if (sRq == OMResolver.RQ_PING)
			{
				oOut.Add(Wire.Pong(oNM));
				return;
			}
			if (sRq == DESTROY_DEVICE)
			{
				oClient.bDestroyed = true;
				return;
			}
			if (oNM.OMgetFieldCount(OMTags.OM_FIELD_USER) == 0)
				return;

			int iFirst = oOut.Count;
			if (sRq == Constants.LOGIN_RQ)
				login(oClient, oNM, oOut);
			else if (sRq == Constants.PRICE_REF_DATA_RQ || sRq == Constants.TICK_SIZE_TABLE_RQ || sRq == Constants.MRV_REF_DATA_RQ ||
				sRq == Constants.MRV_UNDERLYING_RQ || sRq == Constants.MRV_UNDERLYING_STK_RQ || sRq == Constants.LOGIN_INFO_RQ ||
				sRq == Constants.PING_RQ)
			{
				if (!oClient.bLoggedIn)
					oOut.Add(final(oNM, Constants.MSG_SENT_BEFORE_SESSION_UP));
				else if (sRq == Constants.PRICE_REF_DATA_RQ)
					priceRefData(oNM, oOut);
				else if (sRq == Constants.TICK_SIZE_TABLE_RQ)
					tickSizeTable(oNM, oOut);
				else if (sRq == Constants.MRV_REF_DATA_RQ)
					mrv(oClient, oNM, oOut);
				else if (sRq == Constants.LOGIN_INFO_RQ)
				{
					OMNM oRp = Wire.Reply(oNM);
					oRp.OMaddData(FieldIds.MNM_USER, oClient.sUser);
					oOut.Add(end(oRp, 0));
				}
				else if (sRq == Constants.PING_RQ)
					oOut.Add(final(oNM, 0));
				else
					underlying(oNM, oOut);
			}
			else
			{
				OMNM oRp = Wire.Reply(oNM);
				oRp.OMaddData(Fields.COMMON_USE_RESPONSE_STATUS, OMErrors.OM_BADARGS.ToString());
				oOut.Add(Wire.Fail(oRp, OMErrors.OM_BADARGS, "unknown request " + sRq));
			}
			if (Program.bVerbose)
				for (int i = iFirst; i < oOut.Count; i++)
					Program.Log(PRO_sRole, "-> " + Wire.Dump(oOut[i]));
		}

		private void login(Client oClient, OMNM oRq, List<OMNM> oOut)
		{
			string sUser = Wire.Get(oRq, FieldIds.MNM_USER);
			string sHash = Wire.Get(oRq, FieldIds.MNM_PASSWORD);
			string sPassword;
			bool bKnown;
			lock (PRI_oUsers)
				bKnown = sUser != null && PRI_oUsers.TryGetValue(sUser, out sPassword) &&
					sHash == Utils.EncryptDataToMd5HashAndFormat(sPassword, "X2", "-");
			lock (oClient)
			{
				oClient.bLoggedIn = bKnown;
				oClient.sUser = bKnown ? sUser : null;
			}
			Program.Log(PRO_sRole, "login " + sUser + (bKnown ? ": ok" : ": refused"));
			OMNM oRp = Wire.Reply(oRq);
			if (sUser != null)
				oRp.OMaddData(FieldIds.MNM_USER, sUser);
			oOut.Add(end(oRp, bKnown ? 0 : OMErrors.OM_SECURITY));
		}

		private void priceRefData(OMNM oRq, List<OMNM> oOut)
		{
			int iCode = 0;
			int iCount = Math.Min(oRq.OMgetFieldCount(Fields.EXCHANGE), oRq.OMgetFieldCount(Fields.SYMBOL));
			for (int i = 0; i < iCount; i++)
			{
				Instrument oInst = find(oRq.OMgetDataString(Fields.EXCHANGE, i), oRq.OMgetDataString(Fields.SYMBOL, i));
				if (oInst == null)
				{
					iCode = OMErrors.OM_NOEXIST;
					continue;
				}
				OMNM oRp = Wire.Reply(oRq);
				addPrd(oRp, oInst);
				oOut.Add(oRp);
			}
			oOut.Add(final(oRq, iCount == 0 ? OMErrors.OM_BADARGS : iCode));
		}

		private void tickSizeTable(OMNM oRq, List<OMNM> oOut)
		{
			int iCode = 0;
			for (int i = 0; i < oRq.OMgetFieldCount(FieldIds.MNM_TICK_SIZE_TYPE); i++)
			{
				string sType = oRq.OMgetDataString(FieldIds.MNM_TICK_SIZE_TYPE, i);
				List<string[]> oRows = tickRows(sType);
				if (oRows == null)
				{
					iCode = OMErrors.OM_NOEXIST;
					continue;
				}
				OMNM oRp = Wire.Reply(oRq);
				oRp.OMaddData(FieldIds.MNM_TICK_SIZE_TYPE, sType);
				foreach (string[] asRow in oRows)
				{
					oRp.OMaddData(FieldIds.MNM_MIN_QPRICE_CHANGE, asRow[0]);
					oRp.OMaddData(FieldIds.MNM_TICK_SIZE_FIRST_PRICE, asRow[1]);
					oRp.OMaddData(FieldIds.MNM_TICK_SIZE_FP_OPERATOR, asRow[2]);
					oRp.OMaddData(FieldIds.MNM_TICK_SIZE_LAST_PRICE, asRow[3]);
					oRp.OMaddData(FieldIds.MNM_TICK_SIZE_LP_OPERATOR, asRow[4]);
				}
				oOut.Add(oRp);
			}
			oOut.Add(final(oRq, iCode));
		}

		private List<string[]> tickRows(string sType)
		{
			lock (PRI_oInstruments)
			{
				List<string[]> oRows;
				if (PRI_oTickRows.TryGetValue(sType, out oRows))
					return oRows;
				foreach (string sKey in PRI_oOrder)
					if (PRI_oInstruments[sKey].sTickType == sType)
						return new List<string[]> { new[] { PRI_oInstruments[sKey].sMinTick, "", "", "", "" } };
			}
			return null;
		}

		// image of a subscription (or reference data); then the sides known so far that the connection subscribed to
		private void mrv(Client oClient, OMNM oRq, List<OMNM> oOut)
		{
			string sExch = Wire.Get(oRq, Fields.EXCHANGE);
			string sSym = Wire.Get(oRq, Fields.SYMBOL);
			Instrument oInst = find(sExch, sSym);
			if (oInst == null)
			{
				OMNM oFail = Wire.Reply(oRq);
				if (sExch != null)
					oFail.OMaddData(Fields.EXCHANGE, sExch);
				if (sSym != null)
					oFail.OMaddData(Fields.SYMBOL, sSym);
				oOut.Add(end(oFail, OMErrors.OM_NOEXIST));
				return;
			}
			OMNM oData = Wire.Reply(oRq);
			addRefData(oData, oInst);
			oOut.Add(oData);
			OMNM oRp = Wire.Reply(oRq);
			addRefData(oRp, oInst);
			oOut.Add(end(oRp, 0));

			foreach (Dictionary<string, Dictionary<int, string>> oLast in new[] { PRI_oLastBid, PRI_oLastAsk })
			{
				Dictionary<int, string> oFields;
				lock (PRI_oInstruments)
					oLast.TryGetValue(key(sExch, sSym), out oFields);
				bool bMatch;
				lock (oClient)
					bMatch = oFields != null && matches(oClient, oFields);
				if (bMatch)
					oOut.Add(toNM(oFields));
			}
		}

		private void underlying(OMNM oRq, List<OMNM> oOut)
		{
			string sUnderlying = Wire.Get(oRq, FieldIds.MNM_UNDERLYING_SYMBOL);
			string sExch = Wire.Get(oRq, Fields.EXCHANGE);
			string sExp = Wire.Get(oRq, FieldIds.MNM_EXPIRATION_DATE);
			List<Instrument> oFound = new List<Instrument>();
			lock (PRI_oInstruments)
				foreach (string sKey in PRI_oOrder)
				{
					Instrument oInst = PRI_oInstruments[sKey];
					if ((string.IsNullOrEmpty(sUnderlying) || oInst.sUnderlying == sUnderlying) &&
						(string.IsNullOrEmpty(sExch) || oInst.sExch == sExch) &&
						(string.IsNullOrEmpty(sExp) || oInst.sExpiration == sExp))
						oFound.Add(oInst);
				}
			foreach (Instrument oInst in oFound)
			{
				OMNM oRp = Wire.Reply(oRq);
				addRefData(oRp, oInst);
				oOut.Add(oRp);
			}
			oOut.Add(final(oRq, oFound.Count == 0 ? OMErrors.OM_NOEXIST : 0));
		}

		private void subscription(Client oClient, OMNM oNM, bool bAdd)
		{
			Subscription oSub = new Subscription();
			foreach (object oField in oNM.OMgetFieldList())
			{
				int iField = Convert.ToInt32(oField);
				if (iField == Fields.COMMON_USE_REQUEST_ID)
					continue;
				if (iField == FieldIds.MNM_FIELD_LIST)
				{
					foreach (string sField in Wire.GetAll(oNM, FieldIds.MNM_FIELD_LIST))
						oSub.oWildcards.Add(int.Parse(sField, CultureInfo.InvariantCulture));
				}
				else
					oSub.oValues[iField] = Wire.Get(oNM, iField);
			}
			oSub.sKey = string.Join(",", new SortedDictionary<int, string>(oSub.oValues)) + "|" + string.Join(",", oSub.oWildcards);
			lock (oClient)
			{
				oClient.oSubs.RemoveAll(o => o.sKey == oSub.sKey);
				if (bAdd)
					oClient.oSubs.Add(oSub);
			}
			if (Program.bVerbose || oSub.oWildcards.Contains(Fields.BEST_BID_PRICE) || oSub.oWildcards.Contains(Fields.BEST_ASK_PRICE))
				Program.Log(PRO_sRole, (bAdd ? "subscribe " : "unsubscribe ") + oSub.sKey);
		}

		// ---- message building

		private static OMNM final(OMNM oRq, int iCode)
		{
			return end(Wire.Reply(oRq), iCode);
		}

		private static OMNM end(OMNM oRp, int iCode)
		{
			oRp.OMaddData(Fields.COMMON_USE_RESPONSE_STATUS, iCode.ToString());
			return Wire.Ok(oRp);
		}

		private static void addPrd(OMNM oNM, Instrument oInst)
		{
			double dFtoq = double.Parse(oInst.sFtoq, CultureInfo.InvariantCulture);
			double dMinTick = double.Parse(oInst.sMinTick, CultureInfo.InvariantCulture);
			oNM.OMaddData(Fields.EXCHANGE, oInst.sExch);
			oNM.OMaddData(Fields.SYMBOL, oInst.sSym);
			oNM.OMaddData(FieldIds.MNM_FPRICE_TO_QPRICE, oInst.sFtoq);
			oNM.OMaddData(FieldIds.MNM_QPRICE_TO_FPRICE, number(1.0 / dFtoq));
			oNM.OMaddData(FieldIds.MNM_MIN_QPRICE_CHANGE, oInst.sMinTick);
			oNM.OMaddData(FieldIds.MNM_MIN_FPRICE_CHANGE, number(dMinTick / dFtoq));
			oNM.OMaddData(FieldIds.MNM_TICK_SIZE_TYPE, oInst.sTickType);
			oNM.OMaddData(FieldIds.MNM_FSIZE_TO_QSIZE, "1");
			oNM.OMaddData(FieldIds.MNM_MIN_FSIZE_CHANGE, "1");
			add(oNM, FieldIds.MNM_PRODUCT_CODE, oInst.sProduct);
			add(oNM, FieldIds.MNM_INSTRUMENT_TYPE, oInst.sType);
		}

		private static void addRefData(OMNM oNM, Instrument oInst)
		{
			addPrd(oNM, oInst);
			add(oNM, FieldIds.MNM_UNDERLYING_SYMBOL, oInst.sUnderlying);
			add(oNM, FieldIds.MNM_EXPIRATION_DATE, oInst.sExpiration);
			add(oNM, FieldIds.MNM_SYMBOL_NAME, oInst.sDescription);
			add(oNM, FieldIds.MNM_SYMBOL_CURRENCY, oInst.sCurrency);
		}

		private static void add(OMNM oNM, int iField, string sValue)
		{
			if (!string.IsNullOrEmpty(sValue))
				oNM.OMaddData(iField, sValue);
		}

		private static OMNM toNM(Dictionary<int, string> oFields)
		{
			OMNM oNM = new OMNM();
			foreach (KeyValuePair<int, string> oKvp in oFields)
				oNM.OMaddData(oKvp.Key, oKvp.Value);
			return oNM;
		}

		// ---- frames

		private bool send(Client oClient, List<OMNM> oNMs)
		{
			try
			{
				writeFrame(oClient, Wire.Join(oNMs));
				return true;
			}
			catch (Exception e)
			{
				Program.Log(PRO_sRole, "send failed: " + e.Message);
				return false;
			}
		}

		private static void writeFrame(Client oClient, byte[] ayData)
		{
			lock (oClient.oStream)
			{
				if (oClient.iEncoding == OMStream.DFL_ENCODING)
				{
					oClient.oDeflate.FlushMode = zlibConst.Z_SYNC_FLUSH;
					oClient.oDeflate.Write(ayData, 0, ayData.Length);
					oClient.oDeflate.Flush();
					ayData = drain(oClient.oOutMem);
				}
				Wire.WriteFrame(oClient.oStream, ayData);
			}
		}

		private static byte[] decode(Client oClient, byte[] ayData)
		{
			if (oClient.iEncoding != OMStream.DFL_ENCODING)
				return ayData;
			oClient.oInflate.FlushMode = zlibConst.Z_SYNC_FLUSH;
			oClient.oInflate.Write(ayData, 0, ayData.Length);
			return drain(oClient.oInMem);
		}

		private static byte[] drain(MemStream oMem)
		{
			MemoryStream oOut = new MemoryStream();
			byte[] ayBuf = new byte[4096];
			int iRead;
			while ((iRead = oMem.Read(ayBuf, 0, ayBuf.Length)) > 0)
				oOut.Write(ayBuf, 0, iRead);
			return oOut.ToArray();
		}

		// ---- helpers

		private Instrument find(string sExch, string sSym)
		{
			Instrument oInst;
			lock (PRI_oInstruments)
				return sExch != null && sSym != null && PRI_oInstruments.TryGetValue(key(sExch, sSym), out oInst) ? oInst : null;
		}

		private static string key(string sExch, string sSym)
		{
			return sExch + "\n" + sSym;
		}

		private static string col(string[] asCol, int i)
		{
			return i < asCol.Length ? asCol[i] : "";
		}

		private static bool isNumber(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		private static string number(double d)
		{
			return d.ToString("0.##########", CultureInfo.InvariantCulture);
		}

		private static IEnumerable<string> content(IEnumerable<string> oLines)
		{
			foreach (string sLine in oLines)
				if (sLine.Trim().Length > 0 && !sLine.TrimStart().StartsWith("#"))
					yield return sLine.Trim();
		}
	}
}
