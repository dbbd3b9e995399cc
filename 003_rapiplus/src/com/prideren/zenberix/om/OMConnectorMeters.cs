/*
 * Extends the device meters with a local address, which starts as null and is only set by the
 * setter or the copy constructor.
 */
#nullable disable

namespace com.prideren.zenberix.om
{
	class OMConnectorMeters:OMDeviceMeters
	{
		/*
		* CLASSES OMConnectorMeters
		*/

		// private class variables
		private OMAddress PRI_oLocalAddress;


		// public class methods
		public OMConnectorMeters()
		{
			initOMConnectorMeters();
		}
		public OMConnectorMeters(OMConnectorMeters oMeters):base(oMeters)
		{
			// The copy gets its own OMAddress built from the source's address.
			PRI_oLocalAddress = new OMAddress(oMeters.OMgetLocalAddress());
		}

		// public methods
		public virtual void OMsetLocalAddress(OMAddress oAddr)
		{
			// Stores the caller's object as given, without copying it.
			PRI_oLocalAddress = oAddr;
		}
		public virtual OMAddress OMgetLocalAddress()
		{
			return PRI_oLocalAddress;
		}

		/*
		* INSTANCES OMConnectorMeters
		*/

		// initializing methods
		protected internal virtual void initOMConnectorMeters()
		{
			PRI_oLocalAddress = null;
		}
	}
}
