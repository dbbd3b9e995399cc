using System;
using System.Net.Sockets;
namespace com.prideren.zenberix.om
{
        /// <summary>
        /// This is a metercache for OMStream accounting
        /// </summary>
        internal class OMStreamMeters : OMMeters
	{
                
                //==========
       		protected internal OMAddress PRO_oLocalAddress;  // local address, multicast address or node id
       		protected internal OMAddress PRO_oPeerAddress;   // peer address, hip address or node id

                //==========
        	protected internal long      PRO_lBytesRecv;     // total bytes received from stream
        	protected internal long	     PRO_lBytesSent;     // total bytes sent to stream

        	// The logical reads are the number of calls threads execute to get data
                // physical reads are the number of times a node acquires data from its stream  
        	protected internal long      PRO_lLogicalReads;  // number of logical reads
       		protected internal long      PRO_lPhysicalReads; // number of physical reads

        	// The logical writes are the number of calls threads execute to send data
        	// physical writes are the number of times a node writes data to its stream
                // if the logical writes > physical writes than the writes are being queued
        	protected internal long      PRO_lLogicalWrites; // number of logical writes
        	protected internal long      PRO_lPhysicalWrites; // number of physical writes

        	protected internal long      PRO_lLargestPhysicalRcvd; // largest physical buffer 
        	protected internal long      PRO_lLargestLogicalRcvd; // largest logical buffer 
        	protected internal long      PRO_lLargestPhysicalSent; // largest physical buffer 
        	protected internal long      PRO_lLargestLogicalSent; // largest logical buffer 

        	protected internal long      PRO_lLastReadTime;  // set to current time during physical read
        	protected internal long      PRO_lLastWriteTime; // set to current time during physical write        

            //----------
        	public OMStreamMeters() : base()
        	{
            	   PRO_lBytesRecv = 0;
            	   PRO_lBytesSent = 0;
            	   PRO_lLogicalReads = 0;
            	   PRO_lPhysicalReads = 0; 
            	   PRO_lLogicalWrites = 0;
            	   PRO_lPhysicalWrites = 0;
            	   PRO_lLargestLogicalRcvd = 0;
            	   PRO_lLargestPhysicalRcvd = 0;
            	   PRO_lLargestLogicalSent = 0;
            	   PRO_lLargestPhysicalSent = 0;
            	   PRO_lLastReadTime = 0;
            	   PRO_lLastWriteTime = 0;
            	   // Both addresses stay null until the setters are called, so callers of the
            	   // getters must handle null.
            	   PRO_oLocalAddress = null;
            	   PRO_oPeerAddress = null;
        	}

			/// <summary>
			/// Copy Constructor
			/// </summary>
			/// <param name="oMeters">The meters to copy</param>
        	public OMStreamMeters(OMStreamMeters oMeters) : base()
        	{
		    // This makes a snapshot: later updates to oMeters do not reach the copy. Each non-null
		    // address is passed to a new OMAddress rather than shared, and a null address stays
		    // null.
		    PRO_lResetCount = oMeters.OMgetResetCount();
          	    PRO_lBytesRecv  = oMeters.OMgetBytesRecv();
          	    PRO_lBytesSent  = oMeters.OMgetBytesSent();
          	    PRO_lLogicalReads  = oMeters.OMgetLogicalReads();
          	    PRO_lPhysicalReads  = oMeters.OMgetPhysicalReads();
          	    PRO_lLogicalWrites  = oMeters.OMgetLogicalWrites();
          	    PRO_lPhysicalWrites  = oMeters.OMgetPhysicalWrites();
          	    PRO_lLargestLogicalRcvd = oMeters.OMgetLargestLogicalRcvd();
          	    PRO_lLargestPhysicalRcvd  = oMeters.OMgetLargestPhysicalRcvd();
          	    PRO_lLargestLogicalSent  = oMeters.OMgetLargestLogicalSent();
          	    PRO_lLargestPhysicalSent  = oMeters.OMgetLargestPhysicalSent();
          	    PRO_lLastReadTime  = oMeters.OMgetLastReadTime();
          	    PRO_lLastWriteTime  = oMeters.OMgetLastWriteTime();
          	    // Rebuilding from Ticks gives a DateTime of unspecified Kind.
          	    PRO_oCreationTime = new System.DateTime(oMeters.OMgetCreationTime().Ticks);
          	    PRO_oResetTime = new System.DateTime(oMeters.OMgetResetTime().Ticks);
          	    if (oMeters.OMgetLocalAddress() != null)
            	       PRO_oLocalAddress = new OMAddress(oMeters.OMgetLocalAddress());
          	    if (oMeters.OMgetPeerAddress() != null)
            	       PRO_oPeerAddress = new OMAddress(oMeters.OMgetPeerAddress());
        	}

                //==========
		/// <summary>
		/// Sets the Local Address
		/// </summary>
		/// <param name="oAddr">The Local OMAddress object</param>
        	public virtual void OMsetLocalAddress(OMAddress oAddr)
        	{
          	   PRO_oLocalAddress = oAddr;
        	}

		/// <summary>
		/// Sets the Peer Address
		/// </summary>
		/// <param name="oAddr">The Peer OMAddress object</param>
        	public virtual void OMsetPeerAddress(OMAddress oAddr)
        	{
          	   PRO_oPeerAddress = oAddr;
        	}

                //==========
        	public virtual OMAddress OMgetLocalAddress()
        	{
          	   return PRO_oLocalAddress;
        	}

        	public virtual OMAddress OMgetPeerAddress()
        	{
          	    return PRO_oPeerAddress;
        	}

                //==========
        	public virtual long OMgetLargestLogicalRcvd()
        	{
          	   return PRO_lLargestLogicalRcvd;
        	}

        	public virtual long OMgetLargestPhysicalRcvd()
        	{
          	   return PRO_lLargestPhysicalRcvd;
        	}

        	/// <summary>
        	/// Stores the value as given. No maximum is taken here, so callers must compare against
        	/// the current largest themselves. The same holds for the other largest-size setters.
        	/// </summary>
        	public virtual void OMsetLargestPhysicalRcvd(long lLen)
        	{
             	   PRO_lLargestPhysicalRcvd = lLen;
        	}

        	public virtual void OMsetLargestLogicalRcvd(long lLen)
        	{
             	   PRO_lLargestLogicalRcvd = lLen;
        	}

                //==========
        	public virtual long OMgetLargestLogicalSent()
        	{
          	   return PRO_lLargestLogicalSent;
        	}

        	public virtual long OMgetLargestPhysicalSent()
        	{
          	   return PRO_lLargestPhysicalSent;
        	}

        	public virtual void OMsetLargestPhysicalSent(long lLen)
        	{
             	   PRO_lLargestPhysicalSent = lLen;
        	}

        	public virtual void OMsetLargestLogicalSent(long lLen)
        	{
             	   PRO_lLargestLogicalSent = lLen;
        	}
		
                //==========
        	public virtual long OMgetBytesRecv()
        	{
          	   return PRO_lBytesRecv;
        	}

        	public virtual void OMincBytesRecv(long lBytes)
        	{
          	    // Adds the value as given. The sign is not checked, and an overflow wraps in the
          	    // default unchecked context.
          	    PRO_lBytesRecv += lBytes;
        	}

        	public virtual long OMgetBytesSent()
        	{
          	   return PRO_lBytesSent;
        	}

        	public virtual void OMincBytesSent(long lBytes)
        	{
          	    PRO_lBytesSent += lBytes;
        	}

                //==========
        	public virtual long OMgetLogicalReads()
        	{
          	   return PRO_lLogicalReads;
        	}

        	public virtual long OMgetPhysicalReads()
        	{
          	   return PRO_lPhysicalReads;
        	}

        	public virtual long OMgetLogicalWrites()
        	{
          	   return PRO_lLogicalWrites;
        	}

        	public virtual long OMgetPhysicalWrites()
        	{
          	   return PRO_lPhysicalWrites;
        	}

        	public virtual void OMincLogicalReads()
        	{
          	   // Logical counts never stamp a time. Only the physical increments update the last
          	   // read or write time.
          	   PRO_lLogicalReads++;
        	}

        	public virtual void OMincLogicalWrites()
        	{
          	   PRO_lLogicalWrites++;
        	}

        	public virtual void OMincPhysicalReads()
        	{
          	   PRO_lPhysicalReads++;
          	   // A tick is 100 ns, so removing the fixed offset and dividing by 10000 stores whole
          	   // milliseconds past that offset. For example, 25000 ticks past it stores 2. The
          	   // value is taken from local time through DateTime.Now.
          	   PRO_lLastReadTime = (DateTime.Now.Ticks - 621355968000000000)/10000;;
        	}

        	public virtual void OMincPhysicalWrites()
        	{
          	   // The ++ on a long is not atomic, so concurrent callers need their own locking to
          	   // keep counts exact.
          	   PRO_lPhysicalWrites++;
          	   PRO_lLastWriteTime = (DateTime.Now.Ticks - 621355968000000000)/10000;
        	}

                //==========
        	public virtual long OMgetLastReadTime()
        	{
          	   return PRO_lLastReadTime;
        	}

        	public virtual long OMgetLastWriteTime()
        	{
          	   return PRO_lLastWriteTime;
        	}

        	public virtual String OMgetFmtLastReadTime()
        	{
          	   // This reverses the stored form: milliseconds times 10000 plus the same offset
          	   // gives ticks again. Precision below one millisecond is gone. A time that was never
          	   // set, 0, formats as the offset moment itself.
          	   return OMMisc.OMgetFmtTime(new DateTime(PRO_lLastReadTime * 10000 + 621355968000000000), 3);;
        	}

        	public virtual String OMgetFmtLastReadDate()
        	{
          	   return OMMisc.OMgetFmtTime(new DateTime(PRO_lLastReadTime * 10000 + 621355968000000000), 1);;
        	}

        	public virtual String OMgetFmtLastWriteTime()
        	{
          	   return OMMisc.OMgetFmtTime(new DateTime(PRO_lLastWriteTime * 10000 + 621355968000000000), 3);;
        	}

        	public virtual String OMgetFmtLastWriteDate()
        	{
          	   return OMMisc.OMgetFmtTime(new DateTime(PRO_lLastWriteTime * 10000 + 621355968000000000), 1);;
        	}

                //==========
		/// <summary>
		/// Resets all the meters in this cache
		/// </summary>
        	public override void OMreset()
        	{
          	   // Clears the counters and largest sizes only. The last read and write times and
          	   // both addresses survive a reset. base.OMreset runs after the fields here are
          	   // cleared.
          	   PRO_lBytesRecv = 0;
          	   PRO_lBytesSent = 0;
          	   PRO_lLogicalReads = 0;
          	   PRO_lPhysicalReads = 0;
          	   PRO_lLogicalWrites = 0;
          	   PRO_lPhysicalWrites = 0;
          	   PRO_lLargestLogicalRcvd = 0;
          	   PRO_lLargestPhysicalRcvd = 0;
          	   PRO_lLargestLogicalSent = 0;
          	   PRO_lLargestPhysicalSent = 0;
          	   base.OMreset();
        	}
	}
}
