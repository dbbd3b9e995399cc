using System;
using System.Text;
using System.Collections;
namespace com.prideren.zenberix.om
{
	/// <summary> Class containing objects offered subscriptions to live events. A subscription is
	/// an object to which a client wants to attach some data, such as a callback.
	/// Each subscription is identified by a list of constraints. Each content of a
	/// live event is represented by a list of fields. Subscriptions are checked
	/// against the content of the live event to see if the subscription matches the
	/// live event. When there is a match, the OMmatch method returns a list
	/// containing all the matching subscriptions. To speed up the process, each
	/// unique field is assigned an int ID.
	/// An OMNM is then transformed into a low level all-int structure. The OMNM's
	/// numeric tag is used to disambiguate otherwise identical tags. Each
	/// subscription contains a low level searchable version containing a sorted
	/// array of all the id's in an all int structure. When a match is needed, the
	/// db's fields are transformed into this structure and compared to all
	/// registered subscriptions.
	/// 
	/// </summary>
	internal class OMSubscriptionsOld:OMPrimal
	{
        protected internal const int NO_MAPPING = 0;
		/// <summary>Constant representing the first field Id in the mapping set. *</summary>
		protected internal const int FIRST_MAPPING = 1;
		/// <summary>Constant representing no array index match. *</summary>
		protected internal const int NO_INDEX = - 1;
		/// <summary>Constant representing the maximum number of fields</summary>
		protected internal const int MAX_FIELDS = 65536;
		/// <summary>Meters. *</summary>
		private OMSubscriptionMeters PRI_oMeters;
		/// <summary>List containing numbers currently in use. *</summary>
		private System.Collections.IList PRI_oInUseList;
		/// <summary>List containing numbers that are free. *</summary>
		private System.Collections.IList PRI_oFreeList;
		/// <summary>List containing added subscriptions. *</summary>
		private System.Collections.IList PRI_oSubList;
		/// <summary>List containing matching subscriptions. *</summary>
		private System.Collections.IList PRI_oMatchList;
		/// <summary>Map to add/find mapped subscriptions. *</summary>
		private System.Collections.IDictionary PRI_oSubMap;
		/// <summary>Map from OMField to Int. *</summary>
		private System.Collections.IDictionary PRI_oFldToNum;
		/// <summary>Map from Int to OMField. *</summary>
		private System.Collections.IDictionary PRI_oNumToFld;
		/// <summary>Next number to be used. *</summary>
		private int PRI_oNextNum;
		/// <summary>Number of active subscribed fields per field id. *</summary>
		private int[] PRI_oActiveFlds;
		/// <summary>Boolean indicating whether there may be only one or multiple matches. *</summary>
		private bool PRI_bSingleMode;
		/// <summary>Temp array holding the mapped ids of a matched event. *</summary>
		private int[] PRI_aiNum;
		/// <summary>Temp array to be used for sorting subscription. *</summary>
		private int[] PRI_aiSubSeq;
		/// <summary>Temp key to be used for searching subscriptions. *</summary>
		private IntKey PRI_oKey;
		/// <summary>Temp OMField to be used for searching subscription. *</summary>
		private OMField PRI_oTmpFld;
		private void  InitBlock()
		{
			// Numbering starts at FIRST_MAPPING, so 0 is never issued and NO_MAPPING stays
			// unambiguous.
			PRI_oNextNum = FIRST_MAPPING;
		}

        /// <summary>Boolean indicating that subscribers must be unique. *</summary>
        private bool PRI_bUniqueMode = true;
		
		/// <summary> Default OMSubscriptions constructor.
		/// 
		/// </summary>
		public OMSubscriptionsOld():base()
		{
			InitBlock();
			initSubscriptions();
		}
		
		/// <summary> Method used to add a subscription.
		/// The subscription includes the user defined context.
		/// 
		/// </summary>
		public virtual void  OMadd(OMField[] oFldArr, object oContext)
		{
			Subscription oSub = null;
			
			if (oFldArr == null)
			{
				throw OMErrors.OMcreate(OMErrorCodes.OM_NULL, this, "OMadd");
			}
			
			// check if subscribers should be unique
			if (PRI_bUniqueMode)
			{
				// The duplicate check runs before addFld, so a rejected subscription leaves the
				// field counts untouched.
				if (OMfind(oFldArr) != null)
					throw OMErrors.OMcreate(OMErrorCodes.OM_DUPLICATE, this, "OMadd");
			}
			
			// build sorted array of subscription data
			int[] aiIds = new int[oFldArr.Length];
			
			for (int i = 0, iEnd = oFldArr.Length; i < iEnd; i++)
			{
				// A field listed twice gets the same id twice and is counted twice. OMremove walks
				// the same array, so the counts stay balanced.
				aiIds[i] = addFld(oFldArr[i]);
			}
			// Sorting makes field order irrelevant. find sorts its ids the same way, so both build
			// equal keys.
			Array.Sort(aiIds);
			
			// add subscription to NON-MAPPED list
			oSub = new Subscription(aiIds, oContext);
			// Insertion order here is the order in which OMmatch tests and reports subscriptions.
			PRI_oSubList.Add(oSub);
			
			// add subscription to MAPPED hash table, takes more space but find is faster
			addMultiKey(oSub, aiIds);
			
			PRI_oMeters.OMincAdditions();
		}
		
		/// <summary> Method used to remove a subscription.
		/// 
		/// </summary>
		public virtual System.Object OMremove(OMField[] oFldArr)
		{
			if (oFldArr == null)
				throw OMErrors.OMcreate(OMErrorCodes.OM_NULL, this, "OMremove");
			
			// find the sub
			Subscription oSub = find(oFldArr);
			if (oSub == null)
				throw OMErrors.OMcreate(OMErrorCodes.OM_NOT_FOUND, this, "OMremove");
			
			// remove the fields.
			int i, iEnd;
			// removeMultiKey below looks up PRI_oKey, which find set just above through
			// findMultiKey. No other find or OMfind call may run between them, or the wrong map
			// entry would be removed.
			for (i = 0, iEnd = oSub.aiNum.Length; i < iEnd; i++)
			{
				removeFld(oSub.aiNum[i]);
			}
			
			// remove the mapping for fast find.
			removeMultiKey();
			
			// now remove the subscription itself.
			int iTemp = PRI_oSubList.IndexOf(oSub);
			// The sub list and the key map must hold the same subscriptions. A miss here means
			// they disagree.
			if (iTemp != - 1)
				PRI_oSubList.RemoveAt(iTemp);
			else
				throw OMErrors.OMcreate(OMErrorCodes.OM_INTERNAL, this, "OMremove");

			PRI_oMeters.OMincRemovals();
			return oSub.oContext;
		}
		
		/// <summary> Method used to find a subscription.
		/// 
		/// </summary>
		public virtual System.Object OMfind(OMField[] oFldArr)
		{
			if (oFldArr == null)
			{
				throw OMErrors.OMcreate(OMErrorCodes.OM_NULL, this, "OMfind");
			}
			
			// find the sub
			Subscription oSub;
			if ((oSub = find(oFldArr)) == null)
				return null;
			else
				return oSub.oContext;
		}
		
		/// <summary> Method used to match a data base item against registered subscriptions. If
		/// there are no matches, returns an empty list.
		/// </summary>
		/// <param name="oNM">
		///               the OMNM to match against.
		/// </param>
		/// <returns> the IList containing matching subscriptions.
		/// 
		/// </returns>
		public virtual IList OMmatch(OMNM oNM)
        {
            if (oNM == null)
            {
                throw OMErrors.OMcreate(OMErrorCodes.OM_NULL, this, "OMmatch");
            }

            int iNumFld = (int)oNM.OMgetNumberOfFields();

            // if the id array is too small, resize it to twice the number of fields.
            if (PRI_aiNum.Length < (2 * iNumFld))
                PRI_aiNum = new int[2 * iNumFld];

            // build an int representation of the event
            int iCurNdx = 0;

            PRI_oMatchList.Clear();
            OMField oFld;
            int iTemp;
            for (oFld = oNM.OMgetFirstField(); oFld != null; oFld = oNM.OMgetNextField())
            {
                // if there's anyone interested in receiving one of this type of field
                if (PRI_oActiveFlds[oFld.OMgetFieldId()] > 0)
                {
                    // need to check for both id and id:data.
                    iTemp = findFld(oFld);
                    if (iTemp != NO_MAPPING)
                    {
                        PRI_aiNum[iCurNdx] = iTemp; // add the mapped id
                        iCurNdx++;
                    }

                    // need to check for both id and id:data.
                    if (oFld.OMgetCurLen() > 0)
                    {
                        // The tag-only probe reuses one scratch field with empty data. Only fields
                        // with data get this second lookup, because a zero-length field was
                        // already looked up in tag-only form above.
                        PRI_oTmpFld.OMsetFieldId(oFld.OMgetFieldId());
                        iTemp = findFld(PRI_oTmpFld);
                        if (iTemp != NO_MAPPING)
                        {
                            PRI_aiNum[iCurNdx] = iTemp; // add the mapped id
                            iCurNdx++;
                        }
                    }
                }
            }
            // Only the first iCurNdx entries belong to this event. Slots past them hold ids left
            // over from earlier calls.
            Array.Sort(PRI_aiNum, 0, iCurNdx);

            // copy out the sorted part so the binary search only sees the used ids
            int[] aiSorted = new int[iCurNdx];
            for (int i = 0; i < iCurNdx; i++)
            {
                aiSorted[i] = PRI_aiNum[i];
            }

            for (int i = 0, iEnd = (int)PRI_oSubList.Count; i < iEnd; i++)
            {
                // get the subscription
                Subscription oSub = (Subscription)PRI_oSubList[i];

                // see if all this sub's id's can be found in the database.
                bool bMatch = true;
                // A subscription matches when every one of its ids is present in the event. A
                // subscription with no fields therefore matches every event.
                for (int j = 0, jEnd = oSub.aiNum.Length; j < jEnd; j++)
                {
                    if (Array.BinarySearch(aiSorted, oSub.aiNum[j]) < 0)
                    {
                        bMatch = false;
                        break;
                    }
                }

                if (bMatch == true)
                {
                    PRI_oMatchList.Add(oSub.oContext);
                    // In single mode the earliest added matching subscription wins.
                    if (PRI_bSingleMode == true)
                        break;
                }
            }
            // Every call counts as a match, and it is also counted as good or bad depending on
            // whether anything matched.
            PRI_oMeters.OMincMatches();
            if (PRI_oMatchList.Count == 0)
                PRI_oMeters.OMincBadMatches();
            else
                PRI_oMeters.OMincGoodMatches();

            // This is the shared PRI_oMatchList instance. The next OMmatch call clears and refills
            // it, so a caller that keeps the result must copy it first.
            return PRI_oMatchList;
        }
		
		/// <summary> Method used to set Boolean indicating whether to stop looking after one match
		/// is found..
		/// 
		/// </summary>
		public virtual void  OMsetSingleMode(bool bMode)
		{
			PRI_bSingleMode = bMode;
		}
		
		/// <summary> Method used to get Boolean indicating whether to stop looking after one match
		/// is found..
		/// 
		/// </summary>
		public virtual bool OMgetSingleMode()
		{
			return PRI_bSingleMode;
		}
		
		/// <summary> Method used to set Boolean indicating whether subscribers are unique.
		/// 
		/// </summary>
		public virtual void  OMsetUniqueMode(bool bMode)
		{
			PRI_bUniqueMode = bMode;
		}
		
		/// <summary> Method used to get Boolean indicating whether subscribers are unique.
		/// 
		/// </summary>
		public virtual bool OMgetUniqueMode()
		{
			return PRI_bUniqueMode;
		}
		
		/// <summary> Method used to get meters.
		/// 
		/// </summary>
		public OMSubscriptionMeters OMgetMeters()
		{
			return PRI_oMeters;
		}
		
		/// <summary> Method used to reset meters.
		/// 
		/// </summary>
		public void  OMresetMeters()
		{
			PRI_oMeters.OMreset();
		}
		
		/// <summary> Method used to dump subscriptions.
		/// 
		/// </summary>
		public virtual void  OMdump()
		{
			StringBuilder buf = new StringBuilder();
			OMdump(buf);
			System.Console.Out.WriteLine(buf.ToString());
		}
		
		/// <summary> Method used to dump subscriptions into a caller's string buffer.
		/// 
		/// </summary>
		public virtual void  OMdump(StringBuilder oBuf)
		{
			oBuf.Append("<OMSubscriptons> (" + (GetHashCode()).ToString() + ")\n");
			
			int iSubNdx, iSubCount = PRI_oSubList.Count;
			for (iSubNdx = 0; iSubNdx < iSubCount; iSubNdx++)
			{
				Subscription oSub = (Subscription) PRI_oSubList[iSubNdx];
				
				oBuf.Append("#" + iSubNdx.ToString() + "\t");
				
				for (int i = 0, iEnd = oSub.aiNum.Length; i < iEnd; i++)
				{
					int iNum = oSub.aiNum[i];
					// Every id of a live subscription has an entry here, because a number is only
					// unmapped when its last subscriber is removed.
					OMField oFld = (OMField) PRI_oNumToFld[(System.Int32) iNum];
					
					// if data length is 0, print only the tag
					if (oFld.OMgetCurLen() == 0)
					{
						// The dump format is the field id, then 0 for tag only or 1 followed by
						// the data.
						oBuf.Append(oFld.OMgetFieldId().ToString() + " 0 ");
					}
					// if data length isn't 0, print both tag and data
					else
					{
						oBuf.Append(oFld.OMgetFieldId().ToString() + " 1 " + oFld.OMgetDataString() + " ");
					}
				}
				oBuf.Append(" ( ");
				
				for (int i = 0, iEnd = oSub.aiNum.Length; i < iEnd; i++)
				{
					int iNum = oSub.aiNum[i];
					oBuf.Append(iNum.ToString() + " ");
				}
				oBuf.Append(")");
				oBuf.Append("\n");
			}
		}
		
		/// <summary> Method used to put subscriptions into the subscription map.
		/// 
		/// </summary>
		private void  addMultiKey(Subscription oSub, int[] aiNum)
		{
			// convert int array to int key
			IntKey oKey = new IntKey(aiNum);
			
			// get the vector to which the subscription should be added
			IList oTmpList = (IList) PRI_oSubMap[oKey];
			
            // if none found, create one and add it to the map
            if(oTmpList == null)
            {
                oTmpList = new ArrayList();
                oTmpList.Add(oSub);
                PRI_oSubMap[oKey] = oTmpList;
            }
            // otherwise, just add to the existing
            else
            {
                oTmpList.Add(oSub);
            }
		}
		
		/// <summary> Method used to find subscriptions into the subscription map.
		/// 
		/// </summary>
		private Subscription findMultiKey()
		{
			// convert int array to int key
			PRI_oKey = new IntKey(PRI_aiSubSeq);
			
			// get the vector holding the subscriptions for this key
			IList oTmpList = (IList) PRI_oSubMap[PRI_oKey];
			
			// if none found, return
			if (oTmpList == null)
				return null;
			
			// return last one found
			int iSız = oTmpList.Count;
			// This returns the most recently added subscription for the key. removeMultiKey
			// removes the last entry as well, so with unique mode off, OMfind and OMremove both
			// act on the newest duplicate.
			return (Subscription) oTmpList[iSız - 1];
		}
		
		/// <summary> Method used to remove subscriptions from the subscription map.
		/// 
		/// </summary>
		private void  removeMultiKey()
		{
			// get the vector holding the subscriptions for this key
            IList oTmpList = (IList)PRI_oSubMap[PRI_oKey];

			// if one found, remove the last one
			if (oTmpList != null)
			{
				int iSız = oTmpList.Count;
				oTmpList.RemoveAt(iSız - 1);
				
				// iSız is the count before removal, so 1 means the list is now empty. The key is
				// dropped so that findMultiKey returns null instead of indexing an empty list at
				// -1.
				if (iSız == 1)
					PRI_oSubMap.Remove(PRI_oKey);
			}
		}
		
		/// <summary> Method returning a subscription, given an array of fields.
		/// 
		/// </summary>
		private Subscription find(OMField[] oFldArr)
		{
			// An event field with no mapping cannot belong to any subscription, so the lookup can
			// stop at the first unknown field.
			PRI_aiSubSeq = new int[oFldArr.Length];
			
			for (int i = 0, iEnd = oFldArr.Length; i < iEnd; i++)
			{
				int iNum;
				iNum = findFld(oFldArr[i]);
				
				// if null is returned, don't go any further
				if (iNum == NO_MAPPING)
					return null;
				else
					PRI_aiSubSeq[i] = iNum;
			}
			
			// this has to match the sort in add.
			
			Array.Sort(PRI_aiSubSeq);
			
			// now find them
			return findMultiKey();
		}
		
		/// <summary> Method used to find field.
		/// 
		/// </summary>
		protected internal virtual int findFld(OMField oFld)
		{
			FldInfo oFInfo = (FldInfo) PRI_oFldToNum[oFld];
			if (oFInfo != null)
                return oFInfo.iNum;
			else
				return NO_MAPPING;
		}
		
		/// <summary> Method used to add field.
		/// 
		/// </summary>
		protected internal virtual int addFld(OMField oFld)
		{
			// check to see if this field already exists
			FldInfo oFInfo;
			oFInfo = (FldInfo) PRI_oFldToNum[oFld];
			
			// if it does, count one more subscriber
			if (oFInfo != null)
			{
				// An existing field only gains a subscriber. Its number and stored copy stay as
				// first created.
				oFInfo.iSubscribers++;
			}
			// if it doesn't create a new one and put it in the maps
			else
			{
				oFInfo = new FldInfo(getNum());
				// The map is keyed by the caller's field, but removeFld looks it up later with the
				// copy stored in PRI_oNumToFld, not this object.
				PRI_oFldToNum[oFld] = oFInfo;
				
				// if there's no data, only need need to create a tag.
				if (oFld.OMgetCurLen() == 0)
				{
					PRI_oNumToFld[oFInfo.iNum] = new OMField(oFld.OMgetFieldId());
				}
				// else create both a tag and a data field.
				else
				{
					PRI_oNumToFld[oFInfo.iNum] = new OMField(oFld.OMgetFieldId(), oFld.OMgetData());
				}
			}
			
			// increment the number of active fields with this id
			PRI_oActiveFlds[oFld.OMgetFieldId()]++;
			
			// and return the assigned number
			return oFInfo.iNum;
		}
		
		/// <summary> Method used to remove field.
		/// 
		/// </summary>
		protected internal virtual void  removeFld(int iNum)
		{
			int ibtemp = iNum;
			OMField oFld = (OMField) PRI_oNumToFld[ibtemp];
			FldInfo oFInfo = (FldInfo) PRI_oFldToNum[oFld];
			
			if (oFInfo == null)
			{
				throw OMErrors.OMcreate(OMErrorCodes.OM_INTERNAL, this, "removeFld");
			}
			
			// decremenet the number of active fld with this ir
			PRI_oActiveFlds[oFld.OMgetFieldId()]--;
			
			// decrement the number of subscribers
			oFInfo.iSubscribers--;
			
			// remove it form the maps if there are no subscribers for this field.
			// i.e. remove it only if the subscriber count is zero
			if (oFInfo.iSubscribers == 0)
			{
				// Once no subscription uses the field, its number goes back to the free list for
				// reuse.
				putNum(oFInfo.iNum);
				PRI_oFldToNum.Remove(oFld);
				PRI_oNumToFld.Remove(ibtemp);
			}
		}
		
		/// <summary> Method used to get a number from the free list. Returns an int representing a
		/// free number in the free list.
		/// 
		/// </summary>
		protected internal virtual int getNum()
		{
			int iNum;
			
            // Freed numbers are reused last-in-first-out before new ones are issued. For example,
            // fields A and B get 1 and 2; removing A frees 1, and the next new field gets 1.
            if(PRI_oFreeList.Count < 1)
            {
                iNum = PRI_oNextNum;
                PRI_oInUseList.Add(PRI_oNextNum);
                PRI_oNextNum++;
            }
            else
            {
                int iSız = PRI_oFreeList.Count;
                int iTmp = (int)PRI_oFreeList[iSız - 1];
                PRI_oFreeList.RemoveAt(iSız - 1);
                PRI_oInUseList.Add(iTmp);
                iNum = iTmp;
            }
			
			// and return the assigned number
			return iNum;
		}
		
		/// <summary> Method put number into the free list.
		/// 
		/// </summary>
		protected internal virtual void  putNum(int iNum)
		{
			bool bFoundIt = false;
			
			// check for bad input
			if (iNum >= PRI_oNextNum)
			{
				// A number at or above PRI_oNextNum was never issued.
				throw OMErrors.OMcreate(6, this, "putNum");
			}
			
			// find the number in the inuseList and remove it (no duplicates)
			for (int i = 0, iEnd = PRI_oInUseList.Count; i < iEnd; i++)
			{
				Int32 oInt = (Int32) PRI_oInUseList[i];
				if (iNum == (int)oInt)
				{
					PRI_oInUseList.RemoveAt(i);
					bFoundIt = true;
					break;
				}
			}
			if (!bFoundIt)
			{
				throw OMErrors.OMcreate(OMErrorCodes.OM_INTERNAL, this, "putNum");
			}
			
			PRI_oFreeList.Add(iNum);
		}
		
		/// <summary> Method Used to init subscriptions.
		/// 
		/// </summary>
		protected internal virtual void  initSubscriptions()
		{
			// init the number management
			PRI_oInUseList = new System.Collections.ArrayList();
			PRI_oFreeList = new System.Collections.ArrayList();
			
			PRI_oSubList = new System.Collections.ArrayList();

			PRI_oMatchList = new System.Collections.ArrayList();
			
			PRI_oFldToNum = new System.Collections.Hashtable();
			PRI_oNumToFld = new System.Collections.Hashtable();
			
			PRI_oSubMap = new System.Collections.Hashtable();
			// This is indexed directly by field id, so ids must lie in 0..65535. Any other id
			// throws in addFld, removeFld and OMmatch.
			PRI_oActiveFlds = new int[MAX_FIELDS];
			
			PRI_oMeters = new OMSubscriptionMeters();
			
			// This starts small and is grown by OMmatch when an event has more fields.
			PRI_aiNum = new int[16];
			
			// The field id is overwritten before each use in OMmatch.
			PRI_oTmpFld = new OMField(0, "");
		}
	}
}
