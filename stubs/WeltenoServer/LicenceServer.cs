// Stand-in for the Welteno licence server: it always refuses. It speaks what LicSrvr/PrivHttp send: an optional HTTP
// CONNECT (when the client's proxy address points here), the "RU"+name frame answered with "IM", then the licence
// request frame, answered with a refusal and the connection closed.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using com.prideren.rapi;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class LicenceServer : TcpRole
	{
		// the verse's "not licensed" error (ZENBERIXVerse.initZENBERIXVerse: OMErrors.OMcreate(13, ...))
		public const int REFUSED_CODE = 13;
		public const string REFUSED_TEXT = "license refused";

		public int iRefused;

		public LicenceServer() : base("licence")
		{
		}

		protected override void serve(Socket oSocket, NetworkStream oStream)
		{
			byte[] ayHead = Wire.ReadAll(oStream, 4);
			if (ayHead == null)
				return;
			if (Encoding.ASCII.GetString(ayHead) == "CONN")
			{
				// PrivHttp.OMgetProxyRqHdr: "CONNECT host:port HTTP/1.1" + headers + empty line; OMcheckProxyRp wants 200
				string sHdr = readHttpHeader(oStream, "CONN");
				Program.Log(PRO_sRole, "proxy " + sHdr.Substring(0, sHdr.IndexOf('\r')));
				byte[] ayRp = Encoding.ASCII.GetBytes("HTTP/1.1 200 all is well\r\n\r\n");
				oStream.Write(ayRp, 0, ayRp.Length);
				ayHead = Wire.ReadAll(oStream, 4);
				if (ayHead == null)
					return;
			}

			// frame 1: 'R' 'U' | uint16 BE len | name (LicSrvr.authenticate sends "license_checker")
			byte[] ayAuth = Wire.ReadRest(oStream, ayHead);
			if (ayAuth == null)
				return;
			bool bAuth = Wire.IsAuthRequest(ayAuth);
			Program.Log(PRO_sRole, bAuth ? "auth " + Encoding.ASCII.GetString(ayAuth, 4, ayAuth.Length - 4) : "no auth request");
			Wire.WriteFrame(oStream, bAuth ? OMTags.AUTH_REPLY_YES : OMTags.AUTH_REPLY_NO);
			if (!bAuth)
				return;

			// frame 2: the licence request (License.ayRq); the answer is a refusal in the request's own form
			byte[] ayRq = Wire.ReadFrame(oStream);
			if (ayRq == null)
				return;
			byte[] ayRefusal = refusal(ayRq);
			Wire.WriteFrame(oStream, ayRefusal);
			iRefused++;
			Program.Log(PRO_sRole, "request of " + ayRq.Length + " bytes refused");
			oSocket.Shutdown(SocketShutdown.Send);
		}

		// an OMNM request gets the runtime's failed response {32767:<name>, 32760:<mark>, 32766:"13", 32766:"license refused"};
		// anything else gets the runtime's refusal bytes "NO"
		private byte[] refusal(byte[] ayRq)
		{
			List<OMNM> oNMs;
			try
			{
				oNMs = Wire.Parse(ayRq);
			}
			catch (Exception)
			{
				oNMs = null;
			}
			if (oNMs == null || oNMs.Count == 0 || Wire.Get(oNMs[0], Fields.COMMON_USE_REQUEST_ID) == null)
				return OMTags.AUTH_REPLY_NO;
			if (Program.bVerbose)
				Program.Log(PRO_sRole, "<- " + Wire.Dump(oNMs[0]));
			return Wire.Join(new[] { Wire.Fail(Wire.Reply(oNMs[0]), REFUSED_CODE, REFUSED_TEXT) });
		}

		private static string readHttpHeader(NetworkStream oStream, string sStart)
		{
			StringBuilder oHdr = new StringBuilder(sStart);
			while (!oHdr.ToString().EndsWith("\r\n\r\n"))
			{
				int iByte = oStream.ReadByte();
				if (iByte < 0)
					throw new System.IO.IOException("stream closed inside the proxy request");
				oHdr.Append((char)iByte);
			}
			return oHdr.ToString();
		}
	}
}
