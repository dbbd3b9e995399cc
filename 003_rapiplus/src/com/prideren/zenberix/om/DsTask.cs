/*
 * Runs on its own thread to ask one domain server from the shared context's input list, picked by
 * index, for its broker list. All tasks started for one context race each other. The first to
 * succeed stores its broker list and marks the context complete, under a lock on the context, and
 * later successes are ignored. Every task bumps the context counter and may signal the waiting
 * caller, whether it failed, skipped a blacklisted host or succeeded. It then closes its stream
 * and leaves the process group.
 */
using System;
using System.Threading;
using System.Collections;

namespace com.prideren.zenberix.om {
	internal class DsTask {
		private LbiCtxt PRI_oCtxt;
		private int PRI_iIndex;
		private TaskState PRI_oState;

		internal DsTask(LbiCtxt oCtxt, int iIndex, TaskState oState) {
			PRI_oCtxt = oCtxt;
			PRI_iIndex = iIndex;
			PRI_oState = oState;
		}

		internal void Run() {
			OMResolver oResolver = PRI_oCtxt.oResolver;
			IList oBrokerList = new ArrayList();
			OMClientStream oStream = null;

			OMAddress oAddr = null;
			bool bCompleted = false;

			bool bTraceOn =	oResolver.isTraced();
			if (bTraceOn) {
				OMMisc.OMtrace("running ds task " + PRI_iIndex.ToString());
			}

			try {
				oAddr = (OMAddress) PRI_oCtxt.oInput[PRI_iIndex];

				if (OMMisc.OMisInHostsBlackList(oAddr.OMgetMachine())) {
					PRI_oState.add(oAddr.OMgetMachine());
					if (bTraceOn) {
						OMMisc.OMtrace("ds task ignoring blacklisted " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString());
					}
					// Throwing sends control through the catch into the finally block, so a
					// skipped host still counts toward iCounter and can release the waiting
					// caller.
					throw OMErrors.OMcreate(6, this, "OMResolver");
				}

				PRI_oState.incDs();

				if (bTraceOn) {
					OMMisc.OMtrace("ds task " + PRI_iIndex.ToString() + " connecting to " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString());
				}

				oStream = new OMClientStream(
					oAddr.OMgetMachine(),
					oAddr.OMgetPort(),
					PRI_oCtxt.sProxy,
					PRI_oCtxt.iProxyPort,
					"domain server",
					null,
					9,
					1
				);

				if (oResolver.ping(oStream)) {
					oResolver.sendDomainReq(oStream, PRI_oCtxt.sInput1);
					oResolver.parseDomainResp(oResolver.recvDMNResponse(oStream), oBrokerList);
					bCompleted = true;
				}
			}
			catch (Exception) {
			}
			finally {
				// The state check, result store and counter bump must happen under this lock,
				// because sibling tasks and the caller in runTask read the same fields.
				lock (PRI_oCtxt) {
					if (PRI_oCtxt.iState != LbiCtxt.LBI_STATE_COMPLETE) {
						if (bCompleted) {
							PRI_oCtxt.oLbList = oBrokerList;
							PRI_oCtxt.iState = LbiCtxt.LBI_STATE_COMPLETE;

							if (bTraceOn) {
								OMMisc.OMtrace("ds task to " + oAddr.OMgetMachine() + ":" + oAddr.OMgetPort().ToString() + " completed by " + PRI_iIndex.ToString());
							}
						}
					}
					// Counting failures too lets readyToSignal fire once every task has ended,
					// even when none succeeded.
					PRI_oCtxt.iCounter++;
					if (PRI_oCtxt.readyToSignal()) {
						PRI_oCtxt.oRvd.OMsignal(0, 1, true);
					}
				}

				oResolver.extinguish(oStream);
				if (bTraceOn) {
					OMMisc.OMtrace("finished ds task " + PRI_iIndex.ToString());
				}

				OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
			}
		}
	}
}
