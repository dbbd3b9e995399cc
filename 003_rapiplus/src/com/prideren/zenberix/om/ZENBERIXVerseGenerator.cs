using com.prideren.zenberix.om;
using System;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// ZENBERIXVerseGenerator
	/// 
	/// This is a convenience class to create ZENBERIXVerse objects.
	/// 
	/// How to use:
	/// 
	/// * Do this first:
	/// 
	/// * Set all the initialization parameters, e.g. set the following:
	/// 
	/// setDmnSrvrAddr() 
	/// setLocBrokAddr() 
	/// setLoggerAddr() 
	/// 
	/// setAdminClnt() 
	/// setAdminCertFile()
	/// setAdminCertName() 
	/// 
	/// startReaper(bool)
	/// openAdminClnt(bool)
	/// encryptAdminClnt(bool)
	/// useLexedEnc(bool)
	/// 
	/// * Next
	/// 
	///	ZENBERIXVerse oVerse = ZENBERIXVerseGenerator.create("your client name"); 
	/// </summary>
	internal class ZENBERIXVerseGenerator
	{

		/// <summary>
		/// ZENBERIXVerseGenerator - Constructor
		/// </summary>
		public ZENBERIXVerseGenerator()
		{
		}
		/// <summary>
		/// Reads the initial settings from the environment.
		/// </summary>
		static ZENBERIXVerseGenerator()
		{
			PRI_oCaller = null;
			PRI_bStartReaper = true;
			PRI_bOpenCnnctrs = true;
			PRI_bOpenAdminClnt = false;
			PRI_bEncryptedAdminClnt = false;
			PRI_bUseLexedEnc = false;
			PRI_bDeviceLogging = false;

			try
			{
				OMMisc.OMgetLogger();
				PRI_sDmnSrvrAddr = OMMisc.OMgetEnv("MML_DMN_SRVR_ADDR");
				PRI_sLocBrokAddr = OMMisc.OMgetEnv("MML_LOC_BROK_ADDR");
				PRI_sLoggerAddr = OMMisc.OMgetEnv("MML_LOGGER_ADDR");
				PRI_sDomainName = OMMisc.OMgetEnv("MML_DOMAIN_NAME");
				PRI_sLogType = OMMisc.OMgetEnv("MML_LOG_TYPE");
				PRI_sLogFile = OMMisc.OMgetEnv("MML_LOG_FILE");
				PRI_sLogDir = OMMisc.OMgetEnv("MML_LOG_FILE_DIR");
				PRI_sAdminCertFile = OMMisc.OMgetEnv("MML_SSL_CLNT_CERT_FILE");
				PRI_sAdminCertName = OMMisc.OMgetEnv("MML_SSL_CERT_NAME");
			}
			catch (OMException)
			{
				// NO-OP
			}
		}
		/// <summary>
		/// create - Uses internal fields to create an ZENBERIXVerse instance.
		/// </summary>
		/// <param name="sAdminName">adv::name</param>
		/// <returns>ZENBERIXVerse instance</returns>
		public static ZENBERIXVerse create(String sAdminName)
		{
			return new ZENBERIXVerse(
				sAdminName,
				PRI_sDmnSrvrAddr,
				PRI_sLocBrokAddr,
				PRI_sLoggerAddr,
				PRI_sDomainName,
				PRI_sLogType,
				PRI_sLogFile,
				PRI_sLogDir,
				PRI_sAdminClnt,
				PRI_sAdminCertFile,
				PRI_sAdminCertName,
				PRI_oCaller,
				PRI_bStartReaper,
				PRI_bOpenCnnctrs,
				PRI_bOpenAdminClnt,
				PRI_bEncryptedAdminClnt,
				PRI_bUseLexedEnc,
				PRI_bDeviceLogging,
				PRI_bDelayEnablingAdminCnnctr);
		}
		/// <summary>
		/// OMsetDmnSrvrAddr - Set the domain server address
		/// </summary>
		/// <param name="sDmnSrvrAddr">address</param>
		public static void setDmnSrvrAddr(String sDmnSrvrAddr)
		{
			PRI_sDmnSrvrAddr = sDmnSrvrAddr;
		}
		/// <summary>
		/// OMgetDmnSrvrAddr - Get the domain server address
		/// </summary>
		/// <returns>address</returns>
		public static String getDmnSrvrAddr()
		{
			return PRI_sDmnSrvrAddr;
		}
		/// <summary>
		/// OMsetLocBrokAddr - Set the location broker address
		/// </summary>
		/// <param name="sLocBrokAddr">address</param>
		public static void setLocBrokAddr(String sLocBrokAddr)
		{
			PRI_sLocBrokAddr = sLocBrokAddr;
		}
		/// <summary>
		/// OMgetlocBrokAddr - Get the location broker address
		/// </summary>
		/// <returns>address</returns>
		public static String getLocBrokAddr()
		{
			return PRI_sLocBrokAddr;
		}
		/// <summary>
		/// OMsetLoggerAddr - Set the logger address
		/// </summary>
		/// <param name="sLoggerAddr">address</param>
		public static void setLoggerAddr(String sLoggerAddr)
		{
			PRI_sLoggerAddr = sLoggerAddr;
		}
		/// <summary>
		/// Get the logger address
		/// </summary>
		/// <returns>address</returns>
		public static String getLoggerAddr()
		{
			return PRI_sLoggerAddr;
		}
		/// <summary>
		/// OMsetLogType - Set the log type
		/// </summary>
		/// <param name="sLogType">Either File or Logger</param>
		public static void setLogType(String sLogType)
		{
			PRI_sLogType = sLogType;
		}
		 /// <summary>
		 /// getLogType - Get the logtype
		 /// </summary>
		 /// <returns>Returns File or Logger</returns>
		public static String getLogType()
		{
			return PRI_sLogType;
		}
		/// <summary>
		/// Set the name of the log file
		/// </summary>
		/// <param name="sLogFile">Name of the log file</param>
		public static void setLogFile(String sLogFile)
		{
			PRI_sLogFile = sLogFile;
		}
		/// <summary>
		/// OMgetLogFile - Get the name of the log file
		/// </summary>
		/// <returns>Returns the name of the log file</returns>
		public static String getLogFile()
		{
			return PRI_sLogFile;
		}
		/// <summary>
		/// OMsetLogDir - Set the path to the direcotry where
		///               where one would like to place their
		///               log file
		/// </summary>
		/// <param name="sLogDir">Path to the directory</param>
		public static void setLogDir(String sLogDir)
		{
			PRI_sLogDir = sLogDir;
		}
		/// <summary>
		/// OMgetLogDir - Get the path to the direcotry where
		///               where one would like to place their
		///               log file
		/// </summary>
		/// <returns>Path to the directory</returns>
		public static String getLogDir()
		{
			return PRI_sLogDir;
		}
		/// <summary>
		/// OMsetAdminClnt - Set name of the administrative client as defined in the adv file
		/// </summary>
		/// <param name="sAdminClnt">Administrative client name in the adv.</param>
		public static void setAdminClnt(String sAdminClnt)
		{
			PRI_sAdminClnt = sAdminClnt;
		}
		/// <summary>
		/// OMgetAdminClnt - Get the administrative client name as it appears in the adv
		/// </summary>
		/// <returns>The administrative client name</returns>
		public static String getAdminClnt()
		{
			return PRI_sAdminClnt;
		}
		/// <summary>
		/// OMsetAdminCertFile - Set the path and name of the administrative certificate
		/// </summary>
		/// <param name="sAdminCertFile">The administrative certificate path and file name</param>
		public static void setAdminCertFile(String sAdminCertFile)
		{
			PRI_sAdminCertFile = sAdminCertFile;
		}
		/// <summary>
		/// OMgetAdminCertFile - Get the certificate file name and path
		/// </summary>
		/// <returns>Returns the certificate file name and path</returns>
		public static String getAdminCertFile()
		{
			return PRI_sAdminCertFile;
		}
		/// <summary>
		/// Set the name of the certificate
		/// </summary>
		/// <param name="sAdminCertName">Name of the certificate</param>
		public static void setAdminCertName(String sAdminCertName)
		{
			PRI_sAdminCertName = sAdminCertName;
		}
		/// <summary>
		/// OMgetAdminCertName - Get the name of the certificate
		/// </summary>
		/// <returns>Returns the name of the certificate</returns>
		public static String getAdminCertName()
		{
			return PRI_sAdminCertName;
		}
		/// <summary>
		/// OMsetCaller - Set the calling object
		/// </summary>
		/// <param name="oCaller">The calling object</param>
		public static void setCaller(Object oCaller)
		{
			PRI_oCaller = oCaller;
		}
		/// <summary>
		/// OMgetCaller - Get the calling object
		/// </summary>
		/// <returns>The calling object</returns>
		public static Object getCaller()
		{
			return PRI_oCaller;
		}
		/// <summary>
		/// OMstartReaper - Set whether or not to start the reaper
		/// </summary>
		/// <param name="bStartReaper">true or false</param>
		public static void startReaper(Boolean bStartReaper)
		{
			PRI_bStartReaper = bStartReaper;
		}
		/// <summary>
		/// OMgetReaperFlag - Get the state of the reaper flags
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getReaperFlag()
		{
			return PRI_bStartReaper;
		}
		/// <summary>
		/// OMopenConnectors - Set whether or not to open connectors
		/// </summary>
		/// <param name="bOpenCnnctrs">true or false</param>
		public static void openConnectors(Boolean bOpenCnnctrs)
		{
			PRI_bOpenCnnctrs = bOpenCnnctrs;
		}
		/// <summary>
		/// OMgetOpenConnectoeFlag - Gets the state of the Open Connectors Flag
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getOpenConnectorsFlag()
		{
			return PRI_bOpenCnnctrs;
		}
		/// <summary>
		/// OMopenAdminClnt - Set the administrative client to be open
		/// </summary>
		/// <param name="bOpenAdminClnt">true or false</param>
		public static void openAdminClnt(Boolean bOpenAdminClnt)
		{
			PRI_bOpenAdminClnt = bOpenAdminClnt;
		}
		/// <summary>
		/// OMgetOpenAdminClntFlag - Get the state of the open administrative client
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getOpenAdminClntFlag()
		{
			return PRI_bOpenAdminClnt;
		}
		/// <summary>
		/// OMencryptAdminClnt - Set the administrative client to be encrypted
		/// </summary>
		/// <param name="bEncryptedAdminClnt">true or false</param>
		public static void encryptAdminClnt(Boolean bEncryptedAdminClnt)
		{
			PRI_bEncryptedAdminClnt = bEncryptedAdminClnt;
		}
		/// <summary>
		/// OMgetEcryptedAdminClntFlag - Get the state of Encryption
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getEncryptedAdminClntFlag()
		{
			return PRI_bEncryptedAdminClnt;
		}
		/// <summary>
		/// OMdelayEnablingAdmninCnnctr - Set the flag to wait until onStart()
		///                               to enable the admin connector
		/// </summary>
		/// <param name="bDelay">Defaults to false</param>
		public static void delayEnablingAdmninCnnctr(Boolean bDelay)
		{
			PRI_bDelayEnablingAdminCnnctr = bDelay;
		}
		/// <summary>
		/// OMuseLexedEnc - Set the flag to use Lexed Encryption
		/// </summary>
		/// <param name="bUseLexedEnc">True or False</param>
		public static void useLexedEnc(Boolean bUseLexedEnc)
		{
			PRI_bUseLexedEnc = bUseLexedEnc;
		}
		/// <summary>
		/// OMgetUseLexedEdcFlag - Get the state of the useLexedEnc flag
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getUseLexedEncFlag()
		{
			return PRI_bUseLexedEnc;
		}
		/// <summary>
		/// Enable Device Logging - defaults to false
		/// </summary>
		/// <param name="bDeviceLogging">true or false</param>
		public static void enableDeviceLogging(Boolean bDeviceLogging)
		{
			PRI_bDeviceLogging = bDeviceLogging;
		}
		/// <summary>
		/// OMgetDeviceLoggin - Get the state of Device Logging
		/// </summary>
		/// <returns>true or false</returns>
		public static Boolean getDeviceLogging()
		{
			return PRI_bDeviceLogging;
		}
		//*********************************** INTERNAL VARIABLES ***********************************
		
		//Domain Server Address
		internal static String PRI_sDmnSrvrAddr;
		//Location Broker Address
		internal static String PRI_sLocBrokAddr;
		//Logger Address
		internal static String PRI_sLoggerAddr;
		//Domain Name
		internal static String PRI_sDomainName;
		//Log Type File or Logger
		internal static String PRI_sLogType;
		//Log File Name
		internal static String PRI_sLogFile;
		//Log File Directory
		internal static String PRI_sLogDir;
		//Name of the Administrative Client
		internal static String PRI_sAdminClnt;
		//Path to the Client certificate
		internal static String PRI_sAdminCertFile;
		//Name of the Client certificate
		internal static String PRI_sAdminCertName;
		//The object that called the OMVerse
		internal static object PRI_oCaller;
		//Flag - whether or not to start the reaper
		internal static Boolean PRI_bStartReaper;
		//Flag - whether or not to open connectors
		internal static Boolean PRI_bOpenCnnctrs;
		//Flag - whether or not to Use lexical encryption
		internal static Boolean PRI_bUseLexedEnc;
		//Flag - whether or not to open the Administrative Client
		internal static Boolean PRI_bOpenAdminClnt;
		//Flag - whether or not to Encrypt the Administrative Client
		internal static Boolean PRI_bEncryptedAdminClnt;
		//Flag - Whether or not to enable device logging
		internal static Boolean PRI_bDeviceLogging;
		//Flag - Whether or not to wait to enable the admin client till onStart()
		internal static Boolean PRI_bDelayEnablingAdminCnnctr;

	}
}
