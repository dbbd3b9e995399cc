// Stand-in for the Welteno logger: a UDP sink. Each datagram the client's OMLogger sends is uint32 BE length + raw OMNMs;
// it is counted, and printed when asked (--print-log). Nothing is ever sent back.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class LoggerSink
	{
		private UdpClient PRI_oSocket;
		public bool bPrint;
		public int iDatagrams;

		public int Port
		{
			get { return ((IPEndPoint)PRI_oSocket.Client.LocalEndPoint).Port; }
		}

		public void Start(IPAddress oBind, int iPort)
		{
			PRI_oSocket = new UdpClient(new IPEndPoint(oBind, iPort));
			Thread oThread = new Thread(receiveLoop);
			oThread.IsBackground = true;
			oThread.Name = "logger";
			oThread.Start();
		}

		public void Stop()
		{
			PRI_oSocket.Close();
		}

		private void receiveLoop()
		{
			while (true)
			{
				IPEndPoint oFrom = new IPEndPoint(IPAddress.Any, 0);
				byte[] ayData;
				try
				{
					ayData = PRI_oSocket.Receive(ref oFrom);
				}
				catch (SocketException)
				{
					continue;
				}
				catch (Exception)
				{
					return;
				}
				int iCount = Interlocked.Increment(ref iDatagrams);
				if (bPrint)
					Program.Log("logger", "#" + iCount + " from " + oFrom + ": " + describe(ayData));
			}
		}

		private static string describe(byte[] ayData)
		{
			try
			{
				if (ayData.Length < 4)
					return ayData.Length + " bytes";
				byte[] ayPayload = new byte[ayData.Length - 4];
				Array.Copy(ayData, 4, ayPayload, 0, ayPayload.Length);
				string sText = "";
				foreach (OMNM oNM in Wire.Parse(ayPayload))
					sText += Wire.Dump(oNM);
				return sText;
			}
			catch (Exception)
			{
				return ayData.Length + " bytes (not OMNM)";
			}
		}
	}
}
