/*
 * Wraps an int array so it can act as a hash key compared by contents rather than by array
 * reference.
 */
using System;

class IntKey
{
	internal IntKey(int[] aiNum)
	{
		this.aiNum = aiNum;
	}

	public override int GetHashCode()
	{
		int i = 0;
		for (int j = 0, l = aiNum.Length; j < l; j++)
		{
			// Polynomial hash with multiplier 31, so {1, 2} gives 1*31 + 2 = 33; large values wrap
			// around in the default unchecked context.
			i *= 31;
			i += aiNum[j];
		}
		return i;
	}

	public override bool Equals(Object oObj)
	{
		IntKey key;

		// Null or any non-IntKey object is never equal.
		if ((key = oObj as IntKey) != null)
		{
			if (aiNum.Length == key.aiNum.Length)
			{
				for (int i = 0, l = aiNum.Length; i < l; i++)
				{
					if (aiNum[i] != key.aiNum[i])
					{						
						return false;
					}
				}
				return true;
			}
			return false;
		}

		return false;
	}
	
	public int[] aiNum;
}
