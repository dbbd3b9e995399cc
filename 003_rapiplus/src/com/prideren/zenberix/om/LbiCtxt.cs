/*
 * Fans one resolver request out to every address in oInput, one background thread per address, and
 * waits for the first success or the end of all attempts. Each task gets this context and its
 * index, and the tasks write their result, iState and iCounter back here under a lock on this
 * object. runTask starts the threads, then waits on the rendezvous oRvd that the tasks signal once
 * readyToSignal holds. The wait is bounded by lTimeOut when it is positive. Afterwards it reports
 * success only if some task set the complete state.
 */
using System.Collections;
using System.Threading;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.om {
	using com.prideren.zenberix.om;

	internal class LbiCtxt {
		/// <summary>
		/// Task codes passed to runTask; each picks which worker type and mode is started per input
		/// address.
		/// </summary>
		public const int LBI_TASK_NONE      =  1;
		public const int LBI_TASK_LB_RES    =  2;
		public const int LBI_TASK_LB_UPD    =  3;
		public const int LBI_TASK_LB_DEL    =  4;
		public const int LBI_TASK_DS        =  5;

		public const int LBI_STATE_CREATED  =  1;
		public const int LBI_STATE_RUNNING  =  2;
		public const int LBI_STATE_COMPLETE =  3;

		internal OMResolver oResolver;
		internal OMRendezvous oRvd;
		internal OMAddress oDvAddr;
		/// <summary>
		/// Filled by the winning DsTask; starts as an empty list so readers never see null.
		/// </summary>
		internal IList oLbList;
		internal IList oInput;
		internal long lTimeOut;
		internal int iTask;
		internal string sProxy;
		internal int iProxyPort;
		internal int iState;
		internal string sInput1;
		internal string sInput2;
		/// <summary>
		/// Number of tasks that have finished, successful or not; incremented only under the lock
		/// on this object.
		/// </summary>
		internal int iCounter;

		/// <summary>
		/// Set when the timed wait expires before any task signals; the tasks may still be running.
		/// </summary>
		internal bool bTimedOut;

		internal LbiCtxt(OMResolver oResolver ,long lTimeOut ,IList oInput ,string sProxyAddr ,int iProxyPort)  {
			this.oResolver = oResolver;
			this.lTimeOut = lTimeOut;
			this.oInput = oInput;
			sProxy = sProxyAddr;
			this.iProxyPort = iProxyPort;
			iState = LBI_STATE_CREATED;
			oRvd = new OMRendezvous();
			oLbList = new ArrayList();
			bTimedOut = false;
		}

		internal bool timedOut() {
			return bTimedOut;
		}

		/// <summary>
		/// Handles the resolve, delete and domain-server tasks, starting one thread per input
		/// address. Example: three addresses with iTask LBI_TASK_DS start three DsTask threads with
		/// indexes 0 to 2.
		/// </summary>
		internal bool runTask(int iTask, string sInput, TaskState oState) {
			Thread oTask;
			LbTask oCallback;

			// An empty address list starts nothing and reports failure without waiting.
			if (oInput.Count == 0) {
				return false;
			}

			this.iTask = iTask;
			sInput1 = sInput;

			if (iTask == LBI_TASK_LB_RES) {
				for (int i = 0; i < oInput.Count; i++) {

					oCallback = new LbTask(this, LbTask.LB_TASK_MODE_RES, i, oState);
					oTask = new Thread(new ThreadStart(oCallback.Run));

					oTask.Name = "lb task";

					// Add to process count if process grouping is on
					OMMisc.OMaddToProcGroup(oTask);

					oTask.Priority = OMTags.DEFAULT_PRIORITY;
					// Background threads do not keep the process alive if the caller gives up
					// after a timeout.
					oTask.IsBackground = true;
					oTask.Start();
				}
			} else if (iTask == LBI_TASK_LB_DEL) {
				for (int i = 0; i < oInput.Count; i++) {

					oCallback = new LbTask(this, LbTask.LB_TASK_MODE_DEL, i, oState);
					oTask = new Thread(new ThreadStart(oCallback.Run));

					oTask.Name = "lb task";

					// Add to process count if process grouping is on
					OMMisc.OMaddToProcGroup(oTask);

					oTask.Priority = OMTags.DEFAULT_PRIORITY;
					oTask.IsBackground = true;
					oTask.Start();
				}
			} else if (iTask == LBI_TASK_DS) {
				for (int i = 0; i < oInput.Count; i++) {

					DsTask oDsCallback = new DsTask(this, i, oState);
					oTask = new Thread(new ThreadStart(oDsCallback.Run));

					oTask.Name = "ds task";

					// Add to process count if process grouping is on
					OMMisc.OMaddToProcGroup(oTask);

					oTask.Priority = OMTags.DEFAULT_PRIORITY;
					oTask.IsBackground = true;
					oTask.Start();
				}
			}

			// A timeout of zero or less waits with no limit for the tasks' signal.
			if (lTimeOut > 0) {
				if (!oRvd.OMsignalTimed(1, 0, false, lTimeOut)) {
					bTimedOut = true;
				}
			}
			else
				oRvd.OMsignal(1, 0, false);

			// Reading iState under the same lock the tasks use ensures a completion that is made
			// just before the signal is seen.
			lock (this) {
			    if (iState == LBI_STATE_COMPLETE) {
			        return true;
			    }
			    return false;
		    }
		}

		/// <summary>
		/// Update overload, which needs a second input value; only LBI_TASK_LB_UPD starts threads
		/// here.
		/// </summary>
		internal bool runTask(int iTask ,string sInput1 ,string sInput2, TaskState oState) {
			Thread oTask;
			LbTask oCallback;

			if (oInput.Count == 0) {
				return false;
			}

			this.iTask = iTask;
			this.sInput1 = sInput1;
			this.sInput2 = sInput2;

			if (iTask == LBI_TASK_LB_UPD) {
				for (int i = 0; i < oInput.Count; i++) {
					oCallback = new LbTask(this, LbTask.LB_TASK_MODE_UPD, i, oState);

					oTask = new Thread(new ThreadStart(oCallback.Run));

					oTask.Name = "lb task";

					// Add to process count if process grouping is on
					OMMisc.OMaddToProcGroup(oTask);

					oTask.Priority = OMTags.DEFAULT_PRIORITY;
					oTask.IsBackground = true;
					oTask.Start();
				}
			}

			if (lTimeOut > 0) {
				if (!oRvd.OMsignalTimed(1, 0, false, lTimeOut)) {
					bTimedOut = true;
				}
			}
			else
				oRvd.OMsignal(1, 0, false);

			lock (this) {
			    if (iState == LBI_STATE_COMPLETE) {
			        return true;
			    }
			    return false;
		    }
		}

		/// <summary>
		/// True after the last task finishes or as soon as one completes. Example: with 3 inputs
		/// and no success, it turns true when iCounter reaches 3.
		/// </summary>
		internal bool readyToSignal() {
			return (iCounter == oInput.Count || iState == LBI_STATE_COMPLETE);
		}
	}
}
