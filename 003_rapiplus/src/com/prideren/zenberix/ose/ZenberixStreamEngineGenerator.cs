/*
 * Process-wide settings store and factory for stream engines. Static setters record each option,
 * and createStreamEngine builds a ZenberixStreamEngine from the values current at that moment. The
 * static constructor and every setEnvKey call read the client auth file and certificate name from
 * the environment under the current key. That read overwrites whatever setAuthFile or setCertName
 * stored, so those setters must come after setEnvKey to take effect.
 */
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMException = com.prideren.zenberix.om.OMException;
using OMMisc = com.prideren.zenberix.om.OMMisc;
using OMErrors = com.prideren.zenberix.om.OMErrors;

namespace com.prideren.zenberix.ose
{
	internal class ZenberixStreamEngineGenerator
	{
		//~ Static fields/initializers ---------------------------------------------

		// Global parameters...
		internal static string _sAdmin = null;
		internal static string _sName = "ose";
		internal static ZENBERIXVerse _oVerse = null;
		internal static bool _bSecure = false;
		internal static bool _bSecureAdmin = false;
		internal static string _sAdminSrvr = "admin_server";
		internal static string _sCertFile;
		internal static string _sKeyFile;
		internal static string _sAuthFile;
		internal static string _sCertName = "certs.example";
		internal static string _sProxyAddr = null;
		internal static string _sDevice = null;
		internal static string _sEnvKey = "system";
		internal static bool _bQueued = true;
		internal static int _iFlowControlType = 2;
		internal static int _iEncoding = 1;
		internal static long _lMemThreshold = 0;
		internal static bool _bEnableAdminCnnctr = true;

		//~ Constructors -----------------------------------------------------------

        static ZenberixStreamEngineGenerator()
        {
            // Runs once before the class is first used, so the auth file and certificate name come
            // from the environment under the default key rather than from the field initializers.
            getCertInfo();
        }


        //~ Methods ----------------------------------------------------------------

        public static void setAdmin(string sAdmin)
		{
			_sAdmin = sAdmin;
		}

		public static void setName(string sName)
		{
			_sName = sName;
		}

		public static void setZenberixVerse(ZENBERIXVerse oVerse)
		{
			_oVerse = oVerse;
		}

		public static void setSecure(bool bSecure)
		{
			_bSecure = bSecure;
		}

		public static void setSecureAdmin(bool bSecureAdmin)
		{
			_bSecureAdmin = bSecureAdmin;
		}

		public static void setAdminSrvr(string sAdminSrvr)
		{
			_sAdminSrvr = sAdminSrvr;
		}

		public static void setCertFile(string sCertFile)
		{
			_sCertFile = sCertFile;
		}

		public static void setKeyFile(string sKeyFile)
		{
			_sKeyFile = sKeyFile;
		}

		public static void setAuthFile(string sAuthFile)
		{
			_sAuthFile = sAuthFile;
		}

		public static void setCertName(string sCertName)
		{
			_sCertName = sCertName;
		}

		public static void setProxy(string sProxyAddr)
		{
			_sProxyAddr = sProxyAddr;
		}

		public static void setDevice(string sDevice)
		{
			_sDevice = sDevice;
		}

		public static void setEnvKey(string sEnvKey)
		{
			_sEnvKey = sEnvKey;
			// Re-reads the certificate settings under the new key. For example, calling
			// setCertName and then setEnvKey leaves the name read from the environment, not the
			// one just set.
			getCertInfo();
		}

		public static void setQueued(bool bQueued)
		{
			_bQueued = bQueued;
		}

		public static void setFlowControl(int iType)
		{
			_iFlowControlType = iType;
		}

		public static void setEncoding(int iEncoding)
		{
			_iEncoding = iEncoding;
		}

		public static void setMemThreshold(long lMem)
		{
			_lMemThreshold = lMem;
		}

		public static void setEnableAdminCnnctr(bool bEnableAdminCnnctr)
		{
			_bEnableAdminCnnctr = bEnableAdminCnnctr;
		}

		/// <summary>
		/// Each call builds a separate engine, passing the current static values as constructor
		/// arguments.
		/// </summary>
		public static ZenberixStreamEngine createStreamEngine()
		{
			return new ZenberixStreamEngine(_sAdmin,
								_sName,
								_oVerse,
								_bSecure,
								_bSecureAdmin,
								_sAdminSrvr,
								_sCertFile,
								_sCertName,
								_sProxyAddr,
								_sDevice,
								_sEnvKey,
								_bQueued,
								_iFlowControlType,
								_iEncoding,
								_lMemThreshold,
								_bEnableAdminCnnctr);
		}

		/// <summary>
		/// Reads both values through OMMisc.OMgetEnv under _sEnvKey. If either lookup throws
		/// OMException, all four certificate fields are cleared to null, including a cert or key
		/// file set earlier by its setter. If the first lookup succeeds and the second throws, the
		/// auth file is still cleared.
		/// </summary>
		private static void getCertInfo()
		{
			try{
				_sAuthFile = OMMisc.OMgetEnv(_sEnvKey, "MML_SSL_CLNT_AUTH_FILE");
				_sCertName = OMMisc.OMgetEnv(_sEnvKey, "MML_SSL_CERT_NAME");
			}catch(OMException){
				_sCertFile = null;
				_sKeyFile = null;
				_sAuthFile = null;
				_sCertName = null;
			}
		}
	}
}
