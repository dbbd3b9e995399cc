/*
 * Wraps a response code and turns it into a readable state in Dump.
 */
using com.prideren.zenberix.om;
using com.prideren.rapi;
using System.Text;
namespace com.prideren.rapi
{
	/// AggregatorInfo
	public class AggregatorInfo
	{
		// data attribute declarations
		private int PRI_iRpCode;
		/// Sets/gets the response code (nullable)
		public int RpCode
		{
			get
			{
				return PRI_iRpCode;
			}
			set
			{
				PRI_iRpCode = value;
			}
		}
		/// Dump for AggregatorInfo
		public void Dump(StringBuilder sb)
		{
			string sState;
			// Only codes 14, 0 and 6 get their own labels, and any other code prints as "other".
			// RpCode 14 prints "14 (not aggregated)", followed by the library's description of
			// that code.
			if(PRI_iRpCode == 14)
			{
				sState = "not aggregated";
			}
			else
			{
				if(PRI_iRpCode == 0)
				{
					sState = "aggregated";
				}
				else
				{
					if(PRI_iRpCode == 6)
					{
						sState = "not a market data connect point?";
					}
					else
					{
						sState = "other";
					}
				}
			}
			sb.AppendFormat(" AggregatorInfo : \n");
			sb.AppendFormat("  Response Code : {0} ({1})\n", RpCode, sState);
			sb.AppendFormat("                : {0}\n", OMErrors.OMgetErrorDesc(RpCode));
		}
		/// Constructor for AggregatorInfo
		public AggregatorInfo()
		{
			// The default constructor leaves the code at 0, which Dump labels "aggregated".
			PRI_iRpCode = 0;
		}
		/// Constructor for AggregatorInfo
		public AggregatorInfo(int iRpCode)
		{
			PRI_iRpCode = iRpCode;
		}
	}
}
