using System.Diagnostics;
using System.Runtime.InteropServices;

namespace com.prideren.rapi
{
	/// <summary>REngine Parameters.</summary>
    ///
    /// <remarks>
    /// Set these property before calling REngine::Start.
    /// The required fields are app_name, domain_name, dmn_srvr_addr, and lic_srvr_addr.
    /// </remarks>
    ///
    /// <seealso cref="REngine::Start"/>
    public class REngineParams
	{
		/// <remarks>This is the application's name. Mandatory and maximum length is 64 characters.</remarks>
		private string                       PRI_sAppName;
		public  string     AppName           
        {
            get { return PRI_sAppName; }
            set { PRI_sAppName = value; }
        }

		/// <remarks>A qualifier for the application's version. Optional and maximum length is 16 characters.</remarks>
		private string                       PRI_sAppVersion;
		public  string     AppVersion        
        {
            get { return PRI_sAppVersion; }
            set { PRI_sAppVersion = value; }
        }

		/// <remarks>The admin connection point. Optional.</remarks>
		private string                       PRI_sAdmCnnctPt;
		public  string     AdmCnnctPt        { get { return PRI_sAdmCnnctPt; } set { PRI_sAdmCnnctPt = value; } }

		/// <remarks>The certificate file for the admin connection. Optional.</remarks>
		private string                       PRI_sCertFile;
		public  string     CertFile          { get { return PRI_sCertFile; } set { PRI_sCertFile = value; } }

		/// <remarks>The domain server's address. Mandatory and maximum length is 256 characters.</remarks>
		private string                       PRI_sDmnSrvrAddr;
		public  string     DmnSrvrAddr       
        {
            get { return PRI_sDmnSrvrAddr; }
            set { PRI_sDmnSrvrAddr = value; }
        }

		/// <remarks>The license server's address. Mandatory and maximum length is 256 characters.</remarks>
		private string                       PRI_sLicSrvrAddr;
		public  string     LicSrvrAddr       
        {
            get { return PRI_sLicSrvrAddr; }
            set { PRI_sLicSrvrAddr = value; }
        }

		/// <remarks>The location broker's address. Optional and maximum length is 256 characters.</remarks>
		private string                       PRI_sLocBrokAddr;
		public  string     LocBrokAddr       
        {
            get { return PRI_sLocBrokAddr; }
            set { PRI_sLocBrokAddr = value; }
        }

		/// <remarks>The logger's address. Optional and maximum length is 256 characters.</remarks>
		private string                       PRI_sLoggerAddr;
		public  string     LoggerAddr        
        {
            get { return PRI_sLoggerAddr; }
            set { PRI_sLoggerAddr = value; }
        }

		/// <remarks>The name of the domain. Mandatory and maximum length is 64 characters.</remarks>
		private string                       PRI_sDomainName;
		public  string     DomainName        
        {
            get { return PRI_sDomainName; }
            set { PRI_sDomainName = value; }
        }

        private string                       PRI_sLogFilePath;
        /// <remarks>Absolute path to log file.</remarks>
		public  string     LogFilePath { get { return PRI_sLogFilePath; } set { PRI_sLogFilePath = value; } }

		private bool                       PRI_bUseTraceSource;
		/// <remarks>Use .NET diagnostics for logging.  Defaults to false</remarks>
		public  bool               UseTraceSource 
        {
            get { return PRI_bUseTraceSource; }
            set { PRI_bUseTraceSource = value; }
        }

		private TraceListenerCollection      PRI_oListeners;
		/// <remarks>A collection of TraceListener's.</remarks>
		public  TraceListenerCollection Listeners        
        {
            get { return PRI_oListeners; }
            set { PRI_oListeners = value; }
        }

		private AdmCallbacks                 PRI_oAdmCallbacks;
        /// <remarks>Reference to admin callbacks.</remarks>
        public  AdmCallbacks     AdmCallbacks      { get { return PRI_oAdmCallbacks; }
            set { PRI_oAdmCallbacks = value; }
        }
    }
}
