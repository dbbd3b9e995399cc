using System;
using System.Net;
using System.Net.Sockets;

namespace com.prideren.zenberix.om
{
	
	internal class OMClientPacketStream:com.prideren.zenberix.om.OMPacketStream
	{
		/// <summary>
		/// Creates a new instance of 
		/// <see cref = "com.prideren.zenberix.om.OMClientPacketStream"></see>
		/// with 
		/// the specified destination host name, destination port number and logical
		/// stream name.  Note that unlike 
		/// <see cref = "com.prideren.zenberix.om.OMClientStream"></see>
		/// , 
		/// <see cref = "com.prideren.zenberix.om.OMClientPacketStream"></see>
		/// does not support the ability to couple a proxy.  
		/// 
		/// </summary>
		/// <param name="sHostName">
		/// the destination host name
		/// </param>
		/// <param name="iPort">
		/// a positive integer description of the destination port number
		/// </param>
		/// <param name="sName">
		/// the logical stream name
		/// </param>
		/// <exception cref="OMException">
		/// if the destination host name, destination port number and/or logical 
		/// stream name are malformed or if the underlying system can not deliver 
		/// the requested UdpClient.</exception>
		public OMClientPacketStream(System.String sHostName, int iPort, System.String sName)
		{
			// Both names are required; a null one fails with OM_NULLARGS before the port is
			// checked.
			if (sHostName == null || sName == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, CTOR_OMCLIENTPACKETSTREAM);
			}
			// The range is inclusive: 0 and 65535 pass, 65536 fails.
			if (!(iPort >= 0 && iPort <= 65535))
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_OMCLIENTPACKETSTREAM);
			}
			initClientPacketStream(sHostName, iPort, sName);
		}
		
		/// <summary>Closes the underlying datagram socket.</summary>
		/// <see>OMPacketStream.OMclosePacketStream</see>
		public virtual void  OMclosePacketStream()
		{
			if ((PRO_oDatagramSocket) != null)
			{
				PRO_oDatagramSocket.Close();
			}
		}
		
		/// <summary>common initialization for mandatory sHostName, iPort and sName</summary>
		/// <seealso cref="OMClientPacketStream(String, int, String)">
		/// </seealso>
		protected internal virtual void  initClientPacketStream(System.String sHostName, int iPort, System.String sName)
		{
			System.Net.Sockets.UdpClient oDatagramSocket = null;
			System.Net.IPAddress[] adIpAddress = null;
			System.Net.IPAddress oIpAddress = null;
			
			try
			{
				adIpAddress = OMMisc.OMresolve(sHostName).AddressList;
			}
			catch (System.Exception e)
			{
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTPACKETSTREAM);
			}
			
			// The first IPv4 address in resolver order wins; a host with only IPv6 addresses fails
			// below with 1001.
			for (int i = 0; i < adIpAddress.Length; i++)
			{
				if (adIpAddress[i].AddressFamily == AddressFamily.InterNetwork)
				{
					oIpAddress = adIpAddress[i];
					break;
				}
			}
			
			if (oIpAddress == null)
			{
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTPACKETSTREAM);
			}
			
			try
			{
				oDatagramSocket = new System.Net.Sockets.UdpClient();
				// For UDP, Connect only fixes the default remote endpoint and sends nothing, so an
				// unreachable host is not noticed here.
				oDatagramSocket.Connect(oIpAddress, iPort);
			}
			catch (System.ObjectDisposedException e)
			{
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTPACKETSTREAM);
			}
			catch (System.ArgumentException e)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, CTOR_INITCLIENTPACKETSTREAM);
			}
			catch (System.Net.Sockets.SocketException e)
			{
				throw OMErrors.OMcreate(1001, this, CTOR_INITCLIENTPACKETSTREAM);
			}
			// Name, socket and type are set only after resolve and connect both succeed, so a
			// failure leaves them unset.
			OMsetName(sName);
			OMsetPacketStream(oDatagramSocket);
			OMsetType(TYPE_CLIENT);
		}
	}
}
