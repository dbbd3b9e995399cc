/*
 * Request page that adds a page reference, made of a page routine name and a lex reference, to a
 * named encyclopaedia. It tries the lexed lookup first and falls back to the plain page
 * encyclopaedia only on a bad-parameter error. The help format and the fully-qualified flag are
 * used only when the lexed variant is found.
 */
using System;

namespace com.prideren.zenberix.pages
{
	using NM = com.prideren.zenberix.om.OMRoutineNames;

	class add_page_ref : com.prideren.zenberix.om.OMPage
	{
		const String help_str = 
			"MNM_ENC_NAME 1 data "
				+ "MNM_PAGE_ROUTINE_NAME 1 data "
				+ "MNM_LEX_REF 1 data "
				+ "[MNM_HELP_FMT 1 data] "
				+ "[MNM_IS_FULLY_QUALIFIED 1 {yes|no}]\n";

		public add_page_ref()
		{
			OMsetHelp(help_str);
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			com.prideren.zenberix.om.OMPageEnc oPageEnc = null;
			com.prideren.zenberix.om.OMLexedEnc oLexedEnc = null;

			String sEnc = "";
			String sPageRout = "";
			String sLnam = "";
			String sFmt = "";
			String sIsFullyQual = "";

			bool bLexCheck = false;

			bool bIsFullyQual = false;

			sEnc = getParam(oReadNM, NM.OM_ENC_NAME);
			sPageRout = getParam(oReadNM, NM.OM_PAGE_ROUTINE_NAME);
			sLnam = getParam(oReadNM, NM.OM_LEX_REF);
			sFmt = getOptParam(oReadNM, NM.OM_HELP_FMT);
			sIsFullyQual = getOptParam(oReadNM, NM.OM_IS_FULLY_QUALIFIED);

			// An empty value counts as "no"; any other value, such as "Yes", is rejected because
			// the comparison is case-sensitive.
			if (sIsFullyQual.CompareTo("yes") == 0)
			{
				bIsFullyQual = true;
			}
			else if(sIsFullyQual.CompareTo("no") == 0 || sIsFullyQual.Length == 0)
			{
				bIsFullyQual = false;
			}
			else
			{
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, 
					this, "add_page_ref");
			}

			// Only a bad-parameter error from the lexed lookup leads to OMgetPageEnc. Any other
			// OMException is rethrown, and errors from the fallback lookup pass through unchanged.
			try
			{
				oLexedEnc = oVerse.OMgetLexedPageEnc(sEnc);
				bLexCheck = true;
			}
			catch(com.prideren.zenberix.om.OMException e)
			{
				if (e.OMgetLastError() == com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR)
				{
					oPageEnc = oVerse.OMgetPageEnc(sEnc);
					bLexCheck = false;
				}
				else
				{
					throw e;
				}
			}
			
			if (bLexCheck)
			{
				oLexedEnc.OMaddPageRef(sPageRout, sLnam, sFmt, 0, bIsFullyQual);
			}
			else
			{
				// The plain encyclopaedia's call takes only the routine name and the lex
				// reference, so sFmt and the flag have no effect on this path.
				oPageEnc.OMaddPageRef(sPageRout, sLnam);
			}
		}
	}
}
