// Stand-in for the Welteno servers: the wire the roles share (uint32 BE length frames holding OMNMs, written and read
// with rapiplus's own OMNM) and the TCP roles' accept loop and request/response loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.prideren.rapi;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal static class Wire
	{
		// one frame: uint32 BE length, then the payload; null at end of stream
		public static byte[] ReadFrame(Stream oIn)
		{
			byte[] ayLen = ReadAll(oIn, 4);
			if (ayLen == null)
				return null;
			byte[] ayData = ReadRest(oIn, ayLen);
			if (ayData == null)
				throw new IOException("stream closed inside a frame");
			return ayData;
		}

		// the payload of a frame whose 4 length bytes were read already; null at end of stream
		public static byte[] ReadRest(Stream oIn, byte[] ayLen)
		{
			long lLen = ((long)ayLen[0] << 24) | ((long)ayLen[1] << 16) | ((long)ayLen[2] << 8) | ayLen[3];
			if (lLen > int.MaxValue)
				throw new IOException("frame length " + lLen);
			return ReadAll(oIn, (int)lLen);
		}

		public static byte[] ReadAll(Stream oIn, int iLen)
		{
			byte[] ayData = new byte[iLen];
			int iOff = 0;
			while (iOff < iLen)
			{
				int iRead = oIn.Read(ayData, iOff, iLen - iOff);
				if (iRead <= 0)
					return null;
				iOff += iRead;
			}
			return ayData;
		}

		public static void WriteFrame(Stream oOut, byte[] ayData)
		{
			byte[] ayFrame = new byte[4 + ayData.Length];
			ayFrame[0] = (byte)(ayData.Length >> 24);
			ayFrame[1] = (byte)(ayData.Length >> 16);
			ayFrame[2] = (byte)(ayData.Length >> 8);
			ayFrame[3] = (byte)ayData.Length;
			Array.Copy(ayData, 0, ayFrame, 4, ayData.Length);
			oOut.Write(ayFrame, 0, ayFrame.Length);
			oOut.Flush();
		}

		// the RU frame of the handshake: 'R' 'U' | uint16 BE len | name
		public static bool IsAuthRequest(byte[] ayData)
		{
			return ayData.Length >= 4 && ayData[0] == OMTags.AUTH_REQUEST[0] && ayData[1] == OMTags.AUTH_REQUEST[1];
		}

		// every OMNM of a payload, in order
		public static List<OMNM> Parse(byte[] ayData)
		{
			List<OMNM> oList = new List<OMNM>();
			if (ayData.Length == 0)
				return oList;
			OMNM oWalker = new OMNM(new OMByteBuffer(ayData));
			do
			{
				oList.Add(oWalker.OMcopy());
			} while (oWalker.OMnext());
			return oList;
		}

		public static byte[] Join(IList<OMNM> oNMs)
		{
			MemoryStream oOut = new MemoryStream();
			foreach (OMNM oNM in oNMs)
			{
				OMByteBuffer oBuf = oNM.OMwriteBuf();
				oOut.Write(oBuf.OMgetData(), 0, oBuf.OMgetCurLen());
			}
			return oOut.ToArray();
		}

		public static string Get(OMNM oNM, int iField)
		{
			return oNM.OMgetDataString(iField, 0);
		}

		public static List<string> GetAll(OMNM oNM, int iField)
		{
			List<string> oList = new List<string>();
			for (int i = 0; i < oNM.OMgetFieldCount(iField); i++)
				oList.Add(oNM.OMgetDataString(iField, i));
			return oList;
		}

		// response head: 32767 = request name, the request's 32760/32765/32761 copied
		public static OMNM Reply(OMNM oRq)
		{
			OMNM oRp = new OMNM();
			oRp.OMaddData(OMTags.OM_FIELD_RESPONSE, Get(oRq, Fields.COMMON_USE_REQUEST_ID));
			oRq.OMcopyField(oRp, OMTags.OM_FIELD_USER);
			oRq.OMcopyField(oRp, OMTags.OM_FIELD_RP_LANG);
			oRq.OMcopyField(oRp, OMTags.OM_FIELD_SYSTEM);
			return oRp;
		}

		// end of response: one empty 32766 = success, or code then text
		public static OMNM Ok(OMNM oRp)
		{
			oRp.OMaddData(OMTags.OM_FIELD_ERROR, "");
			return oRp;
		}

		public static OMNM Fail(OMNM oRp, int iCode, string sText)
		{
			oRp.OMaddData(OMTags.OM_FIELD_ERROR, iCode.ToString());
			oRp.OMaddData(OMTags.OM_FIELD_ERROR, sText);
			return oRp;
		}

		// heartbeat answer: the client's 32752 values echoed, the server time in 50100/50101
		public static OMNM Pong(OMNM oRq)
		{
			OMNM oRp = Reply(oRq);
			oRq.OMcopyField(oRp, OMTags.OM_FIELD_TIME_STAMP);
			int iSecs, iUsecs;
			Utils.getTimestamp(out iSecs, out iUsecs);
			oRp.OMaddData(Fields.SSBOE, iSecs.ToString());
			oRp.OMaddData(Fields.USECS, iUsecs.ToString());
			return Ok(oRp);
		}

		public static string Dump(OMNM oNM)
		{
			StringBuilder oBuf = new StringBuilder();
			foreach (int iField in new SortedSet<int>(ToInts(oNM.OMgetFieldList())))
				foreach (string sValue in GetAll(oNM, iField))
					oBuf.Append(' ').Append(iField).Append('=').Append(sValue);
			return "{" + oBuf.ToString().Trim() + "}";
		}

		private static IEnumerable<int> ToInts(System.Collections.IList oKeys)
		{
			foreach (object oKey in oKeys)
				yield return Convert.ToInt32(oKey);
		}
	}

	// a TCP role: listens, and serves each connection on its own thread
	internal abstract class TcpRole
	{
		protected string PRO_sRole;
		protected TcpListener PRO_oListener;

		protected TcpRole(string sRole)
		{
			PRO_sRole = sRole;
		}

		public int Port
		{
			get { return ((IPEndPoint)PRO_oListener.LocalEndpoint).Port; }
		}

		// the "host:port" clients reach it at (loopback when it listens on any address)
		public string Address
		{
			get
			{
				IPAddress oAddr = ((IPEndPoint)PRO_oListener.LocalEndpoint).Address;
				if (oAddr.Equals(IPAddress.Any))
					oAddr = IPAddress.Loopback;
				return oAddr + ":" + Port;
			}
		}

		public void Start(IPAddress oBind, int iPort)
		{
			PRO_oListener = new TcpListener(oBind, iPort);
			PRO_oListener.Start();
			Thread oThread = new Thread(acceptLoop);
			oThread.IsBackground = true;
			oThread.Name = PRO_sRole;
			oThread.Start();
		}

		public void Stop()
		{
			PRO_oListener.Stop();
		}

		private void acceptLoop()
		{
			while (true)
			{
				Socket oSocket;
				try
				{
					oSocket = PRO_oListener.AcceptSocket();
				}
				catch (Exception)
				{
					return;
				}
				Thread oThread = new Thread(() => run(oSocket));
				oThread.IsBackground = true;
				oThread.Name = PRO_sRole + " connection";
				oThread.Start();
			}
		}

		private void run(Socket oSocket)
		{
			string sPeer = oSocket.RemoteEndPoint.ToString();
			Program.Log(PRO_sRole, "connection from " + sPeer);
			try
			{
				using (NetworkStream oStream = new NetworkStream(oSocket, true))
				{
					serve(oSocket, oStream);
				}
			}
			catch (Exception e)
			{
				Program.Log(PRO_sRole, "connection from " + sPeer + " failed: " + e.GetType().Name + ": " + e.Message);
			}
			finally
			{
				oSocket.Close();
			}
			Program.Log(PRO_sRole, "connection from " + sPeer + " closed");
		}

		protected abstract void serve(Socket oSocket, NetworkStream oStream);
	}

	// a TCP role that answers OMNM requests (field 0 = request name) in raw frames, no RU/IM handshake
	internal abstract class NmRole : TcpRole
	{
		protected NmRole(string sRole) : base(sRole)
		{
		}

		protected override void serve(Socket oSocket, NetworkStream oStream)
		{
			byte[] ayFrame;
			while ((ayFrame = Wire.ReadFrame(oStream)) != null)
			{
				List<OMNM> oReplies = new List<OMNM>();
				foreach (OMNM oRq in Wire.Parse(ayFrame))
				{
					string sRq = Wire.Get(oRq, Fields.COMMON_USE_REQUEST_ID);
					if (sRq == null)
						continue;
					if (Program.bVerbose)
						Program.Log(PRO_sRole, "<- " + Wire.Dump(oRq));
					OMNM oRp = sRq == OMResolver.RQ_PING ? Wire.Pong(oRq) : answer(sRq, oRq, oSocket);
					if (Program.bVerbose)
						Program.Log(PRO_sRole, "-> " + Wire.Dump(oRp));
					oReplies.Add(oRp);
				}
				if (oReplies.Count > 0)
					Wire.WriteFrame(oStream, Wire.Join(oReplies));
			}
		}

		// the complete response NM (head from Wire.Reply, end from Wire.Ok / Wire.Fail)
		protected abstract OMNM answer(string sRq, OMNM oRq, Socket oSocket);
	}
}
