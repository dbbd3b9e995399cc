// Stand-in for the Welteno location broker: a name registry. Connectors register ("update") and unregister ("delete")
// their connection point name with its "host:port"; clients "resolve" a name to its "host:port". Raw OMNM frames, no
// RU/IM handshake (LbTask: OMClientStream with flag 9, encoding 1).
//   {0:"are_you_there", 32752:secs, 32752:usecs}  -> {32767:"are_you_there", 32752.., 50100:secs, 50101:usecs, 32766:""}
//   {0:"resolve", 30110:name}                     -> {32767:"resolve", 30110:name, 30101:"host:port", 32766:""}
//   {0:"update", 30110:name, 30101:"host:port"}   -> {32767:"update", 30110:name, 30101:"host:port", 32766:""}
//   {0:"delete", 30110:name}                      -> {32767:"delete", 30110:name, 32766:""}
// An unknown name, a missing field or an unknown request ends in {32767:<rq>, 32766:"6", 32766:"<text>"}.
// Every answer also carries the request's 32760/32765/32761.
using System.Collections.Generic;
using System.Net.Sockets;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal class LocationBroker : NmRole
	{
		private readonly Dictionary<string, string> PRI_oNames = new Dictionary<string, string>();

		public LocationBroker() : base("broker")
		{
		}

		public void Register(string sName, string sAddr)
		{
			lock (PRI_oNames)
				PRI_oNames[sName] = sAddr;
			Program.Log(PRO_sRole, sName + " -> " + sAddr);
		}

		public bool Unregister(string sName)
		{
			bool bFound;
			lock (PRI_oNames)
				bFound = PRI_oNames.Remove(sName);
			if (bFound)
				Program.Log(PRO_sRole, sName + " removed");
			return bFound;
		}

		public string Lookup(string sName)
		{
			string sAddr;
			lock (PRI_oNames)
				return PRI_oNames.TryGetValue(sName, out sAddr) ? sAddr : null;
		}

		protected override OMNM answer(string sRq, OMNM oRq, Socket oSocket)
		{
			OMNM oRp = Wire.Reply(oRq);
			string sName = Wire.Get(oRq, OMResolver.FLD_NAME);
			string sAddr = Wire.Get(oRq, OMResolver.FLD_ADDRESS);
			if (sRq != OMResolver.RQ_RESOLVE && sRq != OMResolver.RQ_UPDATE && sRq != OMResolver.RQ_DELETE)
				return Wire.Fail(oRp, OMErrors.OM_BADARGS, "unknown request " + sRq);
			if (string.IsNullOrEmpty(sName))
				return Wire.Fail(oRp, OMErrors.OM_BADARGS, "no name (field " + OMResolver.FLD_NAME + ")");
			oRp.OMaddData(OMResolver.FLD_NAME, sName);

			if (sRq == OMResolver.RQ_RESOLVE)
			{
				sAddr = Lookup(sName);
				if (sAddr == null)
				{
					Program.Log(PRO_sRole, "resolve " + sName + ": unknown");
					return Wire.Fail(oRp, OMErrors.OM_BADARGS, "unknown name " + sName);
				}
				Program.Log(PRO_sRole, "resolve " + sName + ": " + sAddr);
				oRp.OMaddData(OMResolver.FLD_ADDRESS, sAddr);
				return Wire.Ok(oRp);
			}
			if (sRq == OMResolver.RQ_UPDATE)
			{
				if (string.IsNullOrEmpty(sAddr))
					return Wire.Fail(oRp, OMErrors.OM_BADARGS, "no address (field " + OMResolver.FLD_ADDRESS + ")");
				Register(sName, sAddr);
				oRp.OMaddData(OMResolver.FLD_ADDRESS, sAddr);
				return Wire.Ok(oRp);
			}
			if (!Unregister(sName))
				return Wire.Fail(oRp, OMErrors.OM_BADARGS, "unknown name " + sName);
			return Wire.Ok(oRp);
		}
	}
}
