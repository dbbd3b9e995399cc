/*
 * Static helpers used across the library: process identity and named environment sets, trace
 * output with rollover by size or line count, big-endian integer packing, time and number
 * formatting, host lookups, a timed host black list, and fetching environment values from a
 * configuration server. All state lives in static fields. The static constructor fills them from
 * the process environment before any member runs, and most getters read the "system" set it copies
 * in. OMinitRemote reads a tag=value file and calls OMPrimal.checkLicense. It then opens a stream
 * to the first reachable configuration server, and converseRemote merges the reply into the
 * "system" set. Tracing goes through OMtrace, which writes to the current file or the console,
 * updates counters and lets rollOver rename the file once a limit is reached.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Text;
using System.Management;
using Microsoft.Win32;

namespace com.prideren.zenberix.om {
/// <summary>
/// Every member is static and works on the shared fields declared below.
/// </summary>
internal class OMMisc {

    /// <summary>
    /// OMinitRemote splits a configuration-file line at the first occurrence of this character: the
    /// text before it is the tag and everything after it is the value.
    /// </summary>
    public const char CFG_ENTRY_SEPARATOR = '='; 
    /// <summary>
    /// Tags recognised in the file read by OMinitRemote. They are matched against the text before
    /// the separator with CompareTo, so case and surrounding spaces matter.
    /// </summary>
    public const String CFG_ENTRY_LIC_SRVR = "license_server"; 
    public const String CFG_ENTRY_CFG_SRVR = "configuration_server"; 
        
    public const String CFG_READ_TIMEOUT = "read_timeout"; 
    public const String CFG_CONNECT_CYCLES = "connect_cycles"; 
    public const String CFG_CYCLE_DELAY = "cycle_delay";
    public const String CFG_PROXY_ADDRESS = "proxy_address"; 
    public const String CFG_ENCODING = "encoding"; 
    
    /// <summary>
    /// Values of the encoding tag: encrypted selects an SSL stream, unencrypted a plain one, and
    /// any other value leaves the default of encrypted.
    /// </summary>
    public const String CFG_ENCRYPTED = "encrypted"; 
    public const String CFG_UNENCRYPTED = "unencrypted"; 

    public const String CFG_ENTRY_APP_NAME = "application_name"; 

    public const String CFG_SRVR_NAME = "configuration_server"; 
    /// <summary>
    /// Command name that converseRemote puts in field 0 of its request.
    /// </summary>
    public const String CFG_RQ = "configuration_request"; 
    public const String CFG_CERT_FILE = "configuration_certificate_file"; 
    public const String CFG_KEY_FILE = "configuration_private_key_file"; 
    public const String CFG_CERT_NAME = "configuration_certificate_name";
    public const String CFG_AUTH_FILE = "configuration_certificate_authority_file";
    /// <summary>
    /// Action names that converseRemote looks for in each reply item; each selects how that item
    /// changes the dictionary being built.
    /// </summary>
    public const String CFG_RQ_COPY_LCL_ENV = "copy_local_environment";
    public const String CFG_RQ_CLR_ENV = "clear_environment";
    public const String CFG_RQ_SET_ENV = "set_environment";
    public const String CFG_RQ_UNSET_ENV = "unset_environment";
    public const String CFG_RQ_OVERRIDE_LCL = "override_local_env";
    public const String CFG_RQ_OVERRIDE_RMT = "override_remote_env";

    /// <summary>
    /// Name of the environment set that holds the copied process environment; every env method
    /// without a set argument uses it.
    /// </summary>
    public const string DEF_ENV_KEY = "system";

    /// <summary>
    /// Black-list timeout in milliseconds: 60 * 30 * 1000 = 1,800,000, used when
    /// MML_BLACK_LIST_TIMEOUT is absent or negative.
    /// </summary>
    public const long DEF_BLACK_HOST_TIMEOUT = (60 * 30 * 1000);
    /// <summary>
    /// Aliases for OMTags format codes accepted by OMgetFmtTime; the last two take the values of
    /// DATE and TIME.
    /// </summary>
    public const int DATE = OMTags.FMT_DATE_Y_M_D, TIME = OMTags.FMT_TIME_H_M_S, OMgetFmtTime_LocalTimeZone = DATE, OMgetFmtTime_display_format_with_milli = TIME;

    /// <summary>
    /// Maps an environment-set name to its own dictionary of name/value pairs; the map itself is
    /// the lock object for the env methods that lock.
    /// </summary>
    internal static IDictionary PRI_oEnvMap;
    /// <summary>
    /// Guards PRI_oProcGroup; OMgetProcGroup hands out copies taken under this lock.
    /// </summary>
    internal static object PRI_oLockObj;
    internal static ArrayList PRI_oProcGroup;
    internal static String PRI_sProcName;
    internal static String PRI_sCategory;
    internal static String PRI_sUserName;
    internal static String PRI_sProcId;
    /// <summary>
    /// Sentinel text: OMgetEnv reports a variable holding exactly this value as null.
    /// </summary>
    internal static String PRI_sUnsetEnvVal;
    internal static OMLogger PRI_oLogger;
    /// <summary>
    /// Parallel lists: entry i of the component list pairs with entry i of the version list, and
    /// OMappendVersion keeps them the same length.
    /// </summary>
    internal static ArrayList PRI_sComponentList;
    internal static ArrayList PRI_sVersionList;
    /// <summary>
    /// Timeout in milliseconds; 30000 unless MML_SYNCH_TIMEOUT supplies a value in seconds.
    /// </summary>
    internal static long PRI_lSynchTimeOut;
    internal static IPHostEntry PRI_oHostEntry;
    /// <summary>
    /// Configuration file name used by the two-argument OMinitRemote.
    /// </summary>
    internal static String PRI_sCfgFile;
    internal static Encoding PRI_oEncoding;
    internal static long PRI_lSeqNum;
    internal static long PRI_lRpNum;
    /// <summary>
    /// Set once loadEnv has copied the process environment into the system set; callers check it so
    /// the copy is not repeated.
    /// </summary>
    internal static bool PRI_bEnvLoaded;
    /// <summary>
    /// Holds OMBlackHost entries and is also the lock for every black-list method.
    /// </summary>
    internal static ArrayList PRI_oHostsBlackList;
    internal static TextWriter PRI_oTraceWriter;
    internal static String PRI_sTraceFile;
    internal static String PRI_sTraceFilePfx;
    /// <summary>
    /// Rollover limits for the trace file; zero, the initial value, turns that check off.
    /// </summary>
    internal static long PRI_iTraceMaxLines;
    internal static long PRI_iTraceMaxBytes;
    /// <summary>
    /// Running totals for the current trace file; they are recounted from disk when a file is
    /// opened and raised by OMtrace.
    /// </summary>
    internal static long PRI_iTraceLines;
    internal static long PRI_iTraceBytes;
    /// <summary>
    /// Number of times rollOver has renamed the current file.
    /// </summary>
    internal static int PRI_iTraceRollOvers;
    /// <summary>
    /// Serialises OMtrace writes and counter updates.
    /// </summary>
    internal static object PRI_oTraceLock;
    /// <summary>
    /// When true, OMlog also passes each message to OMtrace.
    /// </summary>
    internal static bool PRI_bLogIsTraced;

    /// <summary>
    /// Runs once, before the first use of any member. sState records the last step reached, so any
    /// failure is rethrown as an Exception naming that step; thrown from a static constructor, it
    /// reaches the caller wrapped in a TypeInitializationException.
    /// </summary>
    static OMMisc() {
        String sState = "unset";
        try {
            sState = "init";
            PRI_lSeqNum = 0;
            PRI_lRpNum = 0;
            int iProcId = Process.GetCurrentProcess().Id;
            // Kept as a string; OMsetProcId may replace it later.
            PRI_sProcId = "" + iProcId;
            PRI_oLogger = null;
            PRI_oLockObj = new object();
            PRI_oProcGroup = new ArrayList();
            PRI_sComponentList = new ArrayList();
            PRI_sVersionList = new ArrayList();
            PRI_oHostsBlackList = new ArrayList();
            // Starts empty; loadEnv creates the system set further down.
            PRI_oEnvMap = new Hashtable();
            PRI_bLogIsTraced = false;
            sState = "got lists and env hash";
            // UTF-8 created with the default constructor, so no byte order mark is written;
            // OMtoBytes and OMtoString use it.
            PRI_oEncoding = new UTF8Encoding();
            sState = "got encoding";
            PRI_sCfgFile = "zenberix_config_file";
            PRI_sUnsetEnvVal = "This represents an empty environment variable value.";
           
            // This is read straight from the process environment because the system set is not
            // loaded yet. The value is in seconds and may have a fraction.
            String sPropVal = Environment.GetEnvironmentVariable("MML_SYNCH_TIMEOUT");
            sState = "got MML_SYNCH_TIMEOUT";
            if (sPropVal != null) {

                // Converts seconds to milliseconds with truncation: 2.5 gives 2500, while 0.0004
                // gives 0 and so fails the check below. float.Parse uses the current culture, and
                // a parse failure lands in the outer catch.
                PRI_lSynchTimeOut = ((long)(float.Parse(sPropVal) * 1000));
                if (PRI_lSynchTimeOut <= 0) {
                    Console.Out.WriteLine("The MML_SYNCH_TIMEOUT property was set to the invalid value " + sPropVal + ".\n"
                            + "Please contact appropriate personnel or contact the vendor's support, at www.support.example.");
                    Process.GetCurrentProcess().Close();
                }
            }
            else {
                PRI_lSynchTimeOut = 30000;
            }

            // Element 0 of the command line is the program's path or name; an application_name
            // entry in the config file or OMsetProcName can replace it.
            PRI_sProcName = Environment.GetCommandLineArgs()[0];
            sState = "got command line";
            // An unset or empty category falls back to the fixed default below.
            PRI_sCategory = Environment.GetEnvironmentVariable("MML_PROCESS_CATEGORY");
            sState = "got MML_PROCESS_CATEGORY";
            if (PRI_sCategory == null || PRI_sCategory == "") {
                PRI_sCategory = "ZenberixVerse.NET";
            }

            // Fallback order: the USER variable, then the platform's user name, then
            // OMTags.DEFAULT_USER_NAME.
            PRI_sUserName = Environment.GetEnvironmentVariable("USER");
            sState = "got USER";
            if (PRI_sUserName == null || PRI_sUserName == "") {
                PRI_sUserName = Environment.UserName;
                if (PRI_sUserName == null || PRI_sUserName == "") {
                    PRI_sUserName = OMTags.DEFAULT_USER_NAME;
                }
            }

            try {
                // This runs before loadEnv, so the system set is still absent. OMisEnvYes
                // therefore sees null for the trace flags, and these DNS calls are not traced.
                PRI_oHostEntry = OMMisc.OMgetHostEntry(OMMisc.OMgetHostName());
            } catch (SocketException) {
                Process.GetCurrentProcess().Close();
            }

            sState = "got entry for hostname";

            // Copies the process environment into the system set; every OMgetEnv call below
            // depends on it.
            if (!PRI_bEnvLoaded) {
                loadEnv();
            }

            sState = "loaded env";

            // The value is a prefix, not a full name: OMsetTraceFile appends .cur.txt to it.
            String stdout = OMMisc.OMgetEnv("MML_STDOUT_FILE");
            sState = "got MML_STDOUT_FILE";
            if (stdout != null) {
                OMsetTraceFile(stdout);
            }

            // These limits come from the loaded system set. Convert.ToInt64 throws on non-numeric
            // text, which reaches the outer catch.
            String mt = OMMisc.OMgetEnv("MML_MAX_TRACE_LINES");
            if (mt != null) PRI_iTraceMaxLines = Convert.ToInt64(mt);
            if (PRI_iTraceMaxLines < 0) Process.GetCurrentProcess().Close();
            mt = OMMisc.OMgetEnv("MML_MAX_TRACE_BYTES");
            if (mt != null) PRI_iTraceMaxBytes = Convert.ToInt64(mt);
            if (PRI_iTraceMaxBytes < 0) Process.GetCurrentProcess().Close();
            // The trace lock is created after every earlier step; OMsetTraceFile above writes
            // without taking it.
            PRI_oTraceLock = new object();

            sState = "done";
        } catch (Exception e) {
            // Only the inner exception's message is kept; its type and stack trace are not carried
            // over.
            throw new Exception("state = " + sState + ", exception = " + e.Message);
        }


    }

    /// <summary>
    /// Opens &lt;prefix&gt;.cur.txt for appending and closes any trace file already open. The
    /// file's size is measured before opening, so the rollover counters include text already in it:
    /// reopening a 500-line file under a 1000-line limit leaves room for 500 more lines. The start
    /// marker is written straight to the writer and is not added to the counters.
    /// </summary>
    public static void OMsetTraceFile(String sFilePfx) {
        
            String fileCur = sFilePfx + ".cur.txt";
            // The old writer gets its finished marker and is closed before the new one opens.
            if (PRI_oTraceWriter != null) OMunsetTraceFile();
            setTraceFileCurSize(fileCur);
            PRI_oTraceWriter = File.AppendText(fileCur);
            PRI_sTraceFile = fileCur;
            PRI_sTraceFilePfx = sFilePfx;
            PRI_oTraceWriter.WriteLine(formatTrace("trace started."));
            PRI_oTraceWriter.Flush();

    }
    /// <summary>
    /// Writes a closing marker, flushes and closes the writer. With no file open, only the name,
    /// prefix and writer fields are cleared.
    /// </summary>
    public static void OMunsetTraceFile() {
        
            if (PRI_oTraceWriter != null) {
                PRI_oTraceWriter.WriteLine(formatTrace("trace finished."));
                PRI_oTraceWriter.Flush();
                PRI_oTraceWriter.Close();
            }
            PRI_sTraceFile = null;
            PRI_sTraceFilePfx = null;
            PRI_oTraceWriter = null;
        
    }
    /// <summary>
    /// Full name including .cur.txt, or null when tracing goes to the console.
    /// </summary>
    public static String OMtraceFile() {
        return PRI_sTraceFile;
    }
    /// <summary>
    /// The new limit applies at the next file write by OMtrace; zero turns the byte check off.
    /// </summary>
    public static void OMsetTraceMaxBytes(long iBytes) {
        PRI_iTraceMaxBytes = iBytes;
    }
    public static long OMtraceMaxBytes() {
        return PRI_iTraceMaxBytes;
    }
    public static void OMsetTraceMaxLines(long iLines) {
        PRI_iTraceMaxLines = iLines;
    }
    public static long OMtraceMaxLines() {
        return PRI_iTraceMaxLines;
    }
    public static long OMtraceBytes() {
        return PRI_iTraceBytes;
    }
    public static long OMtraceLines() {
        return PRI_iTraceLines;
    }
    public static int OMtraceRollOvers() {
        return PRI_iTraceRollOvers;
    }
    /// <summary>
    /// OMtrace calls this under the trace lock after each file write. The byte limit is tested
    /// first and the line limit second; reaching either one triggers a rollover. The current file
    /// replaces &lt;prefix&gt;.old.txt, so only one older file is kept, and a fresh .cur.txt is
    /// opened under the same prefix. With a 1000-byte limit, the write that brings the count to
    /// 1000 or more starts the rename.
    /// </summary>
    private static void rollOver() {
        bool rollOver = false;
        if (!rollOver
                && PRI_iTraceMaxBytes > 0
                && PRI_iTraceBytes >= PRI_iTraceMaxBytes) rollOver = true;
        if (!rollOver
                && PRI_iTraceMaxLines > 0
                && PRI_iTraceLines >= PRI_iTraceMaxLines) rollOver = true;
        if (rollOver) {
            // Captured before OMunsetTraceFile clears these fields.
            String fileCur = PRI_sTraceFile;
            String filePfx = PRI_sTraceFilePfx;
            OMunsetTraceFile();
            String fileOld = filePfx + ".old.txt";
            try {
                // File.Delete does nothing when the file is absent, so the first rollover needs no
                // special case.
                File.Delete(fileOld);
                File.Move(fileCur, fileOld);
            } catch (IOException) {
                throw OMErrors.OMcreate(1001, "OMMisc",
                 "rollOver");
            } catch (UnauthorizedAccessException) {
                throw OMErrors.OMcreate(13, "OMMisc",
                 "rollOver");
            }
            PRI_iTraceRollOvers++;
            // Reopening recounts the new .cur.txt, which no longer exists, so both counters
            // restart at zero.
            OMsetTraceFile(filePfx);
        }
    }
    /// <summary>
    /// Resets both counters, then takes the file's byte length and counts its lines by reading to
    /// the end. A missing file leaves both at zero. FileShare.ReadWrite allows the count while
    /// another handle has the file open.
    /// </summary>
    private static void setTraceFileCurSize(String sFile) {
        PRI_iTraceBytes = 0;
        PRI_iTraceLines = 0;
        FileStream fs;
        try {
            fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, 
             FileShare.ReadWrite);
        } catch (FileNotFoundException) {
            return;
        }
        StreamReader sr = new StreamReader(fs);
        
        PRI_iTraceBytes = fs.Length;
        while (sr.ReadLine() != null) {
            PRI_iTraceLines++;
        }
        sr.Close();
        fs.Close();
    }
    private static void loadEnv() {
        loadEnv(DEF_ENV_KEY);
    }
    /// <summary>
    /// Copies every process environment variable into the named set, creating the set if needed.
    /// Hashtable.Add throws on a key that is already present, which is why callers run this only
    /// while PRI_bEnvLoaded is false.
    /// </summary>
    private static void loadEnv(String sEnvKey) {

        IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
        if (oEnv == null) {
            oEnv = new Hashtable();
            PRI_oEnvMap[sEnvKey] = oEnv;
        }

        IDictionaryEnumerator oEntries = Environment.GetEnvironmentVariables().GetEnumerator();
        while (oEntries.MoveNext()) {
            oEnv.Add(oEntries.Key, oEntries.Value);
        }

        PRI_bEnvLoaded = true;
    }

	public static bool OMisLogTraced() {
		return PRI_bLogIsTraced;
	}

	/// <summary>
	/// Once enabled, every OMlog message also goes through OMtrace, even when no logger is set.
	/// </summary>
	public static void OMenableTracingLog() {
		PRI_bLogIsTraced = true;
	}

	public static void OMdisableTracingLog() {
		PRI_bLogIsTraced = false;
	}

    public static void OMinitRemote(String[] asTags, String[] asValues) {
        // Uses the configuration file name set in the static constructor.
        OMinitRemote(asTags, asValues, PRI_sCfgFile);
    }

    /// <summary>
    /// Initializes the remote dictionary of the environment.
    /// The remote dictionary contains variables that are set by
    /// the system administrator. In order to request them, tags
    /// and their associated values must be passed in as parameters.
    /// </summary>
    /// 
    /// <param name="asTags">A list of tags.</param>
    /// <param name="asValues">A list of tags' values.</param>
    /// <param name="sCfgFile">The local configuration file.</param>
    public static void OMinitRemote(String[] asTags, String[] asValues, 
     String sCfgFile) {

        // Define Configuration variables for reading in config file.
        String sProxyAddress = null;
        String sCertFile = null;
        String sCertName = null;
		// Values passed to the license check when the file has no matching tag.
		int iConnectCycles = 0;
		double dCycleDelay = 0;
		double dReadTimeout = 0;
        // Encryption stays on unless the file says encoding=unencrypted.
        bool bEncrypted = true;
        IList oLicSrvrs = new ArrayList();
        IList oCfgSrvrs = new ArrayList();

        // Tags and values pair up by index, so both arrays must exist and have the same length.
        if ( asTags == null || asValues == null || sCfgFile == null ) {

            throw OMErrors.OMcreate (11, 
             "OMMisc", "OMinitRemote");
        }
        else if (asTags.Length != asValues.Length) {

            throw OMErrors.OMcreate (6, 
             "OMMisc", "OMinitRemote");
		}


        TextReader oFile;
        try {
            // A missing file is turned into an OMErrors error below; other open failures propagate
            // unchanged.
            oFile = new StreamReader(sCfgFile);

        } catch ( FileNotFoundException ) {

            throw OMErrors.OMcreate (1, 
             "OMMisc", "OMinitRemote");
        }

        try {

            String sLine;
            while ( ( sLine = oFile.ReadLine() ) != null ) {
                
                // Empty lines are skipped.
                if (sLine.Length == 0) continue;
                
                int iLineLen = sLine.Length;
                
                // Only the first separator splits the line, so a value may itself contain '=':
                // proxy_address=a=b gives the tag proxy_address and the value a=b. Nothing is
                // trimmed, so "cycle_delay = 2" has the tag "cycle_delay " and matches nothing.
                int iSepPos = sLine.IndexOf(CFG_ENTRY_SEPARATOR);
                String sTag = null;
				String sVal = null;

                if (iSepPos != -1) {

                    // A line that starts with the separator has no tag and is ignored, as is a
                    // line with no separator at all.
                    if (iSepPos > 0) {
                        sTag = sLine.Substring(0, iSepPos);
                    }

                    if (sTag != null) {

                        // A line that ends in the separator gives an empty value, not null.
                        if (iSepPos < (iLineLen - 1)) {
                            sVal = sLine.Substring((iSepPos + 1), (iLineLen - (iSepPos + 1)));
                        }
                        else {
                            sVal = "";
                        }
                        
                        // Server tags may repeat; each occurrence is appended in file order, and
                        // connectRemote tries configuration servers in that order.
                        if (sTag.CompareTo(CFG_ENTRY_LIC_SRVR) == 0) {                                  
                            oLicSrvrs.Add(sVal);
                        }
                        else if (
                            sTag.CompareTo(CFG_ENTRY_CFG_SRVR) == 0) {                                  
                            oCfgSrvrs.Add(sVal);
                        }
                        else if (sTag.CompareTo(CFG_ENTRY_APP_NAME) == 0) {
                            // Takes effect at once, replacing the name taken from the command
                            // line.
                            OMsetProcName(sVal);
                        }
                        else if (sTag.CompareTo(CFG_PROXY_ADDRESS) == 0) {                                  
                            sProxyAddress = sVal;
                        }
                        else if (sTag.CompareTo(CFG_CONNECT_CYCLES) == 0) {
                            iConnectCycles = Convert.ToInt32(sVal);
                        }
                        else if (sTag.CompareTo(CFG_CYCLE_DELAY) == 0) {
                            dCycleDelay = Convert.ToDouble(sVal);
                        }
                        else if (sTag.CompareTo(CFG_READ_TIMEOUT) == 0) {
                            dReadTimeout = Convert.ToDouble(sVal);
                        }
                        else if (sTag.CompareTo(CFG_ENCODING) == 0) {
                            // Any value other than encrypted or unencrypted leaves the current
                            // setting as it is.
                            if (sVal.CompareTo(CFG_ENCRYPTED) == 0) {
                                bEncrypted = true;
                            }
                            else if (sVal.CompareTo(CFG_UNENCRYPTED) == 0) {
                                bEncrypted = false;
                            }
                        }
                        else if (sTag.CompareTo(CFG_CERT_FILE) == 0) {                                  
                            // The certificate file and name are used only when an SSL stream is
                            // opened.
                            sCertFile = sVal;
                        }
                        else if (sTag.CompareTo(CFG_CERT_NAME) == 0) {                                  
                            sCertName = sVal;
                        }										
                    }
                }
            }
        } catch ( IOException ) {
            
            // A read failure part-way through the file becomes an OMErrors error.
            throw OMErrors.OMcreate (1001, "OMMisc", 
             "OMinitRemote");
        }

        // The license check runs before any configuration server is contacted; if it throws, no
        // connection is attempted.
        OMPrimal.checkLicense(oLicSrvrs, sProxyAddress, iConnectCycles,
         dCycleDelay, dReadTimeout);
        // connectRemote runs first and returns an open stream, which converseRemote uses and then
        // closes.
        converseRemote(
         connectRemote(oCfgSrvrs, sProxyAddress, bEncrypted, sCertFile, 
         sCertName),
         asTags, asValues);
    }

    // Conveniences for integers, bytes, and chars.

    public static byte[] OMconvertIntToBytes(int iIn) {

        // Big-endian: the lowest byte goes last, and each unsigned shift brings the next byte
        // down. 0x12345678 gives {0x12, 0x34, 0x56, 0x78}, and -1 gives four 0xFF bytes.
        byte[] ay = { 0, 0, 0, (byte)((int)(iIn & 0xFF)) };
        iIn = (int)((uint)iIn >> 8);
        ay[2] = (byte)((int)(iIn & 0xFF));
        iIn = (int)((uint)iIn >> 8);
        ay[1] = (byte)((int)(iIn & 0xFF));
        iIn = (int)((uint)iIn >> 8);
        ay[0] = (byte)((int)(iIn & 0xFF));
        return ay;
    }

    public static byte[] OMconvertUIntToBytes(long lIn) {
        // Only the low 32 bits are kept, so 4294967295 and -1 give the same four 0xFF bytes.
        return OMconvertIntToBytes((int)lIn);
    }

    public static char[] OMconvertUIntToChars(long lIn) {

        // Same big-endian order as the byte version, with each char holding a value from 0 to 255.
        // The first shift is signed and the later ones unsigned, which does not change the four
        // bytes taken.
        char[] ay = { (char)0, (char)0, (char)0, 
         (char)((long)(lIn & 0xFF)) };
        lIn >>= 8;
        ay[2] = (char)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        ay[1] = (char)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        ay[0] = (char)((long)(lIn & 0xFF));
        return ay;
    }

    public static void OMconvertUIntToBytes(byte[] ayRack, int iOffSet, 
     long lIn) {

        // Writes positions iOffSet to iOffSet+3, highest byte first; the rack must have room, or
        // the array indexer throws.
        ayRack[iOffSet+3] = (byte)((long)(lIn & 0xFF));
        lIn >>= 8;
        ayRack[iOffSet+2] = (byte)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        ayRack[iOffSet+1] = (byte)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        ayRack[iOffSet] = (byte)((long)(lIn & 0xFF));
    }

    public static void OMconvertUIntToChars(char[] acRack, int iOffSet, 
     long lIn) {

        // Char counterpart of the rack writer above; each slot receives one value from 0 to 255.
        acRack[iOffSet+3] = (char)((long)(lIn & 0xFF));
        lIn >>= 8;
        acRack[iOffSet+2] = (char)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        acRack[iOffSet+1] = (char)((long)(lIn & 0xFF));
        lIn = (long)((ulong)lIn >> 8);
        acRack[iOffSet] = (char)((long)(lIn & 0xFF));
    }

    public static byte[] OMconvertShortToBytes(short hIn) {

        // Two bytes, high byte first: 0x1234 gives {0x12, 0x34}. For -2 the signed shift still
        // leaves 0xFF in the high byte, giving {0xFF, 0xFE}.
        byte[] ay = { 0, (byte)((short)(hIn & 0xFF)) };
        hIn >>= 8;
        ay[0] = (byte)((short)(hIn & 0xFF));
        return ay;
    }

    public static void OMconvertShortToBytes(byte[] ayRack, int iOffSet, 
     short hIn) {

        ayRack[iOffSet+1] = (byte)((short)(hIn & 0xFF));
        hIn >>= 8;
        ayRack[iOffSet] = (byte)((short)(hIn & 0xFF));
    }

    public static byte[] OMconvertUShortToBytes(int iIn) {

        // Takes the low 16 bits of an int so values up to 65535 fit: 300 gives {0x01, 0x2C}, and
        // 65535 gives {0xFF, 0xFF}.
        byte[] ay = { 0, (byte)((int)(iIn & 0xFF)) };
        iIn = (int)((short)((uint)iIn >> 8));
        ay[0] = (byte)((int)(iIn & 0xFF));
        return ay;
    }

    public static void OMconvertUShortToBytes(byte[] ayRack, int iOffSet, 
     int iIn) {

        // Rack form of the same two-byte layout, written at iOffSet and iOffSet+1.
        ayRack[iOffSet+1] = (byte)((int)(iIn & 0xFF));
        iIn = (int)((short)((uint)iIn >> 8));
        ayRack[iOffSet] = (byte)((int)(iIn & 0xFF));
    }

    public static int OMconvertBytesToInt(byte[] ayIn) {
        return OMconvertBytesToInt(ayIn, 0);
    }

    public static long OMconvertBytesToUInt(byte[] ayIn) {
        return OMconvertBytesToUInt(ayIn, 0);
    }

    public static long OMconvertBytesToUInt(byte[] ayIn, int iOffset) {

        long lUInt = 0;

        // Four bytes are needed from iOffset onward; a 6-byte array allows offsets up to 2.
        if (ayIn.Length < 4 + iOffset) {
            throw OMErrors.OMcreate(6, null, 
             "OMconvertBytesToUInt");
        }

        // Reads four bytes big-endian into a long so the top bit cannot make the result negative:
        // four 0xFF bytes give 4294967295. Adding 0x100 and taking the remainder leaves each C#
        // byte, already 0 to 255, unchanged.
        return lUInt + 
         ((long)((ayIn[iOffset+0] + 0x100) % 0x100) << 24) +
         ((long)((ayIn[iOffset+1] + 0x100) % 0x100) << 16) +
         ((long)((ayIn[iOffset+2] + 0x100) % 0x100) << 8) +
         ((ayIn[iOffset+3] + 0x100) % 0x100);
    }

    public static int OMconvertBytesToInt(byte[] ayIn, int iOffset) {

        int iInt = 0;

        if (ayIn.Length < 4 + iOffset) {
            throw OMErrors.OMcreate(6, null, 
             "OMconvertBytesToInt");
        }

        // Same layout read into an int: the first byte shifted by 24 can set the sign bit, so in
        // an unchecked context four 0xFF bytes give -1 and {0x80, 0, 0, 0} gives int.MinValue.
        return iInt + 
         (((ayIn[iOffset+0] + 0x100) % 0x100) << 24) + 
         (((ayIn[iOffset+1] + 0x100) % 0x100) << 16) + 
         (((ayIn[iOffset+2] + 0x100) % 0x100) << 8) + 
         ((ayIn[iOffset+3] + 0x100) % 0x100);
    }

    public static short OMconvertBytesToShort(byte[] ayIn) {
        return OMconvertBytesToShort(ayIn, 0);
    }

    public static int OMconvertBytesToUShort(byte[] ayIn) {
        return OMconvertBytesToUShort(ayIn, 0);
    }

    public static short OMconvertBytesToShort(byte[] ayIn, int iOffset) {

		int iInt = 0;

        if (ayIn.Length < 2 + iOffset) {
            throw OMErrors.OMcreate(6, null, 
             "OMconvertBytesToShort");
        }

        // The two-byte sum is cast to short, so {0x12, 0x34} gives 4660 and {0x80, 0x00} gives
        // -32768.
        return (short)((short)((short)(iInt + 
         (((ayIn[iOffset+0] + 0x100) % 0x100) << 8))
         + (short)((ayIn[iOffset+1] + 0x100) % 0x100)));
    }

    public static int OMconvertBytesToUShort(byte[] ayIn, int iOffset) {

		int iInt = 0;

        if (ayIn.Length < 2 + iOffset) {
            throw OMErrors.OMcreate(6, null, 
             "OMconvertBytesToUShort");
        }

        // Unsigned variant: the result runs from 0 to 65535, and {0xFF, 0xFF} gives 65535.
        return iInt + 
         (((ayIn[iOffset+0] + 0x100) % 0x100) << 8) + 
         ((ayIn[iOffset+1] + 0x100) % 0x100);
    }

    public static bool OMisReservedField(int iField) {

        // Field numbers must be in 0 to 65535, otherwise an error is thrown. Field 0 and the block
        // 32000 to 32767 are reserved, so 32747 returns true while 31999 and 32768 return false.
        if (iField < 0 || iField > 65535) {
            throw OMErrors.OMcreate (6, null, 
             "OMisReservedField"); 
        }
        else if (iField == 0) {
            return true;
        }
        else if (iField >= 32000 && iField <= 32767) {
            return true;
        }

        return false;
    }

    public static void OMsetSynchTimeOut(long lTimeOut) {

        // Only negative values are rejected; zero is stored as given, in milliseconds.
        if (lTimeOut < 0) {
            throw OMErrors.OMcreate (6, 
             "OMMisc", "OMsetSynchTimeOut");
        }

        PRI_lSynchTimeOut = lTimeOut;
    }

    public static void OMaddNodeInfo(ZENBERIXVerse oVerse, String sDevice, 
     OMNM oNm) {

        // The start time becomes whole seconds since 1970 UTC: a start 90 seconds after that
        // moment gives 90, and the int cast drops fractions. ToUniversalTime treats a value of
        // Unspecified kind as local time.
        DateTime oBegUTC = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime oStart = oVerse.OMgetStartTime();

        oStart = oStart.ToUniversalTime();

        TimeSpan oSpan = oStart.Subtract(oBegUTC);
        int iStart = (int)oSpan.TotalSeconds;

        OMDeviceInfo oDeviceInfo = oVerse.OMgetDeviceInState(sDevice, 
         8, 6, 
         false);

        // The fields that follow are identity data: names, category, domain, host name and
        // address, the admin name and the device. The related device, category and aka are added
        // only when present.
        oNm.OMaddData(30003, oVerse.OMgetUniqueName());
        oNm.OMaddData(10123, OMgetProcCategory());
        oNm.OMaddData(10045, 
         OMgetEnv("MML_DOMAIN_NAME"));
		oNm.OMaddData(25008, OMgetHostName());
		oNm.OMaddData(20014, OMgetHostAddress());
        oNm.OMaddData(30006, oVerse.OMgetAdminName());
        oNm.OMaddData(10000, sDevice);

        if ( oDeviceInfo.OMgetRelatedDevice() != null ) {
            oNm.OMaddData(10003, 
             oDeviceInfo.OMgetRelatedDevice());
        }
        if (oDeviceInfo.OMgetCategory() != null ) {
            oNm.OMaddData(10122, 
             oDeviceInfo.OMgetCategory());
        }
        if (oDeviceInfo.OMgetAka() != null ) {
            oNm.OMaddData(10002, oDeviceInfo.OMgetAka());
        }

        oNm.OMaddData(31204, ""+iStart);

        // The loop runs over the version list's count and reads the component list at the same
        // index, which relies on OMappendVersion keeping both lists the same length.
        for (int i = 0; i < PRI_sVersionList.Count; i++) {
             oNm.OMaddData(31808,
             (String)PRI_sComponentList[i]);
             oNm.OMaddData(31809,
             (String)PRI_sVersionList[i]);
        }
    }

    public static void OMaddFingerPrint(ZENBERIXVerse oVerse, OMNM oNm) {

        // Two values go under the same field number: the unique name, then a fresh response
        // number, so each call consumes one number from OMnextRpNum.
        oNm.OMaddData(32747, oVerse.OMgetUniqueName());
        oNm.OMaddData(32747, ""+OMnextRpNum());
    }

    public static OMMessage OMcreateDeviceInfoRequest(ZENBERIXVerse oVerse, 
     String sDevice) {

        // The message built here is a chain of commands, each started by field 0: set_device_aka,
        // set_device_category, an optional set_device_capability, then set_io_device_remote_info.
        // An error is thrown before anything is built if the device is unknown or lacks either
        // stream address.
        OMNM oNm = null;
		OMMessage oMsg = null;
		String sPeerUniqueName = null;

		bool bPacking = true;
		bool bFlowCtl = true;

        if (oVerse == null 
         || sDevice == null
         || sDevice.Length == 0) 
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMcreateDeviceInfoRequest");

        OMIODeviceInfo oDeviceInfo = (OMIODeviceInfo)oVerse.OMgetDeviceInState(sDevice, 
         8, 2, 
         false);
        if (oDeviceInfo == null) 
            throw OMErrors.OMcreate(6, "OMMisc", 
             "OMcreateDeviceInfoRequest");

        DateTime oBegUTC = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime oStart = oVerse.OMgetStartTime();

        oStart = oStart.ToUniversalTime();

        TimeSpan oSpan = oStart.Subtract(oBegUTC);
        int iStart = (int)oSpan.TotalSeconds;

        OMAddress oLocalAddress = oDeviceInfo.OMgetStreamMeters()
         .OMgetLocalAddress();
        OMAddress oPeerAddress = oDeviceInfo.OMgetStreamMeters()
         .OMgetPeerAddress();
        if (oLocalAddress == null 
         || oPeerAddress == null) {
            throw OMErrors.OMcreate(7, "OMMisc", 
             "OMcreateDeviceInfoRequest");   
        }


		oNm = new OMNM();
        // If MML_DOMAIN_NAME is unset, the null is concatenated as empty text and the name ends in
        // "@".
        sPeerUniqueName = oVerse.OMgetAdminName() + "@" + OMgetEnv("MML_DOMAIN_NAME");
		oNm.OMaddData(0, "set_device_aka");
		oNm.OMaddData(10002, sPeerUniqueName);
		// The first command's message starts the chain, and each later command is appended in
		// order.
		oMsg = oNm.OMwriteMsg(); 
				
		oNm = new OMNM();
		oNm.OMaddData(0, "set_device_category");
		oNm.OMaddData(10122, OMgetProcCategory()); 
		oMsg.OMappendMsg(oNm.OMwriteMsg());

        // Packing and flow control default to on. Only exact "yes" or "no" changes them, an absent
        // variable keeps the default, and any other text throws. With both set to "no", the
        // capability command is left out.
        String sPacking = OMgetEnv("MML_ENABLE_PACKING");
		if (sPacking != null) {
			if ( sPacking.CompareTo("yes") == 0 ) {
				bPacking = true;
			}
			else if ( sPacking.CompareTo("no") == 0 ) {
				bPacking = false;
			}
			else {
                throw OMErrors.OMcreate(24, "OMMisc", 
				 "OMcreateDeviceInfoRequest");
			}		
		}

        String sFlowCtl = OMgetEnv("MML_ENABLE_FLOW_CONTROL");
		if (sFlowCtl != null) {
			if ( sFlowCtl.CompareTo("yes") == 0 ) {
				bFlowCtl = true;
			}
			else if ( sFlowCtl.CompareTo("no") == 0 ) {
				bFlowCtl = false;
			}
			else {
                throw OMErrors.OMcreate(24, "OMMisc", 
				 "OMcreateDeviceInfoRequest");
			}		
		}

        if (bFlowCtl || bPacking) {            

			oNm = new OMNM();
			oNm.OMaddData(0, 
			 "set_device_capability");
            if (bPacking) {
                oNm.OMaddData(32733, 
                 "packing");
			}
			if (bFlowCtl) {
				oNm.OMaddData(32733,
				 "flow control");
			}
    		oMsg.OMappendMsg(oNm.OMwriteMsg());
    	}

        oNm = new OMNM();
        oNm.OMaddData( 0, 
         "set_io_device_remote_info" );
        oNm.OMaddData( 30100,
         oVerse.OMgetUniqueName() );
        oNm.OMaddData( 30103, OMgetProcName() );
        oNm.OMaddData( 30110, sDevice );
        oNm.OMaddData( 30101, OMgetHostName() );
        oNm.OMaddData( 30102,
         OMgetHostAddress() );
        // The live process id is sent here rather than PRI_sProcId, so OMsetProcId has no effect
        // on this field.
        oNm.OMaddData( 30108, 
         Process.GetCurrentProcess().Id.ToString() );
        // The same start seconds computed above, sent as text.
        oNm.OMaddData( 30109, ""+iStart );
        oNm.OMaddData( 30104,
         oLocalAddress.OMgetAddress() );
        oNm.OMaddData( 30105, 
         oPeerAddress.OMgetAddress() );
        oNm.OMaddData( 30106,
         ""+oLocalAddress.OMgetPort() );
        oNm.OMaddData( 30107,
         ""+oPeerAddress.OMgetPort() );
        oMsg.OMappendMsg(oNm.OMwriteMsg());

        return oMsg;
    }

    public static OMMessage OMcreateDestroyRequest() {

        // A single destroy_device command with no other fields.
        OMNM oNm = new OMNM();
        oNm.OMaddData( 0, "destroy_device");
        return oNm.OMwriteMsg();
    }

    public static long OMgetSynchTimeOut() {
        return PRI_lSynchTimeOut;
    }

    ///<summary>
    ///This method returns the application's program name.
    ///</summary>
    ///<returns>The program name (e.g., Feed_handler). </returns>
    public static String OMgetProcName() {
        return PRI_sProcName;
    }

    public static String OMgetProcCategory() {
        return PRI_sCategory;
    }

    public static String OMgetUserName() {
        return PRI_sUserName;
    }

    public static String OMgetProcId() {
        return PRI_sProcId;
    }

    public static IList OMgetProcGroup() {

        // A snapshot is returned so callers can iterate it while threads are added to or removed
        // from the shared list.
        lock (PRI_oLockObj) {
            return new ArrayList(PRI_oProcGroup);
        }
    }

    public static IList OMgetMacAddrList()
    {
        // Collects the hardware address of every adapter whose PhysicalAddress text has 12 hex
        // digits, formatted with colons. Adapters with an empty or differently sized address are
        // skipped. Any failure while enumerating becomes an OMErrors error.
        IList sMacAddrList = new ArrayList();

        try {
            NetworkInterface[] nic = NetworkInterface.GetAllNetworkInterfaces();

            for (int i = 0; i < nic.Length; i++) {
                IPInterfaceProperties oIpProperties = nic[i].GetIPProperties();
                PhysicalAddress oPhysical = nic[i].GetPhysicalAddress();

                if (oPhysical != null) {
                    String sMac = oPhysical.ToString();
                    if (sMac != null && sMac.Length == 12) {
                        sMacAddrList.Add(OMMisc.convertMac(sMac));
                    }
                }
            }
        }
        catch (Exception) {
            throw OMErrors.OMcreate(1009,
                "OMMisc", "OMgetMacAddrList");
        }

        return sMacAddrList;
    }
    public static String OMgetMacAddress( String sMachine ) {

        // Looks for the adapter that has a unicast address whose text equals sMachine exactly, and
        // returns that adapter's formatted hardware address. The first match wins, and null means
        // no adapter matched. Only address text is compared, so a host name never matches.
        if (sMachine == null || sMachine.Length == 0 )       
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMgetMacAddress");

        try {
            NetworkInterface[] nic = NetworkInterface.GetAllNetworkInterfaces();

            for (int i = 0; i < nic.Length; i++) {
                IPInterfaceProperties oIpProperties = nic[i].GetIPProperties();
                PhysicalAddress oPhysical = nic[i].GetPhysicalAddress();
                foreach (UnicastIPAddressInformation ip in oIpProperties.UnicastAddresses) {                  
                    if (ip.Address.ToString().CompareTo(sMachine) == 0) {
                        return OMMisc.convertMac(oPhysical.ToString());
                    }
                }
            }
        }
        catch ( Exception ) {
            throw OMErrors.OMcreate(1009, "OMMisc", 
             "OMgetMacAddress");        
        }

        return null;
    }

    private static String convertMac(String sMac) {       
        // Only a 12-character address is reshaped: it is upper-cased and split into six pairs
        // joined by colons. Any other length, including an empty string, is returned untouched.
        if (sMac.Length != 12) return sMac;

        char[] achars = sMac.ToUpper().ToCharArray();
        return new String(achars, 0, 2) + ":"
         + new String(achars, 2, 2) + ":"
         + new String(achars, 4, 2) + ":"
         + new String(achars, 6, 2) + ":"
         + new String(achars, 8, 2) + ":"
         + new String(achars, 10, 2);
    }

    public static String OMgetVersion() {

        // Builds one line per component, right-aligning the name in 24 columns, so a 4-character
        // name gets 20 leading spaces and longer names print in full. Each line then has " : ",
        // the version and a newline. Empty lists give an empty string.
        StringBuilder sb = new StringBuilder();
		int iMin = 24;

        for (int i = 0; i < PRI_sComponentList.Count; i++) {
			String sComp = (String)PRI_sComponentList[i]; 
			if (sComp.Length < iMin) {
				for (int j = 0; j < (iMin - sComp.Length); j++) {
					sb.Append(" ");
				}
			}
            sb.Append(sComp);
            sb.Append(" : ");
            sb.Append((String)PRI_sVersionList[i]);
            sb.Append("\n");
        }

        return sb.ToString();
    }

    public static void OMappendVersion(String sComponent, String sVersion) {

        // Component and version must both be non-empty. A known component has its version replaced
        // at the same index; otherwise the pair is appended to both lists, keeping them aligned.
        if ( sComponent == null 
         || sComponent.Length == 0
         || sVersion == null 
         || sVersion.Length == 0) 
            throw OMErrors.OMcreate(6,  
             null, "OMappendVersion");

        for (int i = 0; i < PRI_sComponentList.Count; i++) {
            if ( ((String)PRI_sComponentList[i]).CompareTo( sComponent ) 
             == 0) {
                PRI_sVersionList.RemoveAt( i ); 
                PRI_sVersionList.Insert( i, sVersion );
                return;
            }
        }

        PRI_sComponentList.Add( sComponent );
        PRI_sVersionList.Add( sVersion );
    }

    // This method formats a DateTime 
    // object according to the given format.
    //
    // static final int FMT_DATE_Y_M_D 1
    // static final int FMT_DATE_Y_M_D_COMPACT 2
    //
    // static final int FMT_TIME_H_M_S 3
    // static final int FMT_TIME_H_M_S_COMPACT 4
    //
    // static final int FMT_ZULU_Y_M_D 5
    // static final int FMT_ZULU_H_M_S 6
    //
    // static final int FMT_ZULU_TIME_MILLIS 7
    //
    // static final int FMT_TIME_ASC_WITH_DATE 8
    // static final int FMT_TIME_ZULU_ASC_WITH_DATE 9
    //
    public static String OMgetFmtTime(DateTime oDate, int iFmt ) {

        // Builds the text for one of the OMTags format codes, and an unknown code yields an empty
        // string. Only the zulu cases convert to UTC; the others use the value's fields as given.
        // Month, day, hour, minute and second are zero-padded to two digits, while the year is
        // not.
        StringBuilder sb = new StringBuilder();

        GregorianCalendar oCalendar = null;
        String sDayOfWeek = null;
        String sDayOfMonth = null;
        String sMonth = null;
        String sHour = null;
        String sMinute = null;
        String sSecond = null;
        int iField = 0;

        switch (iFmt) {

            // year-month-day
            case OMTags.FMT_DATE_Y_M_D:
                iField = oDate.Year;
                sb.Append( iField );
                sb.Append( "-" );

                iField = oDate.Month;
                // Single-digit months and days get a leading zero, so month 3 and day 5 print as
                // -03-05 after the year.
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                
                sb.Append( "-" );

                iField = oDate.Day;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // year_month_day
            case OMTags.FMT_DATE_Y_M_D_COMPACT:
                // Same fields with no separators, giving eight characters for a four-digit year.
                iField = oDate.Year;
                sb.Append( iField );
                
                iField = oDate.Month;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oDate.Day;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // hour:minute:second
            case OMTags.FMT_TIME_H_M_S:
                // Hour runs from 0 to 23, so 9:05:07 prints as 09:05:07.
                iField = oDate.Hour;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                sb.Append( ":" );

                iField = oDate.Minute;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                sb.Append( ":" );

                iField = oDate.Second;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // hour_minute_second
            case OMTags.FMT_TIME_H_M_S_COMPACT:
                iField = oDate.Hour;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oDate.Minute;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oDate.Second;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // zulu year_month_day
            case OMTags.FMT_ZULU_Y_M_D:
                // ToUniversalTime leaves a value of Utc kind unchanged and treats Unspecified as
                // local.
                DateTime oZDate = oDate.ToUniversalTime();

                iField = oZDate.Year;
                sb.Append( iField );

                iField = oZDate.Month;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oZDate.Day;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // zulu hour_minute_second
            case OMTags.FMT_ZULU_H_M_S:
                DateTime oZDate1 = oDate.ToUniversalTime();

                iField = oZDate1.Hour;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oZDate1.Minute;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );

                iField = oZDate1.Second;
                if ( iField < 10 ) {
                    sb.Append( "0" );
                }
                sb.Append( iField );
                break;

            // seconds since the epoch
            case OMTags.FMT_ZULU_TIME_MILLIS:
                // The constant equals new DateTime(1970, 1, 1).Ticks, the same base OMaddNodeInfo
                // builds, so the difference divided by TicksPerSecond is whole seconds from that
                // base, with fractions truncated.
                long lMillis = ( oDate.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;

                sb.Append( System.Convert.ToString( lMillis ) );
                break;

            // weekday month day_of_month hour:minute:second year
            case OMTags.FMT_TIME_ASC_WITH_DATE:                
                oCalendar = new GregorianCalendar();
                oCalendar.CalendarType = 
                 GregorianCalendarTypes.USEnglish;

                // GetDayOfWeek returns the DayOfWeek enum, whose integer values run from 0 for
                // Sunday to 6 for Saturday, matching the cases below.
                iField = (int) oCalendar.GetDayOfWeek( oDate );
                switch (iField) {
					case 1:
						sDayOfWeek = "Mon";
						break;
					case 2:
						sDayOfWeek = "Tue";
						break;
					case 3:
						sDayOfWeek = "Wed";
						break;
					case 4:
						sDayOfWeek = "Thu";
						break;
					case 5:
						sDayOfWeek = "Fri";
						break;
					case 6:
						sDayOfWeek = "Sat";
						break;
					case 0:
						sDayOfWeek = "Sun";
						break;
                }

                iField = oCalendar.GetMonth( oDate );
                switch (iField) {
					case 1:
						sMonth = "Jan";
						break;
					case 2:
						sMonth = "Feb";
						break;
					case 3:
						sMonth = "Mar";
						break;
					case 4:
						sMonth = "Apr";
						break;
					case 5:
						sMonth = "May";
						break;
					case 6:
						sMonth = "Jun";
						break;
					case 7:
						sMonth = "Jul";
						break;
					case 8:
						sMonth = "Aug";
						break;
					case 9:
						sMonth = "Sep";
						break;
					case 10:
						sMonth = "Oct";
						break;
					case 11:
						sMonth = "Nov";
						break;
					case 12:
						sMonth = "Dec";
						break;
                }

                sDayOfMonth = System.Convert.ToString( 
                 oCalendar.GetDayOfMonth( oDate ) );
                // One-digit values get a leading zero, so 7 becomes 07.
                if (sDayOfMonth.Length == 1) {
                    sDayOfMonth = "0" + sDayOfMonth;
                }

                sHour = System.Convert.ToString( 
                 oCalendar.GetHour( oDate ) );
                if (sHour.Length == 1) {
                    sHour = "0" + sHour;
                }

                sMinute = System.Convert.ToString( 
                 oCalendar.GetMinute( oDate ) );
                if (sMinute.Length == 1) {
                    sMinute = "0" + sMinute;
                }

                sSecond = System.Convert.ToString( 
                 oCalendar.GetSecond( oDate ) );
                if (sSecond.Length == 1) {
                    sSecond = "0" + sSecond;
                }

                // Result: weekday, month, two-digit day, hh:mm:ss and the year, separated by
                // single spaces.
                sb.Append(sDayOfWeek + " " +
                 sMonth + " " +
                 sDayOfMonth + " " +
                 sHour + ":" +
                 sMinute + ":" +
                 sSecond + " " +
                 "" + oCalendar.GetYear( oDate ) );
                break;

            // weekday month day_of_month hour_of_day:minute:second zulu
            case OMTags.FMT_TIME_ZULU_ASC_WITH_DATE:
                // Same layout as the previous case, taken from the UTC value; no zone marker is
                // added to the text.
                DateTime oZDate2 = oDate.ToUniversalTime();

                oCalendar = new GregorianCalendar();
                oCalendar.CalendarType = 
                 GregorianCalendarTypes.USEnglish;

                iField = (int) oCalendar.GetDayOfWeek( oZDate2 );
                switch (iField) {
					case 1:
						sDayOfWeek = "Mon";
						break;
					case 2:
						sDayOfWeek = "Tue";
						break;
					case 3:
						sDayOfWeek = "Wed";
						break;
					case 4:
						sDayOfWeek = "Thu";
						break;
					case 5:
						sDayOfWeek = "Fri";
						break;
					case 6:
						sDayOfWeek = "Sat";
						break;
					case 0:
						sDayOfWeek = "Sun";
						break;
                }

                iField = oCalendar.GetMonth( oZDate2 );
                switch (iField) {
					case 1:
						sMonth = "Jan";
						break;
					case 2:
						sMonth = "Feb";
						break;
					case 3:
						sMonth = "Mar";
						break;
					case 4:
						sMonth = "Apr";
						break;
					case 5:
						sMonth = "May";
						break;
					case 6:
						sMonth = "Jun";
						break;
					case 7:
						sMonth = "Jul";
						break;
					case 8:
						sMonth = "Aug";
						break;
					case 9:
						sMonth = "Sep";
						break;
					case 10:
						sMonth = "Oct";
						break;
					case 11:
						sMonth = "Nov";
						break;
					case 12:
						sMonth = "Dec";
						break;
                }

                sDayOfMonth = System.Convert.ToString( 
                 oCalendar.GetDayOfMonth( oZDate2 ) );
                if (sDayOfMonth.Length == 1) {
                    sDayOfMonth = "0" + sDayOfMonth;
                }

                sHour = System.Convert.ToString( 
                 oCalendar.GetHour( oZDate2 ) );
                if (sHour.Length == 1) {
                    sHour = "0" + sHour;
                }

                sMinute = System.Convert.ToString( 
                 oCalendar.GetMinute( oZDate2 ) );
                if (sMinute.Length == 1) {
                    sMinute = "0" + sMinute;
                }

                sSecond = System.Convert.ToString( 
                 oCalendar.GetSecond( oZDate2 ) );
                if (sSecond.Length == 1) {
                    sSecond = "0" + sSecond;
                }

                sb.Append(sDayOfWeek + " " +
                 sMonth + " " +
                 sDayOfMonth + " " +
                 sHour + ":" +
                 sMinute + ":" +
                 sSecond + " " +
                 "" + oCalendar.GetYear( oZDate2 ) );
                break;
        }

        return sb.ToString();
    }

	public static void OMsetProcName(String sProcName) {

        // Null is rejected, but an empty name is accepted.
        if (sProcName == null ) {
            throw OMErrors.OMcreate(11, 
             "OMMisc", "OMsetProcName");
        }

        PRI_sProcName = sProcName;

	}

    public static void OMsetProcCategory(String sCategory) {

        // Null is rejected, but an empty category is accepted.
        if (sCategory == null ) {
            throw OMErrors.OMcreate(11, 
             "OMMisc", "OMsetProcCategory");
        }
        PRI_sCategory = sCategory;

	}

    public static void OMsetUserName(String sUserName) {

        // Null is rejected, but an empty user name is accepted.
        if (sUserName == null ) {
            throw OMErrors.OMcreate(11, 
             "OMMisc", "OMsetUserName");
        }
        PRI_sUserName = sUserName;

	}

    public static void OMsetProcId(String sProcId) {

        // Null is rejected; the new id replaces the one taken from the running process.
        if (sProcId == null) {
            throw OMErrors.OMcreate(7, 
             "OMMisc", "OMsetProcId");
        }

        PRI_sProcId = sProcId;

    }

    public static void OMsetProcGroup(ArrayList oProcGroup) {

        // The caller's list becomes the group itself, not a copy, so later changes the caller
        // makes to that list show up here.
        if (oProcGroup == null) {
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMsetProcGroup");
        }

        lock (PRI_oLockObj) {
            PRI_oProcGroup = oProcGroup;
        }
    }

    public static void OMaddToProcGroup(Thread oThread) {

        lock (PRI_oLockObj) {
            // Adding and removing both take the group lock; ArrayList.Remove does nothing for a
            // thread that is not in the list.
            PRI_oProcGroup.Add(oThread);
        }
    }

    public static void OMremoveFromProcGroup(Thread oThread) {

        lock (PRI_oLockObj) {
            PRI_oProcGroup.Remove(oThread);
        }
    }

    public static void OMsetEnv(String sEnvName, String sEnvValue) {
        OMsetEnv(DEF_ENV_KEY, sEnvName, sEnvValue);
    }

    public static void OMsetEnv(String sEnvKey, String sEnvName, String sEnvValue) {

        // Stores or replaces one value in the named set, creating the set on first use. Null key,
        // name or value is rejected. Storing the PRI_sUnsetEnvVal text keeps the name present
        // while OMgetEnv reports it as null.
        if ( sEnvKey == null || sEnvName == null || sEnvValue == null) {
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMsetEnv");
        }

        lock ( PRI_oEnvMap ) {

            IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
            if (oEnv == null) {
                oEnv = new Hashtable();
                PRI_oEnvMap[sEnvKey] = oEnv;
            }

            // The process environment is loaded first when the system set has not been filled, so
            // that copy cannot collide with the entry added next.
            if (!PRI_bEnvLoaded && sEnvKey.CompareTo(DEF_ENV_KEY) == 0) loadEnv(sEnvKey);
            if ( oEnv.Contains(sEnvName) ) {
                oEnv.Remove(sEnvName);
            }
            oEnv.Add(sEnvName, sEnvValue);

        }
    }

    public static void OMunsetEnv(String sEnvName) {
        OMunsetEnv(DEF_ENV_KEY, sEnvName);
    }

    public static void OMunsetEnv(String sEnvKey, String sEnvName) {

        // A missing set, or a name with no value, throws. A non-default set left empty is removed
        // from the map, while the system set stays even when empty.
        if ( sEnvKey == null || sEnvName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMunsetEnv");
        }

        lock ( PRI_oEnvMap ) {

            IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
            if (oEnv == null) {
                throw OMErrors.OMcreate(11, "OMMisc", 
                 "OMunsetEnv");
            }

            if ( oEnv[sEnvName] != null ) {
                oEnv.Remove(sEnvName);

                if (oEnv.Count == 0 
                 && sEnvKey.CompareTo(DEF_ENV_KEY) != 0) {
                    PRI_oEnvMap.Remove(sEnvKey);
                }
            }
            else {
				throw OMErrors.OMcreate(7, "OMMisc", 
                 "OMunsetEnv");
            }
        }
    }


    public static IList OMgetEnvList() {

        // Returns the names of the sets, not of variables, and is copied without taking the env
        // lock.
        return new ArrayList(PRI_oEnvMap.Keys);
    }

    public static String OMgetEnv(String sEnvName) {
        return OMgetEnv(DEF_ENV_KEY, sEnvName);
    }

    public static String OMgetEnv(String sEnvKey, String sEnvName) {

        // Returns null when the set does not exist, when the name is absent, and when the stored
        // value equals the PRI_sUnsetEnvVal sentinel. The cast expects every stored value to be a
        // string.
        if ( sEnvKey == null || sEnvName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", 
             "OMgetEnv");
        }

        lock ( PRI_oEnvMap ) {

            IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
            if (oEnv == null) {
                return null;
            }

            // Loads the process environment on first use, as OMsetEnv does.
            if (!PRI_bEnvLoaded && sEnvKey.CompareTo(DEF_ENV_KEY) == 0) loadEnv(sEnvKey);

            try {
                String sVal = (String)oEnv[sEnvName];
                if (sVal != null 
                 && sVal.CompareTo(PRI_sUnsetEnvVal) == 0) 
                    return null;
                 else 
                    return sVal;
            } 
			catch (System.Security.SecurityException) {
                throw OMErrors.OMcreate(1003, "OMMisc", 
                 "OMgetEnv");
            }
            catch (ArgumentException) {
                throw OMErrors.OMcreate(11, "OMMisc", 
                 "OMgetEnv");
            }
        }
    }

    public static String OMgetHostName() {

        String sHostName = null;

        // When MML_TRACE_HOSTNAME is "yes", trace lines surround the DNS call.
        if (OMMisc.OMisEnvYes("MML_TRACE_HOSTNAME")) {
            OMMisc.OMtrace("DNS GetHostName -> ");
        }
        sHostName = Dns.GetHostName();
        if (OMMisc.OMisEnvYes("MML_TRACE_HOSTNAME")) {
            OMMisc.OMtrace("DNS GetHostName <- " + sHostName);
        }

        return sHostName;
    }

    public static String OMgetHostAddress() {

        // Resolves the local host afresh on each call, refreshing the cached entry, and returns
        // the first IPv4 address in the list; a host with only IPv6 addresses gives null.
        PRI_oHostEntry = OMgetHostEntry(OMMisc.OMgetHostName());
        for(int i = 0; i < PRI_oHostEntry.AddressList.Length; i++) {
            if (PRI_oHostEntry.AddressList[i].AddressFamily == 
             AddressFamily.InterNetwork) {
                return PRI_oHostEntry.AddressList[i].ToString();
            }
        }

        return null;
    }

    public static void OMlog(String sLogMessage) {
        
        // Any exception from the logger is swallowed so logging cannot disturb the caller; the
        // trace copy below runs whether or not a logger is set.
        if (PRI_oLogger != null) {
            try {
                PRI_oLogger.OMlog(sLogMessage);
            } catch ( Exception ) {} 
        }

        if (PRI_bLogIsTraced) {
            OMtrace(sLogMessage);
        }
    }

    public static void OMcloseLog() {

        // Only OMException from close is swallowed, and the reference is cleared after a close
        // that returns or throws one.
        if (PRI_oLogger != null) {
            try {
                PRI_oLogger.OMclose();
            } catch ( OMException ) {} 
        }

        PRI_oLogger = null;
    }

    public static void OMlogNet(OMNM oLogNM) {

        // Unlike OMlog, this sends nothing to the trace and swallows only OMException.
        if (PRI_oLogger != null) {
            try {
                PRI_oLogger.OMlogNet(oLogNM);
            } catch ( OMException ) {} 
        }
    }

    public static void OMsetLogger(OMLogger oLogger) {
       
        PRI_oLogger = oLogger; 
    }

    public static OMLogger OMgetLogger() {
       
        return PRI_oLogger; 
    }

    public static OMMessage OMcreateAuthRequest(String sAuthName) {

        // The request holds two marker bytes from OMTags.AUTH_REQUEST, the name length as a
        // two-byte big-endian count, then one byte per name character. The name first passes
        // through OMResolver and only its name part is sent. A 5-character name gives a 9-byte
        // request whose bytes 2 and 3 are 0x00 and 0x05.
        String sName = OMResolver.OMresolveAddrType(sAuthName)
         .OMgetName();
        byte[] ayLen = OMMisc.OMconvertUShortToBytes(sName.Length);

        byte[] ayRequest = new byte[4 + sName.Length];
        ayRequest[0] = OMTags.AUTH_REQUEST[0];
        ayRequest[1] = OMTags.AUTH_REQUEST[1];
        ayRequest[2] = ayLen[0];
        ayRequest[3] = ayLen[1];

        for (int i = 0; i < sName.Length; i++) {
            // Each char is cast to byte, which keeps only its low 8 bits.
            ayRequest[4 + i] = (byte)sName[i];
        }

        return new OMMessage(ayRequest);
    }

    public static bool OMverifyAuthResponse(OMMessage oMsg) {

        if (oMsg == null) 
            throw OMErrors.OMcreate(1001, "OMMisc", 
             "OMverifyAuthResponse"); 

        byte[] ayResponse = oMsg.OMgetData();

        // True only when the data length is exactly 2 and both bytes match AUTH_REPLY_YES; any
        // other reply, including AUTH_REPLY_NO, gives false.
        if (oMsg.OMgetMsgLen() == 2 
         && ayResponse[0] == OMTags.AUTH_REPLY_YES[0]
         && ayResponse[1] == OMTags.AUTH_REPLY_YES[1]) {
            return true;
        } 

        return false;
    }

    public static bool OMverifyAuthRequest(OMMessage oMsg, 
     String[] asAuthNames) {

        if (oMsg == null) 
            throw OMErrors.OMcreate(1001, "OMMisc", 
             "OMverifyAuthRequest"); 

        byte[] ayRequest = oMsg.OMgetData();

        // Checks the marker bytes, then reads the big-endian length at offset 2. The request is
        // accepted when some name in asAuthNames has that many characters and equals the UTF-8
        // decoding of the bytes after offset 4. The length test comes first, so bytes are decoded
        // only for names of matching length.
        if (ayRequest[0] != OMTags.AUTH_REQUEST[0]
         || ayRequest[1] != OMTags.AUTH_REQUEST[1]) {
            return false;
        }

        int iLen = OMMisc.OMconvertBytesToUShort(ayRequest,
         2);
        
        for (int i = 0; i < asAuthNames.Length; i++) {
            if (iLen == asAuthNames[i].Length
             && OMMisc.OMtoString(ayRequest, 4, iLen).CompareTo(
             asAuthNames[i]) == 0 )
              return true;
        }

        return false;
    }

    public static OMMessage OMcreateAuthResponse(bool bVerified) {

        // Builds a two-byte reply from either the yes or the no marker in OMTags.
        byte[] ayResponse = new byte[2];

        if (bVerified) {
            ayResponse[0] = OMTags.AUTH_REPLY_YES[0];
            ayResponse[1] = OMTags.AUTH_REPLY_YES[1];
        }
        else {
            ayResponse[0] = OMTags.AUTH_REPLY_NO[0];
            ayResponse[1] = OMTags.AUTH_REPLY_NO[1];
        }

        return new OMMessage(ayResponse);
    }

    public static void OMaddToHostsBlackList(String sHost) {

        // A host is added once; a host already listed keeps its existing entry.
        lock (PRI_oHostsBlackList) {

            for (int i = 0, iMax = PRI_oHostsBlackList.Count; i < iMax; i++) {
                if (((OMBlackHost)PRI_oHostsBlackList[i]).OMgetHost()
                 .CompareTo(sHost) == 0) {
                    return;
                }
            }

            if (OMMisc.OMisEnvYes("MML_TRACE_BLACK_LISTING")) {
                OMMisc.OMtrace("adding " + sHost + " to black list");
            }

            PRI_oHostsBlackList.Add(new OMBlackHost(sHost));
        }
    }

    public static void OMdeleteFromHostsBlackList(String sHost, bool bPurge) {

        // Removes the first entry for the host, if there is one; bPurge only changes the wording
        // of the trace line.
        lock (PRI_oHostsBlackList) {

            for (int i = 0, iMax = PRI_oHostsBlackList.Count; i < iMax; i++) {
                OMBlackHost oBlackHost = 
                 (OMBlackHost)PRI_oHostsBlackList[i];
                if (oBlackHost.OMgetHost().CompareTo(sHost) == 0) {
                     
                    if (OMMisc.OMisEnvYes("MML_TRACE_BLACK_LISTING")) {
                        if (bPurge) {
                            OMMisc.OMtrace("purging " + sHost + " from black list");
                        }
                        else {
                            OMMisc.OMtrace("deleting " + sHost + " from black list");
                        }
                    }

                    PRI_oHostsBlackList.Remove(oBlackHost);
                    return;
                }
            }
        }
    }

    public static bool OMisInHostsBlackList(String sHost) {

        // A listed host counts as blacklisted while fewer than the timeout milliseconds have
        // passed since its entry's OMgetAddMillis, and each positive answer calls OMinc on the
        // entry. With the default of 1,800,000 ms, an entry 1,000,000 ms old returns true, while
        // one 2,000,000 ms old is purged and returns false.
        lock (PRI_oHostsBlackList) {

            for (int i = 0, iMax = PRI_oHostsBlackList.Count; i < iMax; i++) {
                OMBlackHost oBlackHost = 
                 (OMBlackHost)PRI_oHostsBlackList[i];
                if (oBlackHost.OMgetHost().CompareTo(sHost) == 0) {
                
                    DateTime mDate = DateTime.Now;

                    // Current time as milliseconds since 1970 UTC, compared directly with the
                    // entry's OMgetAddMillis.
                    long lCurrentAdd = (mDate.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerMillisecond;
                    long lTimeOut = getBlackListTimeOut();

                    // The purge path re-enters the black-list lock this thread already holds,
                    // which C# monitors allow.
                    if ((lCurrentAdd - oBlackHost.OMgetAddMillis()) < lTimeOut ) {
                        oBlackHost.OMinc();
                        return true;
                    }
                    else { 
                        // purge
                        OMdeleteFromHostsBlackList(sHost, true);
                        return false;
                    }
                
                }
            }
        }
        return false;
    }

    private static long getBlackListTimeOut() {

        // MML_BLACK_LIST_TIMEOUT is read as milliseconds, and an absent or negative value gives
        // the 30-minute default. Zero is kept, and then a listed host is purged on its next check.
        // Text that is not an int makes Convert throw.
        String sVal = null;
        long lVal = 0;

        if ((sVal = OMMisc.OMgetEnv("MML_BLACK_LIST_TIMEOUT")) != null) {                        

            lVal = System.Convert.ToInt32(sVal); 

            if (lVal < 0) {
                lVal = OMMisc.DEF_BLACK_HOST_TIMEOUT;
            }
        }
        else {
            lVal = OMMisc.DEF_BLACK_HOST_TIMEOUT;
        }

        return lVal;
    }

    public static void OMclearHostsBlackList() {

        lock (PRI_oHostsBlackList) {
            PRI_oHostsBlackList.Clear();
        }
    }

    public static IList OMgetHostsBlackList() {

        // A snapshot taken under the lock, so callers can iterate it freely.
        lock (PRI_oHostsBlackList) {
            return new ArrayList(PRI_oHostsBlackList);
        }
    }

    public static void OMpause(long lMillis) {

        // Sleeps for the given milliseconds. An interrupt ends the wait early and is logged
        // instead of thrown. Thread.Sleep rejects a negative span other than exactly -1 ms.
        try {
            Thread.Sleep(new TimeSpan(lMillis * TimeSpan.TicksPerMillisecond));
        } 
        catch(ThreadInterruptedException e) {
            
            OMlog("OMMisc InterruptedException : " + e);
        }
    }

    public static String OMrightAdjust(String sInput, int iWidth) {

        // Pads on the left with spaces up to iWidth, so "ab" with width 5 gives three spaces then
        // "ab". Text already at least that wide is returned unchanged.
        if (sInput.Length > iWidth) return sInput;

        StringBuilder sb = new StringBuilder();

        for (int i = iWidth; i > sInput.Length; i--) {
            sb.Append(" ");
        }
        sb.Append(sInput);

        return sb.ToString();
    }

    // Right now this supports a radix of up to 9 digits.

    public static String OMfmtDbl(double dFreq, int iRadix) {

        if (iRadix < 0) {
            throw OMErrors.OMcreate(6, "OMMisc", 
             "OMfmtDbl");
        }

    	// iRem becomes 10 to the power of iRadix.
    	int iRem = 1;
        for (int j = 0; j < iRadix; j++) {
            iRem *= 10;
        }

        StringBuilder sb = new StringBuilder();

        // The value is truncated, not rounded: 3.14159 with radix 2 gives i = 314, iDec = 14 and
        // iInt = 3, and the loop then emits 1 and 4, giving 3.14. Radix 0 gives only the integer
        // part, with no point.
        long i = (long)(dFreq * iRem);
        int iDec = (int)(i % iRem);
        int iInt = (int)((i - iDec) / iRem);
        sb.Append(iInt);
        for (i = 0; i < iRadix; i++) {
            if (i == 0) sb.Append(".");
            iRem /= 10;
            int ii = iDec / iRem;
            iDec -= (ii * iRem); 
            // For a negative input the remainder is negative too, so each digit is printed without
            // its sign: -2.5 with radix 1 gives iInt = -2 and digit 5, so the text is -2.5.
            if (ii < 0) {
                sb.Append(-ii);
            }
            else {
                sb.Append(ii);
            }
        }

        return sb.ToString();
    }

	public static String OMelapsed(long lSecs) {
	
        // Splits a count of seconds into days, hours, minutes and seconds and names only the
        // non-zero parts, singular for 1. 90061 gives "1 day, 1 hour, 1 minute, 1 second." and
        // 7200 gives "2 hours.". An input of zero gives just the full stop.
        StringBuilder oSb = new StringBuilder();
        int iC = 0;
        	
		long days, hrs, mins, secs;
		long elapsed = lSecs;
		days = elapsed / 24 / 60 / 60;
		elapsed -= days * 24 * 60 * 60;
		hrs = elapsed / 60 / 60;
		elapsed -= hrs * 60 * 60;
		mins = elapsed / 60;
		elapsed -= mins * 60;
		secs = elapsed;
		
		if (days == 1) {
			oSb.Append(days + " day");
			iC++;
		}
		else if (days > 1) {
			oSb.Append(days + " days");
			iC++;
		}
		
		if (hrs > 0) {
			// iC counts the parts already written, so a comma goes only between parts.
			if (iC > 0) oSb.Append(", ");
			if (hrs == 1) {
				oSb.Append(hrs + " hour");
				iC++;
			}
			else {
				oSb.Append(hrs + " hours");
				iC++;
			}
		}
		
		if (mins > 0) {
            if (iC > 0) oSb.Append(", ");
            if (mins == 1) {
				oSb.Append(mins + " minute");
				iC++;
			}
			else {
				oSb.Append(mins + " minutes");
				iC++;
			}
		}
		
        if (secs > 0) {
            if (iC > 0) oSb.Append(", ");
            if (secs == 1) {
                oSb.Append(secs + " second");
				iC++;
			}
			else {
				oSb.Append(secs + " seconds");
				iC++;
			}
		}
		
		oSb.Append(".");
		
		return oSb.ToString();
	
	}

    // encode a string into a byte array using UTF-8
    public static byte[] OMtoBytes(String sData) {

        return PRI_oEncoding.GetBytes(sData);
    }

    // decode a range of a byte array into a string using UTF-8
    public static String OMtoString(byte[] ayData, int iOffSet, int iLen) {

        // iOffSet and iLen count bytes; invalid sequences decode according to the UTF8Encoding
        // defaults.
        return new String(PRI_oEncoding.GetChars(ayData, iOffSet, iLen));
    }

    public static void OMinitEnv(IDictionary oMap) {
        OMinitEnv(DEF_ENV_KEY, oMap);
    }

    public static void OMinitEnv(String sEnvKey, IDictionary oMap) 
    {
        // Merges oMap into the named set, creating the set if needed. Names already present are
        // overwritten and all others are kept. A null map does nothing.
        if (oMap == null) return;

        lock ( PRI_oEnvMap ) {

            IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
            if (oEnv == null) {
                oEnv = new Hashtable();
                PRI_oEnvMap[sEnvKey] = oEnv;
            }

            // Loop across all tags/value pairs in the input map.
            IDictionaryEnumerator oItr = oMap.GetEnumerator();

            while ( oItr.MoveNext() ) {
                if (oEnv.Contains(oItr.Key)) {
                    oEnv.Remove(oItr.Key);
                }

                oEnv.Add(oItr.Key, oItr.Value);
            }
        }
	}

    public static IDictionary OMgetEnvSet() {
        return OMgetEnvSet(DEF_ENV_KEY);
    }

    public static IDictionary OMgetEnvSet(String sEnvKey) 
    {
        // Returns a copy, so callers can change it without touching the stored set; an unknown set
        // gives a new empty table.
        lock ( PRI_oEnvMap ) {
            IDictionary oEnv = (IDictionary)PRI_oEnvMap[sEnvKey];
            if (oEnv == null) {
                return new Hashtable();
            }

            return new Hashtable(oEnv);
        }
	}

    ///<summary>
    /// Seamlessly requests certain configuration values
    /// from a configuration server available to the
    /// application. Those values are used to set the
    /// environment that the application must use in
    /// order to fully and properly function.
    ///</summary>
    ///
    ///<param name="oStream">
    ///The stream connected to the configuration server.
    ///</param>
    ///
    ///<param name="asTags">
    ///The names of the tags needed in the configuration internals.
    ///</param>
    ///
    ///<param name="asValues">
    ///The values of the tags needed in the configuration internals.
    ///</param>
    private static void converseRemote(OMStream oStream, String[] asTags, 
     String[] asValues) {

        // Sends one configuration_request that carries each tag/value pair by index, then reads
        // messages until the request is complete or the stream returns null. The first response
        // must exist and carry code 0. Its items are applied in order to a dictionary that starts
        // empty, and the result is merged into the system set.
        OMNM oNm = new OMNM();
        IDictionary oRemoteDic = new Hashtable();

        oNm.OMaddData(0, CFG_RQ);
        int i = 0;
        int iMax = asTags.Length;
        for (; i < iMax; i++) {
            oNm.OMaddData(53066, asTags[i]);
            oNm.OMaddData(53063, asValues[i]);
        }

        oStream.OMputMessage(oNm.OMwriteMsg());

        // The OMRequest tracks replies to the request just sent; OMconsume takes the items that
        // belong to it.
        OMRequest oRq = new OMRequest(oNm, false, true, false, null);
        bool bDoneReading = false;

        while (!bDoneReading) {

            OMMessage oMsg = oStream.OMgetMessage();
            // A null message ends the reading even if the request is not done; the response count
            // check below then decides the outcome.
            if (oMsg == null) break;

            oNm = new OMNM(oMsg);
            bool bBreak = oNm.OMfirst();
            // Walks every item in the message; once the request reports done, the remaining items
            // are ignored.
            for ( ;bBreak; bBreak = oNm.OMnext()) {
                if (oRq.OMconsume(oNm)) {
                    if (oRq.OMisDone()) {
                        bDoneReading = true;
                        break;
                    }
                }
            }
        }

        if (oRq.OMgetRpCount() <= 0) throw OMErrors.OMcreate(
         11, "OMMisc", "converseRemote");

        OMResponse oRp = oRq.OMgetRp(0);
        int iCode = oRp.OMgetRpCode();
        if (iCode != 0) {
            // A non-zero response code is rethrown as the error code itself.
            throw OMErrors.OMcreate(iCode, "OMMisc", "converseRemote");
        }

        IList oMsgAccumulator = oRp.OMgetRpMsgs();
        for (i = 0; i < oMsgAccumulator.Count; i++) {
            oNm = (OMNM)oMsgAccumulator[i];

            bool bBreak = oNm.OMfirst();
            for ( ;bBreak; bBreak = oNm.OMnext()) {

                // Each item's action name is its first value in field 32758; items without one are
                // skipped.
                String sAction = oNm.OMgetDataString(
                 32758, 0);

                if (sAction != null) {

                    // copy_local_environment adds every process variable with Hashtable.Add. It
                    // succeeds only when none of those names is already in the dictionary, for
                    // example at the start or right after clear_environment.
                    if (sAction.CompareTo(CFG_RQ_COPY_LCL_ENV) == 0) {

                        IDictionary oMap = 
                         Environment.GetEnvironmentVariables();
                        IDictionaryEnumerator oItr = oMap.GetEnumerator();
                        while (oItr.MoveNext()) {
                            oRemoteDic.Add(oItr.Key, oItr.Value);
                        }
                    }
                    else if (sAction.CompareTo(CFG_RQ_CLR_ENV) == 0) {
                        oRemoteDic.Clear();
                    }
                    else if (sAction.CompareTo(CFG_RQ_OVERRIDE_LCL) == 0) {
                        // override_local_env: the server's value wins. Names and values pair by
                        // index in fields 31100 and 31101, so two names are read at j = 0 and j =
                        // 1.
                        int iCount = oNm.OMgetFieldCount(31100);
                        for (int j = 0; j < iCount; j++) {
                            String sName = oNm.OMgetDataString(31100, j);
                            String sValue = oNm.OMgetDataString(31101, j);
                            if (oRemoteDic.Contains(sName)) {
                                oRemoteDic.Remove(sName);
                            }
                            oRemoteDic.Add(sName, sValue);
                        }
                    }
                    else if (sAction.CompareTo(CFG_RQ_OVERRIDE_RMT) == 0) {

                        // override_remote_env: a name defined in the process environment keeps its
                        // local value, and the server's value is used only for names the process
                        // lacks.
                        IDictionary oMap = 
                         Environment.GetEnvironmentVariables();
                        int iCount = oNm.OMgetFieldCount(31100); 
                        for (int j = 0; j < iCount; j++) {
                            String sName = oNm.OMgetDataString(31100, j);
                            String sValue = oNm.OMgetDataString(31101, j);
                            if (oRemoteDic.Contains(sName)) {
                                oRemoteDic.Remove(sName);
                            }
                            if (!oMap.Contains(sName)) {
                                oRemoteDic.Add(sName, sValue);
                            }
                            else {
                                oRemoteDic.Add(sName, oMap[sName]);
                            }
                        }                        
                    }
                    else if (sAction.CompareTo(CFG_RQ_UNSET_ENV) == 0) {

                        // Removes each listed name; names that are not present are ignored.
                        int iCount = oNm.OMgetFieldCount(31100); 

                        for (int j = 0; j < iCount; j++) {
                            String sName = oNm.OMgetDataString(31100, j);
                            if (oRemoteDic.Contains(sName)) {
                                oRemoteDic.Remove(sName);
                            }
                        }                        
                    }
                }
            }
        }

        // Only names present in the result are written to the system set. Names the result lacks
        // stay in the system set, even after clear_environment, because the merge never removes
        // anything.
        OMinitEnv(oRemoteDic);
        // The stream is closed only after the merge has finished.
        oStream.OMcloseStream();
    }

    private static OMStream connectRemote(IList oCfgSrvrs, 
     String sProxyAddress, bool bEncrypted, String sCertFile, 
     String sCertName) {

        OMAddress oProxyAddress;
        String sProxyHost;
        int iProxyPort;

        // A resolved numeric address is preferred over the host name. With no proxy, the host is
        // null and the port is 0.
        if (sProxyAddress != null) {
            oProxyAddress = OMResolver.OMresolveAddrType(sProxyAddress);

            if ( oProxyAddress.OMgetAddress() == null) {
                sProxyHost = oProxyAddress.OMgetHost();
                iProxyPort = oProxyAddress.OMgetPort();
            }
            else {
                sProxyHost = oProxyAddress.OMgetAddress();
                iProxyPort = oProxyAddress.OMgetPort();
            }
        }
        else {
            sProxyHost = null;
            iProxyPort = 0;
        }

        // Configuration servers are tried in list order, and the first stream that opens is
        // returned. An OMException moves on to the next server, and an empty list or failure on
        // every server ends in an error.
        for (int i = 0, iMax = oCfgSrvrs.Count; i < iMax; i++) {

            OMAddress oCfgSrvrAddress = 
             OMResolver.OMresolveAddrType((String)oCfgSrvrs[i]);

            String sCfgSrvrHost;
            int iCfgSrvrPort;
            if (oCfgSrvrAddress.OMgetAddress() == null) {
                sCfgSrvrHost = oCfgSrvrAddress.OMgetHost();
                iCfgSrvrPort = oCfgSrvrAddress.OMgetPort();
            }
            else {
                sCfgSrvrHost = oCfgSrvrAddress.OMgetAddress();
                iCfgSrvrPort = oCfgSrvrAddress.OMgetPort();
            }

            OMStream oStream;
            try {

                // The SSL stream also takes the certificate file and name from the config file;
                // either may be null when that tag is absent.
                if (bEncrypted) {

                oStream = new OMSslClientStream(
                    sCfgSrvrHost,       // String sServerAddr        
                    iCfgSrvrPort,       // int iServerPort
                    sProxyHost,         // String sProxyAddr,        
                    iProxyPort,         // int iProxyPort 
                    "ephemeral",          // String sDeviceName        
                    "configuration_server",// String sDeviceGroup,      
                    6,       // int iOperation            
                    1,          // int iType                

                    sCertFile,             // String sCertFile
                    sCertName             // String sCertName
                );
                }
                else {
                oStream = new OMClientStream(
                    sCfgSrvrHost,       // String sServerAddr        
                    iCfgSrvrPort,       // int iServerPort
                    sProxyHost,         // String sProxyAddr,        
                    iProxyPort,         // int iProxyPort 
                    "ephemeral",      // String sDeviceName        
                    "configuration_server", // String sDeviceGroup,      
                    6,       // int iOperation            
                    1          // int iType                
                );
                }

            } catch ( OMException ) {

                // try next configuration server.
                continue;
            }                       

            return oStream;
        }

        throw OMErrors.OMcreate(11, "OMMisc", 
         "OMconnectRemote");
    }

    public static long OMnextSeqNum() {

        // Returns the current value and then increments it, so the first call gives 0.
        long lSeqNum = PRI_lSeqNum;
        PRI_lSeqNum++;
        return lSeqNum;
    }

    public static long OMnextRpNum() {

        // Same pattern for response numbers; OMaddFingerPrint also consumes them.
        long lRpNum = PRI_lRpNum;
        PRI_lRpNum++;
        return lRpNum;
    }

    public static IPHostEntry OMgetHostEntry(String sHost) {
        
        // When MML_TRACE_DNS is "yes", trace lines surround this lookup and the two below.
        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS GetHostEntry for " + sHost + " ->");
        }
        IPHostEntry oE = Dns.GetHostEntry(sHost);
        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS GetHostEntry for " + sHost 
                    + " <-");
        }

        return oE;
    }

    public static IPHostEntry OMgetHostByAddress(IPAddress oAddr) {

        IPHostEntry oHostEntry = null;

        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS GetHostByAddress for " 
                    + oAddr + " ->");
        }
        oHostEntry = Dns.GetHostByAddress(oAddr);
        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS GetHostByAddress for " 
                    + oAddr + " <- " + oHostEntry);
        }

        return oHostEntry;
    }

    public static IPHostEntry OMresolve(String sHost) {

        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS Resolve for " + sHost + " ->");
        }
        IPHostEntry oHostEntry = Dns.Resolve(sHost);
        if (OMMisc.OMisEnvYes("MML_TRACE_DNS")) {
            OMMisc.OMtrace("DNS Resolve for " + sHost + " <-");
        }

        return oHostEntry;
    }

    public static bool OMisEnvYes( String sEnv ) {

        // True only for the exact text "yes"; an unset variable, any other text, or an OMException
        // from the lookup gives false.
        try {
            String sVal = OMMisc.OMgetEnv(sEnv);
            if (sVal != null && sVal.CompareTo("yes") == 0) {
                return true;
            }
        } catch ( OMException ) {}

        return false;
    }

    public static bool OMisEnvNo( String sEnv ) {

        // True only for the exact text "no", so a variable holding neither word is neither yes nor
        // no.
        try {
            String sVal = OMMisc.OMgetEnv(sEnv);
            if (sVal != null && sVal.CompareTo("no") == 0) {
                return true;
            }
        } catch ( OMException ) {}

        return false;
    }

    public static void OMtrace(String sText) {
            
            // Formats the line, then under the trace lock writes it to the trace file with a flush
            // and a rollover check, or to the console when no file is set. In both cases the
            // counters grow by the formatted text's character count and by one line. OMException
            // failures are printed to the console instead of propagating.
            String sFullText = formatTrace(sText);
            int iLen = sFullText.Length;

            try {
                lock (PRI_oTraceLock) {
                    if (PRI_oTraceWriter != null) {
                        PRI_oTraceWriter.WriteLine(sFullText);
                        PRI_oTraceWriter.Flush();
                        rollOver();
                    } else {
                        Console.Out.WriteLine(sFullText);
                        Console.Out.Flush();
                    }
                    PRI_iTraceBytes += iLen;
                    PRI_iTraceLines += 1;
                }
            } catch (OMException e) {
                Console.Out.WriteLine("OMtrace error : " + e);
            }
            
    }

    private static String formatTrace(String sText) {
        DateTime mDate = DateTime.Now;
        DateTime zDate = mDate.ToUniversalTime();

        // Whole seconds since 1970 UTC, computed the same way as in OMgetFmtTime, with the
        // millisecond part kept separately.
        long lSecs = (zDate.Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
        long lMillis = zDate.Millisecond;

        int iTID = System.Threading.Thread.CurrentThread.GetHashCode();

        // Resulting prefix: [seconds.milliseconds] <thread> text. Milliseconds are padded to three
        // digits and the thread's hash code to at least three, so 7 ms shows as .007 and hash 12
        // as <012>.
        return "[" + lSecs + "." 
         + lMillis.ToString("000") + "] <"
         + iTID.ToString("000") + "> " + sText;
    }
    
}

}
