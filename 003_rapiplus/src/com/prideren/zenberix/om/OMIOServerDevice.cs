namespace com.prideren.zenberix.om
{
	using System;
	using Thread = System.Threading.Thread;
	
	/// <summary>
	/// This calss is a container for OMInputDevices and OMOutputDevices
	/// </summary>
	internal class OMIOServerDevice:OMIODevice
	{
		/// <summary>
		/// Stores the caller's stream; extinguish closes it.
		/// </summary>
		protected internal OMServerStream PRO_oServerStream;
		
		/// <summary>
		/// This method is the constructor of the class with thread priorities
		/// </summary>
		/// <param name="sName">device name
		/// </param>
		/// <param name="oServer">the serverstream to be used for IO
		/// </param>
		/// <param name="oCallback">a callback
		/// </param>
		/// <param name="oFinishOpen">callback to be executed on open finish
		/// </param>
		/// <param name="oContext">a context
		/// </param>
		/// <param name="oController">a controller
		/// </param>
		/// <param name="oDeviceInfo">object for storing state changes
		/// </param>
		/// <param name="iPriority">priority of the IO threads
		/// </param>
		/// <exception cref="OMException">
		/// </exception>
		protected internal OMIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, System.Threading.ThreadPriority iPriority):base(3, sName, sName, oCallback, oController, oContext)
		{
			
			// Uses the caller's thread priority for both IO devices.
			initIOServerDevice(sName, oServer, oCallback, oFinishOpen, oContext, oDeviceInfo, iPriority);
		}
		
		/// <summary>
		/// This method is the constructor of the class
		/// </summary>
		/// <param name="sName">device name
		/// </param>
		/// <param name="oCallback">a callback
		/// </param>
		/// <param name="oFinishOpen">callback to be executed on open finish
		/// </param>
		/// <param name="oContext">a context
		/// </param>
		/// <param name="oController">a controller
		/// </param>
		/// <exception cref="OMException">
		/// </exception>
		protected internal OMIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController):base(3, sName, sName, oCallback, oController, oContext)
		{
			
			// Uses no device info and the default OMTags.SERVER_PRIORITY.
			initIOServerDevice(sName, oServer, oCallback, oFinishOpen, oContext, null, OMTags.SERVER_PRIORITY);
		}

    /// <summary>
    /// Builds both an output and an input device on one server stream, then opens them; any
    /// OMException closes everything and rethrows with code 1004 added.
    /// </summary>
    protected internal virtual void initIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMIODeviceInfo oDeviceInfo, System.Threading.ThreadPriority iPriority)
		{
			if (oServer == null)
			{
				throw OMErrors.OMcreate(11, this, "OMIOServerDevice");
			}
			
			try
			{
				OMRendezvous oRendezvous = new OMRendezvous();
				// Stored before either device is built, so extinguish still closes the stream if a
				// device constructor throws.
				PRO_oServerStream = oServer;
				// The output device is built before the input device, and both share one
				// rendezvous.
				PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oServerStream, null, oDeviceInfo, oRendezvous, iPriority, true);
				PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oServerStream, this, oDeviceInfo, oRendezvous, iPriority, true, true);

        OMopenIO(oDeviceInfo, oFinishOpen, oRendezvous, oContext);
      }
      catch (OMException oException)
			{
				// oDeviceInfo is null when the shorter constructor is used.
				if (oDeviceInfo != null)
				{
					oDeviceInfo.OMsetState(2);
				}
				extinguish();
				throw OMErrors.OMappend(oException, (short) 1004, this, "OMIOServerDevice");
			}
		}
		
		/// <summary>
		/// Release is requested by queuing a destroy message, not done inline; a failure to queue
		/// is ignored.
		/// </summary>
		protected internal override void  triggerRelease()
		{
			try
			{
				OMqueueMessage(OMMisc.OMcreateDestroyRequest());
			}
			catch (OMException oException)
			{
			}
		}
		
		
		/// <summary>
		/// Closes the input device, then the output device, then the stream; each step has its own
		/// try, so one failure does not skip the rest.
		/// </summary>
		protected internal virtual void  extinguish()
		{
			try
			{
				if (PRO_oInputDevice != null)
				{
					PRO_oInputDevice.OMclose();
				}
			}
			catch (System.Exception oException)
			{
			}
			
			try
			{
				if (PRO_oOutputDevice != null)
				{
					PRO_oOutputDevice.OMclose();
				}
			}
			catch (System.Exception oException)
			{
			}
			
			try
			{
				if (PRO_oServerStream != null)
				{
					PRO_oServerStream.OMcloseStream();
					// Cleared so a repeat call does not close the stream again.
					PRO_oServerStream = null;
				}
			}
			catch (System.Exception oException)
			{
			}
		}
	}
}
