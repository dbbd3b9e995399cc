namespace com.prideren.zenberix.om
{
	
	using System;
	using System.Threading;
	
	/// <summary> provides the socket input stream and output stream for this
	/// device to wrap IO on the client side of a connection<BR>
	/// Note: this class is for a user who simply wishes to
	/// initialize a connection in both directions to a server. This class
	/// may also be subclassed in order to be customized for some other
	/// purposes like a server socket in.....
	/// 
	/// </summary>
internal class OMIOClientDevice:OMIODevice
	{
		private const int NBLOCK = 10;
		private const int BLOCK = 11;
		private const int PROTOCOL_TCP = 17;
		private const int PROTOCOL_TUNNEL = 18;
		
		/// <summary>the encapsulated client stream shared by the input and output devices </summary>
		protected internal OMClientStream
			PRO_oClientStream;

		/// <summary> constructs an instance of a default non-blocking client socket device
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the refer as name for this device
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the OMcallback instance for this devices asynchronous invocation
		/// </summary>
		protected internal OMIOClientDevice(String sName, OMStreamCallback oCallback, int iEncoding)
            :base(3, sName, sName, oCallback, null, null)
		{
			initIOClientDevice(sName, sName, null, oCallback, null, null, null, NBLOCK, PROTOCOL_TCP, iEncoding);
		}
		
		/// <summary>constructs an instance of a default client socket device
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the refer as name for this device
		/// 
		/// </summary>
		/// <param name="">sPhysicalName
		/// </param>
		/// <summary>        the physical name on the server where we are connecting
		/// 
		/// </summary>
		/// <param name="">oController
		/// </param>
		/// <summary>        the device controller
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the RQChannelcallback instance for this devices asynchronous invocation
		/// 
		/// </summary>
		/// <param name="">iBlocking
		/// </param>
		/// <summary>        either blocking or non-blocking(OMBLOCK,OMNBLOCK)
		/// </summary>
		protected internal OMIOClientDevice(String sName, String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iBlocking, int iEncoding)
			: base(3, sName, sPhysicalName, oCallback, oController, oContext)
		{
			initIOClientDevice(sName, sPhysicalName, null, oCallback, oFinishOpen, oContext, oDeviceInfo, iBlocking, PROTOCOL_TCP, iEncoding);
		}
		
		/// <summary>constructs an instance of a default client socket device
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the refer as name for this device
		/// 
		/// </summary>
		/// <param name="">sPhysicalName
		/// </param>
		/// <summary>        the physical name on the server where we are connecting
		/// 
		/// </summary>
		/// <param name="">oController
		/// </param>
		/// <summary>        the device controller
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the RQChannelcallback instance for this devices asynchronous invocation
		/// 
		/// </summary>
		protected internal OMIOClientDevice(String sName, String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iEncoding):base(3, sName, sPhysicalName, oCallback, oController, oContext)
		{
			initIOClientDevice(sName, sPhysicalName, null, oCallback, oFinishOpen, oContext, oDeviceInfo, BLOCK, PROTOCOL_TCP, iEncoding);
		}

        
		/// <summary>constructs an instance of a proxied blocking or nonblocking client
		/// device.  <BR>
		/// This is primarily used for connecting to an OMNIMAPI server through an
		/// http proxy.<BR>
		/// 
		/// </summary>
		/// <param name="">sName
		/// </param>
		/// <summary>        the refer as name for this device
		/// 
		/// </summary>
		/// <param name="">sPhysicalName
		/// </param>
		/// <summary>        the physical name on the server where we are connecting
		/// 
		/// </summary>
		/// <param name="">sProxyAddr
		/// </param>
		/// <summary>        the name of the proxy to connect through
		/// 
		/// </summary>
		/// <param name="">oController
		/// </param>
		/// <summary>        device controller
		/// 
		/// </summary>
		/// <param name="">oCallback
		/// </param>
		/// <summary>        the RQChannelcallback instance for this devices asynchronous invocation
		/// 
		/// </summary>
		/// <param name="">iBlocking
		/// </param>
		/// <summary>        either blocking or non-blocking (OMBLOCK,OMNBLOCK)
		/// 
		/// </summary>
		/// <param name="">iProtocol
		/// </param>
		/// <summary>        tcp or http (OMTCP,OMHTTP)
		/// </summary>
		protected internal OMIOClientDevice(String sName, String sPhysicalName, String sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iBlocking, int iProtocol, int iEncoding) : base(3, sName, sPhysicalName, oCallback, oController, oContext)
		{
			initIOClientDevice(sName, sPhysicalName, sProxyAddr, oCallback, oFinishOpen, oContext, oDeviceInfo, iBlocking, iProtocol, iEncoding);
		}
		
		/// <summary>called internally before an notification is sent to the
		/// callback - picks up common cleanup details for device closing
		/// including cleaning up the encapsulated stream as needed
		/// </summary>
		public override void OMpreNotify(String sDeviceName)
		{
			try
			{
				// stop the reader from being purpetually active in this case
				PRO_oClientStream.OMstopInput();
			}
			catch (Exception)
			{
			}
			base.OMpreNotify(sDeviceName);
		}
		/// <summary>resetter for the encapsulated stream that is being manipulated by input and output
		/// sub objects
		/// 
		/// </summary>
		/// <param name="">oStream
		/// </param>
		/// <summary>        the stream instance
		/// </summary>
		protected internal virtual void setClientStream(OMClientStream oStream)
        {
			if (oStream == null)
			{
				throw OMErrors.OMcreate(11, this, "setClientStream");
			}
			PRO_oClientStream = oStream;
		}
		
		protected internal virtual void  initIOClientDevice(String sName, String sPhysicalName, String sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, Object oContext, OMIODeviceInfo oDeviceInfo, int iBlocking, int iProtocol, int iEncoding)
		{
			if ((iBlocking != NBLOCK) && (iBlocking != BLOCK))
			{
				throw OMErrors.OMcreate(6, this, "OMIOClientDevice");
			}
			if ((iProtocol != PROTOCOL_TCP) && (iProtocol != PROTOCOL_TUNNEL))
			{
				throw OMErrors.OMcreate(6, this, "OMIOClientDevice");
			}
			
			OMDeviceInfo oDvInfo = (OMDeviceInfo) oDeviceInfo;
			
			if (iBlocking == BLOCK)
			{
				Thread thr = new Thread(new OMIOCreator(this, sName, sPhysicalName, sProxyAddr, oCallback, oFinishOpen, oContext, this, oDeviceInfo, PRO_oInputStatus, PRO_oOutputStatus, iProtocol, iEncoding).Run);
				thr.Name = "creator:" + sName;
				OMMisc.OMaddToProcGroup(thr);
				thr.Start();
			}
			else
			{
				try
				{
                    // establish a new rendezvous for HandleInput/HandleOutput
					OMRendezvous oLock = new OMRendezvous();
                    // create a new resolver for this ZENBERIX environment variable key
                    OMResolver oResolver = new OMResolver(oDeviceInfo != null ? oDeviceInfo.OMgetEnvKey() : null);

					// resolve from our application address space TO
					// another application address space
					OMAddress oAddr = oResolver.OMresolveAddr(sPhysicalName);
					if (oDeviceInfo != null)
					{
						oDeviceInfo.PRO_iTimeOffSets = oResolver.OMtimeOffsets();
						oDeviceInfo.PRO_dTimeOffSet = oResolver.OMtimeOffset();
					}
					
					if (oAddr == null)
					{
						throw OMErrors.OMcreate(7, this, "OMIOClientDevice");
					}
					
					// the ZENBERIX address has a hostname OR a fully qualified hostname
					// ....or, address IF and ONLY IF no name was given
					String host;
					if (oAddr.OMgetAddress() == null)
					{
						host = oAddr.OMgetHost();
					}
					else
					{
						host = oAddr.OMgetAddress();
					}
					
					OMAddress proxyAddr;
					String proxyHost;
					int proxyPort;
					if (sProxyAddr != null)
					{
						proxyAddr = oResolver.OMresolveAddr(sProxyAddr);
						if (proxyAddr == null)
						{
							throw OMErrors.OMcreate(7, this, "OMIOClientDevice");
						}
						
						// the ZENBERIX address has a hostname OR a fully qualified hostname
						// ....or, address IF and ONLY IF no name was given
						if (proxyAddr.OMgetAddress() == null)
						{
							proxyHost = proxyAddr.OMgetHost();
							proxyPort = proxyAddr.OMgetPort();
						}
						else
						{
							proxyHost = proxyAddr.OMgetAddress();
							proxyPort = proxyAddr.OMgetPort();
						}
					}
					else
					{
						proxyHost = null;
						proxyPort = 0;
					}

					if (oDeviceInfo != null)
					{
						oDeviceInfo.OMsetState(3);
					}

					if (iProtocol == PROTOCOL_TCP)
					{
						PRO_oClientStream = new OMClientStream(host, oAddr.OMgetPort(), proxyHost, proxyPort, sName, oAddr.OMgetName(), 6, iEncoding);
					}
					else if (iProtocol == PROTOCOL_TUNNEL)
					{
						PRO_oClientStream = new OMTnlClientStream(host, oAddr.OMgetPort(), sName, oAddr.OMgetName(), 6);
					}

                    PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oClientStream, this, oDvInfo, oLock, true);

                    PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oClientStream, this, oDvInfo, oLock, true, true);
					// establish the connection
					
					
					// 1.0 start device as soon as socket is open -- immediate mode
					OMopenIO(oDeviceInfo, oFinishOpen, oLock, oContext);
				}
				catch (OMException omEx)
				{
					if (oDeviceInfo != null)
					{
						oDeviceInfo.OMsetState(2);
					}
					
					extinguish();
					throw OMErrors.OMappend(omEx, 1004, this, "initIOClientDevice");
				}
			}
		}

		/// <summary>asks the peer to release the connection; failures are ignored </summary>
		protected internal override void triggerRelease()
		{
			try
			{
				OMqueueMessage(OMMisc.OMcreateDestroyRequest());
			}
			catch (OMException)
			{
			}
		}

		/// <summary>tears down the input and output devices and the encapsulated stream,
		/// ignoring any failures along the way
		/// </summary>
		protected internal virtual void extinguish()
		{
			try
			{
				triggerRelease();
			}
			catch (Exception)
			{
			}
			try
			{
				if (PRO_oInputDevice != null && PRO_bDvsUp)
				{
					PRO_oInputDevice.OMclose();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (PRO_oOutputDevice != null && PRO_bDvsUp)
				{
					PRO_oOutputDevice.OMclose();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (PRO_oClientStream != null)
				{
					PRO_oClientStream.OMcloseStream();
					PRO_oClientStream = null;
				}
			}
			catch (Exception)
			{
			}
		}
    }
}
