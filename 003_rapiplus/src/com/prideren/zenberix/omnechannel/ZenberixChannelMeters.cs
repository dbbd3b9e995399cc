namespace com.prideren.zenberix.omnechannel
{

	using OMAddress = com.prideren.zenberix.om.OMAddress;
	using OMStreamMeters = com.prideren.zenberix.om.OMStreamMeters;

	/// <summary>
	/// This class is the management class for  Channel. A Channel Agent will
	/// generally have instances of this specific class handed to it using an ZenberixChannelAgentMgmt
	/// class instance. This class extends its superclass to add the messages processed tracking.
	/// </summary>
	internal class ZenberixChannelMeters : OMStreamMeters
	{

		/// <summary>
		/// These counters add to the byte, socket and size meters kept by OMStreamMeters.
		/// </summary>
		protected internal long PRO_lMsgsRcvd; // number of messages received
		protected internal long PRO_lRqsRcvd; // number of requests received
		protected internal long PRO_lImplicitRqsRcvd; // number of implicit requests received
		protected internal long PRO_lRpsRcvd; // number of responses received
		protected internal long PRO_lElseRcvd; // number of else messages received
		protected internal long PRO_lEmptyRcvd; // number of empty response messages received
		protected internal long PRO_lLargestMsgRcvd; // largest message size, in bytes, received
		protected internal long PRO_lMsgsSent; // number of messages sent
		protected internal long PRO_lRpsSent; // number of responses sent
		protected internal long PRO_lRqsSent; // number of requests sent
		protected internal long PRO_lImplicitRqsSent; // number of implicit requests sent
		protected internal long PRO_lElseSent; // number of else messages sent
		protected internal long PRO_lEmptySent; // number of empty response messages sent
		protected internal long PRO_lLargestMsgSent; // largest message size, in bytes, sent

		/// <summary>
		/// Generic constructor that zeros all values.
		/// </summary>
		public ZenberixChannelMeters()
		{
			// The base class meters are left to the implicit base constructor.
			PRO_lMsgsRcvd = 0L;
			PRO_lRqsRcvd = 0L;
			PRO_lImplicitRqsRcvd = 0L;
			PRO_lRpsRcvd = 0L;
			PRO_lElseRcvd = 0L;
			PRO_lEmptyRcvd = 0L;
			PRO_lLargestMsgRcvd = 0L;
			PRO_lMsgsSent = 0L;
			PRO_lRqsSent = 0L;
			PRO_lImplicitRqsSent = 0L;
			PRO_lRpsSent = 0L;
			PRO_lElseSent = 0L;
			PRO_lEmptySent = 0L;
			PRO_lLargestMsgSent = 0L;
		}

		/// <summary>
		/// Generate another instance of the meter class, instance cloned off of the
		/// provided oMeters arguments.
		/// </summary>
		/// <param name="oMeters">  the meters object to clone </param>
		public ZenberixChannelMeters(ZenberixChannelMeters oMeters)
		{
			// C# runs the base parameterless constructor first, so every base field set below
			// overwrites that default.
			PRO_lResetCount = oMeters.OMgetResetCount();

			// internal to byte counting
			PRO_lBytesRecv = oMeters.OMgetBytesRecv();
			PRO_lBytesSent = oMeters.OMgetBytesSent();

			// internal to socket ops counting
			PRO_lLogicalReads = oMeters.OMgetLogicalReads();
			PRO_lPhysicalReads = oMeters.OMgetPhysicalReads();
			PRO_lLogicalWrites = oMeters.OMgetLogicalWrites();
			PRO_lPhysicalWrites = oMeters.OMgetPhysicalWrites();

			// interesting size tracker items
			PRO_lLargestLogicalRcvd = oMeters.OMgetLargestLogicalRcvd();
			PRO_lLargestPhysicalRcvd = oMeters.OMgetLargestPhysicalRcvd();
			PRO_lLargestLogicalSent = oMeters.OMgetLargestLogicalSent();
			PRO_lLargestPhysicalSent = oMeters.OMgetLargestPhysicalSent();

			// when the last read/write happened
			PRO_lLastReadTime = oMeters.OMgetLastReadTime();
			PRO_lLastWriteTime = oMeters.OMgetLastWriteTime();

			// our various times
			PRO_oCreationTime = new System.DateTime(oMeters.OMgetCreationTime().Ticks);
			PRO_oResetTime = new System.DateTime(oMeters.OMgetResetTime().Ticks);

			// our two OMAddress objects, which detail the communication partners
			// involved in the channel
			if (oMeters.OMgetLocalAddress() != null)
			{
				PRO_oLocalAddress = new OMAddress((OMAddress) oMeters.OMgetLocalAddress());
			}
			if (oMeters.OMgetPeerAddress() != null)
			{
				PRO_oPeerAddress = new OMAddress((OMAddress) oMeters.OMgetPeerAddress());
			}

			// now get the protocol stuff
			PRO_lMsgsRcvd = oMeters.getMsgsRcvd();
			PRO_lRqsRcvd = oMeters.getRqsRcvd();
			PRO_lImplicitRqsRcvd = oMeters.getImplicitRqsRcvd();
			PRO_lRpsRcvd = oMeters.getRpsRcvd();
			PRO_lElseRcvd = oMeters.getElseRcvd();
			PRO_lEmptyRcvd = oMeters.getEmptyRcvd();
			PRO_lLargestMsgRcvd = oMeters.getLargestMsgRcvd();
			PRO_lMsgsSent = oMeters.getMsgsSent();
			PRO_lRqsSent = oMeters.getRqsSent();
			PRO_lImplicitRqsSent = oMeters.getImplicitRqsSent();
			PRO_lRpsSent = oMeters.getRpsSent();
			PRO_lElseSent = oMeters.getElseSent();
			PRO_lEmptySent = oMeters.getEmptySent();
			PRO_lLargestMsgSent = oMeters.getLargestMsgSent();
		}

		/// <summary>
		/// Method to take the counts of another Meters metrics object and add
		/// the counts of the provided oMeters metric object to this metrcics object.
		/// </summary>
		/// <param name="oMeters">  the ZenberixChannelMeters object whose counts we accumulate </param>
		public virtual void accumulate(ZenberixChannelMeters oMeters)
		{
			// Reset counts are summed like the other counters, so the total counts resets across
			// all merged meters.
			PRO_lResetCount += oMeters.OMgetResetCount();

			// internal to byte counting
			PRO_lBytesRecv += oMeters.OMgetBytesRecv();
			PRO_lBytesSent += oMeters.OMgetBytesSent();

			// internal to socket ops counting
			PRO_lLogicalReads += oMeters.OMgetLogicalReads();
			PRO_lPhysicalReads += oMeters.OMgetPhysicalReads();
			PRO_lLogicalWrites += oMeters.OMgetLogicalWrites();
			PRO_lPhysicalWrites += oMeters.OMgetPhysicalWrites();

			// now the protocol stuff
			PRO_lMsgsRcvd += oMeters.getMsgsRcvd();
			PRO_lRqsRcvd += oMeters.getRqsRcvd();
			PRO_lImplicitRqsRcvd += oMeters.getImplicitRqsRcvd();
			PRO_lRpsRcvd += oMeters.getRpsRcvd();
			PRO_lElseRcvd += oMeters.getElseRcvd();
			PRO_lEmptyRcvd += oMeters.getEmptyRcvd();
			PRO_lMsgsSent += oMeters.getMsgsSent();
			PRO_lRqsSent += oMeters.getRqsSent();
			PRO_lImplicitRqsSent += oMeters.getImplicitRqsSent();
			PRO_lRpsSent += oMeters.getRpsSent();
			PRO_lElseSent += oMeters.getElseSent();
			PRO_lEmptySent += oMeters.getEmptySent();

			// interesting size tracker items
			if (PRO_lLargestLogicalRcvd < oMeters.OMgetLargestLogicalRcvd())
			{
				PRO_lLargestLogicalRcvd = oMeters.OMgetLargestLogicalRcvd();
			}
			if (PRO_lLargestPhysicalRcvd < oMeters.OMgetLargestPhysicalRcvd())
			{
				PRO_lLargestPhysicalRcvd = oMeters.OMgetLargestPhysicalRcvd();
			}
			if (PRO_lLargestLogicalSent < oMeters.OMgetLargestLogicalSent())
			{
				PRO_lLargestLogicalSent = oMeters.OMgetLargestLogicalSent();
			}
			if (PRO_lLargestPhysicalSent < oMeters.OMgetLargestPhysicalSent())
			{
				PRO_lLargestPhysicalSent = oMeters.OMgetLargestPhysicalSent();
			}
			if (PRO_lLargestMsgRcvd < oMeters.getLargestMsgRcvd())
			{
				PRO_lLargestMsgRcvd = oMeters.getLargestMsgRcvd();
			}
			if (PRO_lLargestMsgSent < oMeters.getLargestMsgSent())
			{
				PRO_lLargestMsgSent = oMeters.getLargestMsgSent();
			}
		}

		/// <summary>
		/// Get the number of messages received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getMsgsRcvd()
		{
			// Reads the field with no lock.
			return PRO_lMsgsRcvd;
		}

		/// <summary>
		/// Increment by one the number of messages received. Thread-unsafe.
		/// </summary>
		public virtual void incMsgsRcvd()
		{
			// ++ on a long is a read, add and write. Concurrent callers can lose increments, so
			// callers must serialize updates.
			PRO_lMsgsRcvd++;
		}

		/// <summary>
		/// Get the number of requests received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getRqsRcvd()
		{
			return PRO_lRqsRcvd;
		}

		/// <summary>
		/// Increment by one the number of requests received. Thread-unsafe.
		/// </summary>
		public virtual void incRqsRcvd()
		{
			PRO_lRqsRcvd++;
		}

		/// <summary>
		/// Get the number of implicit requests received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getImplicitRqsRcvd()
		{
			return PRO_lImplicitRqsRcvd;
		}

		/// <summary>
		/// Increment by one the number of implicit requests received. Thread-unsafe.
		/// </summary>
		public virtual void incImplicitRqsRcvd()
		{
			PRO_lImplicitRqsRcvd++;
		}

		/// <summary>
		/// Get the number of responses received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getRpsRcvd()
		{
			return PRO_lRpsRcvd;
		}

		/// <summary>
		/// Increment by one the number of responses received. Thread-unsafe.
		/// </summary>
		public virtual void incRpsRcvd()
		{
			PRO_lRpsRcvd++;
		}

		/// <summary>
		/// Get the number of else messages received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getElseRcvd()
		{
			return PRO_lElseRcvd;
		}

		/// <summary>
		/// Increment by one the number of else messages received. Thread-unsafe.
		/// </summary>
		public virtual void incElseRcvd()
		{
			PRO_lElseRcvd++;
		}

		/// <summary>
		/// Get the size of the largest message received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getLargestMsgRcvd()
		{
			return PRO_lLargestMsgRcvd;
		}

		/// <summary>
		/// Set the new largest received message size. Thread-unsafe.
		/// </summary>
		/// <param name="lLargest">  the new largest value seen </param>
		public virtual void setLargestMsgRcvd(long lLargest)
		{
			// Overwrites the value unconditionally, so a smaller value passed here replaces a
			// larger one. Callers must compare first.
			PRO_lLargestMsgRcvd = lLargest;
		}

		/// <summary>
		/// Get the number of messages sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getMsgsSent()
		{
			return PRO_lMsgsSent;
		}

		/// <summary>
		/// Increment by one the number of messages sent. Thread-unsafe.
		/// </summary>
		public virtual void incMsgsSent()
		{
			PRO_lMsgsSent++;
		}

		/// <summary>
		/// Get the number of requests sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getRqsSent()
		{
			return PRO_lRqsSent;
		}

		/// <summary>
		/// Increment by one the number of requests sent. Thread-unsafe.
		/// </summary>
		public virtual void incRqsSent()
		{
			PRO_lRqsSent++;
		}

		/// <summary>
		/// Get the number of implicit requests sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getImplicitRqsSent()
		{
			return PRO_lImplicitRqsSent;
		}

		/// <summary>
		/// Increment by one the number of implicit requests sent. Thread-unsafe.
		/// </summary>
		public virtual void incImplicitRqsSent()
		{
			PRO_lImplicitRqsSent++;
		}

		/// <summary>
		/// Get the number of responses sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getRpsSent()
		{
			return PRO_lRpsSent;
		}

		/// <summary>
		/// Increment by one the number of responses sent. Thread-unsafe.
		/// </summary>
		public virtual void incRpsSent()
		{
			PRO_lRpsSent++;
		}

		/// <summary>
		/// Get the number of else messages sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getElseSent()
		{
			return PRO_lElseSent;
		}

		/// <summary>
		/// Increment by one the number of else messages sent. Thread-unsafe.
		/// </summary>
		public virtual void incElseSent()
		{
			PRO_lElseSent++;
		}

		/// <summary>
		/// Get the number of responses with no fields received. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getEmptyRcvd()
		{
			return PRO_lEmptyRcvd;
		}

		/// <summary>
		/// Increment by one the number of Empty messages received. Thread-unsafe.
		/// </summary>
		public virtual void incEmptyRcvd()
		{
			PRO_lEmptyRcvd++;
		}

		/// <summary>
		/// Get the number of responses with no fields sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getEmptySent()
		{
			return PRO_lEmptySent;
		}

		/// <summary>
		/// Increment by one the number of Empty messages sent. Thread-unsafe.
		/// </summary>
		public virtual void incEmptySent()
		{
			PRO_lEmptySent++;
		}

		/// <summary>
		/// Get the size of the largest message sent. Thread-safe.
		/// </summary>
		/// <returns> the current value </returns>
		public virtual long getLargestMsgSent()
		{
			return PRO_lLargestMsgSent;
		}

		/// <summary>
		/// Set the new largest sent message size. Thread-unsafe.
		/// </summary>
		/// <param name="lLargest">  the new largest value seen </param>
		public virtual void setLargestMsgSent(long lLargest)
		{
			// Same rule as setLargestMsgRcvd: the caller compares before setting.
			PRO_lLargestMsgSent = lLargest;
		}

		/// <summary>
		/// Method to reset all our tracked ZenberixChannelMeters.
		/// </summary>
		public virtual void reset()
		{
			// This list must match the fields zeroed in the parameterless constructor. A counter
			// missed here survives a reset.
			PRO_lMsgsRcvd = 0L;
			PRO_lRqsRcvd = 0L;
			PRO_lImplicitRqsRcvd = 0L;
			PRO_lRpsRcvd = 0L;
			PRO_lElseRcvd = 0L;
			PRO_lEmptyRcvd = 0L;
			PRO_lLargestMsgRcvd = 0L;
			PRO_lMsgsSent = 0L;
			PRO_lRqsSent = 0L;
			PRO_lImplicitRqsSent = 0L;
			PRO_lRpsSent = 0L;
			PRO_lElseSent = 0L;
			PRO_lEmptySent = 0L;
			PRO_lLargestMsgSent = 0L;

			// now propagate the reset up to the base class meters
			base.OMreset();
		}
	}
}
