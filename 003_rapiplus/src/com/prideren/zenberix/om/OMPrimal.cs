using System;
using System.Collections;
using System.Threading;

namespace com.prideren.zenberix.om {
	// Root of the runtime classes; holds the licence gate (checkLicense over LicTimer/LicSrvr).
	internal class OMPrimal {
		// method names handed to OMErrors by the streams and the codec
		protected internal const string CTOR_OMCLIENTSTREAM = "OMClientStream";
		protected internal const string CTOR_INITCLIENTSTREAM = "initClientStream";
		protected internal const string CTOR_OMCLIENTPACKETSTREAM = "OMClientPacketStream";
		protected internal const string CTOR_INITCLIENTPACKETSTREAM = "initClientPacketStream";
		protected internal const string METH_OMCLOSESTREAM = "OMcloseStream";
		protected internal const string METH_OMSTOPINPUT = "OMstopInput";
		protected internal const string METH_OMSTOPOUTPUT = "OMstopOutput";
		protected internal const string METH_OMENCODE = "OMencode";
		protected internal const string METH_OMDECODE = "OMdecode";
		protected internal const string METH_MUTATEKEY2 = "mutateKey2";
		protected internal const string METH_READHEADER = "readHeader";

		// a client packet stream both encodes and decodes
		protected internal static readonly int TYPE_CLIENT = OMxmlStream.OM_ENCODER_DECODER;

		// licence request/response: field 0 = request name, 32767 = response name, 32766 = code [, text]
		private const string LIC_RQ = "check_license";
		private const int LIC_FLD_HOST_NAME = 30101;
		private const int LIC_FLD_PROC_NAME = 30103;
		private const int LIC_FLD_VERSION = 30120;
		private const int LIC_FLD_USER_NAME = 30121;
		private const int LIC_FLD_EXP_DATE = 30122;   // yyyyMMdd

		protected internal static bool PRO_bLicensed = false;
		private static DateTime PRI_oExpDate;

		public OMPrimal() {
		}

		public static DateTime OMgetExpDate() {
			return PRI_oExpDate;
		}

		public static void checkLicense(IList oLicSrvrs, string sProxy, int iCnnctCycles, double dCycleDelay, double dReadTimeOut) {
			if (oLicSrvrs == null || oLicSrvrs.Count == 0) {
				throw OMErrors.OMcreate(11, "OMPrimal", "checkLicense");
			}
			string sProxyMachine = null;
			int iProxyPort = 0;
			if (sProxy != null) {
				OMAddress oProxy = OMResolver.OMresolveAddrType(sProxy);
				sProxyMachine = oProxy.OMgetMachine();
				iProxyPort = oProxy.OMgetPort();
			}
			ArrayList oSrvrs = new ArrayList();
			for (int i = 0; i < oLicSrvrs.Count; i++) {
				string sSrvr = (string)oLicSrvrs[i];
				OMAddress oAddr = OMResolver.OMresolveAddrType(sSrvr);
				oSrvrs.Add(new LicInfo(sSrvr, oAddr.OMgetMachine(), oAddr.OMgetPort(), oAddr.OMgetType(), sProxyMachine, iProxyPort));
			}
			if (dCycleDelay <= 0)
				dCycleDelay = OMTags.DEFAULT_CYCLE_DELAY;
			if (dReadTimeOut <= 0)
				dReadTimeOut = OMTags.DEFAULT_READ_TIMEOUT;

			License oLic = new License(createLicenseRq());
			LicTimer oTimer = new LicTimer(oSrvrs, oLic, iCnnctCycles, (long)(dReadTimeOut * 1000), (long)(dCycleDelay * 1000));
			Thread oThread = new Thread(oTimer.Run);
			oThread.Name = "license_timer";
			oThread.IsBackground = true;
			lock (oLic) {
				oThread.Start();
				// woken by LicSrvr on contact, or by LicTimer after its last cycle
				Monitor.Wait(oLic);
				if (!oLic.bDone)
					return;
				checkLicenseRp(oLic.ayRp, oLic.sSrvr);
			}
		}

		private static byte[] createLicenseRq() {
			OMNM oNm = new OMNM();
			oNm.OMaddData(0, LIC_RQ);
			oNm.OMaddData(LIC_FLD_PROC_NAME, OMMisc.OMgetProcName());
			oNm.OMaddData(LIC_FLD_USER_NAME, OMMisc.OMgetUserName());
			oNm.OMaddData(LIC_FLD_HOST_NAME, OMMisc.OMgetHostName());
			oNm.OMaddData(LIC_FLD_VERSION, OMTags.VERSION_NUMBER);
			OMMessage oMsg = oNm.OMwriteMsg();
			byte[] ayRq = new byte[oMsg.OMgetMsgLen()];
			Array.Copy(oMsg.OMgetData(), ayRq, ayRq.Length);
			return ayRq;
		}

		// a grant is a check_license response with code 0 and an expiration date not yet passed
		private static void checkLicenseRp(byte[] ayRp, string sSrvr) {
			string sText = "unreadable response";
			try {
				OMNM oNm = new OMNM(new OMMessage(ayRp));
				if (oNm.OMgetFieldCount(32767) > 0 && oNm.OMgetDataString(32767, 0) == LIC_RQ && oNm.OMgetFieldCount(32766) > 0) {
					int iCode = 0;
					sText = "";
					if (oNm.OMgetFieldCount(32766) > 1) {
						iCode = Convert.ToInt32(oNm.OMgetDataString(32766, 0));
						sText = oNm.OMgetDataString(32766, 1);
					}
					if (iCode == 0) {
						sText = "no valid expiration date";
						if (oNm.OMgetFieldCount(LIC_FLD_EXP_DATE) > 0) {
							DateTime oExpDate = DateTime.ParseExact(oNm.OMgetDataString(LIC_FLD_EXP_DATE, 0), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
							if (oExpDate >= DateTime.Today) {
								PRI_oExpDate = oExpDate;
								PRO_bLicensed = true;
								return;
							}
							sText = "license expired on " + oExpDate.ToString("yyyy-MM-dd");
						}
					}
				}
			}
			catch (Exception) {
			}
			Console.Error.WriteLine("License server " + sSrvr + " refused the license" + (sText.Length > 0 ? ": " + sText : "") + ".");
		}
	}
}
