/*
 * Holds the result of one server request: a numeric code and its description, start and end times,
 * the request start time, a list of reply messages, the reply message carrying the code, and the
 * server name and number. The fields are protected internal so that code elsewhere can fill them,
 * while outside readers use only the getters.
 */
using System.Collections;

namespace com.prideren.zenberix.om {
	using com.prideren.zenberix.om;

	internal class OMResponse {
		protected internal int PRO_iCode;
		protected internal string PRO_sCode;
		protected internal long PRO_lStartTime;
		protected internal long PRO_lEndTime;
		protected internal long PRO_lRqStartTime;
		protected internal IList PRO_oRpMsgs;
		protected internal OMNM PRO_oRpCodeMsg;
		protected internal string PRO_sSrvrName;
		protected internal string PRO_sSrvrRpNum;

		/// <summary>
		/// Code, times and reply message start at zero or null until filled in. The message list
		/// starts empty rather than null, so callers can enumerate it at once.
		/// </summary>
		protected internal OMResponse(string sSrvrName, string sSrvrRpNum, long lRqStartTime) {
			PRO_iCode = 0;
			PRO_sCode = null;
			PRO_lStartTime = 0;
			PRO_lEndTime = 0;
			PRO_lRqStartTime = lRqStartTime;
			PRO_oRpMsgs = new ArrayList();
			PRO_oRpCodeMsg = null;
			PRO_sSrvrName = sSrvrName;
			PRO_sSrvrRpNum = sSrvrRpNum;
		}

		public int OMgetRpCode() {
			return PRO_iCode;
		}

		public string OMgetRpCodeDesc() {
			return PRO_sCode;
		}

		public long OMgetStartTime() {
			return PRO_lStartTime;
		}

		public long OMgetEndTime() {
			return PRO_lEndTime;
		}

		public IList OMgetRpMsgs() {
			return PRO_oRpMsgs;
		}

		public OMNM OMgetRpCodeMsg() {
			return PRO_oRpCodeMsg;
		}

		public string OMgetSrvrName() {
			return PRO_sSrvrName;
		}

		public string OMgetSrvrRpNum() {
			return PRO_sSrvrRpNum;
		}
	}
}
