using System;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Security;
using System.Threading;

namespace com.prideren.zenberix.om
{
	/// <summary> <CODE>CnnctTask</CODE> provides a short-lived task for timing out
	/// a connection attempt.  It favors simplicity over concurrency.
	/// 
	/// </summary>
	internal class CnnctTask
	{
		private System.String sHost;
		private System.String sProxyHost;
		private int iPort;
		private int iProxyPort;
		private OMRendezvous oRvd;
		private System.Net.Sockets.Socket oSock;
		private OMException oEx;
		private OMClientStream oStr;
		/// <summary>
		/// Set only by runTask and describes the most recent wait.
		/// </summary>
		private bool bTimedOut;
		
		/// <summary> Create internal <CODE>CnnctTask</CODE> to create a <CODE>Socket</CODE> while also
		/// keeping track of the client stream object trace flag so as to know when
		/// trace messages should be created.
		/// 
		/// </summary>
		/// <param name="sHost">host
		/// </param>
		/// <param name="iPort">port
		/// </param>
		/// <param name="sProxyHost">proxy host, or null
		/// </param>
		/// <param name="iProxyPort">proxy port
		/// </param>
		/// <param name="oStr"><CODE>OMClientStream</CODE> instance for use of its internal methods and 
		/// referencing the trace flag
		/// </param>
		internal CnnctTask(System.String sHost, int iPort, System.String sProxyHost, int iProxyPort, OMClientStream oStr)
		{
			this.sHost = sHost;
			this.iPort = iPort;
			this.sProxyHost = sProxyHost;
			this.iProxyPort = iProxyPort;
			this.oStr = oStr;
			// Each task gets its own rendezvous, so the worker's signal can only wake this task's
			// caller.
			oRvd = new OMRendezvous();
			bTimedOut = false;
		}
		
		/// <summary> (Internal) determine whether the last run of the task ran out of time or not.
		/// 
		/// </summary>
		public bool timedOut()
		{
			return bTimedOut;
		}
		
		/// <summary> (Internal) create and run the background task.
		/// 
		/// </summary>
		/// <param name="lTimeOut">task timeout
		/// </param>
		/// <exception cref="OMException"> if the connection attempt fails
		/// </exception>
		public System.Net.Sockets.Socket runTask(long lTimeOut)
		{
			System.Threading.Thread temp_Thread;
			temp_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Run));
			temp_Thread.Name = "connect task";
			OMMisc.OMaddToProcGroup(temp_Thread);
			temp_Thread.Priority = OMTags.DEFAULT_PRIORITY;
            // A background thread lets the process exit even if a connect is still blocked after
            // the caller stopped waiting.
            temp_Thread.IsBackground = true;
			temp_Thread.Start();
			
			// A timeout of zero or less waits for the worker with no limit.
			if (lTimeOut > 0)
			{
				if (!oRvd.OMsignalTimed(1, 0, false, lTimeOut))
				{
					// The worker may still be connecting; the caller learns of the timeout only
					// through timedOut().
					bTimedOut = true;
				}
			}
			else
			{
				oRvd.OMsignal(1, 0, false);
			}
			// A failure inside Run reaches the caller here as the OMException that Run built.
			if (oEx != null)
			{
				throw oEx;
			}
			return oSock;
		}
		
		/// <summary>Connects the socket, through the proxy when one is set, and
		/// signals the waiting task when done.</summary>
		internal void  Run()
		{
			System.Net.Sockets.Socket oSocket = null;
			OMException oException = null;

			if (oStr.PRO_bTrace == true)
			{
				OMMisc.OMtrace("running connect task for " + sHost + ":" + iPort);
			}
			
			try
			{
				// IPv4 TCP only.
				oSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
				if (sProxyHost != null)
				{
					oSocket.Connect(sProxyHost, iProxyPort);
					oStr.connectProxy(sHost, iPort);
				}
				else
				{
					oSocket.Connect(sHost, iPort);
				}
				oSock = oSocket;
				if (oStr.PRO_bTrace == true)
				{
					OMMisc.OMtrace("connect task for " + sHost + ":" + iPort + " complete");
				}
			}
			catch (System.Net.Sockets.SocketException ex1)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, "runTask");
			}
			catch (System.ArgumentNullException ex2)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_BADARGS, this, "runTask");
			}
			catch (System.ArgumentException ex3)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_BADARGS, this, "runTask");
			}
			catch (System.ObjectDisposedException ex4)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, "runTask");
			}
			catch (System.IO.IOException ex5)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_NETREFUSED, this, "runTask");
			}
			catch (System.Security.SecurityException ex6)
			{
                oException = OMErrors.OMcreate(OMErrors.OM_SECURITY, this, "runTask");
			}
			finally
			{
				// The error must be stored before signalling, or runTask could wake up and read no
				// error.
				oEx = oException;
				oRvd.OMsignal(0, 1, true);
				if (oStr.PRO_bTrace == true)
				{
					OMMisc.OMtrace("finished connect task for " + sHost + ":" + iPort + (oException != null ? "\n" + oException + "\n" : "\n"));
				}
                Thread temp_Thread;
                temp_Thread = Thread.CurrentThread;
                // Kept in the finally block so the thread leaves the group on every path.
                OMMisc.OMremoveFromProcGroup(temp_Thread);
			}
		}
	}
}
