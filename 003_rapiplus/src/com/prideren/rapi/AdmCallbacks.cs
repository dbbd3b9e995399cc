using com.prideren.zenberix;
using System;
using com.prideren.rapi;
namespace com.prideren.rapi
{
	/// Callback method definitions
	/// AdmCallbacks
	public abstract class AdmCallbacks
	{
		/// AdmCallbacks.Alert
		public abstract void Alert(AlertInfo oInfo);
		/// AdmCallbacks.EnvironmentList
		public virtual void EnvironmentList(EnvironmentListInfo oInfo) { }
		/// AdmCallbacks.Environment
		public virtual void Environment(EnvironmentInfo oInfo) { }
}
}
