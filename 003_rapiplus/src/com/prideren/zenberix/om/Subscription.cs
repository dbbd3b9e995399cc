/*
 * Holds an int array together with an arbitrary context object, both stored as given.
 */
using System;

class Subscription
{
	internal Subscription(int[] aiNum, Object oContext)
	{
		this.aiNum = aiNum;
		this.oContext = oContext;
	}
	public int[] aiNum;
	public Object oContext;
}
