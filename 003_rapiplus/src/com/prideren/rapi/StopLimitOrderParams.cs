namespace com.prideren.rapi {
	/// <summary> StopLimitOrderParams - the parameters of a stop limit order: a limit order with a trigger price. </summary>
	public class StopLimitOrderParams : LimitOrderParams {
		private double	PRI_dTriggerPrice;

		public double TriggerPrice { get { return PRI_dTriggerPrice; } set { PRI_dTriggerPrice = value; } }
	}
}
