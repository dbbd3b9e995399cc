using System;

namespace com.prideren.zenberix.om{
	/// <summary> * OMTimerDeviceInfo</summary>
	/// <seealso cref="OMTimerDevice">
	/// </seealso>
	/// <seealso cref="OMDevice">
	/// </seealso>
	/// <seealso cref="OMTags">
	/// </seealso>
	internal class OMTimerDeviceInfo:OMDeviceInfo
	{
		/// <summary>#################
		///     * ## PROTECTED ##
		///     * #################
		///     */
		protected internal long PRO_lFrequency = 0L;
		protected internal OMTimerDevice PRO_oDevice = null;


		/// <summary> @internal</summary>
		/// <param name="sDeviceName">- device name</param>
		/// <param name="sRelatedDevice">- related device name</param>
		/// <param name="lFrequency">- frequency</param>
		/// <param name="oCallback">- user defined callback</param>
		/// <param name="oContext">- user defined context</param>
		/// <param name="oController">- controller</param>
		/// <param name="oFinishOpen">- FinishOpen callback associated with Device</param>
		/// <param name="oStartClose">- StartClose callback associated with Device
		/// </param>
		protected internal OMTimerDeviceInfo(System.String sDeviceName, System.String sRelatedDevice, long lFrequency, OMTimerCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, System.Object oContext, OMNotifier oController):base(sDeviceName, null, sRelatedDevice, null, 1, oCallback, oFinishOpen, oStartClose, oContext, oController)
		{
			OMsetFrequency(lFrequency);
		}
		
		
		/// <summary> @internal</summary>
		/// <param name="sDeviceName">- device name</param>
		/// <param name="sRelatedDevice">- related device name</param>
		/// <param name="lFrequency">- frequency</param>
		/// <param name="oCallback">- user defined callback</param>
		/// <param name="oContext">- user defined context</param>
		/// <param name="oFinishOpen">- FinishOpen callback associated with Device</param>
		/// <param name="oStartClose">- StartClose callback associated with Device
		/// </param>
		protected internal OMTimerDeviceInfo(System.String sDeviceName, System.String sRelatedDevice, long lFrequency, OMTimerCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, System.Object oContext):base(sDeviceName, null, sRelatedDevice, null, 1, oCallback, oFinishOpen, oStartClose, oContext, null)
		{
			OMsetFrequency(lFrequency);
		}
		
		/// <summary> Needed to support save/restore device</summary>
		public virtual void  OMsetDevice(OMTimerDevice oDevice)
		{
			PRO_oDevice = oDevice;
		}
		
		/// <summary> Frequency Accessors</summary>
		public virtual long OMgetFrequency()
		{
			return PRO_lFrequency;
		}
		
		public virtual void  OMsetFrequency(long lFrequency)
		{
			if (lFrequency <= 0)
			{
				throw OMErrors.OMcreate(6, this, "OMsetFrequency");
			}
			PRO_lFrequency = lFrequency;
		}
		
		/// <summary> Device Accessor</summary>
		public override OMDevice OMgetDevice()
		{
			return PRO_oDevice;
		}
		
		/// <seealso cref="OMDeviceInfo.OMclear()">
		/// </seealso>
		public override void  OMclear()
		{
			OMsetDevice(null);
			base.OMclear();
		}
	}
}
