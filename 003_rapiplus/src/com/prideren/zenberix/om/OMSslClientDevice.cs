/*
 * Builds a client device that talks to a server over an SSL stream. Setup resolves the physical
 * name, and the proxy name when one is given, through a resolver keyed by the device info's
 * environment key. It copies that resolver's time offsets into the device info and opens the SSL
 * client stream. Input and output devices are then created that share this stream and one
 * rendezvous, and OMopenIO is called. If setup raises an OM error, the device state is set to 2,
 * the parts are closed and the error is rethrown with context.
 */
using System;

namespace com.prideren.zenberix.om {
	using com.prideren.zenberix.om;

	internal class OMSslClientDevice : OMIODevice {
		protected internal OMSslClientStream PRO_oClientStream;

		protected internal OMSslClientDevice(string sName ,string sPhysicalName ,string sProxyAddr, OMStreamCallback oCallback ,OMOpenCloseCallback oFinishOpen ,Object oContext ,OMNotifier oController, OMSslDeviceInfo oDeviceInfo, int iEncoding) : base(3, sName, sPhysicalName, oCallback, oController, oContext) {
			initSslClientDevice(sName, sPhysicalName, sProxyAddr, oCallback, oFinishOpen, oContext, oDeviceInfo, iEncoding);
	    }

		/// <summary>
		/// Stopping stream input before the base notification keeps the input side from reading
		/// further; a failure to stop is ignored so the notification still happens.
		/// </summary>
		public override void OMpreNotify (String sDeviceName) {
			try {
				PRO_oClientStream.OMstopInput();
			}
			catch (System.Exception) {
			}

			base.OMpreNotify(sDeviceName);
		}

		protected internal virtual void setClientStream(OMSslClientStream oStream) {
			if (oStream == null) {
				throw OMErrors.OMcreate(OMErrors.OM_BAD_ARG, this, "setClientStream");
			}

			PRO_oClientStream = oStream;
	    }

		protected internal virtual void initSslClientDevice(string sName, string sPhysicalName, string sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, object oContext, OMSslDeviceInfo oDeviceInfo, int iEncoding) {

			if (oDeviceInfo == null) {
				throw OMErrors.OMcreate(OMErrors.OM_BAD_ARG, this, "initSslClientDevice");
			}

			try {
				OMRendezvous oRvd = new OMRendezvous();

				OMResolver oResolver = new OMResolver(oDeviceInfo.OMgetEnvKey());
				// Time offsets are copied from the resolver even when the lookup returns null and
				// setup fails just after.
				OMAddress oServerAddr = oResolver.OMresolveAddr(sPhysicalName);
				oDeviceInfo.PRO_iTimeOffSets = oResolver.OMtimeOffsets();
				oDeviceInfo.PRO_dTimeOffSet = oResolver.OMtimeOffset();

				if (oServerAddr == null) {
					throw OMErrors.OMcreate(7, this, "initSslClientDevice");
				}

				string sAddr;
				// A resolved numeric address is preferred; the host name is used only when no
				// address is present.
				if (oServerAddr.OMgetAddress() == null) {
					sAddr = oServerAddr.OMgetHost();
				}
				else {
					sAddr = oServerAddr.OMgetAddress();
				}

				string sProxyAddress;
				int iProxyPort;

				// Without a proxy, a null address and port 0 are passed to the stream.
				if (sProxyAddr != null) {
					OMAddress oProxyAddr = oResolver.OMresolveAddr(sProxyAddr);
					if (oProxyAddr == null) {
						throw OMErrors.OMcreate(7, this, "initSslClientDevice");
					}

					if (oProxyAddr.OMgetAddress() == null) {
						sProxyAddress = oProxyAddr.OMgetHost();
						iProxyPort = oProxyAddr.OMgetPort();
					}
					else {
						sProxyAddress = oProxyAddr.OMgetAddress();
						iProxyPort = oProxyAddr.OMgetPort();
					}
				}
				else {
					sProxyAddress = null;
					iProxyPort = 0;
				}

				oDeviceInfo.OMsetState(3);
				PRO_oClientStream = new OMSslClientStream(sAddr, oServerAddr.OMgetPort(), sProxyAddress, iProxyPort, sName, oServerAddr.OMgetName(),	6, iEncoding, oDeviceInfo.OMgetCertFile(), oDeviceInfo.OMgetCertName());

				// Both devices get the same stream, device info and rendezvous, so they are opened
				// together by OMopenIO.
				PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oClientStream, this, oDeviceInfo, oRvd, true);
				PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oClientStream, this, oDeviceInfo, oRvd, true, true);

				OMopenIO(oDeviceInfo, oFinishOpen, oRvd, oContext);
			}
			catch (OMException oEx) {
				oDeviceInfo.OMsetState(2);
				extinguish();
				throw OMErrors.OMappend(oEx, 1004, this, "initSslClientDevice");
			}
		}

		/// <summary>
		/// Release is requested by queueing a destroy request; if queueing fails, the error is
		/// dropped.
		/// </summary>
		protected internal override void triggerRelease() {
			try {
				OMqueueMessage(OMMisc.OMcreateDestroyRequest());
			}
			catch (OMException) {
			}
		}

		/// <summary>
		/// Each part is closed in its own try block, so a failure or a part not yet created does
		/// not stop the later parts from closing.
		/// </summary>
		protected internal virtual void extinguish() {
			try {
				PRO_oInputDevice.OMclose();
			}
			catch (System.Exception) {
			}

			try {
				PRO_oOutputDevice.OMclose();
			}
			catch (System.Exception) {
			}

			try {
				if (PRO_oClientStream != null) {
					PRO_oClientStream.OMcloseStream();
					PRO_oClientStream = null;
				}
			}
			catch (System.Exception) {
			}
		}
	}
}
