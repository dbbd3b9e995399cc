using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdRqRpCB class contains the OMStdRqRpCB script,
	/// which is an abstract class to handle the requests and
	/// respones that arrive at the specified port (usually the
	/// StreamCB of the OMConnectorCallback).
	/// </summary>
	internal abstract class OMStdRqRpCB : OMStdStreamCB
	{
		public abstract void OMhandleRequest(String sDeviceName, String sRequest,
		OMNM oReadNM, Object oContext);
		
		public abstract void OMhandleResponse(String sDeviceName, String sResponse,
		OMNM oReadNM, Object oContext);
		
		public abstract void OMhandleElse(String sDeviceName,
		OMNM oReadNM, Object oContext);

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdRqRpCB()
		{
		}

		/// <summary>
		/// Visits every entry of the message and skips those with no fields. Field 32767 (response)
		/// is checked before field 0 (request), so an entry carrying both goes only to
		/// OMhandleResponse. An empty value calls no handler at all, not even OMhandleElse.
		/// </summary>
		public override void OMcall(String sDeviceName, OMMessage oReadMsg, Object oContext)
		{
			String sRqst = null;
			String sRspns = null;
			OMNM oNM = new OMNM(oReadMsg);
			bool flag = oNM.OMfirst();
			
			while (flag)
			{
				if (oNM.OMgetNumberOfFields() != 0)
				{
					if (oNM.OMgetFieldCount(32767) > 0)
					{
						sRspns = oNM.OMgetDataString(32767, 0);
						if (sRspns.Length > 0)
						{
							OMhandleResponse(sDeviceName, sRspns, oNM, oContext);
						}
						//Process Response Call
					}
					else if (oNM.OMgetFieldCount(0) > 0)
					{
						sRqst = oNM.OMgetDataString(0, 0);
						if (sRqst.Length > 0)
						{
							OMhandleRequest(sDeviceName, sRqst, oNM, oContext);
						}
						//Process Request Call
					}
					else
					{
						OMhandleElse(sDeviceName, oNM, oContext);
					}
				}
				flag = oNM.OMnext();
			}
		}
		// END FUNCTION [public OMcall]

		/// <summary>
		/// static helper funtion for putting the
		/// appropriate handshake information on the out-
		/// going msg.
		/// </summary>
		/// <param name="oReadNM"> The incoming request msg</param>
		/// <param name="oWriteNM"> The outgoing response msg</param>
		public static void OMfinishRspMsg(OMNM oReadNM, OMNM oWriteNM)
		{
			// The request value in field 0 is echoed into field 32767, which OMcall reads as a
			// response. The four fields below are copied across from the request unchanged.
			String sRqst = oReadNM.OMgetDataString(0, 0);

			//add the response tag. set to the specific req tag received
			oWriteNM.OMaddData(32767, sRqst);

			oReadNM.OMcopyField(oWriteNM, 32765);
			
			oReadNM.OMcopyField(oWriteNM, 32761);
			
			oReadNM.OMcopyField(oWriteNM, 32760);

			oReadNM.OMcopyField(oWriteNM, 32747);
		}
	}
}
