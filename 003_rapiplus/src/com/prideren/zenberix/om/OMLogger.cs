using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.IO;
using System.Security;
using System.Security.Permissions;

namespace com.prideren.zenberix.om
{
	/*============================================================================*/
	/* OMLOGGER.CS                                                            */
	/*============================================================================*/

	/// @cond INTERNAL
	/// <summary>
	/// The OMLogger object implements the logging facilities
	/// to write messages either to a logging server specifically
	/// designed to log messages, or additionally to a specific file.
	/// </summary>
	internal class OMLogger : OMPrimal
	{
		/// <summary>
		/// The SOLE_PRIORITY variable is used in all messages created 
		/// within the <code>OMLogger</code> object.
		/// </summary>
		private const string SOLE_PRIORITY = "alert";

		/// <summary>
		/// The LOGGER_ADDR_SEP variable defines the separator character 
		/// used in the MML_LOGGER_ADDR environment variable
		/// if there are multiple logger server addresses given 
		/// for failover purposes.
		/// </summary>
		private const string LOGGER_ADDR_SEP = "~";

		/// <summary>
		/// Chosen by openSocket from the parallel connection attempts. It stays null if no server
		/// connected, and then construction fails with error 11.
		/// </summary>
		protected internal OMClientPacketStream PRO_oSocket;

		/// <summary>
		/// The PRO_oAddr variable stores the address of the 
		/// currently active logger server.
		/// </summary>
		protected internal OMAddress PRO_oAddr;
		/// <summary>
		/// Counters advance only after a write returns normally, so a call that throws is not
		/// counted.
		/// </summary>
		protected internal OMLogMeters PRO_oMeters;

		/// <summary>
		/// The PRO_oFile variable stores the output stream associated
		/// with an open file if <code>OMLogger</code> is operating
		/// in file-mode.
		/// </summary>
		protected internal FileStream PRO_oFile;

		/// @endcond

		/// <summary>
		/// This field stores the IP address and port number
		/// of the currently active logger server.
		/// </summary>
		protected internal string PRO_sAddr;

		/// @cond INTERNAL

		/// <summary>
		/// This field stores the name of the log file if <code>OMLogger</code> 
		/// is operating in file-mode.
		/// </summary>
		protected internal string PRO_sFile;

		/// <summary>
		/// The PRO_sUniqueName variable stores the unique name that 
		/// is used as a prefix to log messages.
		/// </summary>
		protected internal string PRO_sUniqueName;
		/// <summary>
		/// 12 means file-mode and 13 net-mode; initLogger accepts no other value.
		/// </summary>
		protected internal int PRO_iType;
		/// <summary>
		/// Set false only at the very end of initLogger and true by OMclose. While it is true,
		/// OMlog and OMlogNet throw error 11.
		/// </summary>
		protected internal bool PRO_bClosed;

		/// @endcond

		private bool PRI_bTrace;
		/// <summary>
		/// This function creates an <code>OMLogger</code> object 
		/// that logs messages to a specific logging server source.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if:<br></br>
		/// (1) The logging environment variables are improperly defined
		/// or not defined at all (error 24).<br></br>
		/// (2) The <code>OMLogger</code> object can't be opened 
		/// due to failure to connect to a network resource such as a server
		/// or network monitor (error 11).<br></br>
		/// Additionally, for file-mode the following two errors can be thrown:<br></br>
		/// (3) The log file cannot be found or opened (error 1001).<br></br>
		/// (4) The user does not have permission to create the log file (error 1003).
		/// </exception>
		public OMLogger()
		{
			initLogger(null);
		}

		/// <summary>
		/// This function creates an <code>OMLogger</code> object 
		/// that logs messages to a specific logging server source.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <param name="sUniqueName">
		/// The unique name that is used as a prefix to log messages.
		/// </param>
		///
		/// <returns>
		/// The object reference.
		/// </returns>
		/// <exception cref="OMException">
		/// This error is thrown if:<br></br>
		/// (1) The logging environment variables are improperly defined
		/// or not defined at all (error 24).<br></br>
		/// (2) The <code>OMLogger</code> object can't be opened 
		/// due to failure to connect to a network resource such as a server
		/// or network monitor (error 11).<br></br>
		/// Additionally, for file-mode the following two errors can be thrown:<br></br>
		/// (3) The log file cannot be found or opened (error 1001).<br></br>
		/// (4) The user does not have permission to create the log file (error 1003).
		/// </exception>
		public OMLogger(string sUniqueName)
		{
			// A null name leaves tag 30003 out of the opening and closing messages.
			initLogger(sUniqueName);
		}

		/// <summary>
		/// This function sends an <code>OMNM</code> message  
		/// to the active logger server.
		/// </summary>
		/// <since>6.0(beta)</since>
		///
		/// <param name="oWriteNM">
		/// The <code>OMNM</code> object to send.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if oWriteNM is null or the object's
		/// <code>OMclose</code> function has already been called (error 11).
		/// </exception>
		public virtual void OMlogNet(OMNM oWriteNM)
		{
			// Monitor locks are reentrant, so OMlog can call this while it already holds the same
			// lock.
			lock (this)
			{
				if (oWriteNM == null || PRO_bClosed)
				{
					throw OMErrors.OMcreate(11, this, "OMlogNet");
				}
				// Identity and time fields are stamped at send time, not when the OMNM was built.
				addLogHdr(oWriteNM);
				sendSocket(oWriteNM.OMwriteMsg());
				// Reached only if sendSocket returned, so a failed send is not counted.
				PRO_oMeters.OMincLogNetCalls();
			}
		}

		// You can call OMlog from multiple threads simultaneously.

		/// <summary>
		/// This function sends a log message to the active logger server,
		/// or to the log file if <code>OMLogger</code> is operating in file-mode.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <param name="sMsg">
		/// The message to log.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if sMsg is null or the object's
		/// <code>OMclose</code> function has already been called (error 11), or 
		/// writing to the log file has failed (error 1001).
		/// </exception>
		public virtual void OMlog(string sMsg)
		{
			lock (this)
			{
				if (sMsg == null || PRO_bClosed)
				{
					throw OMErrors.OMcreate(11, this, "OMlog");
				}
				// File-mode writes log text only to the file. The server connection opened in
				// initLogger carries OMlog text only in net-mode.
				if (PRO_iType == 12)
				{
					sendFile(createLogMsg(sMsg));
				}
				else
				{
					// One net-mode call raises both LogNetCalls (inside OMlogNet) and LogCalls by
					// one. A file-mode call raises only LogCalls.
					OMlogNet(createLogNM(sMsg));
				}
				PRO_oMeters.OMincLogCalls();
			}
		}

		/// <summary>
		/// This function closes the <code>OMLogger</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <exception cref="OMException">
		/// This error is thrown if the <code>OMLogger</code> object's 
		/// <code>OMclose</code> function has already been called (error 8).
		/// </exception>
		public virtual void OMclose()
		{
			lock (this)
			{
				// A second close throws error 8; it is not silently ignored.
				if (PRO_bClosed)
				{
					throw OMErrors.OMcreate(8, this, "OMclose");
				}
				try
				{
					// Finalizer still sees PRO_bClosed as false here, so the closing message is
					// attempted. Its failures are swallowed, and the object is marked closed
					// either way.
					Finalizer();
				}
				// ignore any exceptions
				catch (Exception)
				{
				}
				PRO_bClosed = true;
			}
		}

		/// <summary>
		/// This function gets the meters object that contains statistics
		/// associated with this <code>OMLogger</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		public virtual OMLogMeters OMgetMeters()
		{
			return PRO_oMeters;
		}

		/// <summary>
		/// This function resets the meters. 
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// The creation time and the reset
		/// counter are not reset. All other meters are reset.
		/// The reset count is incremented by one, and the
		/// reset time is set to the time of reset.
		/// </remarks>
		public virtual void OMresetMeters()
		{
			PRO_oMeters.OMreset();
		}


		/// <summary>
		/// This function formats and prints the attributes 
		/// of the <code>OMLogger</code> object.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		public virtual void OMdump()
		{
			{
				var oBuf = new StringBuilder();
				OMdump(oBuf);
				Console.Out.WriteLine(oBuf.ToString());
			}
		}

		/// <summary>
		/// This function formats the attributes of the <code>OMLogger</code> object
		/// and appends it to a string buffer.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// The string buffer must be non-null.
		///
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		///
		/// <param name="oBuf">
		/// The string buffer to be appended.
		/// </param>
		public virtual void OMdump(StringBuilder oBuf)
		{
			// The hash code tells apart several loggers in one dump.
			oBuf.Append("<OMLogger> (" + GetHashCode() + ")\n\n");
			{
				int iMyswitchTemp1 = PRO_iType;
				if (iMyswitchTemp1 == 12)
				{
					oBuf.Append("      Log Type : log_file\n");
				}
				else if (iMyswitchTemp1 == 13)
				{
					oBuf.Append("      Log Type : log_net\n");
				}
				else
				{
					// Reached only if PRO_iType was never set by initLogger.
					oBuf.Append("      Log Type : unknown\n");
				}
			}
			// Printed in file-mode too, because file-mode also connects to a logger server.
			oBuf.Append("    Log Server : " + PRO_sAddr + "\n");
			if (PRO_sFile != null)
			{
				oBuf.Append("      Log File : " + PRO_sFile + "\n");
			}
			oBuf.Append("\n");
			oBuf.Append("Log Start Date : " + PRO_oMeters.OMgetFmtCreationDate() + "\n");
			oBuf.Append("Log Start Time : " + PRO_oMeters.OMgetFmtCreationTime() + "\n");
			oBuf.Append("\n");
			var sMval = Convert.ToString(PRO_oMeters.OMgetLogCalls());
			oBuf.Append("     Log calls : " + OMMisc.OMrightAdjust(sMval, 12) + "\n");
			sMval = Convert.ToString(PRO_oMeters.OMgetLogNetCalls());
			oBuf.Append(" Log Net calls : " + OMMisc.OMrightAdjust(sMval, 12) + "\n");
		}


		//============================================================================*/
		// Protected Methods
		//============================================================================*/

		protected void initLogger(string sUniqueName)
		{
			string sLoggerSpecList = null;
			string sLogType = null;
			string sFileName = null;
			IList ayLoggerSpecL = null;
			
			// Get environment variables
			sLoggerSpecList = OMMisc.OMgetEnv("MML_LOGGER_ADDR");
			sLogType = OMMisc.OMgetEnv("MML_LOG_TYPE");

			// Both variables are required in either mode. A missing one is error 24, and so is any
			// MML_LOG_TYPE that does not match log_file or log_net exactly.
			if (sLoggerSpecList == null || sLogType == null)
			{
				throw OMErrors.OMcreate(24, this, "OMLogger");
			}

			if (sLogType.CompareTo("log_file") == 0)
			{
				PRO_iType = 12;
			}
			else if (sLogType.CompareTo("log_net") == 0)
			{
				PRO_iType = 13;
			}
			else
			{
				throw OMErrors.OMcreate(24, this, "OMLogger");
			}
			// Read once here and copied into each LoggerInfo, so changing the variable later has
			// no effect on this logger.
			if (OMMisc.OMisEnvYes("MML_TRACE_LOGGER"))
			{
				PRI_bTrace = true;
			}
			else
			{
				PRI_bTrace = false;
			}
			//
			// Create and init attributes
			//
			PRO_oMeters = new OMLogMeters();
			PRO_sFile = null;
			PRO_sAddr = null;
			PRO_sUniqueName = sUniqueName;
			// Example: "a~b" yields two entries, tried in parallel. An empty variable yields one
			// empty entry, because Split always returns at least one element.
			ayLoggerSpecL = getSrvrList(sLoggerSpecList);
			// Any entry with an unsupported address type throws error 6 here, before any thread is
			// started.
			openSocket(ayLoggerSpecL);
			if (PRO_oSocket == null)
			{
				throw OMErrors.OMcreate(11, this, "OMLogger");
			}
			// Needs PRO_oAddr from openSocket, and sends the opening message to that server.
			initSocket();
			// Anything other than net-mode is file-mode, which needs the server connection as well
			// as MML_LOG_FILE. A missing or empty file name is error 24.
			if (PRO_iType != 13)
			{
				sFileName = OMMisc.OMgetEnv("MML_LOG_FILE");
				if (sFileName == null || sFileName.Length == 0)
				{
					throw OMErrors.OMcreate(24, this, "OMLogger");
				}
				initFile(sFileName, OMMisc.OMgetEnv("MML_LOG_FILE_DIR"));
			}

			// at the end opening is deemed successful or an error is thrown
			PRO_bClosed = false;
		}

		/// @endcond

		internal bool isTraced()
		{
			return PRI_bTrace;
		}

		/// <summary>
		/// Connects to every listed server at once on background threads. Keeps the lowest-index
		/// task found connected at a scan, and leaves PRO_oSocket null if all fail.
		/// </summary>
		private void openSocket(IList oLoggerList)
		{
			bool fOpened = false;

			// An empty list leaves PRO_oSocket null, which initLogger reports as error 11.
			if (oLoggerList.Count == 0)
			{
				return;
			}
			// All addresses are checked before any thread starts. LoggerInfo.Run depends on this,
			// because its unsupported-type path returns without setting bDone or signalling.
			for (int i = 0; i < oLoggerList.Count; i++)
			{
				var sAddr = (string)oLoggerList[i];
				OMAddress oAddr = OMResolver.OMresolveAddrType(sAddr);
				if (oAddr.OMgetType() != 2 && oAddr.OMgetType() != 3)
				{
					throw OMErrors.OMcreate(6, this, "openSocket");
				}
			}
			var ayTaskL = new LoggerInfo[oLoggerList.Count];
			var oRvd = new OMRendezvous();
			// Shared by every task. It guards oSock, oAddr and bDone between the worker threads
			// and the scan below.
			var oLock = new object();
			for (int i = 0; i < oLoggerList.Count; i++)
			{
				var sAddr = (string)oLoggerList[i];

				var oInfo = new LoggerInfo(sAddr, oRvd, oLock, isTraced());
				ayTaskL[i] = oInfo;

				var tLogger = new Thread(oInfo.Run) { Name = "logger" };
				OMMisc.OMaddToProcGroup(tLogger);
				tLogger.Priority = OMTags.DEFAULT_PRIORITY;
				// Background threads do not keep the process alive while a connect attempt is
				// still pending.
				tLogger.IsBackground = true;
				tLogger.Start();
			}
			// Loops until a socket is found or every task has set bDone.
			int nPending = oLoggerList.Count;
			while (nPending > 0)
			{
				// Each task signals once under oLock after finishing, so each pass rescans the
				// tasks after this call returns.
				oRvd.OMsignalAndReset(1, false);
				lock (oLock)
				{

					if (isTraced())
					{
						OMMisc.OMtrace("logger signalled");
					}
					nPending = 0;
					for (int i = 0; i < oLoggerList.Count; i++)
					{
						// Takes the lowest-index connected task at scan time. A later server that
						// connects quickly can win over an earlier one that has not finished yet.
						if (ayTaskL[i].oSock != null)
						{
							PRO_oAddr = ayTaskL[i].oAddr;
							PRO_oSocket = ayTaskL[i].oSock;
							fOpened = true;
							break;
						}
						else
						{
							// Failed tasks count as done. When every task is done with no socket,
							// the loop ends with fOpened false.
							if (!ayTaskL[i].bDone)
							{
								nPending++;
							}
						}
					}
					if (isTraced())
					{
						OMMisc.OMtrace("logger tasks : left=" + nPending + ", found=" + fOpened);
					}
					if (fOpened)
					{
						break;
					}
				}
			}
		}

		/// @cond INTERNAL

		private IList getSrvrList(string sAddrList)
		{
			string[] ayAddrL = null;
			IList srvrL = new ArrayList();

			// Every piece is kept, including empty ones produced by "~~" or by a leading or
			// trailing "~".
			ayAddrL = sAddrList.Split(LOGGER_ADDR_SEP.ToCharArray());
			for (int i = 0; i < ayAddrL.Length; i++)
			{
				srvrL.Add(ayAddrL[i]);
			}
			return srvrL;
		}

		/// <summary>
		/// This function sends a message to the currently
		/// active logger server.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		///
		/// <param name="oMsg">
		/// The message to send.
		/// </param>
		protected internal virtual void sendSocket(OMMessage oMsg)
		{
			// The caller must hold the lock. PRO_oSocket is non-null after a successful
			// initLogger.
			PRO_oSocket.OMputMessage(oMsg);
		}

		/// <summary>
		/// This function sends a message to the currently active
		/// log file if <code>OMLogger</code> is operating in file-mode.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		///
		/// <param name="sMsg">
		/// The message to send.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if there is an error writing 
		/// to the file (error 1001).
		/// </exception>
		protected internal virtual void sendFile(string sMsg)
		{
			try
			{
				// Flushed after every message. Only IOException is mapped to error 1001; other
				// exceptions pass through unchanged.
				PRO_oFile.Write(OMMisc.OMtoBytes(sMsg), 0, sMsg.Length);
				PRO_oFile.Flush();
			}
			catch (IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMLogger");
			}
		}

		/// <summary>
		/// This function opens the log file designated 
		/// by <code>OMLogger</code> if <code>OMLogger</code> 
		/// is operating in file-mode.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		///
		/// <param name="sFileName">
		/// The file name.
		/// </param>
		///
		/// <param name="sDirName">
		/// The directory name for the file.
		/// </param>
		///
		/// <exception cref="OMException">
		/// This error is thrown if:<br></br>
		/// (1) The file name is null (error 11).<br></br>
		/// (2) The file is not found (error 1001).<br></br>
		/// (3) The user does not have permission to create the file (error 1003).
		/// </exception>
		protected internal virtual void initFile(string sFileName, string sDirName)
		{
			if (sFileName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMLogger");
			}
			// if sDirName is null or empty the file name is used by itself
			//    and expected to be relative to the local current working directory
			if (sDirName == null || sDirName.Length == 0)
			{
				PRO_sFile = sFileName;
			}
			else
			{
				PRO_sFile = sDirName + "\\" + sFileName;
			}

			try
			{
				// Append mode creates the file if it does not exist and writes at its end. Only
				// the two exceptions below are mapped; others, such as a missing directory, pass
				// through unchanged.
				PRO_oFile = new FileStream(PRO_sFile, FileMode.Append, FileAccess.Write);
			}
			catch (FileNotFoundException)
			{
				throw OMErrors.OMcreate(1001, this, "OMLogger");
			}
			catch (SecurityException)
			{
				throw OMErrors.OMcreate(1003, this, "OMLogger");
			}
			// This opening line goes to the file, in addition to the one initSocket already sent
			// to the server.
			sendFile(createLogMsg(OMMisc.OMgetProcName() + " has been opened."));
		}

		/// <summary>
		/// This function records the address of the currently active
		/// logger server and sends it an opening message.
		/// </summary>
		/// <since>6.0(mk3)</since>
		///
		/// <remarks>
		/// This function assumes the caller has obtained a lock.
		/// </remarks>
		///
		/// <exception cref="OMException">
		/// This error is thrown if the address type is not supported (error 6).
		/// </exception>
		protected internal void initSocket()
		{
			OMNM oWriteNM = null;
			string sHost;

			// Type 2 supplies the address and type 3 the host, each joined with the port. Example:
			// host "h" and port 5000 give "h:5000".
			if (PRO_oAddr.OMgetType() == 2)
			{
				sHost = PRO_oAddr.OMgetAddress();
			}
			else if (PRO_oAddr.OMgetType() == 3)
			{
				sHost = PRO_oAddr.OMgetHost();
			}
			else
			{
				throw OMErrors.OMcreate(6, this, "initSocket");
			}
			PRO_sAddr = sHost + ":" + PRO_oAddr.OMgetPort();
			{
				var sMsg = OMMisc.OMgetProcName() + " has been opened.";
				// The unique name, if any, is attached only to the opening and closing messages;
				// OMlog messages pass null.
				oWriteNM = createLogNM(PRO_sUniqueName, sMsg);
				addLogHdr(oWriteNM);
				sendSocket(oWriteNM.OMwriteMsg());
			}
		}

		protected internal virtual string createLogMsg(string sText)
		{
			// Example shape: "<time> <host> <user> <proc>[<pid>] : text" followed by a newline.
			return OMMisc.OMgetFmtTime(DateTime.Now, OMEnum.TIME_FORMAT_9) + " " + OMMisc.OMgetHostName() + " " + getUserName() + " " + OMMisc.OMgetProcName() + "[" + OMMisc.OMgetProcId() + "] : " + sText + "\n";
		}


		protected internal virtual OMNM createLogNM(string sText)
		{
			return createLogNM(null, sText);
		}

		protected internal virtual OMNM createLogNM(string sUniqueName, string sText)
		{
			var oRetNM = new OMNM();
			// Tag 30003 is left out entirely rather than sent with a null value.
			if (sUniqueName != null)
			{
				oRetNM.OMaddData(30003, sUniqueName);
			}
			oRetNM.OMaddData(20008, sText);
			return oRetNM;
		}

		protected internal virtual void addLogHdr(OMNM oNM)
		{
			oNM.OMaddData(31001, OMMisc.OMgetProcName());
			oNM.OMaddData(31002, OMMisc.OMgetProcId());
			oNM.OMaddData(31003, getUserName());
			oNM.OMaddData(31004, OMMisc.OMgetHostName());
			oNM.OMaddData(31013, OMMisc.OMgetFmtTime(DateTime.Now, OMEnum.TIME_FORMAT_9));
			oNM.OMaddData(31007, OMMisc.OMgetFmtTime(DateTime.Now, OMEnum.TIME_FORMAT_7));
			oNM.OMaddData(31008, OMMisc.OMgetFmtTime(DateTime.Now, OMEnum.TIME_FORMAT_5));
			oNM.OMaddData(31009, OMMisc.OMgetFmtTime(DateTime.Now, OMEnum.TIME_FORMAT_6));

			oNM.OMaddData(31006, SOLE_PRIORITY);
			oNM.OMaddData(31802, "19.6.0.1");
			//om version
		}

		protected internal virtual string getUserName()
		{
			// Falls back to OMMisc.OMgetUserName when the platform returns an empty name.
			string sUserName = Environment.UserName;
			if (sUserName == null || sUserName == "")
			{
				sUserName = OMMisc.OMgetUserName();
			}
			return sUserName;
		}

		protected virtual void Finalizer()
		{
			var sMsg = OMMisc.OMgetProcName() + " has been closed.";
			// After OMclose has finished this returns at once, so the closing message is attempted
			// at most once.
			if (PRO_bClosed)
			{
				return;
			}
			try
			{
				OMNM oWriteNM = createLogNM(PRO_sUniqueName, sMsg);
				addLogHdr(oWriteNM);
				sendSocket(oWriteNM.OMwriteMsg());
				// The server connection is closed before the file is touched. If the server send
				// throws, the file is neither written nor closed.
				PRO_oSocket.OMclosePacketStream();
				if (PRO_oFile != null)
				{
					sendFile(createLogMsg(OMMisc.OMgetProcName() + " has been closed."));
					PRO_oFile.Close();
				}
			}
			catch (ObjectDisposedException )
			{
			}
			catch (Exception )
			{
			}
		}
		/// @endcond
	}

	/// <summary>
	/// The LoggerInfo class is run on its own thread in the parallel
	/// initialization of an <code>OMLogger</code> connection.
	/// </summary>
	internal class LoggerInfo
	{
		/// <summary>
		/// The oRvd variable references the object that is 
		/// used for signalling the initializing thread.
		/// </summary>
		internal OMRendezvous oRvd;

		/// <summary>
		/// The oSock variable is set to reference a <code>OMClientPacketStream</code>
		/// socket if connection succeeds.
		/// </summary>
		internal OMClientPacketStream oSock;

		/// <summary>
		/// The oAddr variable is set to reference a <code>OMAddress</code>
		/// object if connection succeeds.
		/// </summary>
		internal OMAddress oAddr;

		/// <summary>
		/// The sAddr variable references the address of the logger server.
		/// </summary>
		internal string sAddr;

		/// <summary>
		/// The oLock variable references the lock object
		/// that is used to synchronize this thread and the initializing thread.
		/// </summary>
		internal object oLock;

		/// <summary>
		/// The bDone variable is a status flag set to true when initialization 
		/// ends.
		/// </summary>
		internal bool bDone;

		/// <summary>
		/// The bTrace variable indicates whether tracing has been enabled 
		/// or disabled.
		/// </summary>
		internal bool bTrace;

		/// <summary>
		/// This constructor creates a <code>LoggerInfo</code> object.
		/// </summary>
		///
		/// <param name="sAddr">
		/// The logger server address.
		/// </param>
		///
		/// <param name="oRvd">
		/// The object which is used for signaling.
		/// </param>
		///
		/// <param name="oLock">
		/// The lock object for synchronization.
		/// </param>
		///
		/// <param name="bTrace">
		/// Whether tracing is enabled.
		/// </param>
		internal LoggerInfo(string sAddr, OMRendezvous oRvd, object oLock, bool bTrace)
		{
			this.oRvd = oRvd;
			this.oLock = oLock;
			this.sAddr = sAddr;
			this.bTrace = bTrace;
		}

		/// <summary>
		/// This method is invoked as the entry point of the thread.
		/// </summary>
		public void Run()
		{
			OMClientPacketStream oSock = null;
			OMAddress oAddr = null;
			string sHost = null;
			if (bTrace)
			{
				OMMisc.OMtrace("logger task " + sAddr);
			}
			try
			{
				try
				{
					oAddr = OMResolver.OMresolveAddrType(sAddr);
					if (oAddr.OMgetType() == 2)
					{
						sHost = oAddr.OMgetAddress();
					}
					else if (oAddr.OMgetType() == 3)
					{
						sHost = oAddr.OMgetHost();
					}
					else
					{
						// Returns without setting bDone or signalling. openSocket screens out such
						// addresses before it starts any thread.
						return;
					}
					oSock = new OMClientPacketStream(sHost, oAddr.OMgetPort(), "log");
					if (bTrace)
					{
						OMMisc.OMtrace("logger address " + sAddr + " : success");
					}
					// Socket, address and bDone are published together under oLock, so the scan
					// never sees a socket without its address.
					lock (oLock)
					{
						this.oSock = oSock;
						this.oAddr = oAddr;
						bDone = true;
						oRvd.OMsignal(0, 1, true);
					}
				}
				catch (Exception )
				{
					if (bTrace)
					{
						OMMisc.OMtrace("logger address " + sAddr + " : failure");
					}
					lock (oLock)
					{
						// A failure still sets bDone and signals, so the waiting loop can finish
						// when every server fails.
						bDone = true;
						oRvd.OMsignal(0, 1, true);
					}
				}
			}
			finally
			{
				// Runs on every exit path, including the early return above.
				OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
			}
		}


	}
}
