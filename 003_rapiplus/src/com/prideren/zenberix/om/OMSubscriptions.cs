using System;
using System.Text;
using System.Collections;
namespace com.prideren.zenberix.om
{
	/// <summary>
	/// This is the subscription engine for the ZENBERIX infrastructure.  Its nodes are OMFields which are
	/// mapped to Integers for insert, search and subsequent uniqueness during matching.
	/// 
	/// An example would be S0=GOOG and S0=XXX would map S0=GOOG to 1 and S0=XXX to 2.
	/// 
	/// By sorting the numbers (1 and 2 in this case) in ascending order we guarentee a unique
	/// singular match (i.e. a sequence of unique numbers).
	/// 
	/// All algorithms were selected for performance.  As a result it was not possible to
	/// leverage object oriented principles for this implementation.  This class/package 
	/// should be treated as black box.
	/// </summary>
	internal class OMSubscriptions : OMPrimal
	{
		// error conditions returned by findFld
		protected internal const int NO_MAPPING    = 0;
		// return first valid fld mapping, assumes no gaps in integer series
		protected internal const int FIRST_MAPPING = 1;

		// error condition for findIdxForFld
		protected internal const int NO_INDEX      = -1;

		protected internal const int MAX_FIELDS    = 65536;

		private EntNode PRI_oRoot; // root node; no key identification
		private EntNode PRI_oLast; // last node found or inserted
		private OMSubscriptionMeters PRI_oMeters; // global meter cache

		// recycling match list
		private System.Collections.IList PRI_oMatchList;

		// recycling memory for fld/int mapper
		private System.Collections.IList PRI_oInUseList;
		private System.Collections.IList PRI_oFreeList;
		// Table of integer identifiers assigned to fld
		private System.Collections.IDictionary PRI_oFldToNum;
		// Table of found flds used for subscriber match callback
		private System.Collections.IDictionary PRI_oNumToFld;

		// SEH next number to use
		private int PRI_iNextNum;

		// container object to track active fld tags in subscription engine,
		// this set forms the restricted field tags allowed in a match
		private int[]	PRI_oActiveFlds;

		// container object to hold field id numbers during match
		private int[]	PRI_aiNum;

		// temporary field with no curlen used during match
		private OMField	PRI_oTmpFld;

		public OMSubscriptions() : base()
		{
			PRI_oRoot = new EntNode();
			PRI_oLast = null;
			PRI_oInUseList = new System.Collections.ArrayList();
			PRI_oFreeList = new System.Collections.ArrayList();
			PRI_oMatchList = new System.Collections.ArrayList();
			PRI_oFldToNum = new System.Collections.Hashtable();
			PRI_oNumToFld = new System.Collections.Hashtable();
			PRI_oActiveFlds = new int[MAX_FIELDS];

			PRI_oMeters = new OMSubscriptionMeters();

			// container object is dynamically resized during call to match
			PRI_aiNum = new int[16];

			PRI_oTmpFld = new OMField(0, "");

			// CAUTION: PRI_iNextNum must be consistent with findFld as both
			// use a '1' to indicate first valid mapping in an empty sequence
			PRI_iNextNum = 1;
		    }

		//----------
		/// <summary>
		/// Adds a field array to the subscription engine.  A call to OMadd is equivalent to
		/// subscribing to that field array.  The match list will contain a reference to the
		/// context object as a subscriber.
		/// </summary>
		/// <param name="oFldArr">An array of fields.</param>
		/// <param name="oContext">A reference to the subscribers context object to return during matching.</param>
		/// <exception cref="OMException"> </exception>
		public void OMadd(OMField[] oFldArr, System.Object oContext)
		{
			int[] aiFldArr;
			if (oFldArr == null)
				throw OMErrors.OMcreate(11, this, "OMadd");

			// determine if present already
			if (OMfind(oFldArr) != null)
				throw OMErrors.OMcreate(8, this, "OMadd");

			aiFldArr = new int[oFldArr.Length];
			for (int i = 0, len = oFldArr.Length; i < len; i++)
			{
				aiFldArr[i] = addFld(oFldArr[i]);
			}
			// NOTE: Array.Sort is applied to all fld subject sets.  This assures a unique
			// match during OMmatch(Season) 

			// CAUTION: this sort must be applied to all integer sequences inserted and
			// matched throughout the system

			System.Array.Sort(aiFldArr);
			insert(aiFldArr, oContext);

			PRI_oMeters.OMincAdditions();
		}

		//----------
		/// <summary>
		/// Removes a field array from the subscription engine.  A call to OMremove is equivalent
		/// to unsubscribing.
		/// </summary>
		/// <param name="oFldArr">An array of fields.</param>
		/// <returns> A reference to the subscribers context object</returns>
		/// <exception cref="OMException"> If there is no entry.</exception>
		public System.Object OMremove(OMField[] oFldArr)
		{
			int[] aiFldArr;
			int iRes;
			System.Object oRes;

			if (oFldArr == null)
				throw OMErrors.OMcreate(11, this, "OMremove");

			aiFldArr = new int[oFldArr.Length];
			for (int i = 0, len = oFldArr.Length; i < len; i++)
			{
				iRes = findFld(oFldArr[i]);
				if (iRes != NO_MAPPING)
					aiFldArr[i] = iRes;
				else
					throw OMErrors.OMcreate(7, this, "OMremove");
			}
			System.Array.Sort(aiFldArr);

			if ((oRes = delete(aiFldArr)) == null)
				throw OMErrors.OMcreate(7, this, "OMremove");

			for (int i = 0, len = aiFldArr.Length; i < len; i++)
				removeFld(aiFldArr[i]);

			PRI_oMeters.OMincRemovals();

			return (System.Object)oRes;
		}

		//----------
		/// <summary>
		/// Finds a field array from the subscription engine.  This method does not return
		/// the descriptor for line subscription, only a reference to the subscriber object
		/// assigned during OMadd.
		/// </summary>
		/// <param name="oFldArr">An array of fields.</param>
		/// <returns> A reference to the subscribers context object.</returns>
		/// <exception cref="OMException"> </exception>
		public System.Object OMfind(OMField[] oFldArr)
		{
			int[] aiFldArr;
			int iRes;

			if (oFldArr == null)
				throw OMErrors.OMcreate(11, this, "OMfind");

			aiFldArr = new int[oFldArr.Length];
			for (int i = 0, len = oFldArr.Length; i < len; i++)
			{
				iRes = findFld(oFldArr[i]);
				if (iRes != NO_MAPPING)
					aiFldArr[i] = iRes;
				else
					return null;
			}
			System.Array.Sort(aiFldArr);

			return (System.Object)find(aiFldArr);
		}

		//----------
        /// <summary>
        /// Match a field array (season) against all subject subscriptions reference in this
        /// subscription engine.  <BR>
        /// While this method would could be stateless beyond architecture components, we have
        /// allowed it to maintain a recycling match container relative to this match
        /// object because of the match flag and general lack of requirement to call this object
        /// re-entrantly.
        /// </summary>
        /// <param name="oNM">A NMNavigable container of fields.</param>
        /// <returns> A list of references to subscriber context objects per the Field in NM as
        /// searched across existing subscriptions.</returns>
        public System.Collections.IList OMmatch(OMNM oNM)
        {
            int iNumFlds;
            OMField oFld;
            int iNum;
            int iNumKeys;
			
            if (oNM == null)
            {
                throw OMErrors.OMcreate(11, this, "OMmatch");
            }

            iNumFlds = (int)oNM.OMgetNumberOfFields();
            iNumKeys = 0;

            // NOTE: PRO_aiNum is recycled for each match.  It starts with double the number of flds
            // in the message.  It is potentially resized to accomodate larger messages.
            if (PRI_aiNum.Length < 2 * iNumFlds)
                PRI_aiNum = new int[2 * iNumFlds];

            // NOTE: PRO_oMatchList is the returned match list.  It applies to all subscribers and is
            // cleared for each match call.
            PRI_oMatchList.Clear();

            // Determine what fields in a NM are in the subject set in this engine
            for (oFld = oNM.OMgetFirstField(); oFld != null; oFld = oNM.OMgetNextField())
            {
                if (PRI_oActiveFlds[oFld.OMgetFieldId()] > 0)
                {
                    // Determine if a fld tag maps to a number and add it to implicit
                    // subscription set of match numbers
                    iNum = findFld(oFld);
                    if (iNum != NO_MAPPING)
                    {
                        PRI_aiNum[iNumKeys] = iNum;
                        iNumKeys += 1;
                    }
                    if (oFld.OMgetCurLen() > 0)
                    {
                        // Create a fld tag without data and see if it maps to a number
                        // to determine whether tag without value is subscribed

                        // CAUTION: PRO_oTmpFld is an overloaded descriptor, not a copy in order 
                        // to spare the expense of object creation as this method could be
                        // called by the publication engine on each tick
                        PRI_oTmpFld.OMsetFieldId(oFld.OMgetFieldId());
                        iNum = findFld(PRI_oTmpFld);
                        if (iNum != NO_MAPPING)
                        {
                            PRI_aiNum[iNumKeys] = iNum;
                            iNumKeys += 1;
                        }
                    }
                }
            }
            System.Array.Sort(PRI_aiNum, 0, iNumKeys);
            int[] aiSeq = new int[iNumKeys];
            for (int i = 0; i < iNumKeys; i++)
                aiSeq[i] = PRI_aiNum[i];

            match(aiSeq, PRI_oMatchList);

            PRI_oMeters.OMincMatches();

            if (PRI_oMatchList.Count == 0)
                PRI_oMeters.OMincBadMatches();
            else
                PRI_oMeters.OMincGoodMatches();

            return PRI_oMatchList;
        }

        //----------
        public OMSubscriptionMeters OMgetMeters()
        {
            return PRI_oMeters;
        }

        //----------
        public void OMresetMeters()
        {
            PRI_oMeters.OMreset();
        }

        //----------
        public void OMdump()
        {
            StringBuilder oBuf = new StringBuilder();

            OMdump(oBuf);
            Console.Out.WriteLine(oBuf.ToString());
        }

        //----------
        public void OMdump(StringBuilder oBuf)
        {
            oBuf.Append("                  <OMSubscriptions> (" + GetHashCode().ToString() + ")\n");

            dump(oBuf);
            dumpLegend(oBuf);
            dumpMeters(oBuf);
        }

        //==========
        // Node Shiftting Insert Routine
        private void insert(int[] aiSeq, System.Object oContext)
        {
            EntNode oParent;
            EntNode oNode;
            EntNode[] aoChildren;
            int iIdx;

            oParent = PRI_oRoot;
            for (int i = 0; i < aiSeq.Length; i++)
            {
                oNode = new EntNode(aiSeq[i], oParent);
                if (oParent.PRO_iChildren == 0)
                    iIdx = NO_INDEX; // No children found
                else
                    iIdx = searchNodes(oParent.PRO_oChildren, oNode);

                if (iIdx < 0)
                {
                    // Insert Right Shift
                    iIdx += 1;
                    iIdx *= -1;
                    aoChildren = new EntNode[oParent.PRO_iChildren + 1];
                    int j;
                    for (j = 0; j < iIdx; j++)
                        aoChildren[j] = oParent.PRO_oChildren[j];

                    aoChildren[j] = oNode;
                    j++;
                    for (; j < aoChildren.Length; j++)
                        aoChildren[j] = oParent.PRO_oChildren[j - 1];

                    oParent.PRO_oChildren = aoChildren;
                    oParent.PRO_iChildren = aoChildren.Length;
                    oParent = oNode;
                }
                else
                {
                    oParent = oParent.PRO_oChildren[iIdx];
                }
            }

            oParent.PRO_oSubscriber = oContext;
        }

        //----------
        // Find by sequence
        private System.Object find(int[] aiSeq)
        {
            EntNode oParent;
            EntNode oNode;
            int iIdx;
            oParent = PRI_oRoot;
            PRI_oLast = oParent;

            for (int i = 0; i < aiSeq.Length; i++)
            {
                oNode = new EntNode(aiSeq[i], oParent);
                if (oParent.PRO_iChildren == 0)
                    iIdx = NO_INDEX; //No children found
                else
                    iIdx = searchNodes(oParent.PRO_oChildren, oNode);

                if (iIdx < 0)
                    return null;
                else
                    oParent = oParent.PRO_oChildren[iIdx];

                PRI_oLast = oParent;
            }

            return PRI_oLast.PRO_oSubscriber;
        }

        //----------
        // Reduction Delete Routine
        private System.Object delete(int[] aiSeq)
        {
            System.Object oSubscriber;
            EntNode oNode;
            EntNode oParent;
            EntNode[] aoChildren;
            int iIdx;
            oSubscriber = find(aiSeq);
            if (oSubscriber == null)
                return null; // no subscriber found

            if (PRI_oLast.PRO_oSubscriber == null)
                return null; // no subscriber found, bad search results

            oSubscriber = PRI_oLast.PRO_oSubscriber;
            PRI_oLast.PRO_oSubscriber = null;

            oNode = PRI_oLast;
            oParent = PRI_oLast.PRO_oParent;

            // Reduce Tree
            while (oNode != PRI_oRoot)
            {
                iIdx = searchNodes(oParent.PRO_oChildren, oNode);
                if (oNode.PRO_oSubscriber == null && oNode.PRO_iChildren == 0)
                {
                    // reduce leaf
                    oParent.PRO_iChildren -= 1;
                    if (oParent.PRO_iChildren > 0)
                    {
                        // CAUTION: no delete of EntryNode necessary as the garbage collector can find refs.

                        // delete only this node
                        aoChildren = new EntNode[oParent.PRO_iChildren];
                        int j;
                        for (j = 0; j < iIdx; j++)
                            aoChildren[j] = oParent.PRO_oChildren[j];

                        j++;
                        for (; j < oParent.PRO_oChildren.Length; j++)
                            aoChildren[j - 1] = oParent.PRO_oChildren[j];

                        oParent.PRO_oChildren = aoChildren;
                        break; // Done!
                    }
                }

                oNode = oNode.PRO_oParent;
                if (oNode.PRO_oParent != null)
                    oParent = oNode.PRO_oParent;
                else
                    oParent = null;
            }

            return oSubscriber;
        }

        //----------
        // Searchs tree for matching entries, adds the matched subscribers to the list
        private void match(int[] aiSeq, System.Collections.IList oMatchList)
        {
            int iFrom;
            int iTo;

            iFrom = 0;
            iTo = aiSeq.Length - 1;
            matchEntries(PRI_oRoot, aiSeq, iFrom, iTo, 0, PRI_oRoot.PRO_iChildren - 1, oMatchList);
        }

        //----------
        // Searchs tree for matching entries
        // oParent == parent node
        // aiSeq == array of message flds as integers
        // iFrom == start index of message flds search
        // iTo == end index of message flds search
        // iNodesFrom == start index of node entries search
        // iNodesTo == end index of node entries search
        // oMatchList == list receiving the matched subscribers
        private void matchEntries(EntNode oParent, int[] aiSeq, int iFrom, int iTo, int iNodesFrom, int iNodesTo, System.Collections.IList oMatchList)
        {
            int i;
            int j;
            int iIdx;
            int k;
            EntNode[] aoChildren;
            if (oParent.PRO_oSubscriber != null)
            {
                oMatchList.Add(oParent.PRO_oSubscriber);
            }

            if (oParent.PRO_iChildren == 0)
                return;

            i = iFrom;
            j = iTo;
            k = iNodesFrom;

            aoChildren = oParent.PRO_oChildren;

            while (true)
            {
                if (i > j)
                {
                    return;
                }
                if (k > iNodesTo)
                {
                    return;
                }

                if (aiSeq[i] > aoChildren[iNodesTo].PRO_iKey)
                {
                    // Remaining numbers are all greater than the greatest child key
                    return;
                }
                if (aoChildren[k].PRO_iKey > aiSeq[j])
                {
                    // All the remaining keys are greater than the greatest number.
                    return;
                }
                if (aoChildren[k].PRO_iKey <= aiSeq[i])
                {
                    // The first node key is less than the current number
                    // Therfore, search for the currenct number in the remaining nodes......
                    iIdx = searchInNodes(aoChildren, k, iNodesTo, aiSeq[i]);
                    if (iIdx >= 0)
                    {
                        // We found the current number key.....
                        // Therefore, search all remaining key numbers for remaining
                        // children nodes and then increment
                        matchEntries(aoChildren[iIdx], aiSeq, i + 1, j, 0, aoChildren[iIdx].PRO_iChildren - 1, oMatchList);
                        i = i + 1; //element
                        k = iIdx + 1; //node
                    }
                    else
                    {
                        // We failed to find the current number key
                        // Therefore, go to the next system number
                        iIdx = iIdx + 1;
                        iIdx = iIdx * -1;
                        if (iIdx > iNodesTo)
                        {
                            // Search has fallen off the end, because the node for the number we are
                            // searching for does not exist.....
                            return;
                        }
                        i = i + 1;
                        k = iIdx; //node
                    }
                }
                else if (aiSeq[i] <= aoChildren[k].PRO_iKey)
                {
                    // The current number is less than the node key in index k
                    // Therefore, search for the node in the remaining numbers...
                    iIdx = searchInSeq(aiSeq, i, j, aoChildren[k].PRO_iKey);
                    if (iIdx >= 0)
                    {
                        // We found the node in the remaining key numbers....
                        // therefore, search for children.....
                        for (; iIdx > i; iIdx--)
                        {
                            if (aiSeq[iIdx - 1] != aoChildren[k].PRO_iKey)
                                break;
                        }
                        matchEntries(aoChildren[k], aiSeq, iIdx, j, 0, aoChildren[k].PRO_iChildren - 1, oMatchList);
                        k = k + 1; //node
                        i = iIdx + 1; //element
                    }
                    else
                    {
                        // We failed to find the node in the remaining numbers....
                        iIdx = iIdx + 1;
                        iIdx = iIdx * -1;
                        if (iIdx > j)
                        {
                            // Search has fallen off the end, because the number for the
                            // current node does not exist.....
                            return;
                        }
                        k = k + 1;
                        i = iIdx;
                    }
                }
            }
        }

        //----------
        // Combined binary search routine. Returns int index.
        private int search(int[] aiSeq, int iNum, int iFrom, int iTo)
        {
            int iFromIdx = iFrom;
            int iToIdx = iTo;

            if (aiSeq[iFromIdx] > iNum)
            {
                return -iFromIdx - 1;
            }
            if (aiSeq[iToIdx] < iNum)
            {
                return -iToIdx - 2;
            }

            while (iToIdx - iFromIdx > 1)
            {
                int iMidIdx = (iFromIdx + iToIdx) / 2;
                if (aiSeq[iMidIdx] <= iNum)
                    iFromIdx = iMidIdx;
                else
                    iToIdx = iMidIdx;
            }

            if (aiSeq[iFromIdx] == iNum)
                return iFromIdx;
            if (aiSeq[iToIdx] == iNum)
                return iToIdx;

            return -iToIdx - 1;
        }

        //----------
        // Combined binary search routine. Returns int index.
        private int searchInNodes(EntNode[] aoNodes, int iFrom, int iTo, int iNum)
        {
            int iFromIdx = iFrom;
            int iToIdx = iTo;

            if (aoNodes[iFromIdx].PRO_iKey > iNum)
            {
                return -iFromIdx - 1;
            }
            if (aoNodes[iToIdx].PRO_iKey < iNum)
            {
                return -iToIdx - 2;
            }

            while (iToIdx - iFromIdx > 1)
            {
                int iMidIdx = (iFromIdx + iToIdx) / 2;
                if (aoNodes[iMidIdx].PRO_iKey <= iNum)
                    iFromIdx = iMidIdx;
                else
                    iToIdx = iMidIdx;
            }

            if (aoNodes[iFromIdx].PRO_iKey == iNum)
                return iFromIdx;
            if (aoNodes[iToIdx].PRO_iKey == iNum)
                return iToIdx;

            return -iToIdx - 1;
        }

        //----------
        // Combined binary search routine. Returns int of index.
        private int searchInSeq(int[] aiSeq, int iFrom, int iTo, int iNum)
        {
            int iFromIdx = iFrom;
            int iToIdx = iTo;

            if (aiSeq[iFromIdx] > iNum)
            {
                return -iFromIdx - 1;
            }
            if (aiSeq[iToIdx] < iNum)
            {
                return -iToIdx - 2;
            }

            while (iToIdx - iFromIdx > 1)
            {
                int iMidIdx = (iFromIdx + iToIdx) / 2;
                if (aiSeq[iMidIdx] <= iNum)
                    iFromIdx = iMidIdx;
                else
                    iToIdx = iMidIdx;
            }

            if (aiSeq[iFromIdx] == iNum)
            {
                return iFromIdx;
            }
            if (aiSeq[iToIdx] == iNum)
            {
                return iToIdx;
            }

            return -iToIdx - 1;
        }

        //----------
        // Special combined binary search routine. Returns int of index.
        private int searchNodes(EntNode[] aoNodeSeq, EntNode oNum)
        {
            int iFrom = 0;
            int iTo = aoNodeSeq.Length - 1;
            int iNum = oNum.PRO_iKey;

            if (aoNodeSeq[iFrom].PRO_iKey > iNum)
            {
                return -iFrom - 1;
            }
            if (aoNodeSeq[iTo].PRO_iKey < iNum)
            {
                return -iTo - 2;
            }

            while (iTo - iFrom > 1)
            {
                int iMidIdx = (iFrom + iTo) / 2;
                if (aoNodeSeq[iMidIdx].PRO_iKey <= iNum)
                    iFrom = iMidIdx;
                else
                    iTo = iMidIdx;
            }

            if (aoNodeSeq[iFrom].PRO_iKey == iNum)
            {
                return iFrom;
            }
            if (aoNodeSeq[iTo].PRO_iKey == iNum)
            {
                return iTo;
            }

            return -iTo - 1;
        }

        //==========
        internal void dump(StringBuilder oBuf)
        {
            PRI_oRoot.dump(oBuf);
        }

        //----------
        internal void dumpLegend(StringBuilder oBuf)
        {
            System.Collections.Hashtable oTable = (System.Collections.Hashtable)(PRI_oNumToFld);
            System.Collections.IDictionaryEnumerator oIter = oTable.GetEnumerator();
            int iLo = System.Int32.MaxValue;
            int iHi = System.Int32.MinValue;
            int iKey;

            oBuf.Append("\n               Legend\n\n");

            if (oTable.Count == 0)
                return;

            while (oIter.MoveNext())
            {
                DictionaryEntry oEntry = (DictionaryEntry)oIter.Current;
                iKey = ((System.Int32)oEntry.Key);
                if (iKey > iHi)
                    iHi = iKey;
                if (iKey < iLo)
                    iLo = iKey;
            }

            for (int i = iLo; i <= iHi; i++)
            {
                OMField oFld = (OMField)PRI_oNumToFld[i];
                if (oFld == null)
                    continue;
                oBuf.Append(OMMisc.OMrightAdjust(Convert.ToString(i), 10) + " : " + oFld.OMgetFieldId() + "=" + oFld.OMgetDataString() + "\n");
            }
        }

        //----------
        internal void dumpMeters(StringBuilder oBuf)
        {
            oBuf.Append("\n               Meters\n\n");
            oBuf.Append("   additions : " + PRI_oMeters.OMgetAdditions() + "\n");
            oBuf.Append("    removals : " + PRI_oMeters.OMgetRemovals() + "\n");
            oBuf.Append("     matches : " + PRI_oMeters.OMgetMatches() + "\n");
            oBuf.Append("good matches : " + PRI_oMeters.OMgetGoodMatches() + "\n");
            oBuf.Append(" bad matches : " + PRI_oMeters.OMgetBadMatches() + "\n");
        }

        //==========
        protected internal virtual int findFld(OMField oFld)
        {
            EntFldInfo oFldInfo = (EntFldInfo)PRI_oFldToNum[(OMField)oFld];
            if (oFldInfo != null)
                return oFldInfo.iNum;
            return NO_MAPPING;
        }

        //----------
        protected internal virtual int addFld(OMField oFld)
        {
            EntFldInfo oFldInfo = (EntFldInfo)PRI_oFldToNum[(OMField)oFld];

            if (oFldInfo != null)
                oFldInfo.iSubscribers += 1;
            else
            {
                oFldInfo = new EntFldInfo(getNum());
                PRI_oFldToNum[oFld] = oFldInfo;
                if (oFld.OMgetCurLen() == 0)
                    PRI_oNumToFld[oFldInfo.iNum] = new OMField(oFld.OMgetFieldId());
                else
                    PRI_oNumToFld[oFldInfo.iNum] = new OMField(oFld.OMgetFieldId(), oFld.OMgetData());
            }

            // Increment the number of occurances of this identified field tag in all subscriptions
            // CAUTION: this count is important to cleanup or else the loop restricting subscription
            // sets to actual flds from subscriptions must be used (very slow)
            PRI_oActiveFlds[oFld.OMgetFieldId()] += 1;

            return oFldInfo.iNum;
        }

        //----------
        protected internal virtual void removeFld(int iNum)
        {
            Int32 oNum;
            OMField oFld;
            EntFldInfo oFldInfo;
            oNum = (Int32)iNum;
            oFld = (OMField)PRI_oNumToFld[oNum];
            oFldInfo = (EntFldInfo)PRI_oFldToNum[oFld];
            if (oFldInfo == null)
                throw OMErrors.OMcreate(1010, this, "removeFld");

            // Decrement the count of occurances of this identified field tag in all subscriptions
            PRI_oActiveFlds[oFld.OMgetFieldId()] -= 1;
            oFldInfo.iSubscribers -= 1;
            if (oFldInfo.iSubscribers == 0)
            {
                putNum(oFldInfo.iNum);
                PRI_oFldToNum.Remove(oFld);
                PRI_oNumToFld.Remove(oNum);
            }
        }

        //----------
        // SEH/OMSI protocol that guarentees unique field integer rather than field string
        protected internal virtual int getNum()
        {
            int iNum;
            if (PRI_oFreeList.Count < 1)
            {
                iNum = PRI_iNextNum;
                PRI_oInUseList.Add(PRI_iNextNum);
                PRI_iNextNum += 1;
            }
            else
            {
                int iCount = (int)PRI_oFreeList[PRI_oFreeList.Count - 1];
                PRI_oFreeList.RemoveAt(PRI_oFreeList.Count - 1);
                PRI_oInUseList.Add(iCount);
                iNum = iCount;
            }

            return iNum;
        }

        //----------
        // SEH/OMSI protocol that guarentees unique field integer rather than field string
        protected internal virtual void putNum(int iNum)
        {
            bool bFound = false;
            if (iNum >= PRI_iNextNum)
                throw OMErrors.OMcreate(6, this, "putNum");

            for (int i = 0, len = PRI_oInUseList.Count; i < len; i++)
            {
                int iCur = (Int32)PRI_oInUseList[i];
                if (iNum == iCur)
                {
                    PRI_oInUseList.RemoveAt(i);
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
                throw OMErrors.OMcreate(1010, this, "putNum");

            PRI_oFreeList.Add((int)iNum);
        }
	}
}
