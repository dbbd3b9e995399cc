namespace com.prideren.zenberix.omnechannel
{

	using Observable = com.prideren.zenberix.om.Observable;

	/// <summary>
	/// Holds a pending user event request together with its callback and context.
	/// </summary>
	internal class UserEvent : Observable
	{

		/// <summary>
		/// Key of this request in PRO_oEventMap, and the event name handed to the callback.
		/// </summary>
		protected internal string PRO_sEvent; // the user event we are waiting for
		protected internal com.prideren.zenberix.om.OMTimerCallback PRO_oCallback; // the registered callback
		protected internal object PRO_oContext; // the registered context
		/// <summary>
		/// Lets UserEventObserver remove this request from the map by PRO_sEvent once it fires.
		/// </summary>
		protected internal System.Collections.IDictionary PRO_oEventMap; // back pointer to the event map

		/// <summary>
		/// Constructor for a user event. We hijack the Observable class since
		/// it is perfect for carrying state and creating an observer model.
		/// </summary>
		/// <param name="sEvent">  the user event to wait for </param>
		/// <param name="oCallback">  the OMTimerCallback object </param>
		/// <param name="oContext">  the context object </param>
		/// <param name="oEventMap">  the map of user events to UserEvent objects </param>
		public UserEvent(string sEvent, com.prideren.zenberix.om.OMTimerCallback oCallback, object oContext, System.Collections.IDictionary oEventMap)
		{
			PRO_sEvent = sEvent;
			PRO_oCallback = oCallback;
			PRO_oContext = oContext;
			PRO_oEventMap = oEventMap;

			// flag the instance so the observers can take action
			setChanged();
		}

	}
}
