namespace com.prideren.zenberix.om
{
    /// <summary>
    /// This class represents a QueueDevice's information/configuration.  Not meant to be
    /// instantiated by users.
    /// </summary>
    /// <seealso cref= OMQueueDevice </seealso>
    internal class OMQueueDeviceInfo : OMDeviceInfo
    {

        /// <summary>
        /// OMQueueDevice associated with this QueueDeviceInfo </summary>
        protected internal OMQueueDevice PRO_oDevice;

        /// <summary>
        /// constructor for OMQueueDeviceInfo workhorse constructor that is called by
        /// all other overloaded constructors. </summary>
        /// <param name="sDeviceName"> device name </param>
        /// <param name="sRelatedDevice"> related device name </param>
        /// <param name="oCallback"> OMStreamCallback </param>
        /// <param name="oFinishOpen"> OMOpenCloseCallback to execute when finishing open </param>
        /// <param name="oStartClose"> OMOpenCloseCallback to execute when starting close </param>
        /// <param name="oContext"> User supplied context Object (for circular referencing) </param>
        /// <param name="oController"> OMNotifier </param>
        protected internal OMQueueDeviceInfo(string sDeviceName, string sRelatedDevice, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, object oContext, OMNotifier oController) : base(sDeviceName, null, sRelatedDevice, null, OMTags.QUEUE_DEVICE, oCallback, oFinishOpen, oStartClose, oContext, oController)
        {
        }

        /// <summary>
        /// default constructor for OMQueueDeviceInfo
        /// (with OMNotifier undefined) </summary>
        /// <param name="sDeviceName"> device name </param>
        /// <param name="sRelatedDevice"> related device name </param>
        /// <param name="oCallback"> OMStreamCallback </param>
        /// <param name="oFinishOpen"> OMOpenCloseCallback to execute when finishing open </param>
        /// <param name="oStartClose"> OMOpenCloseCallback to execute when starting close </param>
        /// <param name="oContext"> User supplied context Object (for circular referencing) </param>
        protected internal OMQueueDeviceInfo(string sDeviceName, string sRelatedDevice, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, object oContext) : base(sDeviceName, null, sRelatedDevice, null, OMTags.QUEUE_DEVICE, oCallback, oFinishOpen, oStartClose, oContext, null)
        {
        }

        /// <summary>
        /// sets the associated device to the given OMQueueDevice </summary>
        /// <param name="oDevice"> OMQueueDevice to be set </param>
        public virtual void OMsetDevice(OMQueueDevice oDevice)
        {
            // Only the reference is stored. Passing null detaches the device, which OMclear relies
            // on.
            PRO_oDevice = oDevice;
        }

        /// <summary>
        /// gets the associated device. </summary>
        /// <returns> OMQueueDevice
        /// @overridden=getDevice, OMDeviceInfo </returns>
        public override OMDevice OMgetDevice()
        {
            // Returns null until OMsetDevice is called, and again after OMclear.
            return PRO_oDevice;
        }

        /// <summary>
        /// gets the queue meter. </summary>
        /// <returns> OMQueueMeters </returns>
        public virtual OMQueueMeters OMgetQueueMeters()
        {
            // With no device attached there are no meters to report, so callers must handle a null
            // result.
            if (PRO_oDevice != null)
            {
                // The cast assumes the device's meters are OMQueueMeters. Any other meter type
                // throws InvalidCastException here.
                return (OMQueueMeters)PRO_oDevice.OMgetDeviceMeters();
            }
            return null;
        }

        /// <summary>
        /// clears this object.
        /// @overridden=clear, OMDeviceInfo
        /// </summary>

        public override void OMclear()
        {
            // The device reference lives in this class rather than the base, so it is dropped here
            // before base.OMclear clears the inherited state.
            OMsetDevice(null);
            base.OMclear();
        }
    }
}
