namespace com.prideren.zenberix.om
{
    /// <summary>
    /// OMQueueMeters is a class that stores the meter data of the QueueDevice.
    /// The values stored in this instance are information such as number of
    /// messages queued.  This class also tracks the
    /// total number of bytes that has been queued.
    /// </summary>
    /// <seealso cref= OMQueueDevice
    /// @overrides OMMeters </seealso>
    internal class OMQueueMeters : OMDeviceMeters
    {

        /// <summary>
        /// number of messages queued to this QueueDevice. </summary>
        private long PRI_lQueued;

        /// <summary>
        /// number of messages consumed by this QueueDevice.
        /// </summary>
        private long PRI_lConsumed;

        /// <summary>
        /// number of bytes consumed by this QueueDevice. </summary>
        private long PRI_lBytesConsumed;

        /// <summary>
        /// number of bytes queued to this device. </summary>
        private long PRI_lBytesQueued;

        /// <summary>
        /// Workhorse constructor, sets all values to zero.
        /// </summary>

        public OMQueueMeters()
        {
            // All four counters start at zero, and OMreset restores this same state.
            PRI_lQueued = 0;
            PRI_lConsumed = 0;
            PRI_lBytesConsumed = 0;
            PRI_lBytesQueued = 0;
        }

        /// <summary>
        /// increment number of messages queued.
        /// </summary>
        public virtual void OMincQueued()
        {
            // No locking is done on any counter here, so concurrent callers must serialize access
            // themselves.
            PRI_lQueued += 1;
        }

        /// <summary>
        /// increment the number of bytes queued.
        /// </summary>
        /// <param name="lBytes"> number of bytes to increment </param>
        public virtual void OMincBytesQueued(long lBytes)
        {
            // lBytes is not checked. A negative value lowers the total, and a sum past
            // long.MaxValue wraps unless overflow checking is enabled.
            PRI_lBytesQueued += lBytes;
        }

        /// <summary>
        /// increment the number of messages consumed.
        /// </summary>
        /// <returns> void </returns>
        public virtual void OMincConsumed()
        {
            PRI_lConsumed += 1;
        }

        /// <summary>
        /// increment the number of bytes consumed.
        /// </summary>
        /// <param name="lBytes"> number of bytes consumed </param>
        public virtual void OMincBytesConsumed(long lBytes)
        {
            PRI_lBytesConsumed += lBytes;
        }

        /// <summary>
        /// get and return number of messages queued.
        /// </summary>
        /// <returns> long </returns>
        public virtual long OMgetQueued()
        {
            return PRI_lQueued;
        }

        /// <summary>
        /// get and return the number of bytes queued.
        /// </summary>
        /// <returns> long </returns>
        public virtual long OMgetBytesQueued()
        {
            return PRI_lBytesQueued;
        }

        /// <summary>
        /// get and return number of messages consumed.
        /// </summary>
        /// <returns> long </returns>
        public virtual long OMgetConsumed()
        {
            return PRI_lConsumed;
        }

        /// <summary>
        /// get and return number of bytes consumed.
        /// </summary>
        /// <returns> long </returns>
        public virtual long OMgetBytesConsumed()
        {
            return PRI_lBytesConsumed;
        }

        /// <summary>
        /// decrement the number of messages queued.
        /// </summary>
        public void OMdecQueued()
        {
            // Nothing stops this from going below zero, so each call must pair with an earlier
            // OMincQueued.
            PRI_lQueued -= 1;
        }

        /// <summary>
        /// decrement the number of bytes queued.
        /// </summary>
        /// <param name="lBytes"> number of bytes queued </param>
        public void OMdecBytesQueued(long lBytes)
        {
            // Works like OMdecQueued but for bytes. For example, queuing 100 and 40 bytes and then
            // removing 100 leaves 40.
            PRI_lBytesQueued -= lBytes;
        }

        /// <summary>
        /// re-initialize all values to zero.
        /// @overridden=reset, OMMeters
        /// </summary>

        public override void OMreset()
        {
            PRI_lQueued = 0;
            PRI_lConsumed = 0;
            PRI_lBytesQueued = 0;
            PRI_lBytesConsumed = 0;
            // The base meters are reset after these counters, so one call clears both levels.
            base.OMreset();
        }
    }
}
