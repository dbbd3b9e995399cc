using System;
using System.Collections;
using System.Net;

namespace com.prideren.zenberix.om {
	// Turns a connection point name into an address through the domain servers (MML_DMN_SRVR_ADDR,
	// which list the location brokers of MML_DOMAIN_NAME) and the location brokers (MML_LOC_BROK_ADDR);
	// literal host:port / ip:port forms need no broker. Also registers names with the brokers.
	internal class OMResolver : OMPrimal {
		// requests (field 0) and the response fields; a response carries 32767 = request name
		// and 32766 = "" (success) or code, text
		internal const string RQ_PING = "are_you_there";
		internal const string RQ_DOMAIN = "domain";
		internal const string RQ_RESOLVE = "resolve";
		internal const string RQ_UPDATE = "update";
		internal const string RQ_DELETE = "delete";
		internal const int FLD_NAME = 30110;      // the domain or connection point name asked about
		internal const int FLD_ADDRESS = 30101;   // "host:port"

		private const long DEF_LBI_TIMEOUT = 10000;   // millisecs

		private string PRI_sEnvKey;
		private int PRI_iTimeOffSets;
		private double PRI_dTotalOffSet;

		public OMResolver() : this(OMMisc.DEF_ENV_KEY) {
		}

		public OMResolver(string sEnvKey) {
			PRI_sEnvKey = (sEnvKey != null) ? sEnvKey : OMMisc.DEF_ENV_KEY;
		}

		// "host:port" -> type 3, "ip:port" -> type 2, anything else -> a name, type 1
		public static OMAddress OMresolveAddrType(string sAddr) {
			return parseAddr(sAddr);
		}

		public static OMAddress parseAddr(string sAddr) {
			if (sAddr == null) {
				throw OMErrors.OMcreate(11, "OMResolver", "parseAddr");
			}
			int iSep = sAddr.LastIndexOf(':');
			int iPort;
			if (iSep > 0 && int.TryParse(sAddr.Substring(iSep + 1), out iPort) && iPort >= 0 && iPort <= 65535) {
				string sHost = sAddr.Substring(0, iSep);
				IPAddress oIP;
				if (IPAddress.TryParse(sHost, out oIP)) {
					return new OMAddress(sAddr, sHost, sHost, iPort, 2);
				}
				return new OMAddress(sAddr, sHost, null, iPort, 3);
			}
			return new OMAddress(sAddr, null, null, 0, 1);
		}

		public OMAddress OMresolveAddr(string sName) {
			OMAddress oAddr = OMresolveAddrType(sName);
			if (oAddr.OMgetType() != 1) {
				return oAddr;
			}
			LbiCtxt oCtxt = new LbiCtxt(this, getTimeOut(), getBrokers(), null, 0);
			TaskState oState = new TaskState(LbiCtxt.LBI_TASK_LB_RES);
			if (oCtxt.runTask(LbiCtxt.LBI_TASK_LB_RES, sName, oState)) {
				if (isTraced()) {
					OMMisc.OMtrace("resolved " + sName + " to " + oCtxt.oDvAddr.OMgetMachine() + ":" + oCtxt.oDvAddr.OMgetPort().ToString());
				}
				return oCtxt.oDvAddr;
			}
			failed(sName, oCtxt, oState);
			return null;
		}

		// registers sName at sAddr ("host:port", or ":port" for the local address facing each broker) with the location brokers
		public bool OMregisterAddr(string sName, string sAddr) {
			LbiCtxt oCtxt = new LbiCtxt(this, getTimeOut(), getBrokers(), null, 0);
			TaskState oState = new TaskState(LbiCtxt.LBI_TASK_LB_UPD);
			if (oCtxt.runTask(LbiCtxt.LBI_TASK_LB_UPD, sName, sAddr, oState)) {
				return true;
			}
			failed(sName, oCtxt, oState);
			return false;
		}

		public bool OMunregisterAddr(string sName) {
			LbiCtxt oCtxt = new LbiCtxt(this, getTimeOut(), getBrokers(), null, 0);
			TaskState oState = new TaskState(LbiCtxt.LBI_TASK_LB_DEL);
			if (oCtxt.runTask(LbiCtxt.LBI_TASK_LB_DEL, sName, oState)) {
				return true;
			}
			failed(sName, oCtxt, oState);
			return false;
		}

		public int OMtimeOffsets() {
			lock (this) {
				return PRI_iTimeOffSets;
			}
		}

		public double OMtimeOffset() {
			lock (this) {
				if (PRI_iTimeOffSets > 0)
					return PRI_dTotalOffSet / PRI_iTimeOffSets;
				return 0.0;
			}
		}

		internal bool isTraced() {
			return OMMisc.OMisEnvYes("MML_TRACE_RESOLVER");
		}

		internal void extinguish(OMClientStream oStream) {
			if (oStream != null) {
				oStream.extinguish();
			}
		}

		internal bool ping(OMClientStream oStream) {
			OMNM oRq = newRq(RQ_PING);
			long lMillis = (DateTime.UtcNow.Ticks - 621355968000000000) / 10000;
			oRq.OMaddData(OMTags.OM_FIELD_TIME_STAMP, (lMillis / 1000).ToString());
			oRq.OMaddData(OMTags.OM_FIELD_TIME_STAMP, (lMillis % 1000 * 1000).ToString());
			send(oStream, oRq);
			OMNM oRp = recv(oStream, RQ_PING);
			updateTimeOffSet(oRp);
			return parseResp(oRp);
		}

		internal void sendDomainReq(OMClientStream oStream, string sDomain) {
			OMNM oRq = newRq(RQ_DOMAIN);
			oRq.OMaddData(FLD_NAME, sDomain);
			send(oStream, oRq);
		}

		internal OMNM recvDMNResponse(OMClientStream oStream) {
			return recv(oStream, RQ_DOMAIN);
		}

		// adds the brokers of the response (FLD_ADDRESS, "host:port" each) to oBrokerList
		internal void parseDomainResp(OMNM oRp, IList oBrokerList) {
			if (!parseResp(oRp)) {
				throw OMErrors.OMcreate(7, this, "parseDomainResp");
			}
			for (int i = 0; i < oRp.OMgetFieldCount(FLD_ADDRESS); i++) {
				OMAddress oAddr = parseAddr(oRp.OMgetDataString(FLD_ADDRESS, i));
				if (oAddr.OMgetType() == 2 || oAddr.OMgetType() == 3) {
					oBrokerList.Add(oAddr);
				}
			}
		}

		internal OMAddress resolveWithBroker(OMClientStream oStream, OMAddress oRqAddr) {
			OMNM oRq = newRq(RQ_RESOLVE);
			oRq.OMaddData(FLD_NAME, oRqAddr.OMgetName());
			send(oStream, oRq);
			OMNM oRp = recv(oStream, RQ_RESOLVE);
			if (!parseResp(oRp) || oRp.OMgetFieldCount(FLD_ADDRESS) == 0) {
				throw OMErrors.OMcreate(7, this, "resolveWithBroker");
			}
			OMAddress oAddr = parseAddr(oRp.OMgetDataString(FLD_ADDRESS, 0));
			if (oAddr.OMgetType() != 2 && oAddr.OMgetType() != 3) {
				throw OMErrors.OMcreate(6, this, "resolveWithBroker");
			}
			// the address keeps the connection point name: it is the name the server authenticates
			return new OMAddress(oRqAddr.OMgetName(), oAddr.OMgetHost(), oAddr.OMgetAddress(), oAddr.OMgetPort(), oAddr.OMgetType());
		}

		internal void sendUpdateReq(OMClientStream oStream, string sName, string sAddr) {
			OMNM oRq = newRq(RQ_UPDATE);
			oRq.OMaddData(FLD_NAME, sName);
			oRq.OMaddData(FLD_ADDRESS, sAddr.StartsWith(":") ? oStream.OMgetMeters().OMgetLocalAddress().OMgetAddress() + sAddr : sAddr);
			send(oStream, oRq);
		}

		internal void sendDeleteReq(OMClientStream oStream, string sName) {
			OMNM oRq = newRq(RQ_DELETE);
			oRq.OMaddData(FLD_NAME, sName);
			send(oStream, oRq);
		}

		internal OMNM recvMLBResponse(OMClientStream oStream) {
			return recv(oStream, null);
		}

		// true if the response ends in success (32766 with one value, or code 0)
		internal bool parseResp(OMNM oRp) {
			int iCount = oRp.OMgetFieldCount(OMTags.OM_FIELD_ERROR);
			if (iCount == 0)
				return false;
			if (iCount == 1)
				return true;
			return Convert.ToInt32(oRp.OMgetDataString(OMTags.OM_FIELD_ERROR, 0)) == 0;
		}

		private OMNM newRq(string sRq) {
			OMNM oRq = new OMNM();
			oRq.OMaddData(0, sRq);
			return oRq;
		}

		private void send(OMClientStream oStream, OMNM oRq) {
			if (isTraced()) {
				OMMisc.OMtrace("resolver sends " + oRq.ToString());
			}
			oStream.OMputMessage(oRq.OMwriteMsg());
		}

		// reads one response; sRq, if given, must be its 32767 value
		private OMNM recv(OMClientStream oStream, string sRq) {
			OMMessage oMsg = oStream.OMgetMessage();
			if (oMsg == null) {
				throw OMErrors.OMcreate(1001, this, "recv");
			}
			OMNM oRp = new OMNM(oMsg);
			if (isTraced()) {
				OMMisc.OMtrace("resolver receives " + oRp.ToString());
			}
			if (oRp.OMgetFieldCount(OMTags.OM_FIELD_RESPONSE) == 0 || (sRq != null && oRp.OMgetDataString(OMTags.OM_FIELD_RESPONSE, 0) != sRq)) {
				throw OMErrors.OMcreate(6, this, "recv");
			}
			return oRp;
		}

		// same reckoning as the channel's heartbeat: 32752 = our request time, 50100/50101 = server time
		private void updateTimeOffSet(OMNM oNm) {
			if (oNm.OMgetFieldCount(OMTags.OM_FIELD_TIME_STAMP) < 2 || oNm.OMgetFieldCount(50100) == 0 || oNm.OMgetFieldCount(50101) == 0)
				return;
			long lRqSecs = Convert.ToInt64(oNm.OMgetDataString(OMTags.OM_FIELD_TIME_STAMP, 0));
			long lRqUsecs = Convert.ToInt64(oNm.OMgetDataString(OMTags.OM_FIELD_TIME_STAMP, 1));
			long lSecs = Convert.ToInt64(oNm.OMgetDataString(50100, 0));
			long lUsecs = Convert.ToInt64(oNm.OMgetDataString(50101, 0));
			long lMillis = (DateTime.UtcNow.Ticks - 621355968000000000) / 10000;
			long lPresentSecs = lMillis / 1000;
			long lPresentUsecs = lMillis % 1000 * 1000;
			double dud = lPresentSecs - lSecs + (lPresentUsecs - lUsecs) / 1e6;
			double dudish = (lPresentSecs - lRqSecs + (lPresentUsecs - lRqUsecs) / 1e6) / 2d - dud;
			lock (this) {
				PRI_dTotalOffSet += dudish;
				PRI_iTimeOffSets++;
			}
		}

		// brokers named by the domain servers for MML_DOMAIN_NAME, then those of MML_LOC_BROK_ADDR
		private IList getBrokers() {
			IList oBrokers = new ArrayList();
			IList oDmnSrvrs = parseList(getEnv(OMTags.DMN_SRVR_ADDR));
			if (oDmnSrvrs.Count > 0) {
				string sDomain = getEnv(OMTags.DOMAIN_NAME);
				LbiCtxt oCtxt = new LbiCtxt(this, getTimeOut(), oDmnSrvrs, null, 0);
				TaskState oState = new TaskState(LbiCtxt.LBI_TASK_DS);
				if (oCtxt.runTask(LbiCtxt.LBI_TASK_DS, (sDomain != null) ? sDomain : "", oState)) {
					addAll(oBrokers, oCtxt.oLbList);
				}
				else {
					failed(sDomain, oCtxt, oState);
				}
			}
			addAll(oBrokers, parseList(getEnv(OMTags.LOC_BROK_ADDR)));
			return oBrokers;
		}

		private void failed(string sName, LbiCtxt oCtxt, TaskState oState) {
			if (isTraced()) {
				OMMisc.OMtrace("resolver task for " + sName + (oCtxt.timedOut() ? " timed out" : " failed") + oState.ToString());
			}
			if (oState.unreachable()) {
				oState.prune();
			}
		}

		private static void addAll(IList oTo, IList oFrom) {
			foreach (OMAddress oAddr in oFrom) {
				bool bFound = false;
				foreach (OMAddress oHave in oTo) {
					if (oHave.OMgetMachine() == oAddr.OMgetMachine() && oHave.OMgetPort() == oAddr.OMgetPort()) {
						bFound = true;
						break;
					}
				}
				if (!bFound) {
					oTo.Add(oAddr);
				}
			}
		}

		// "a~b~c" -> addresses of type 2 or 3
		private static IList parseList(string sList) {
			IList oList = new ArrayList();
			if (sList == null)
				return oList;
			foreach (string sAddr in sList.Split('~')) {
				OMAddress oAddr = parseAddr(sAddr.Trim());
				if (oAddr.OMgetType() == 2 || oAddr.OMgetType() == 3) {
					oList.Add(oAddr);
				}
			}
			return oList;
		}

		private string getEnv(string sName) {
			string sVal = OMMisc.OMgetEnv(PRI_sEnvKey, sName);
			if (sVal == null && PRI_sEnvKey != OMMisc.DEF_ENV_KEY) {
				sVal = OMMisc.OMgetEnv(sName);
			}
			return sVal;
		}

		private long getTimeOut() {
			long lTimeOut;
			string sTimeOut = getEnv(OMTags.LBI_TIMEOUT);
			if (sTimeOut != null && long.TryParse(sTimeOut, out lTimeOut) && lTimeOut > 0)
				return lTimeOut;
			return DEF_LBI_TIMEOUT;
		}
	}
}
