using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.cache
{
	/// <summary> ZenberixCache - the records of a multiplexed watch: one OMNM a key (the values of the key
	/// fields). An update is merged into the record of its key; the records changed since the last
	/// retrieval are kept, in the order they first changed.</summary>
	internal class ZenberixCache : OMPrimal
	{
		protected internal int[] PRO_aiKeys;
		protected internal IDictionary PRO_oRecords;
		protected internal ArrayList PRO_oChanged;
		protected internal long PRO_lUpdates;

		public ZenberixCache(int[] aiKeys) : this(16, aiKeys)
		{
		}

		public ZenberixCache(int iSize, int[] aiKeys)
		{
			PRO_aiKeys = aiKeys;
			PRO_oRecords = new Hashtable(iSize);
			PRO_oChanged = new ArrayList();
		}

		/// <summary> Merges the NM into the record of its key (a copy of the NM when the key is new).</summary>
		public virtual void update(OMNM oNm)
		{
			lock (this)
			{
				StringBuilder oKey = new StringBuilder();
				for (int i = 0; i < PRO_aiKeys.Length; i++)
				{
					oKey.Append(oNm.OMgetDataString(PRO_aiKeys[i], 0)).Append('\u0001');
				}
				string sKey = oKey.ToString();
				OMNM oRecord = (OMNM) PRO_oRecords[sKey];
				if (oRecord == null)
				{
					oRecord = oNm.OMcopy();
					PRO_oRecords[sKey] = oRecord;
				}
				else
				{
					oRecord.OMmerge(oNm);
				}
				if (!PRO_oChanged.Contains(oRecord))
				{
					PRO_oChanged.Add(oRecord);
				}
				PRO_lUpdates++;
			}
		}

		/// <summary> Returns copies of the records changed since the last retrieval, and starts a new one.</summary>
		public virtual IList getChanged()
		{
			lock (this)
			{
				IList oList = new ArrayList(PRO_oChanged.Count);
				for (int i = 0; i < PRO_oChanged.Count; i++)
				{
					oList.Add(((OMNM) PRO_oChanged[i]).OMcopy());
				}
				PRO_oChanged.Clear();
				return oList;
			}
		}

		public virtual void clearChanged()
		{
			lock (this)
			{
				PRO_oChanged.Clear();
			}
		}

		public virtual void dump(StringBuilder oBuf)
		{
			lock (this)
			{
				oBuf.Append("   ZenberixCache keys :");
				for (int i = 0; i < PRO_aiKeys.Length; i++)
				{
					oBuf.Append(" " + PRO_aiKeys[i]);
				}
				oBuf.Append("\n");
				oBuf.Append("              Records : " + PRO_oRecords.Count + "\n");
				oBuf.Append("      Changed records : " + PRO_oChanged.Count + "\n");
				oBuf.Append("              Updates : " + PRO_lUpdates + "\n");
				foreach (OMNM oRecord in PRO_oRecords.Values)
				{
					oRecord.OMdump(oBuf);
				}
				oBuf.Append("\n");
			}
		}
	}
}
