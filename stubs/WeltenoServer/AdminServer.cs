// Stand-in for the Welteno admin server: the connection point a program's admin client opens (REngineParams.AdmCnnctPt,
// e.g. dd_admin_sslc), registered with the location broker. It accepts the RU/IM handshake (raw encoding, as
// ZENBERIXVerse.addAdminClnt opens the client), takes the device-info NMs the client sends and records the names it
// registers, {0:"register", 0:<name>} (admin_client_finish_open_callback). It sends nothing else, and closes the
// connection on {0:"destroy_device"} (the client closing its device).
using System.Collections.Generic;
using System.Net.Sockets;
using com.prideren.rapi;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class AdminServer : TcpRole
	{
		public const string DEF_NAME = "dd_admin_sslc";
		public const string REGISTER = "register";

		private readonly List<string> PRI_oRegistered = new List<string>();

		public AdminServer() : base("admin")
		{
		}

		// the names the admin clients have registered so far
		public List<string> Registered
		{
			get { lock (PRI_oRegistered) return new List<string>(PRI_oRegistered); }
		}

		protected override void serve(Socket oSocket, NetworkStream oStream)
		{
			byte[] ayAuth = Wire.ReadFrame(oStream);
			if (ayAuth == null || !Wire.IsAuthRequest(ayAuth))
			{
				Wire.WriteFrame(oStream, OMTags.AUTH_REPLY_NO);
				return;
			}
			Wire.WriteFrame(oStream, OMTags.AUTH_REPLY_YES);
			byte[] ayFrame;
			while ((ayFrame = Wire.ReadFrame(oStream)) != null)
			{
				foreach (OMNM oNM in Wire.Parse(ayFrame))
				{
					if (Wire.Get(oNM, Fields.COMMON_USE_REQUEST_ID) == MarketDataServer.DESTROY_DEVICE)
						return;
					if (oNM.OMgetFieldCount(Fields.COMMON_USE_REQUEST_ID) == 2 && oNM.OMgetDataString(Fields.COMMON_USE_REQUEST_ID, 0) == REGISTER)
					{
						lock (PRI_oRegistered)
							PRI_oRegistered.Add(oNM.OMgetDataString(Fields.COMMON_USE_REQUEST_ID, 1));
						Program.Log(PRO_sRole, "registered " + oNM.OMgetDataString(Fields.COMMON_USE_REQUEST_ID, 1));
					}
				}
			}
		}
	}
}
