/*
 * Runs on its own thread against one location broker from the shared context's input list, in one
 * of three modes: resolve an address, update an entry or delete an entry. The request address is
 * taken from sInput1, and sInput2 is used only by update. Tasks for the same context race each
 * other, and only the first success under the context lock sets the result and the complete state.
 * Every task, even a failed one, bumps the shared counter, may signal the waiting caller, closes
 * its stream and leaves the process group.
 */
using System;
using System.Threading;

namespace com.prideren.zenberix.om {
	internal class LbTask {
		/// <summary>
		/// Mode passed by LbiCtxt.runTask; it chooses which request the task sends after a
		/// successful ping.
		/// </summary>
		public const int LB_TASK_MODE_RES   =  1;
		public const int LB_TASK_MODE_UPD   =  2;
		public const int LB_TASK_MODE_DEL   =  3;

		private LbiCtxt PRI_oCtxt;
		private int PRI_iMode;
		private int PRI_iIndex;
		private TaskState PRI_oState;

		internal LbTask(LbiCtxt oCtxt, int iMode, int iIndex, TaskState oState) {
			PRI_oCtxt = oCtxt;
			PRI_iMode = iMode;
			PRI_iIndex = iIndex;
			PRI_oState = oState;
		}

		internal void Run() {

			OMResolver oResolver = PRI_oCtxt.oResolver;
			OMAddress oDvAddr = null;
			OMClientStream oStream = null;

			OMAddress oAddr = null;
			bool bCompleted = false;

			bool bTraceOn =	oResolver.isTraced();
			if (bTraceOn) {
				OMMisc.OMtrace("running lb task " + PRI_iIndex.ToString());
			}

			try {
				// A parse failure here is caught like any other error; oAddr is still null then,
				// but bCompleted stays false, so the finally block never dereferences it.
				OMAddress oRqAddr = OMResolver.parseAddr(PRI_oCtxt.sInput1);

				oAddr = (OMAddress) PRI_oCtxt.oInput[PRI_iIndex];

				if (OMMisc.OMisInHostsBlackList(oAddr.OMgetMachine())) {
					PRI_oState.add(oAddr.OMgetMachine());
					if (bTraceOn) {
						OMMisc.OMtrace("lb task ignoring blacklisted " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString());
					}
					// The throw routes a blacklisted host straight to the finally block so it is
					// still counted.
					throw OMErrors.OMcreate(6, this, "OMResolver");
				}

				PRI_oState.incLb();

				if (bTraceOn) {
					OMMisc.OMtrace("lb task " + PRI_iIndex.ToString() + " connecting to " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString());
				}

				oStream = new OMClientStream(
					oAddr.OMgetMachine(),
					oAddr.OMgetPort(),
					PRI_oCtxt.sProxy,
					PRI_oCtxt.iProxyPort,
					"location broker",
					null,
					9,
					1
				);

				if (oResolver.ping(oStream)) {
					if (PRI_iMode == LB_TASK_MODE_RES) {
						// Resolve counts as complete as soon as resolveWithBroker returns, even if
						// the address it returns is null.
						oDvAddr = oResolver.resolveWithBroker(oStream, oRqAddr);
						bCompleted = true;
					}
					else if (PRI_iMode == LB_TASK_MODE_UPD) {
						oResolver.sendUpdateReq(oStream, PRI_oCtxt.sInput1, PRI_oCtxt.sInput2);
						// Update and delete complete only when the broker's reply parses as
						// success; a refused reply leaves the context open for another broker.
						if (oResolver.parseResp(oResolver.recvMLBResponse(oStream))) {
							bCompleted = true;
						}
					}
					else if (PRI_iMode == LB_TASK_MODE_DEL) {
						oResolver.sendDeleteReq(oStream, PRI_oCtxt.sInput1);
						if (oResolver.parseResp(oResolver.recvMLBResponse(oStream))) {
							bCompleted = true;
						}
					}
				}
			}
			catch (Exception) {
			}
			finally {
				lock (PRI_oCtxt) {
					if (PRI_oCtxt.iState != LbiCtxt.LBI_STATE_COMPLETE) {
						if (bCompleted) {
							// For update and delete oDvAddr is still null here, so only resolve
							// mode leaves a usable address in the context.
							PRI_oCtxt.oDvAddr = oDvAddr;
							PRI_oCtxt.iState = LbiCtxt.LBI_STATE_COMPLETE;
							if (bTraceOn) {
								OMMisc.OMtrace("lb task to " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString() + " completed by " + PRI_iIndex.ToString());
							}
						}
					}
					PRI_oCtxt.iCounter++;
					if (PRI_oCtxt.readyToSignal()) {
						PRI_oCtxt.oRvd.OMsignal(0, 1, true);
					}
				}

				oResolver.extinguish(oStream);

				if (bTraceOn) {
					OMMisc.OMtrace("finished lb task " + PRI_iIndex.ToString());
				}

				OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
			}
		}
	}
}
