using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace com.prideren.zenberix.om
{
	/// <summary> OMConnectorDevice: a listening device. Each accepted connection becomes an OMServerStream
	/// (RU/IM authenticated against the connection point name) handed to the connector callback.
	/// A literal "host:port" physical name is listened on as given; a connection point name is listened on
	/// a free port and registered with the location brokers while the device is open.</summary>
	internal class OMConnectorDevice : OMDevice
	{
		protected internal string PRO_sPhysicalName;
		protected internal int PRO_iProtocol;
		protected internal string PRO_sCertFile;
		protected internal int PRO_iEncoding;
		protected internal Socket PRO_oListener;
		protected internal OMResolver PRO_oResolver;
		protected internal bool PRO_bRegistered;

		protected internal OMConnectorDevice(string sName, string sPhysicalName, OMConnectorCallback oCallback, object oContext, OMNotifier oController, OMConnectorInfo oDeviceInfo, OMRendezvous oLock, int iProtocol, string sCertFile, int iEncoding)
			: base(sName, oCallback, oContext, oController, oDeviceInfo, oLock, true)
		{
			if (sPhysicalName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMConnectorDevice");
			}
			if (iProtocol != OMIODefs.OM_TCP)
			{
				throw OMErrors.OMcreate(6, this, "OMConnectorDevice");
			}
			PRO_sPhysicalName = sPhysicalName;
			PRO_iProtocol = iProtocol;
			PRO_sCertFile = sCertFile;
			PRO_iEncoding = iEncoding;
			setStatus(new OMStatus());
			setDeviceMeters(new OMConnectorMeters());

			PRO_oThread = new Thread(new ThreadStart(Run));
			PRO_oThread.Name = sName;
			OMMisc.OMaddToProcGroup(PRO_oThread);
			PRO_oThread.Priority = OMTags.SERVER_PRIORITY;
			PRO_oThread.IsBackground = true;
			PRO_oThread.Start();
		}

		/// <summary> Waits for one connection and hands it to the callback.</summary>
		public override void OMrun()
		{
			Socket oSock;
			try
			{
				oSock = PRO_oListener.Accept();
			}
			catch (Exception e)
			{
				if (!PRO_bOkToRun)
				{
					return;
				}
				OMMisc.OMlog(this + " Exception : " + e);
				throw OMErrors.OMcreate(1011, this, "OMrun");
			}

			OMServerStream oServer;
			string sServer = OMgetDeviceName() + ":" + oSock.RemoteEndPoint;
			string[] asAuthNames = new string[] { PRO_sPhysicalName };
			try
			{
				if (PRO_sCertFile != null)
				{
					oServer = new OMSslServerStream(oSock, asAuthNames, sServer, OMTags.OM_AUTH_FLAG_YES_EXT, PRO_sCertFile, PRO_iEncoding);
				}
				else
				{
					oServer = new OMServerStream(oSock, asAuthNames, sServer, OMTags.OM_AUTH_FLAG_YES_EXT, PRO_iEncoding);
				}
			}
			catch (Exception e)
			{
				OMMisc.OMlog(this + " refused " + sServer + " : " + e);
				try
				{
					oSock.Close();
				}
				catch (Exception)
				{
				}
				return;
			}

			try
			{
				((OMConnectorCallback)OMgetCallback()).OMcall(OMgetDeviceName(), oServer, OMgetContext());
			}
			catch (Exception e)
			{
				OMMisc.OMlog(this + "(" + sServer + ") : " + e);
			}
		}

		protected override void doOpen()
		{
			OMConnectorInfo oInfo = (OMConnectorInfo)OMgetDeviceInfo();
			PRO_oEx = null;
			if (oInfo != null)
			{
				oInfo.OMsetState(OMStatus.DEVICE_OPEN_IN_PROGRESS);
			}
			try
			{
				listen();
				if (oInfo != null && oInfo.OMgetFinishOpen() != null)
				{
					oInfo.OMgetFinishOpen().OMcall(OMgetDeviceName(), OMgetContext());
				}
			}
			catch (OMException e)
			{
				PRO_oEx = e;
			}
			catch (Exception e)
			{
				PRO_oEx = OMErrors.OMcreate(1009, this, "Exception : " + e);
			}
			if (PRO_oEx != null)
			{
				release();
				if (oInfo != null)
				{
					oInfo.OMsetState(OMStatus.DEVICE_CLOSED);
				}
				doSignal();
				throw OMErrors.OMcreate(1004, this, "doOpen");
			}
			if (oInfo != null)
			{
				oInfo.OMsetDevice(this);
				oInfo.OMsetDeviceMeters(OMgetDeviceMeters());
				oInfo.OMsetStatus(OMgetStatus());
				oInfo.OMincOpenCount();
				oInfo.OMsetState(OMStatus.DEVICE_OPEN);
			}
		}

		protected override void doSignal()
		{
			if (PRO_oLock != null)
			{
				PRO_oLock.OMsignal(0, 1, true);
			}
		}

		protected override void doClose()
		{
			OMException oEx = null;
			OMConnectorInfo oInfo = (OMConnectorInfo)OMgetDeviceInfo();
			if (oInfo != null)
			{
				oInfo.OMsetState(OMStatus.DEVICE_START_CLOSE_IN_PROGRESS);
				if (oInfo.OMgetStartClose() != null)
				{
					try
					{
						oInfo.OMgetStartClose().OMcall(OMgetDeviceName(), OMgetContext());
					}
					catch (OMException e)
					{
						oEx = e;
					}
					catch (Exception e)
					{
						oEx = OMErrors.OMcreate(1009, this, "Exception : " + e);
					}
				}
				oInfo.OMsetState(OMStatus.DEVICE_CLOSE_IN_PROGRESS);
			}
			release();
			if (oInfo != null)
			{
				oInfo.OMincCloseCount();
				oInfo.OMsetDevice(null);
				oInfo.OMsetDeviceMeters(null);
				oInfo.OMsetState(OMStatus.DEVICE_CLOSED);
			}
			/* wake the thread if it waits to be enabled */
			if (!PRO_oStatus.OMisEnabled())
			{
				enable();
			}
			if (oEx != null)
			{
				throw oEx;
			}
		}

		/// <summary> Opens the listening socket and, for a connection point name, registers it.</summary>
		protected internal virtual void listen()
		{
			OMAddress oAddr = OMResolver.OMresolveAddrType(PRO_sPhysicalName);
			IPAddress oBindAddr = IPAddress.Any;
			int iPort = 0;
			if (oAddr.OMgetType() == 2)
			{
				oBindAddr = IPAddress.Parse(oAddr.OMgetAddress());
			}
			if (oAddr.OMgetType() != 1)
			{
				iPort = oAddr.OMgetPort();
			}
			try
			{
				PRO_oListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				PRO_oListener.Bind(new IPEndPoint(oBindAddr, iPort));
				PRO_oListener.Listen(50);
			}
			catch (SocketException e)
			{
				OMMisc.OMlog(this + " cannot listen on " + PRO_sPhysicalName + " : " + e.Message);
				throw OMErrors.OMcreate(1001, this, "listen");
			}
			iPort = ((IPEndPoint)PRO_oListener.LocalEndPoint).Port;

			string sHost = OMMisc.OMgetHostName();
			string sHostAddr = OMMisc.OMgetHostAddress();
			IPAddress oLocal = (sHostAddr != null) ? IPAddress.Parse(sHostAddr) : null;
			((OMConnectorMeters)OMgetDeviceMeters()).OMsetLocalAddress(new OMAddress(sHost, sHostAddr, iPort, oLocal));

			if (oAddr.OMgetType() == 1)
			{
				PRO_oResolver = new OMResolver();
				string sMyAddr = ":" + iPort;
				PRO_bRegistered = PRO_oResolver.OMregisterAddr(PRO_sPhysicalName, sMyAddr);
				if (!PRO_bRegistered)
				{
					OMMisc.OMlog(this + " listens on " + sMyAddr + " but could not register " + PRO_sPhysicalName + " with a location broker");
				}
			}
		}

		/// <summary> Unregisters the name and closes the listening socket.</summary>
		protected internal virtual void release()
		{
			if (PRO_bRegistered)
			{
				PRO_bRegistered = false;
				try
				{
					PRO_oResolver.OMunregisterAddr(PRO_sPhysicalName);
				}
				catch (Exception e)
				{
					OMMisc.OMlog(this + " unregistering " + PRO_sPhysicalName + " : " + e);
				}
			}
			if (PRO_oListener != null)
			{
				try
				{
					PRO_oListener.Close();
				}
				catch (Exception)
				{
				}
				PRO_oListener = null;
			}
		}
	}
}
