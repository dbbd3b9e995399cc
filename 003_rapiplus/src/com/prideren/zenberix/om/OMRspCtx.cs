/*
 * Captures the reply-related fields of an incoming message so that a reply message can be built
 * for it later. The constructor copies the response, language, trace key and the repeated system,
 * user and time-stamp fields. It also notes whether the request asked for timing, node info or a
 * fingerprint, and starts the clock. OMfinishRsp then adds the error field, elapsed time, optional
 * node info and fingerprint to the outgoing message. It adds the copied response fields only if
 * they are not already there, and traces the result when a trace key was given.
 */
using System;

namespace com.prideren.zenberix.om {
	using com.prideren.zenberix.om;

	internal class OMRspCtx {
		protected string PRO_sRsp;
		protected string PRO_sRspLang;
		protected string[] PRO_sSystem;
		protected string[] PRO_sUser;
		protected string[] PRO_sTimeStamp;
		protected string PRO_sTraceKey;
		protected long PRO_lStartMillis;
		protected long PRO_lFinishMillis;
		protected bool PRO_bRqTime;
		protected bool PRO_bNodeInfo;
		protected bool PRO_bFingerPrint;

		public OMRspCtx(OMNM oNm) {
			// Field 0 of the incoming message is kept as the response value and echoed back in
			// OM_FIELD_RESPONSE.
			PRO_sRsp = oNm.OMgetDataString (0, 0);
			PRO_sRspLang = oNm.OMgetDataString (OMTags.OM_FIELD_RP_LANG, 0);
			PRO_sTraceKey = oNm.OMgetDataString (OMTags.OM_FIELD_CLIENT_KEY, 0);
			// Subtracting the tick count at 1970-01-01 and dividing by 10000 turns 100-nanosecond
			// ticks into milliseconds since that date, in local time because DateTime.Now is used.
			PRO_lStartMillis = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000;
			int iCount;
			// Each repeated field is copied in order only when present; otherwise its array stays
			// null and OMaddRspFlds skips it.
			if ((iCount = oNm.OMgetFieldCount (OMTags.OM_FIELD_SYSTEM)) > 0) {
				PRO_sSystem = new string[iCount];
				for (int i = 0; i < iCount; i++) {
					PRO_sSystem[i] = oNm.OMgetDataString (OMTags.OM_FIELD_SYSTEM, i);
				}
			}
			if ((iCount = oNm.OMgetFieldCount (OMTags.OM_FIELD_USER)) > 0) {
				PRO_sUser = new string[iCount];
				for (int i = 0; i < iCount; i++) {
					PRO_sUser[i] = oNm.OMgetDataString (OMTags.OM_FIELD_USER, i);
				}
			}

			if ((iCount = oNm.OMgetFieldCount (OMTags.OM_FIELD_TIME_STAMP)) > 0) {
				PRO_sTimeStamp = new string[iCount];
				for (int i = 0; i < iCount; i++) {
					PRO_sTimeStamp[i] = oNm.OMgetDataString (OMTags.OM_FIELD_TIME_STAMP, i);
				}
			}

			// Only the presence of these fields matters; their values are not read.
			if (oNm.OMgetFieldCount (OMTags.OM_FIELD_RQ_TIME) > 0) {
				PRO_bRqTime = true;
			}
			if (oNm.OMgetFieldCount (OMTags.OM_FIELD_NODE_INFO) > 0) {
				PRO_bNodeInfo = true;
			}
			if (oNm.OMgetFieldCount (OMTags.OM_FIELD_FINGER_PRINT) > 0) {
				PRO_bFingerPrint = true;
			}
	    }

		public void OMaddRspFlds(OMNM oNm) {
			oNm.OMaddData(OMTags.OM_FIELD_RESPONSE, PRO_sRsp);
			if (PRO_sRspLang != null) oNm.OMaddData(OMTags.OM_FIELD_RP_LANG, PRO_sRspLang);
			if (PRO_sSystem != null) {
				int i,iCount;
				for (i = 0,iCount = PRO_sSystem.Length; i < iCount; i++) oNm.OMaddData(OMTags.OM_FIELD_SYSTEM, PRO_sSystem[i]);
			}
			if (PRO_sUser != null) {
				int i,iCount;
				for (i = 0,iCount = PRO_sUser.Length; i < iCount; i++) oNm.OMaddData(OMTags.OM_FIELD_USER, PRO_sUser[i]);
			}
		}

		public void OMfinishRsp(ZENBERIXVerse oVerse ,OMNM oNm ,string sDevice ,int iRpCode) {
			int iTagNum = OMTags.OM_FIELD_ERROR;
			// Success adds an empty error field. Any other code adds two values: the number as
			// text, then its description.
			if (iRpCode == 0) {
				oNm.OMaddField(iTagNum);
			}
			else {
				oNm.OMaddData(iTagNum, Convert.ToString(iRpCode));
				oNm.OMaddData(iTagNum, OMErrors.OMgetErrorDesc(iRpCode));
			}

			PRO_lFinishMillis = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000;

			if (PRO_bRqTime) {
				if (PRO_sTimeStamp != null) {
					int i,iCount;
					for (i = 0,iCount = PRO_sTimeStamp.Length; i < iCount; i++) {
						oNm.OMaddData(OMTags.OM_FIELD_TIME_STAMP, PRO_sTimeStamp[i]);
					}
				}

				// Dividing by 1000.0 keeps fractions. Example: start 1000 ms and finish 3500 ms
				// give 2.5 seconds.
				double dTime = ((PRO_lFinishMillis - PRO_lStartMillis) / 1000.0);
				oNm.OMaddData(OMTags.OM_FIELD_RQ_TIME, Convert.ToString(dTime));
			}

			if (PRO_bNodeInfo) OMMisc.OMaddNodeInfo(oVerse ,sDevice, oNm);
			if (PRO_bFingerPrint) OMMisc.OMaddFingerPrint(oVerse ,oNm);
			// Copied response fields are added only when the caller has not already put a response
			// field in the message, so they are never duplicated.
			if (oNm.OMgetFieldCount (OMTags.OM_FIELD_RESPONSE) == 0) OMaddRspFlds(oNm);
			if (!OMPage.empty(PRO_sTraceKey)) OMMisc.OMtrace("[rp:" + PRO_sTraceKey + "] -> " + oNm);
		}

		/// <summary>
		/// Restarts the clock, for example when the reply is measured from a later point than
		/// construction.
		/// </summary>
		public void OMstart() {
			PRO_lStartMillis = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000;
		}

		public long OMstartTime() {
			return PRO_lStartMillis;
		}

		public long OMfinishTime() {
			return PRO_lFinishMillis;
		}
	}
}
