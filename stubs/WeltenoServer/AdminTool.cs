// Stand-in for the Welteno admin tool: runs one page on a program's admin connector and prints the reply.
// The target is a connection point name (resolved with the location broker's "resolve") or a literal host:port.
// It connects with the RU/IM handshake (auth name = the target) through rapiplus's own OMClientStream, sends
//   {0:<page>, 32765:"english", <field>:<value>...}
// and reads the reply NMs up to the one with 32766: their 20008 text is printed; 32766 empty = success, else code, text.
using System;
using System.Collections.Generic;
using System.Text;
using com.prideren.rapi;
using com.prideren.zenberix.om;

namespace WeltenoServer
{
	internal static class AdminTool
	{
		public const string DEF_LB = "127.0.0.1:64100";

		// runs sPage on sTarget; sText gets the reply text, one line per 20008 value; returns the page's error code
		// (0 = success). A target that cannot be resolved or reached throws an OMException.
		public static int Run(string sTarget, string sLbAddr, string sPage, IDictionary<int, string> oFields, out string sText)
		{
			OMAddress oAddr = OMResolver.parseAddr(sTarget);
			if (oAddr.OMgetType() == 1)
			{
				OMNM oRq = new OMNM();
				oRq.OMaddData(Fields.COMMON_USE_REQUEST_ID, OMResolver.RQ_RESOLVE);
				oRq.OMaddData(OMResolver.FLD_NAME, sTarget);
				List<OMNM> oRp = ask(OMResolver.parseAddr(sLbAddr ?? DEF_LB), null, OMTags.DO_NOT_AUTHENTICATE, oRq);
				OMNM oLast = oRp[oRp.Count - 1];
				if (code(oLast) != 0)
					throw OMErrors.OMcreate(7, "AdminTool", "resolve " + sTarget + ": " + oLast.OMgetDataString(OMTags.OM_FIELD_ERROR, 1));
				oAddr = OMResolver.parseAddr(Wire.Get(oLast, OMResolver.FLD_ADDRESS));
			}

			OMNM oPageRq = new OMNM();
			oPageRq.OMaddData(Fields.COMMON_USE_REQUEST_ID, sPage);
			oPageRq.OMaddData(OMUtilityConstants.OM_TM_TEXT_TYPE, "english");
			if (oFields != null)
				foreach (KeyValuePair<int, string> oField in oFields)
					oPageRq.OMaddData(oField.Key, oField.Value);
			List<OMNM> oReply = ask(oAddr, sTarget, OMTags.AUTHENTICATE, oPageRq);

			StringBuilder oBuf = new StringBuilder();
			foreach (OMNM oNM in oReply)
				foreach (string sLine in Wire.GetAll(oNM, OMUtilityConstants.OM_TM_TEXT_DATA))
					oBuf.Append(sLine.TrimEnd('\n')).Append('\n');
			sText = oBuf.ToString();
			return code(oReply[oReply.Count - 1]);
		}

		// 32766: one (empty) value = success, else code then text
		private static int code(OMNM oNM)
		{
			return oNM.OMgetFieldCount(OMTags.OM_FIELD_ERROR) < 2 ? 0 : Convert.ToInt32(Wire.Get(oNM, OMTags.OM_FIELD_ERROR));
		}

		// one request on a new connection; the reply NMs up to the one that carries 32766
		private static List<OMNM> ask(OMAddress oAddr, string sAuthName, int iAuthFlag, OMNM oRq)
		{
			OMClientStream oStream = new OMClientStream(oAddr.OMgetAddress() ?? oAddr.OMgetHost(), oAddr.OMgetPort(), null, 0,
				"admin_tool", sAuthName, iAuthFlag, OMStream.NO_ENCODING);
			try
			{
				oStream.PRO_oSocket.ReceiveTimeout = 30000;
				oStream.OMputMessage(oRq.OMwriteMsg());
				List<OMNM> oList = new List<OMNM>();
				while (true)
				{
					OMMessage oMsg = oStream.OMgetMessage();
					if (oMsg == null)
						throw OMErrors.OMcreate(1001, "AdminTool", "no reply");
					OMNM oNM = new OMNM(oMsg);
					do
					{
						oList.Add(oNM.OMcopy());
						if (oNM.OMgetFieldCount(OMTags.OM_FIELD_ERROR) > 0)
							return oList;
					} while (oNM.OMnext());
				}
			}
			finally
			{
				oStream.OMcloseStream();
			}
		}

		// the command: prints the text and the error code; exit 0 = success, else the code (at most 255)
		public static int Command(string sTarget, string sLbAddr, string sPage, IDictionary<int, string> oFields)
		{
			string sText;
			int iCode;
			try
			{
				iCode = Run(sTarget, sLbAddr, sPage, oFields, out sText);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("WeltenoServer --admin: " + e.Message);
				return 1;
			}
			Console.Write(sText);
			Console.WriteLine(iCode == 0 ? "error code: none" : "error code: " + iCode + " " + OMErrors.OMgetErrorDesc(iCode));
			return iCode == 0 ? 0 : Math.Min(iCode, 255);
		}
	}
}
