using System;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Action:	OMConnectionEvent						 					-- <BR>
	///																		-- <BR>
	///																		-- <BR>
	/// Description:														-- <BR>
	///	The OMConnectionEvent is a class thrown for any
	///	connection status messages, including CONNECTION_OPENED,			-- <BR>
	///	CONNECTION_CLOSED, and CONNECTION_BROKEN.							-- <BR>
	/// </summary>
	class OMConnectionEvent : EventObject
	{
		/// <summary>
		/// OM_CONNECTION_NO_TYPE constant.						
		/// </summary>
		public const int OM_CONNECTION_NO_TYPE = 1;

		/// <summary>
		/// OM_CONNECTION_OPENED constant.						
		/// </summary>
		public const int OM_CONNECTION_OPENED = 2;

		/// <summary>
		/// OM_CONNECTION_CLOSED constant.						
		/// </summary>
		public const int OM_CONNECTION_CLOSED = 3;

		/// <summary>
		/// OM_CONNECTION_BROKEN constant.						
		/// </summary>
		public const int OM_CONNECTION_BROKEN = 4;

		/// <summary>
		/// PRO_iType field to store the type of the OMConnectionEvent.			
		/// </summary>
		protected internal int PRO_iType;

		/// <summary>
		/// Action: Constructor for the OMConnectionEvent.
		/// Number: OMConnectionEvent-1
		///
		/// @param oSource (I) The Object which receives the ConnectionEvent.  	-- <BR>
		/// </summary>
		public OMConnectionEvent(Object oSource)
		: base(oSource)
		{
			// OM_CONNECTION_NO_TYPE is set only here. setType refuses it, so once a type is set it
			// cannot go back to no type.
			PRO_iType = OM_CONNECTION_NO_TYPE;
		}

		/// <summary>
		/// Action: Constructor for the OMConnectionEvent.
		/// Number: OMConnectionEvent-1
		///
		/// @param oSource (I) The Object which receives the ConnectionEvent.  	-- <BR>
		/// @param iType (I) The type of the ConnectionEvent.  					-- <BR>
		/// </summary>
		public OMConnectionEvent(Object oSource, int iType)
		: base(oSource)
		{
			// The base constructor runs first, so a null source fails before the type is checked.
			// An invalid type, including OM_CONNECTION_NO_TYPE, makes this constructor throw.
			setType(iType);
		}

		/// <summary>
		/// Action: getType method to retrieve the type of the OMConnectionEvent.		<BR>
		/// Number: OMConnectionEvent-2													<P>
		/// 																			<BR>
		/// @return the type of the connection event.									<BR>
		/// </summary>
		public virtual int getType()
		{
			return PRO_iType;
		}

		/// <summary>
		/// Action: setType method to set the type of the OMConnectionEvent.			<BR>
		/// Number: OMConnectionEvent-3													<P>
		/// 																			<BR>
		/// throw OMErrorException if iType is not one of the above						<BR>
		/// constants.																	<BR>
		/// 																			<BR>
		/// @param iType the type of OMConnectionEvent.									<BR>
		/// </summary>
		public virtual void setType(int iType)
		{
			// Only OM_CONNECTION_OPENED, OM_CONNECTION_CLOSED and OM_CONNECTION_BROKEN are
			// accepted. On any other value PRO_iType is left unchanged.
			if (iType != OM_CONNECTION_OPENED &&
				iType != OM_CONNECTION_CLOSED &&
				iType != OM_CONNECTION_BROKEN)
			{
				throw OMErrors.OMcreate(6, this, "OMConnectionEvent");
			}
			PRO_iType = iType;
		}
	}
}
