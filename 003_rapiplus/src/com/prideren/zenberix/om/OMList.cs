namespace com.prideren.zenberix.om
{
	using System;

	/// <summary>
	/// This object implements a multi-table list.
	/// This list can be instantiated with an initial table size to minimize the need
	/// to grow internal structures.
	/// </summary>
	/// <seealso cref="OMPrimal">
	/// </seealso>
	internal class OMList:OMPrimal
	{
		/// <summary>
		/// Keys counts keys that currently hold a list; items counts entries across all lists. Only
		/// methods of this class keep them current.
		/// </summary>
		protected internal long PRO_lNumKeys;
		
		protected internal long PRO_lNumItems;
		
		/// <summary>
		/// Maps each key to an ArrayList of its items.
		/// </summary>
		protected internal System.Collections.Hashtable PRO_oBackbone;
		
		/// <summary>
		/// Cursor state for the scan functions. There is one shared set per object, so concurrent
		/// or nested scans interfere.
		/// </summary>
		protected internal System.Collections.IEnumerator PRO_oKeysList;
		
		protected internal System.Collections.IEnumerator PRO_oItemsList;
		
		protected internal System.Collections.IList PRO_oCurKey;
		
		/// <summary>
		/// This method is the constructor for OMList.
		/// </summary>
		/// <param name="none">
		/// <tt>void</tt>
		/// </param>
		/// <returns>
		/// </returns>
		public OMList()
		{
			
			initOMList(0);
		}
		
		/// <summary>
		/// This method is the constructor for OMList of a specified initial size.
		/// </summary>
		/// <param name="iInitialSize">
		/// </param>
		/// <returns>
		/// </returns>
		/// <exception cref="OMException thrown">
		/// </exception>
		public OMList(int iInitialSize)
		{
			
			initOMList(iInitialSize);
		}
		
		/// <summary>
		/// This method inserts an object at the end of a list identified by a key. List becomes key indexed if not already
		/// so.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <param name="oItem">item to be inserted</param>
		/// <returns><tt>void</tt></returns>
		/// <seealso cref="OMaddAt OMremove OMget OMgetNextItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if any input is null, to add null references use OMinsert directly.</exception>
		public virtual void OMadd(System.Object oKey, System.Object oItem)
		{
			
			// Null keys and null items are both rejected.
			if ((oKey == null) || (oItem == null))
			{
				throw OMErrors.OMcreate(11, this, "OMadd");
			}
			
			System.Collections.IList oList;
			if (PRO_oBackbone[oKey] == null)
			{
				oList = new System.Collections.ArrayList();
				oList.Add(oItem);
				PRO_oBackbone[oKey] = oList;
				// Counted only when a key's first item creates its list.
				PRO_lNumKeys++;
			}
			else
			{
				oList = (System.Collections.ArrayList) PRO_oBackbone[oKey];
				oList.Add(oItem);
			}
			PRO_lNumItems++;
		}
		
		/// <summary>
		/// This method inserts an object at a specified position in a list identified by a key. List becomes key indexed if
		/// not already so. 
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <param name="oItem">item to be inserted</param>
		/// <param name="iIndex">index</param>
		/// <returns><tt>void</tt></returns>
		/// <seealso cref="OMadd OMremove OMget OMgetNextItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if any input is null, to add null references use OMinsert directly. 
		/// </exception>
		public virtual void OMaddAt(System.Object oKey, System.Object oItem, int iIndex)
		{
			
			if ((oKey == null) || (oItem == null))
			{
				throw OMErrors.OMcreate(11, this, "OMaddAt");
			}
			
			System.Collections.IList oList;
			// For a new key the index is ignored and the item becomes the only entry.
			if (PRO_oBackbone[oKey] == null)
			{
				oList = new System.Collections.ArrayList();
				oList.Add(oItem);
				PRO_oBackbone[oKey] = oList;
				PRO_lNumKeys++;
			}
			else
			{
				oList = (System.Collections.ArrayList) PRO_oBackbone[oKey];
				// On an existing key, ArrayList.Insert accepts 0 to Count and throws outside that
				// range.
				oList.Insert(iIndex, oItem);
			}
			PRO_lNumItems++;
		}
		
		
		/// <summary>
		/// This method removes an object from a list at a given index. The index within the internal list associated with the specified
		/// key is defined by the input.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <param name="iIndex">the index</param>
		/// <returns> the removed object or <tt>null</tt>
		/// </returns>
		/// <seealso cref="OMadd OMaddAt OMremove">
		/// </seealso>
		/// <exception cref="OMException ">
		/// thrown if key is <tt>null</tt></exception>
		/// <exception cref="OMException ">
		/// thrown if index less than <tt>0</tt></exception>
		public virtual System.Object OMremove(System.Object oKey, int iIndex)
		{
			
			System.Object removedItem = null;
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMremove");
			}
			
			if (iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMremove");
			}

			// A missing key returns null, but an index past the end of an existing list throws.
			System.Collections.ArrayList removedList = (System.Collections.ArrayList) PRO_oBackbone[oKey];
			System.Collections.IList oList = removedList;
			if (removedList != null)
			{
				if (oList.Count < iIndex + 1)
				{
					throw OMErrors.OMcreate(6, this, "OMremove");
				}
				
				removedItem = oList[iIndex];
				oList.RemoveAt(iIndex);

				// An emptied list is dropped with its key, so a key stored here never holds an
				// empty list.
				if (oList.Count == 0)
				{
					PRO_oBackbone.Remove(oKey);
					PRO_lNumKeys--;
				}
				PRO_lNumItems--;
			}
			return removedItem;
		}
			
		/// <summary>
		/// This method removes all objects from a keyed list containing a given reference.
		/// The index within the internal list associated with the specified
		/// key is defined by the input.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <param name="oVal">the value</param>
		/// <returns> the removed object or <tt>null</tt>
		/// </returns>
		/// <seealso cref="OMadd OMaddAt OMremove">
		/// </seealso>
		/// <exception cref="OMException ">
		/// thrown if key is <tt>null</tt></exception>
		/// <exception cref="OMException ">
		/// thrown if val is null</exception>
		public  System.Object OMremove(System.Object oKey, System.Object oVal)

			{
				System.Object removedItem = null;
				
				if (oKey == null || oVal == null)
				{
					throw OMErrors.OMcreate(11, this, "OMremove");
				}
				
				System.Collections.IList oList;
				if ((oList = (System.Collections.IList) PRO_oBackbone[oKey]) != null)
				{
					// IndexOf finds the first equal item, so one occurrence is removed per call; a
					// missing value returns null.
					int iIndex = oList.IndexOf(oVal);
					if (iIndex >= 0)
					{
						removedItem = oList[iIndex];
						oList.RemoveAt(iIndex);
						if (oList.Count == 0)
						{
							PRO_oBackbone.Remove(oKey);
							PRO_lNumKeys--;
						}
						PRO_lNumItems--;
					}
				}
							
				return removedItem;
			}
		/// <summary>
		/// This method returns an object at a given index for a given key. The index within the internal list associated with the specified
		/// key is defined by the input.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <param name="iIndex">the index.</param>
		/// <returns> reference to the object or <tt>null</tt>
		/// </returns>
		/// <seealso cref="OMadd OMaddAt OMremove OMgetNextItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if key is <tt>null</tt></exception>
		/// <exception cref="OMException thrown">if index invalid</exception>
		public virtual System.Object OMget(System.Object oKey, int iIndex)
		{
			
			System.Object oItem = null;
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMget");
			}
			
			if (iIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMget");
			}

			System.Collections.ArrayList list = (System.Collections.ArrayList) PRO_oBackbone[oKey];
			System.Collections.IList oList = list;
			
			if (list != null)
			{
				// Unlike OMremove, an index past the end returns null instead of throwing.
				if (oList.Count < iIndex + 1)
				{
					return null;
				}
				
				oItem = oList[iIndex];
			}
			
			return oItem;
		}
		
		
		/// <summary>
		/// This method returns the first item for a given key.
		/// </summary>
		/// <param name="Key">a key
		/// </param>
		/// <returns> first item in associated list of items or null
		/// 
		/// </returns>
		/// <seealso cref="OMgetNextKeyedItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if key is <tt>null</tt></exception>
		public virtual System.Object OMgetFirstKeyedItem(System.Object oKey)
			{
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetFirstKeyedItem");
			}

			System.Collections.ArrayList list = (System.Collections.ArrayList) PRO_oBackbone[oKey];
			System.Collections.IList oList = list;
			
			if (list != null)
			{
				// Shares the item cursor with OMgetFirstItem, so starting one scan breaks the
				// other.
				PRO_oItemsList = oList.GetEnumerator();
			}
			else
			{
				return null;
			}
			
			return OMgetNextKeyedItem();
		}
		
		/// <summary>
		/// This method returns the next object in the list of items currently being processed for a key.
		/// </summary>
		/// <param name="None">
		/// </param>
		/// <returns>next item in associated list of items or null
		/// 
		/// </returns>
		/// <seealso cref="OMgetFirstKeyedItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if OMgetFirstKeyedItem not called prior to use.</exception>
		public virtual System.Object OMgetNextKeyedItem()
			{
			
			if (PRO_oItemsList == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetNextKeyedItem");
			}
			
			if (PRO_oItemsList.MoveNext())
			{
				return PRO_oItemsList.Current;
			}
			
			// At the end the cursor is cleared, so a further call throws until OMgetFirstKeyedItem
			// is called again.
			PRO_oItemsList = null;
			return null;
		}
		
		/// <summary>
		/// This method returns the first item in a list for any key.
		/// 
		/// </summary>
		/// <returns>first item in all lists or null
		/// 
		/// </returns>
		/// <seealso cref="OMgetNextItem">
		/// </seealso>
		public virtual System.Object OMgetFirstItem()
		{
			
			// Only creating the cursor is locked. Advancing it in OMgetNextItem is not, and adding
			// or removing keys during a scan makes the enumerator throw.
			lock (PRO_oBackbone.SyncRoot)
			{
				PRO_oKeysList = PRO_oBackbone.Values.GetEnumerator();
				
				if (PRO_oKeysList.MoveNext())
				{
					PRO_oCurKey = (System.Collections.ArrayList) PRO_oKeysList.Current;
					PRO_oItemsList = PRO_oCurKey.GetEnumerator();
				}
				else
				{
					return null;
				}
			}
			
			return OMgetNextItem();
		}
		
		/// <summary>
		/// This method returns the next item in a list for any key.
		/// 
		/// </summary>
		/// <returns>next item for next key or null
		/// 
		/// </returns>
		/// <seealso cref="OMgetFirstItem">
		/// </seealso>
		/// <exception cref="OMException thrown">if OMgetFirstItem not called prior to use</exception>
		public virtual System.Object OMgetNextItem()
			{
			
			// Both cursors must come from OMgetFirstItem; after a scan ends they are null and this
			// throws.
			if (PRO_oKeysList == null || PRO_oItemsList == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetNextItem");
			}
			
			// When one key's items run out, moves on to the next key's list until all keys are
			// used.
			while (true)
			{
				if (PRO_oItemsList.MoveNext())
				{
					return PRO_oItemsList.Current;
				}
				
				if (!PRO_oKeysList.MoveNext())
				{
					// Both cursors are cleared at the end, so a new scan must start with
					// OMgetFirstItem.
					PRO_oKeysList = null;
					PRO_oItemsList = null;
					return null;
				}
				
				PRO_oCurKey = (System.Collections.ArrayList) PRO_oKeysList.Current;
				PRO_oItemsList = PRO_oCurKey.GetEnumerator();
			}
		}
		
		/// <summary>
		/// This method returns the number of items associated with the given key.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <returns> number of items or <tt>0</tt></returns>
		/// <seealso cref="OMgetKeyCount OMgetTotalCount">
		/// </seealso>
		/// <exception cref="OMException thrown">if key is null</exception>
		public virtual int OMgetCount(System.Object oKey)
		{
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetCount");
			}

			System.Collections.ArrayList list = (System.Collections.ArrayList) PRO_oBackbone[oKey];
			System.Collections.IList oList = list;
			
			if (list != null)
			{
				return oList.Count;
			}
			
			return 0;
		}
		
		/// <summary>
		/// This method returns an ArrayList of items associated with the given key.
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <returns> reference to the list or <tt>null</tt>
		/// </returns>
		/// <seealso cref="OMgetKeyList">
		/// </seealso>
		/// <exception cref="OMException thrown">if key is null</exception>
		public virtual System.Collections.ArrayList OMgetKeyedList(System.Object oKey)
		{
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetKeyedList");
			}
			
			// Returns the live list, not a copy. Changing it directly leaves the key and item
			// counts out of step.
			return (System.Collections.ArrayList) PRO_oBackbone[oKey];
		}

        /// <summary>
        /// Returns a new list of the keys in hashtable order, which is not insertion order.
        /// </summary>
        public  System.Collections.ArrayList OMgetKeyList()
        {
           System.Collections.ArrayList ret = new System.Collections.ArrayList();

            System.Collections.IDictionaryEnumerator enumerator= PRO_oBackbone.GetEnumerator();
         
            while(enumerator.MoveNext())
            {
               
                ret.Add(enumerator.Entry.Key);
            }
            return ret;
        }
		/// <summary>
		/// This method removes the keyed list and all items contained for the given key
		/// </summary>
		/// <param name="oKey">a key</param>
		/// <returns> <tt>void</tt></returns>
		/// <seealso cref="OMadd OMremove">
		/// </seealso>
		/// <exception cref="OMException thrown">if key is null</exception>
		public virtual void OMremoveKey(System.Object oKey)
		{
			
			if (oKey == null)
			{
				throw OMErrors.OMcreate(11, this, "OMremoveKey");
			}

			System.Collections.ArrayList removedList = (System.Collections.ArrayList) PRO_oBackbone[oKey];
			System.Collections.IList oList = removedList;
			
			// Unlike the OMremove methods, a missing key throws instead of returning null.
			if (oList == null)
			{
				throw OMErrors.OMcreate(7, this, "OMremoveKey");
			}
			
			// Subtracts the whole list size, for example 3 items under the key take the total from
			// 10 to 7.
			PRO_lNumItems -= oList.Count;
			PRO_oBackbone.Remove(oKey);
			PRO_lNumKeys--;
		}
		
		/// <summary>
		/// This method returns the number of Keyed Lists in the object.
		/// </summary>
		/// <param name="None">
		/// </param>
		/// <returns> number of keyed lists or <tt>0</tt>
		/// 
		/// </returns>
		/// <seealso cref="OMgetCount OMgetTotalCount">
		/// </seealso>
		public virtual int OMgetKeyCount()
		{
			// The counters are long but are cast to int here.
			return (int) PRO_lNumKeys;
		}
		
		/// <summary>
		/// This method returns the total number of items in the object.
		/// 
		/// </summary>
		/// <returns>number of total items or <tt>0</tt></returns>
		/// <seealso cref="OMgetCount OMgetKeyCount">
		/// </seealso>
		public virtual int OMgetTotalCount()
		{
			return (int) PRO_lNumItems;
		}
		
		/// <summary>
		/// This method removes all items from keyed list making the empty.
		/// </summary>
		/// <param name="None">
		/// 
		/// </param>
		/// <returns><tt>void</tt></returns>
		/// <seealso cref="OMremove OMremoveKey">
		/// </seealso>
		public virtual void OMreset()
		{
			
			PRO_oBackbone.Clear();
			PRO_lNumKeys = 0;
			PRO_lNumItems = 0;
		}
		
		
		/// <summary>
		/// This method initializes the OMList parameters to startup settings.
		/// </summary>
		/// <param name="None">
		/// 
		/// </param>
		/// <returns><tt>void</tt></returns>
		/// <exception cref="OMException thrown">if initial size value illegal</exception>
		protected internal virtual void initOMList(int iInitialSize)
			{
			
			// Negative sizes are rejected; 0 means the Hashtable default capacity.
			if (iInitialSize < 0)
			{
				throw OMErrors.OMcreate(6, this, "initOMList");
			}
			
			if (iInitialSize == 0)
			{
				PRO_oBackbone =  new System.Collections.Hashtable();
			}
			else
			{
				// The size sets the starting capacity of the key table only, not the size of each
				// keyed list.
				PRO_oBackbone = new System.Collections.Hashtable(iInitialSize); 
			}
			
			PRO_lNumKeys = 0;
			PRO_lNumItems = 0;
		}
	}
}
