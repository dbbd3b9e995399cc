using System.Threading;
using com.prideren.zenberix.om;
namespace com.prideren.zenberix.callbacks
{
	
	/// <summary> Called when an NM arrives at the IA.  Parses the NM,
	/// and if an occurrence of kill is found, throws the null pointer
	/// exception to terminate the device's thread.
	/// </summary>
	internal class exception_nm_callback:OMStdNmCB
	{
		public exception_nm_callback()
		{
		}
		
		public override void  OMcall(System.String sDeviceName, OMNM oNm, System.Object oContext)
		{
			System.String sData;
			
			bool bOk = oNm.OMfirst();
			while (bOk)
			{
				// Only field (0, 0) of each NM is tested, and only a value comparing equal to
				// "kill" throws. NMs after the match are never examined.
				if (oNm.OMgetFieldCount(0) > 0)
				{
					sData = oNm.OMgetDataString(0, 0);
					if (sData != null && sData.CompareTo("kill") == 0)
					{
						System.Console.Out.WriteLine(Thread.CurrentThread + "  throwing null pointer exception");
						throw new System.NullReferenceException();
					}
				}
				bOk = oNm.OMnext();
			}
		}
	}
}
