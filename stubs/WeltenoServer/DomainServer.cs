// Stand-in for the Welteno domain server: it tells a client which location brokers serve its domain. Raw OMNM frames,
// no RU/IM handshake (DsTask: OMClientStream with flag 9, encoding 1).
//   {0:"are_you_there", 32752:secs, 32752:usecs}  -> {32767:"are_you_there", 32752.., 50100:secs, 50101:usecs, 32766:""}
//   {0:"domain", 30110:domain}                    -> {32767:"domain", 30110:domain, 30101:"host:port" (one per broker), 32766:""}
// The brokers are those given with --broker, else this machine's address the client reached, with the broker port.
// An unknown request ends in {32767:<rq>, 32766:"6", 32766:"<text>"}.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class DomainServer : NmRole
	{
		private readonly List<string> PRI_oBrokers;
		private readonly int PRI_iBrokerPort;

		public DomainServer(List<string> oBrokers, int iBrokerPort) : base("domain")
		{
			PRI_oBrokers = oBrokers;
			PRI_iBrokerPort = iBrokerPort;
		}

		protected override OMNM answer(string sRq, OMNM oRq, Socket oSocket)
		{
			OMNM oRp = Wire.Reply(oRq);
			if (sRq != OMResolver.RQ_DOMAIN)
				return Wire.Fail(oRp, OMErrors.OM_BADARGS, "unknown request " + sRq);
			oRq.OMcopyField(oRp, OMResolver.FLD_NAME);
			List<string> oBrokers = PRI_oBrokers;
			if (oBrokers.Count == 0)
				oBrokers = new List<string> { ((IPEndPoint)oSocket.LocalEndPoint).Address + ":" + PRI_iBrokerPort };
			foreach (string sBroker in oBrokers)
				oRp.OMaddData(OMResolver.FLD_ADDRESS, sBroker);
			Program.Log(PRO_sRole, "domain " + Wire.Get(oRq, OMResolver.FLD_NAME) + ": " + string.Join("~", oBrokers));
			return Wire.Ok(oRp);
		}
	}
}
