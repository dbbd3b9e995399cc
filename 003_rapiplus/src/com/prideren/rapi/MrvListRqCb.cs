using System.Collections.Generic;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // base of the instrument list request callbacks: collects the distinct values of a field
    internal abstract class MrvListRqCb : BaseRqCb
    {
        protected internal MrvListRqCb(BaseConn oConn) : base(oConn)
        {
        }

        protected static void addValues(IList<string> oList, OMNM oNM, int iFld)
        {
            int iCount = oNM.OMgetFieldCount(iFld);
            for (int i = 0; i < iCount; i++)
            {
                string sValue = oNM.OMgetDataString(iFld, i);
                if (!string.IsNullOrEmpty(sValue) && !oList.Contains(sValue))
                {
                    oList.Add(sValue);
                }
            }
        }
    }
}
