using System;
using System.Runtime.Serialization;

namespace com.prideren.zenberix.om
{
	/// <summary>
	/// Action:	EventObject														-- <BR>
	///																			-- <BR>
	///																			-- <BR>
	/// Description:															-- <BR>
	///	The EventObject object is used to parent all event
	///	objects to be passed through common event mechanisms.
	/// </summary>
	[Serializable]
	class EventObject : ISerializable
	{

		/// <summary>
		/// oSource field to store the source of the event.			
		/// </summary>
		[NonSerializedAttribute]
		protected internal Object oSource;

		/// <summary>
		/// Action: Constructor for the EventObject.
		///
		/// @param oSource (I) The source of the event object.  			
		/// </summary>
		public EventObject(Object oSource)
		{
			// A null source is rejected here, so an event built through this constructor starts
			// with a non-null source.
			if (oSource == null)
			{
				throw OMErrors.OMcreate(11, this, "EventObject");
			}
			this.oSource = oSource;
		}

		/// <summary>
		/// Action: get the source of the event.										-- <BR>
		/// 																			-- <BR>
		/// @return the source of the event.									
		/// </summary>
		public virtual Object getSource()
		{
			return oSource;
		}

		/// <summary>
		/// Adds nothing to oInfo, so no member of the event, including oSource, is written during
		/// serialization.
		/// </summary>
		public void GetObjectData(SerializationInfo oInfo, StreamingContext oContext)
		{
		}

		/// <summary>
		/// Action: Generic method to print an EventObject's data.						<P>
		/// Computation:  Cannot use PRO_class_name because oSource may be null.		<BR>
		/// 																			<BR>
		/// @return the printable form of the EventObject data.							<BR>
		/// </summary>
		public override string ToString()
		{
			// Checks for null because oSource is a protected field that a subclass can overwrite
			// after construction.
			return ("[Source="
					+ ((oSource == null) ? "" : oSource.ToString())
					+ "]");
		}
	}
}
