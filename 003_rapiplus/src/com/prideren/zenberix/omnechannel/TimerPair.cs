namespace com.prideren.zenberix.omnechannel
{
	/// <summary>
	/// Holds a registered timer callback together with its context.
	/// </summary>
	internal class TimerPair
	{

		/// <summary>
		/// Invoked later with PRO_oContext as its context argument; null is not rejected here.
		/// </summary>
		protected internal com.prideren.zenberix.om.OMTimerCallback PRO_oCallback; // the registered callback
		protected internal object PRO_oContext; // the registered context

		/// <summary>
		/// Constructor for a timer event.
		/// </summary>
		/// <param name="oCallback">  the OMTimerCallback object </param>
		/// <param name="oContext">  the context object </param>
		public TimerPair(com.prideren.zenberix.om.OMTimerCallback oCallback, object oContext)
		{
			PRO_oCallback = oCallback;
			PRO_oContext = oContext;
		}

	}
}
