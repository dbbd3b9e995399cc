/*
 * Immutable registration record of a service name, a page name and a rule number, read back
 * through its getters.
 */
using OMException = com.prideren.zenberix.om.OMException;
using OMErrors = com.prideren.zenberix.om.OMErrors;

namespace com.prideren.zenberix.ose
{
	internal class RegInfo
	{
		private string PRI_sSrvc;
		private string PRI_sPage;

		private int PRI_iRule;

		/// <summary>
		/// Rejects a null service or page, or a rule other than 1, 2 or 3, with OMErrors code 6.
		/// </summary>
		public RegInfo (string sSrvc , string sPage , int iRule)
		{
			if (sSrvc == null || sPage == null || (iRule != 1 && iRule != 2 && iRule != 3))
			{
				throw OMErrors.OMcreate (6 , this , "RegInfo");
			}
			
			PRI_sSrvc = sSrvc;
			PRI_sPage = sPage;
			PRI_iRule = iRule;
		}

		public string getSrvc ()
		{
			return PRI_sSrvc;
		}
		public string getPage ()
		{
			return PRI_sPage;
		}
		public int getRule ()
		{
			return PRI_iRule;
		}
	}
}
