using System;
using System.Text;

namespace com.prideren.zenberix.om
{
	/// <summary> OMPage: base of the admin pages an OMPageEnc runs by name.</summary>
	internal class OMPage : OMPrimal
	{
		/* text field of a reply */
		public const int TEXT_FIELD = 20008;

		protected internal string PRO_sCategory;
		protected internal string PRO_sHelp;

		public OMPage()
		{
			PRO_sCategory = "ZenberixVerse.NET";
			PRO_sHelp = "";
		}

		/// <summary> Serves the request oReadNM; the reply goes into oWriteMsg.</summary>
		public virtual void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			throw OMErrors.OMcreate(7, this, "OMrunPage");
		}

		public virtual string OMgetCategory() { return PRO_sCategory; }
		public virtual string OMgetHelp() { return PRO_sHelp; }
		public virtual void OMsetHelp(string sHelp) { PRO_sHelp = sHelp; }

		/* parameters of a request */
		public static bool empty(string s)
		{
			return s == null || s.Length == 0;
		}

		public static string getParam(OMNM oNM, int iField)
		{
			return getParam(oNM, iField, 0);
		}

		public static string getParam(OMNM oNM, int iField, int iIndex)
		{
			if (oNM.OMgetFieldCount(iField) <= iIndex)
			{
				throw OMErrors.OMcreate(11, "OMPage", "getParam");
			}
			return oNM.OMgetDataString(iField, iIndex);
		}

		public static string getOptParam(OMNM oNM, int iField)
		{
			return getOptParam(oNM, iField, 0);
		}

		public static string getOptParam(OMNM oNM, int iField, int iIndex)
		{
			if (oNM.OMgetFieldCount(iField) <= iIndex)
			{
				return "";
			}
			string s = oNM.OMgetDataString(iField, iIndex);
			return s == null ? "" : s;
		}

		public static int getParamInt(OMNM oNM, int iField)
		{
			return getParamInt(oNM, iField, 0);
		}

		public static int getParamInt(OMNM oNM, int iField, int iIndex)
		{
			try
			{
				return Int32.Parse(getParam(oNM, iField, iIndex).Trim());
			}
			catch (FormatException)
			{
				throw OMErrors.OMcreate(6, "OMPage", "getParamInt");
			}
			catch (OverflowException)
			{
				throw OMErrors.OMcreate(6, "OMPage", "getParamInt");
			}
		}

		public static long getParamLong(OMNM oNM, int iField)
		{
			try
			{
				return Int64.Parse(getParam(oNM, iField, 0).Trim());
			}
			catch (FormatException)
			{
				throw OMErrors.OMcreate(6, "OMPage", "getParamLong");
			}
			catch (OverflowException)
			{
				throw OMErrors.OMcreate(6, "OMPage", "getParamLong");
			}
		}

		/* text replies */
		public static void appendText(OMMessage oMsg, OMNM oNM, string sText)
		{
			oNM.OMaddData(TEXT_FIELD, sText);
			oMsg.OMappendMsg(oNM.OMwriteMsg());
		}

		public static void addLine(OMNM oNM)
		{
			oNM.OMaddData(TEXT_FIELD, new string('-', 79) + "\n");
		}

		/// <summary> The boxed title of an english reply: who answers, when, and to what request.</summary>
		public static string addTextHeader(string sRequest, string sAdmin)
		{
			DateTime oNow = DateTime.Now;
			string sTime = oNow.ToString("HH:mm:ss");
			string sDate = oNow.ToString("yyyy-MM-dd");
			string sName = "(" + sAdmin + "@" + OMMisc.OMgetEnv("MML_DOMAIN_NAME") + ")";
			string sPB = "Powered by ZENBERIX(r)";

			int iCount = 5 + sAdmin.Length + 1 + sName.Length + 1 + 3 + 1;
			iCount = Math.Max(iCount, sPB.Length + 1);
			iCount = Math.Max(iCount, 1 + sTime.Length + 1 + sRequest.Length + 1 + sDate.Length + 1);

			StringBuilder oHeader = new StringBuilder();
			oHeader.Append(" --- ").Append(sAdmin).Append(" ").Append(sName).Append(" ");
			oHeader.Append('-', iCount - 1 - sAdmin.Length - 1 - sName.Length - 3 - 1).Append(" \n");
			oHeader.Append("|").Append(' ', iCount).Append("|\n");
			oHeader.Append("|").Append(' ', iCount - sPB.Length - 1).Append(sPB).Append(" |\n");
			oHeader.Append("|").Append(' ', iCount).Append("|\n");
			oHeader.Append("| ").Append(sTime).Append(' ', iCount - sTime.Length - 1 - sDate.Length - 1).Append(sDate).Append(" |\n");
			int iSpaces = Math.Max((iCount - sRequest.Length) / 2 - 1, 1 + sTime.Length);
			oHeader.Append("|").Append(' ', iSpaces).Append(sRequest);
			oHeader.Append(' ', Math.Max(iCount - iSpaces - sRequest.Length - 1, 0)).Append(" |\n");
			oHeader.Append(" ").Append('-', iCount).Append("\n\n");
			return oHeader.ToString();
		}
	}
}
