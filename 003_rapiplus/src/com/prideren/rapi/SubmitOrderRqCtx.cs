/*
 * Holds the connection and a list of new OrderParams built with the copy constructor from the
 * caller's items, in the same order, so SubmitOrderRqCb can match them to returned order numbers
 * by index.
 */
using System;
using System.Collections.Generic;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	internal class SubmitOrderRqCtx : BaseRqCtx
	{
		internal protected BaseConn PRO_oConn;
		internal protected List<OrderParams> PRO_oList;

		internal protected SubmitOrderRqCtx ( BaseConn oConn, System.Collections.ObjectModel.ReadOnlyCollection<OrderParams> oList )
		{
			PRO_oConn = oConn;
			PRO_oList = new List<OrderParams> ( oList.Count );
			foreach ( OrderParams oOrderParams in oList )
			{
				OrderParams oOrderParamsCopy = new OrderParams ( oOrderParams );
				PRO_oList.Add ( oOrderParamsCopy );
			}
		}
	}
}
