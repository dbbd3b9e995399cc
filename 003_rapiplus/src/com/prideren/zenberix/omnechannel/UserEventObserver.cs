namespace com.prideren.zenberix.omnechannel
{

	using Observable = com.prideren.zenberix.om.Observable;
	using Observer = com.prideren.zenberix.om.Observer;
	using OMMisc = com.prideren.zenberix.om.OMMisc;
	using OMTimerCallback = com.prideren.zenberix.om.OMTimerCallback;

	/// <summary>
	/// Observer that dispatches a user event to its registered callback.
	/// </summary>
	internal class UserEventObserver : Observer
	{

		/// <summary>
		/// Method to implement the Observer interface.
		/// </summary>
		/// <param name="oRq">  the Observable instance </param>
		/// <param name="oArg">  not used </param>
		public void update(Observable oRq, object oArg)
		{
			// The cast is outside the try, so a non-UserEvent argument throws to the caller
			// instead of being logged.
			UserEvent oEvent = (UserEvent)oRq;
			string sEvent = oEvent.PRO_sEvent;
			OMTimerCallback oCallback = oEvent.PRO_oCallback;
			object oContext = oEvent.PRO_oContext;
			System.Collections.IDictionary oEventMap = oEvent.PRO_oEventMap;

			// The entry is removed before the callback runs, so the callback can register the same
			// event name again without that new entry being removed. If the callback throws, the
			// entry is still gone.
			try
			{
				// remove the user event request since we are processing it right now
				oEventMap.Remove(sEvent);

				// call the callback
				oCallback.OMcall(sEvent, oContext);
			}
			catch (System.Exception oThrow)
			{
				// Failures from the removal or the callback are only logged; update never throws
				// them to the notifier.
				OMMisc.OMlog(this + "(" + oRq + ") : " + oThrow);
			}
		}

	} // end of class UserEventObserver
}
