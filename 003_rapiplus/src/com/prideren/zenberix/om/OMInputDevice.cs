namespace com.prideren.zenberix.om
{
	using System;
	using System.Threading;
	
	/// <summary>generic class of devices to represent some type of input capability for an
	/// ZENBERIX itemized processing capability
	/// 
	/// </summary>
	internal class OMInputDevice:OMDevice
	{
		/// <summary>only process one message at a time, wait for message to complete before proceed </summary>
		
		protected internal OMStream
			PRO_oStream;
		/// <summary>
		/// Holds the one message in flight between OMrun calls; null means none is pending.
		/// </summary>
		protected internal OMMessage
			PRO_oMsg;
		
		/// <summary>should this input device use a dedicated thread for its processing, no other
		/// input device will be allowed to share this thread. otherwise -- it IS.
		/// 
		/// </summary>
		protected internal bool
			PRO_bCoupled;
		
		/// <summary>the basic constructor for a new device descriptor instance
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the name to refer to his device with
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the callback for this devices interactions
		/// 
		/// </summary>
		/// <param name="">oContext
		/// </param>
		/// <summary>        the user specified context for these device interactions
		/// 
		/// </summary>
		/// <param name="">oStatus
		/// </param>
		/// <summary>        the wrapping status specifier for this device - specifies on/off state
		/// 
		/// </summary>
		/// <param name="">oStream
		/// </param>
		/// <summary>        the physical characteristics wrapper for this device
		/// 
		/// </summary>
		/// <param name="">oController
		/// </param>
		/// <summary>        a pointer to the super object that is controlling all of the communications
		/// interfaces for the processing participant
		/// 
		/// </summary>
		/// <param name="">oDeviceInfo
		/// </param>
		/// <summary>        a shared data structure reporting state of all interface dependencies for
		/// the processing participant
		/// 
		/// </summary>
		/// <param name="">oLock
		/// </param>
		/// <summary>        a synchronization rendezvous - in this case - to communicate closing of
		/// this device to an awaiting counterpart (commonly an output stream). This
		/// is necessary because output and input stream pairs may share the same thread
		/// to perform suspending/blocking IO.
		/// 
		/// </summary>
		/// <param name="">iPriority
		/// </param>
		/// <summary>        the running priority of this thread
		/// 
		/// </summary>
		/// <param name="">bCoupled
		/// </param>
		/// <summary>        ignored at the moment
		/// </summary>
		protected internal OMInputDevice(String sName, OMStreamCallback oCallback, Object oContext, OMStatus oStatus, OMStream oStream, OMNotifier oController, OMDeviceInfo oDeviceInfo, OMRendezvous oLock, ThreadPriority iPriority, bool bCoupled, bool bLockClose):base(sName, (OMCallback) oCallback, oContext, oStatus, oController, oDeviceInfo, oLock, bLockClose)
		{
			initInputDevice(sName, oStream, bCoupled, iPriority);
		}
		
		/// <summary>the basic constructor for a new device descriptor instance<BR>
		/// Note: all callbacks will get run on a default 'normal' priority thread
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the name to refer to his device with
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the callback for this devices interactions
		/// 
		/// </summary>
		/// <param name="">oContext
		/// </param>
		/// <summary>        the user specified context for these device interactions
		/// 
		/// </summary>
		/// <param name="">oStatus
		/// </param>
		/// <summary>        the wrapping status specifier for this device - specifies on/off state
		/// 
		/// </summary>
		/// <param name="">oStream
		/// </param>
		/// <summary>        the physical characteristics wrapper for this device
		/// 
		/// </summary>
		/// <param name="">oController
		/// </param>
		/// <summary>        a pointer to the super object that is controlling all of the communications
		/// interfaces for the processing participant
		/// 
		/// </summary>
		/// <param name="">oDeviceInfo
		/// </param>
		/// <summary>        a shared data structure reporting state of all interface dependencies for
		/// the processing participant
		/// 
		/// </summary>
		/// <param name="">oLock
		/// </param>
		/// <summary>        a synchronization rendezvous - in this case - to communicate closing of
		/// this device to an awaiting counterpart (commonly an output stream). This
		/// is necessary because output and input stream pairs may share the same thread
		/// to perform suspending/blocking IO.
		/// 
		/// </summary>
		/// <param name="">bCoupled
		/// </param>
		/// <summary>        ignored at the moment
		/// </summary>
		protected internal OMInputDevice(String sName, OMStreamCallback oCallback, Object oContext, OMStatus oStatus, OMStream oStream, OMNotifier oController, OMDeviceInfo oDeviceInfo, OMRendezvous oLock, bool bCoupled, bool bLockClose):base(sName, (OMCallback) oCallback, oContext, oStatus, oController, oDeviceInfo, oLock, bLockClose)
		{
			// Same as the other constructor, but the thread runs at OMTags.DEFAULT_PRIORITY.
			initInputDevice(sName, oStream, bCoupled, OMTags.DEFAULT_PRIORITY);
		}
		
		protected internal virtual void  initInputDevice(String sName, OMStream oStream, bool bCoupled, ThreadPriority iPriority)
		{
			// The stream must be set before the thread starts, because OMrun reads PRO_oStream on
			// that thread.
			setStream(oStream);
			PRO_bCoupled = bCoupled;
			// The thread is created and started during construction, after the base constructor
			// has run.
			PRO_oThread = new Thread(new ThreadStart(Run));
			// For example, a device named "com1" gets a thread named "com1:input".
			sName += ":input";
			PRO_oThread.Name = sName;
			OMMisc.OMaddToProcGroup(PRO_oThread);
			// Name, priority and background flag are all set before Start, so the thread never
			// runs with default settings. As a background thread it does not keep the process
			// alive.
			PRO_oThread.Priority = iPriority;
			PRO_oThread.IsBackground = true;
			PRO_oThread.Start();
		}
		
		
		/// <summary>returns a handle to the encapsulated stream object. This is generally used to sync with
		/// the output half of this streams pair
		/// 
		/// </summary>
		/// <returns> the stream object associated with this device
		/// </returns>
		public virtual OMStream OMgetStream()
		{
			return PRO_oStream;
		}
		
		/// <summary>returns the current traffic meters for this device</summary>
		public virtual OMStreamMeters OMgetStreamMeters()
		{
			return PRO_oStream.OMgetMeters();
		}
		
		/// <summary>returns the current traffic meters for this device over its lifetime</summary>
		public virtual OMStreamMeters OMgetLifeTimeMeters()
		{
			return PRO_oStream.OMgetLifeTimeMeters();
		}
		
		/// <summary>resets the meters for the associated stream</summary>
		public virtual void  OMresetStreamMeters()
		{
			PRO_oStream.OMresetMeters();
		}
		/// <summary>return the buffer that is contained within the input device's stream </summary>
		public virtual OMByteBuffer OMgetBuffer()
		{
			return PRO_oStream.OMgetRawBuffer();
		}
		
		/// <summary>***********************************************************<BR>
		/// ***************** PROTECTED METHODS *********************<BR>
		/// ***********************************************************<BR>
		/// sets the device's encapsulated stream-wrapper apropriately
		/// 
		/// </summary>
		/// <param name="">oStream
		/// </param>
		/// <summary>        the stream to put the device on top of</summary>
		protected internal virtual void  setStream(OMStream oStream)
		{
			// A null stream is rejected with error 11, so PRO_oStream is non-null once the device
			// is constructed. The meter and buffer accessors rely on that.
			if (oStream == null)
			{
				throw OMErrors.OMcreate(11, this, "setStream");
			}
			PRO_oStream = oStream;
		}
		
		/// <summary>implementation of the doOpen abstract method in the mother class <BR>
		/// Notes: this publishes the input status in the device info
		/// </summary>
		protected override void  doOpen()
		{
			OMDeviceInfo oDvInfo = null;
			
			// The device info may be null. When present, it is cast to OMIODeviceInfo, so any
			// other kind fails with InvalidCastException.
			if ((oDvInfo = OMgetDeviceInfo()) != null)
			{
				((OMIODeviceInfo) oDvInfo).OMsetInputStatus(OMgetStatus());
			}
		}
		
		/// <summary>implementation of doSignal() interface method in the mother class <BR>
		/// Notes: this method is used to signal the output half of the::
		/// stream pair
		/// </summary>
		protected override void  doSignal()
		{
			if (PRO_oLock != null)
			{
				// A coupled device gets an extra signal before the general notification below,
				// which is sent whether coupled or not.
				if (PRO_bCoupled)
				{
					PRO_oLock.OMsignal(1, 0, false);
				}
				// notify the other half of the stream pair, the output stream if necessary
				PRO_oLock.OMsignal(0, 1, true);
			}
		}
		
		/// <summary>implementation of the doClose abstract method in the mother class <BR>
		/// Notes: the encapsulated input stream is only closed when the device is not coupled
		/// </summary>
		protected override void doClose()
		{
			OMDeviceInfo oDvInfo = null;

			// Passing null clears the published input status.
			if ((oDvInfo = OMgetDeviceInfo()) != null)
			{
				((OMIODeviceInfo)oDvInfo).OMsetInputStatus(null);
			}

			// The status is re-enabled when it is off, so doClose never leaves the status
			// disabled.
			if (!PRO_oStatus.OMisEnabled())
			{
				enable();
			}

			// A coupled device leaves the stream open, so only an uncoupled device closes its
			// input side.
			if (!PRO_bCoupled)
			{
				PRO_oStream.OMcloseInputStream();
			}
		}
		
		/// <summary>
		/// This records the hash code of the calling thread as the input handler, so it must be
		/// called on the handling thread itself.
		/// </summary>
		protected internal override void  setHandler(OMDeviceInfo oDvInfo)
		{
			((OMIODeviceInfo) oDvInfo).OMsetInputHandler(Thread.CurrentThread.GetHashCode());
		}
		
		protected internal override bool checkHandler(OMDeviceInfo oDvInfo)
		{
			return ((OMIODeviceInfo) oDvInfo).OMisInputHandler();
		}
		
		/// <summary>***********************************************************<BR>
		/// ************** INTERFACE IMPLEMENTATION METHODS *********<BR>
		/// ***********************************************************<BR>
		/// main execution method for the input device class <BR>
		/// Note: this method, once in contact with user code, may be in an infinite
		/// loop to continously wait for available data...<BR>
		/// This is the method that gets executed asynchronously by the
		/// device thread. When this thread starts running - after
		/// the user invokes OMdeliver() on this object - this the method where
		/// the thread will start running...The method will loop and execute IO
		/// on a respective OMCallback method instance until the OMclose method
		/// is called from elsewhere in the program<BR>
		/// </summary>
		public override void  OMrun()
		{
			// A message is fetched only when none is pending. If the device is disabled below, the
			// fetched message stays in PRO_oMsg and is delivered on a later call.
			if (PRO_oMsg == null)
			{
				PRO_oMsg = PRO_oStream.OMgetMessage();
			}
			
			if (!PRO_bEnabled)
			{
				return ;
			}
			
			if (PRO_oMsg != null)
			{
				OMStreamCallback oCallback = (OMStreamCallback)OMgetCallback();
				
				// prepare to wait for more data
				try
				{
					oCallback.OMcall(OMgetDeviceName(), PRO_oMsg, OMgetContext());
					// The return still runs the finally block, so a normal return also clears the
					// pending message.
					return ;
				}
				catch (OMException omEx)
				{
					// Callback failures are logged only while PRO_bOkToRun is set; otherwise they
					// are swallowed without a trace.
					if (PRO_bOkToRun)
					{
						OMMisc.OMlog(this + "(" + OMgetDeviceName() + ") : " + omEx);
					}
				}
				catch (SystemException rte)
				{
					if (PRO_bOkToRun)
					{
						OMMisc.OMlog(this + "(" + OMgetDeviceName() + ") RuntimeException : " + rte);
					}
				}
				finally
				{
					// The message is dropped here even when the callback threw, so a failed
					// message is never retried. The next OMrun call fetches a new one from the
					// stream.
					PRO_oMsg = null;
				}
			}
			else
			{
				// A null message from the stream is treated as an error (code 1001) rather than an
				// idle pass.
				throw OMErrors.OMcreate(1001, this, "OMrun");
			}
		}
	}
}
