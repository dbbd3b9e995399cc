/*
 * Tracks one resolver task across its worker threads: how many location brokers and domain servers
 * were actually tried, and which hosts were skipped because they were on the hosts blacklist.
 * Workers update it under a lock on this object. Afterwards, unreachable reports whether nothing
 * was tried, and prune removes every recorded host from the blacklist.
 */
using System.Collections;

namespace com.prideren.zenberix.om {
	internal class TaskState {

		private int iTask;
		private IList oBlackedHosts;
		private int iLbCount;
		private int iDsCount;

		internal TaskState(int iTask) {
			this.iTask = iTask;
			oBlackedHosts = new ArrayList();
		}

		public void incLb() {
			lock(this) {
				iLbCount++;
			}
		}

		public void incDs() {
			lock(this) {
				iDsCount++;
			}
		}

		public void add(string sHost) {
			lock(this) {
				oBlackedHosts.Add(sHost);
			}
		}

		/// <summary>
		/// True when no host was contacted at all. Example: if every input host was blacklisted,
		/// both counters stay 0.
		/// </summary>
		public bool unreachable() {
			lock(this) {
				if (iLbCount == 0 && iDsCount == 0) {
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Takes back out of the blacklist each host that was skipped in this task, so those hosts
		/// are tried again next time.
		/// </summary>
		public void prune() {
			lock(this) {
				if (OMMisc.OMisEnvYes("MML_TRACE_RESOLVER")) {
					OMMisc.OMtrace(this + ", pruning...\n");
				}

				for (int i = 0; i < oBlackedHosts.Count; i++) {
					OMMisc.OMdeleteFromHostsBlackList((string) oBlackedHosts[i], false);
				}
			}
		}

		public override string ToString () {
			System.Text.StringBuilder oSb = new System.Text.StringBuilder();

			oSb.Append("\n");
			oSb.Append("                  Task : " + iTask + "\n");
			oSb.Append("Location brokers tried : " + iLbCount + "\n");
			oSb.Append("  Domain servers tried : " + iDsCount + "\n");
			for (int i = 0; i < oBlackedHosts.Count; i++) {
				oSb.Append("     Black listed host : " + oBlackedHosts[i] + "\n");
			}

			return (oSb.ToString());
		}
	}
}
