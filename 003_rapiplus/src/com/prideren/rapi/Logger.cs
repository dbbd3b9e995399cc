/*
 * Writes timestamped log lines to a numbered series of files. LoggerParams carries the settings
 * the Logger constructor copies. Each message gets a header with seconds.microseconds, process id,
 * thread id, name and version. It is written either through a TraceSource whose
 * TextWriterTraceListener points at the current StreamWriter, or straight to that writer. When the
 * running count plus the next message would pass MaxFileSize, the file is closed and the next name
 * in the series is opened. A file that cannot be opened makes openFile move on to the next
 * extension.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace com.prideren.rapi
{
    ///<summary>
    ///<newpara type="purpose">
    ///Parameters class for use construction of the logger.</newpara></summary>
    internal class LoggerParams
    {
        private String PRI_sProcessName;
        private String PRI_sLogBaseFileName;
        private String PRI_sLogFileDir;
        /// <summary>
        /// This is compared against the character count kept by Logger, not a size measured on
        /// disk.
        /// </summary>
        private int PRI_iMaxFileSize;
        private bool PRI_bUseTraceSource;
        /// <summary>
        /// These listeners are used only when UseTraceSource is true. Otherwise they are ignored.
        /// </summary>
        private TraceListenerCollection PRI_oListeners;

        public String ProcessName { get => PRI_sProcessName; set => PRI_sProcessName = value; }
        public String LogBaseFileName { get => PRI_sLogBaseFileName; set => PRI_sLogBaseFileName = value; }
        public String LogFileDir { get => PRI_sLogFileDir; set => PRI_sLogFileDir = value; }
        public int MaxFileSize { get => PRI_iMaxFileSize; set => PRI_iMaxFileSize = value; }
        public bool UseTraceSource { get => PRI_bUseTraceSource; set => PRI_bUseTraceSource = value; }
        public TraceListenerCollection Listeners { get => PRI_oListeners; set => PRI_oListeners = value; }

        public LoggerParams() { }

    }   // End of class LoggerParams.

    ///<summary>
    ///<newpara type="purpose">
    ///Event logger.</newpara></summary>
    internal class Logger
    {
        private static int DEFAULT_EVENT_ID = 0;
        private Boolean PRI_bUseTraceSource;
        private TraceSource PRI_oTraceSource;
        private TextWriterTraceListener PRI_oTraceListener;
        private String PRI_sProcessName;
        private int PRI_iProcessId;

        private String PRI_sLogBaseFileName;
        private String PRI_sLogFileDir;
        private StreamWriter PRI_oStreamWriter;
        /// <summary>
        /// The count uses StringBuilder lengths, so it is a character count, and it resets to 0
        /// each time a file is opened.
        /// </summary>
        private int PRI_iBytesWritten;
        private int PRI_iMaxFileSize;
        /// <summary>
        /// The numeric suffix of the current file. It only grows, from rotation in closeFile or
        /// from failed opens.
        /// </summary>
        private int PRI_iExtension;
        private String PRI_sLogFileName;

        public TraceSource TraceSource { get { return PRI_oTraceSource; } }

        public Logger(LoggerParams oParams)
        {
            PRI_sProcessName = oParams.ProcessName;

            Process currentProcess = Process.GetCurrentProcess();
            PRI_iProcessId = currentProcess.Id;
            PRI_sLogBaseFileName = oParams.LogBaseFileName;
            PRI_sLogFileDir = oParams.LogFileDir;
            PRI_iMaxFileSize = oParams.MaxFileSize;
            PRI_iExtension = 0;

            // Optionally route the output through a trace source.
            PRI_bUseTraceSource = oParams.UseTraceSource;
            if (PRI_bUseTraceSource)
            {
                // SourceLevels.All lets every TraceEventType pass the source's own filter.
                PRI_oTraceSource = new TraceSource(Constants.RAPI_NAME, SourceLevels.All);
                // Removing the default listener sends output only to the file listener and any
                // caller listeners added below.
                PRI_oTraceSource.Listeners.Remove("Default");
                PRI_oTraceListener = new TextWriterTraceListener();
                PRI_oTraceSource.Listeners.Add(PRI_oTraceListener);

                // Preserve any existing tracelisteners beyond the default.
                if (oParams.Listeners != null)
                {
                    foreach (TraceListener tl in oParams.Listeners)
                    {
                        // Caller listeners are added after the file listener and receive the same
                        // events.
                        PRI_oTraceSource.Listeners.Add(tl);
                    }
                }
            }    // End of if trace source enabled.
            else
            {
                PRI_oTraceSource = null;
                PRI_oTraceListener = null;
            }

            // The listener must already exist here, because openFile assigns its Writer in trace
            // source mode.
            openFile();

            logBuffer("The " + Constants.RAPI_NAME + " log file has been opened.", TraceEventType.Information);
        }   // End of constructor Logger.

        public void logBuffer(String sMsg, TraceEventType eType)
        {
            StringBuilder sb = new StringBuilder();
            buildTextHeader(sb);
            buildRapiHeader(sb);
            sb.Append(sMsg);

            // Rotation, the write and the count update all happen under one lock. closeFile and
            // openFile take the same lock again, which is allowed because Monitor locks are
            // reentrant.
            lock (this)
            {
                prepareForOutput(sb);

                if (PRI_bUseTraceSource)
                {
                    PRI_oTraceSource.TraceEvent(eType, DEFAULT_EVENT_ID, sb.ToString());
                    PRI_oTraceListener.Flush();
                }
                else if (PRI_oStreamWriter != null)
                {
                    PRI_oStreamWriter.WriteLine(sb.ToString());
                    PRI_oStreamWriter.Flush();
                }

                // Only the message text is counted. The line break added by WriteLine is not.
                PRI_iBytesWritten += sb.Length;
            }
        }   // End of method logBuffer.

        private void buildRapiHeader(StringBuilder sb)
        {
            sb.AppendFormat(" {0} {1} : ", Constants.RAPI_NAME, Constants.RAPI_VERSION);
        }   // End of method buildRapiHeader.

        private void buildTextHeader(StringBuilder sb)
        {
            int thread_id = System.Threading.Thread.CurrentThread.ManagedThreadId;
            int sec, usec;

            Utils.getTimestamp(out sec, out usec);
            // Example: 12 seconds, 42 microseconds, process 4321 and thread 9 give "12.000042
            // [4321] [9] : ".
            sb.AppendFormat("{0}.{1:000000} [{2}] [{3}] : ", sec, usec, PRI_iProcessId, thread_id);
        }   // End of method buildTextHeader.

        public void closeFile()
        {
            lock (this)
            {
                if (PRI_oStreamWriter != null)
                    PRI_oStreamWriter.Close();
                PRI_oStreamWriter = null;
                // Advancing here makes the next openFile start at the following name instead of
                // reopening the file just closed.
                PRI_iExtension++;   // go to the next in the series.
            }
        }   // End of method closeFile.

        private void openFile()
        {
            StringBuilder sb = new StringBuilder();

            lock (this)
            {
                // Extensions 000 to 998 can be tried. If the extension has already reached 999 on
                // entry, the loop does not run and the writer stays null, and direct writes are
                // then skipped by the null check in logBuffer.
                int maxAttempts = 999;
                bool complete = false;

                // Try to find a file to open.
                while (PRI_iExtension < maxAttempts && !complete)
                {
                    sb.Length = 0;
                    // Example: base name "rapi" with extension 7 gives "rapi.007" inside
                    // LogFileDir.
                    sb.AppendFormat("{0}.{1:000}", PRI_sLogBaseFileName, PRI_iExtension);
                    PRI_sLogFileName = Path.Combine(PRI_sLogFileDir, sb.ToString());

                    try
                    {
                        // The file is opened for append, so earlier content is kept, but the count
                        // below still starts from 0.
                        PRI_oStreamWriter = new StreamWriter(PRI_sLogFileName, true);
                        complete = true;
                    }
                    catch (IOException)
                    {
                        // if the file is in use we'll get an exception. Try another file in the series.
                        PRI_iExtension++;

                        // If we get up to our limit, rethrow the exception.
                        if (PRI_iExtension >= maxAttempts)
                            throw;
                    }
                }
            }   // End of lock(this).

            // If someone uses this with tracing, configure the output appropriately.
            if (PRI_bUseTraceSource)
            {
                // The trace listener writes to whichever StreamWriter is current, so rotation also
                // redirects trace output.
                PRI_oTraceListener.Writer = PRI_oStreamWriter;
            }

            PRI_iBytesWritten = 0;
        }   // End of method openFile.

        private void prepareForOutput(StringBuilder sb)
        {
            // Example: with a limit of 1000, 950 already written and an 80-character message, 1030
            // exceeds the limit, so the file is rotated first and the message goes to the new
            // file.
            if (PRI_iBytesWritten + sb.Length > PRI_iMaxFileSize)
            {
                closeFile();
                openFile();
            }
        }   // End of method prepareForOutput.
    }   // End of class Logger.
}
