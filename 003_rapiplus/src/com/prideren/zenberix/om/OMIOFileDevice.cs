/*
 * Opens a named file as an input or output device. initIOFileDevice checks the physical name,
 * opens an OMFileStream in mode 1 or 2 from iType, then builds an OMInputDevice or OMOutputDevice
 * on that stream and hands it to OMopenIO. If any OMException occurs, it sets the device info
 * state to 2, calls extinguish to close what was opened, and rethrows the exception with code 1004
 * appended.
 */
namespace com.prideren.zenberix.om
{
	using System;
	using Thread = System.Threading.Thread;

	internal class OMIOFileDevice:OMIODevice
	{
		/// <summary>
		/// Opened by initIOFileDevice and shared with the input or output device built there;
		/// extinguish closes it and sets it to null.
		/// </summary>
		protected internal OMFileStream PRO_oFileStream;

		protected internal OMIOFileDevice(int iType, System.String sName, System.String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo) : base(iType, sName, sPhysicalName, oCallback, oController, oContext)
		{
			
			initIOFileDevice(iType, sName, sPhysicalName, oCallback, oFinishOpen, oStartClose, oContext, oController, oDeviceInfo);
		}

    protected internal virtual void initIOFileDevice(int iType, System.String sName, System.String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo)
		{
			if (sPhysicalName == null)
			{
				// The check runs before the try, so no state change or cleanup happens on a null
				// name.
				throw OMErrors.OMcreate(11, this, "initIOFileDevice");
			}
			
			try
			{
				if (oDeviceInfo != null)
				{
					oDeviceInfo.OMsetState(3);
				}
				
				if (iType == 1)
				{
					PRO_oFileStream = new OMFileStream(1, sPhysicalName, sName);
				}
				else if (iType == 2)
				{
					PRO_oFileStream = new OMFileStream(2, sPhysicalName, sName);
				}
				else
				{
					// The catch below handles this too: the state becomes 2 and extinguish runs
					// before the rethrow.
					throw OMErrors.OMcreate(6, this, "initIOFileDevice");
				}
			}
			catch (OMException oException)
			{
				if (oDeviceInfo != null)
				{
					oDeviceInfo.OMsetState(2);
				}
				extinguish();
				throw OMErrors.OMappend(oException, (short) 1004, this, "initIOFileDevice");
			}
			
			try
			{
				// The same rendezvous goes to the device constructor and to OMopenIO.
				OMRendezvous oRendezvous = new OMRendezvous();
				if (PRO_iType == 1)
				{
        PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oFileStream, this, oDeviceInfo, oRendezvous, false, true);
				}
				if (PRO_iType == 2)
				{
          PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oFileStream, oController, oDeviceInfo, oRendezvous, true);
				}

        OMopenIO(oDeviceInfo, oFinishOpen, oRendezvous, oContext);
      }
      catch (OMException oException)
			{
				if (oDeviceInfo != null)
				{
					oDeviceInfo.OMsetState(2);
				}
				extinguish();
				throw OMErrors.OMappend(oException, (short) 1004, this, "initIOFileDevice");
			}
		}
		
		protected internal virtual void  extinguish()
		{
			try
			{
				// Each close has its own catch, so one failure still lets the later closes run.
				PRO_oInputDevice.OMclose();
			}
			catch (System.Exception oException)
			{
			}
			
			try
			{
				PRO_oOutputDevice.OMclose();
			}
			catch (System.Exception oException)
			{
			}
			
			try
			{
				if (PRO_oFileStream != null)
				{
					PRO_oFileStream.OMcloseStream();
					// Setting the field to null keeps a second extinguish call from closing the
					// stream again.
					PRO_oFileStream = null;
				}
			}
			catch (System.Exception oException)
			{
			}
		}
	}
}
