// Stand-in for the Welteno servers: the wire the roles share (uint32 BE length frames holding OMNMs, written and read
// with rapiplus's own OMNM) and the TCP roles' accept loop and request/response loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal static class Wire
	{
		// the client's response conventions (analysis/wire.md 2.5)
		public const int RQ_NAME = 0;
		public const int MARK = 32760;
		public const int CONTEXT = 32761;
		public const int USER_DATA = 32765;
		public const int RP_CODE = 32766;
		public const int RP_NAME = 32767;
		public const int HB_TIME = 32752;
		public const int SRVR_SECS = 50100;
		public const int SRVR_USECS = 50101;

		public const string PING_RQ = "are_you_there";

		// one frame: uint32 BE length, then the payload; null at end of stream
		public static byte[] ReadFrame(Stream oIn)
		{
			byte[] ayLen = ReadAll(oIn, 4);
			if (ayLen == null)
				return null;
			long lLen = ((long)ayLen[0] << 24) | ((long)ayLen[1] << 16) | ((long)ayLen[2] << 8) | ayLen[3];
			if (lLen > int.MaxValue)
				throw new IOException("frame length " + lLen);
			byte[] ayData = ReadAll(oIn, (int)lLen);
			if (ayData == null)
				throw new IOException("stream closed inside a frame");
			return ayData;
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
			oRp.OMaddData(RP_NAME, Get(oRq, RQ_NAME));
			oRq.OMcopyField(oRp, MARK);
			oRq.OMcopyField(oRp, USER_DATA);
			oRq.OMcopyField(oRp, CONTEXT);
			return oRp;
		}

		// end of response: one empty 32766 = success, or code then text
		public static OMNM Ok(OMNM oRp)
		{
			oRp.OMaddData(RP_CODE, "");
			return oRp;
		}

		public static OMNM Fail(OMNM oRp, int iCode, string sText)
		{
			oRp.OMaddData(RP_CODE, iCode.ToString());
			oRp.OMaddData(RP_CODE, sText);
			return oRp;
		}

		// heartbeat answer: the client's 32752 values echoed, the server time in 50100/50101
		public static OMNM Pong(OMNM oRq)
		{
			OMNM oRp = Reply(oRq);
			oRq.OMcopyField(oRp, HB_TIME);
			long lUsecs = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10;
			oRp.OMaddData(SRVR_SECS, (lUsecs / 1000000).ToString());
			oRp.OMaddData(SRVR_USECS, (lUsecs % 1000000).ToString());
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
					string sRq = Wire.Get(oRq, Wire.RQ_NAME);
					if (sRq == null)
						continue;
					if (Program.bVerbose)
						Program.Log(PRO_sRole, "<- " + Wire.Dump(oRq));
					OMNM oRp = sRq == Wire.PING_RQ ? Wire.Pong(oRq) : answer(sRq, oRq, oSocket);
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
