/// <summary>
/// Pairs a number with a subscriber count that starts at one when created.
/// </summary>
class FldInfo
{
	internal FldInfo(int iNum)
	{
		this.iSubscribers = 1;
		this.iNum = iNum;
	}
	public int iSubscribers;
	public int iNum;
}
