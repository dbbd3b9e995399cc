using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose {
	internal class FilterInfo : OMPrimal {
		
		/*
		* We are an element in this table.
		*/
		
		protected internal OMSubscriptions PRO_oFilterSubs = null;
		
		/*
		* The list of keys.
		*/
		protected internal IList PRO_oKeysList = null;
		
		/*
		* The watches we've found.
		*/
		
		protected internal IList PRO_oWatchList = null;
		
		/*
		* We've seen this many updates that have a matching key.
		*/
		protected internal long PRO_lMatches = 0L;
		
		/*
		* We're associated with this many watches.
		*/
		protected internal int PRO_iAssocWatches = 0;
		
		/*
		* Constructor.
		*/
		
		protected internal FilterInfo(OMSubscriptions oSubs) {
			PRO_oFilterSubs = oSubs;
			PRO_oKeysList = new ArrayList();
			PRO_oWatchList = new ArrayList();
			PRO_lMatches = 0L;
			PRO_iAssocWatches = 0;
		}

		/*
		* Add another key. The last two parameters are the fields and data that 
		* make up the key for this instance.
		*/

		public void add(int[] aiFlds, String[] asData) {

			if (aiFlds == null || asData == null) {
				throw OMErrors.OMcreate(11, this, "add");
			}

			if (aiFlds.Length != asData.Length) {
				throw OMErrors.OMcreate(6, this, "add");
			}

			// Construct the key.

			OMField[] aoFields = new OMField[aiFlds.Length];

			for (int i = 0; i < aiFlds.Length; i++) {
				if (asData[i] == null) {
					aoFields[i] = new OMField(aiFlds[i]);
				}
				else {
					aoFields[i] = new OMField(aiFlds[i], asData[i]);
				}
			}
			
			IList oInstances;

			// Associate this key with us in the filter table.

			lock (PRO_oFilterSubs) {
				if ((oInstances = ((IList) PRO_oFilterSubs.OMfind(aoFields))) != null) {
					if (oInstances.Contains(this)) {
						throw OMErrors.OMcreate(8, this, "add");
					}
				}
				else {
					oInstances = new ArrayList();
					PRO_oFilterSubs.OMadd(aoFields, oInstances);
				}
				oInstances.Add(this);
			}
			
			// Remember the key for deletion.
			
			PRO_oKeysList.Add(aoFields);

		}
		
		/*
		* Detach everything from us.
		*/
		
		public void detachAll() {

			if (PRO_iAssocWatches == 0) {
				return;
			}
			
			for (int i = 0, j = PRO_oWatchList.Count; i < j; i++) {
				WatchInfo oWatch = (WatchInfo) PRO_oWatchList[0];
				oWatch.detachFilter(this);
				PRO_iAssocWatches--;
			}
		}
		
		/*
		* Is this filter instance attached to the Watch?
		*/
		
		public bool isAttached(WatchInfo oWatch) {
			
			if (oWatch == null) {
				throw OMErrors.OMcreate(11, this, "isAttached");
			}
			
			if (PRO_oWatchList.Contains(oWatch)) {
				return true;
			}
			
			return false;
		}
		
		/*
		* Format our contents.
		*/
		
		public void OMdump() {
			StringBuilder oBuffer = new StringBuilder();
			OMdump(oBuffer);
			System.Console.Out.WriteLine(oBuffer.ToString());
		}
		
		/*
		* Format our contents into a string buffer.
		*/
		
		public void OMdump(StringBuilder oBuffer) {
			
			int iFirst = 0;
			
			oBuffer.Append("           Matches : " + PRO_lMatches + "\n");
			oBuffer.Append("Associated Watches : " + PRO_iAssocWatches + "\n");
			oBuffer.Append("              Keys : ");
			
			for (int i = 0; i < PRO_oKeysList.Count; i++) {
				OMField[] aoField = (OMField[]) PRO_oKeysList[i];
				if (iFirst != 0) {
					oBuffer.Append("                     ");
				}
				for (int j = 0; j < aoField.Length; j++) {
					if (aoField[j].OMgetDataString().Length != 0) {
						oBuffer.Append(aoField[j].OMgetFieldId() + " 1 " + aoField[j].OMgetDataString() + " ");
					}
					else {
						oBuffer.Append(aoField[j].OMgetFieldId() + " 0 ");
					}
				}
				iFirst++;
				oBuffer.Append("\n");
			}
			
			oBuffer.Append("\n\n");
			
			oBuffer.Append("Watches : ");
			
			for (int i = 0; i < PRO_oWatchList.Count; i++) {
				oBuffer.Append("#" + PRO_oWatchList[i].GetHashCode() + " ");
			}
			
			oBuffer.Append("\n\n");
		}
		
		/*
		* Remove ourselves from the Subscriptions tree.
		*/

		protected internal void delete() {
			
			lock (PRO_oFilterSubs) {
				for (int i = 0, j = PRO_oKeysList.Count; i < j; i++) {
					OMField[] aoFields = (OMField[]) PRO_oKeysList[i];
					IList oInstances;
					oInstances = (IList) PRO_oFilterSubs.OMfind(aoFields);
					oInstances.Remove(this);
					if (oInstances.Count == 0) {
						PRO_oFilterSubs.OMremove(aoFields);
					}
				}
			}
		}
		
		protected internal void attach(WatchInfo oWatch) {
			if (PRO_oWatchList.Contains(oWatch)) {
				// Oops! Shouldn't have another one of these...
				throw OMErrors.OMcreate(8, this, "attach");
			}
			PRO_oWatchList.Add(oWatch);
			PRO_iAssocWatches += 1;
		}
		
		protected internal void detach(WatchInfo oWatch) {
			
			if (!PRO_oWatchList.Contains(oWatch)) {
				throw OMErrors.OMcreate(7, this, "detach");
			}
			
			PRO_oWatchList.Remove(oWatch);
			
			PRO_iAssocWatches -= 1;
		}
	}
}
