using System;
using System.Collections;
using System.Text;

namespace com.prideren.zenberix.om
{
	/// <summary> OMException - numbered runtime error; keeps the chain of codes appended on the way up.</summary>
	public class OMException : Exception
	{
		private ArrayList PRI_oCodes = new ArrayList();
		private ArrayList PRI_oTexts = new ArrayList();

		public OMException()
		{
		}

		public OMException(int iCode, string sText)
		{
			OMadd(iCode, sText);
		}

		internal void OMadd(int iCode, string sText)
		{
			PRI_oCodes.Add(iCode);
			PRI_oTexts.Add(sText);
		}

		public virtual int OMgetFirstError()
		{
			return PRI_oCodes.Count == 0 ? 0 : (int)PRI_oCodes[0];
		}

		public virtual int OMgetLastError()
		{
			return PRI_oCodes.Count == 0 ? 0 : (int)PRI_oCodes[PRI_oCodes.Count - 1];
		}

		public virtual string OMgetErrorText()
		{
			StringBuilder oBuf = new StringBuilder();
			for (int i = PRI_oCodes.Count - 1; i >= 0; i--)
			{
				int iCode = (int)PRI_oCodes[i];
				oBuf.Append("error ").Append(iCode).Append(" (").Append(OMErrors.OMgetErrorDesc(iCode)).Append(")");
				if (PRI_oTexts[i] != null)
				{
					oBuf.Append(" : ").Append(PRI_oTexts[i]);
				}
				if (i > 0)
				{
					oBuf.Append("\n");
				}
			}
			return oBuf.ToString();
		}

		public override string Message
		{
			get { return OMgetErrorText(); }
		}

		public override string ToString()
		{
			return "OMException : " + OMgetErrorText();
		}
	}
}
