namespace com.prideren.zenberix.om
{
	/// <summary>
	/// This is the field to integer mapping entry in the OMSubscriptions mapper.
	/// </summary>
	internal class EntFldInfo
    {
        public int iSubscribers;
        public int iNum;

        //----------
        internal EntFldInfo(int iNum)
        {
            // A new entry starts with a subscriber count of one.
            iSubscribers = 1;
            this.iNum = iNum;
        }
    }
}
