/*
 * Request page that reads an encyclopaedia name and a table name, fetches the encyclopaedia as a
 * lexed encyclopaedia, and adds the table to it.
 */
using System;

namespace com.prideren.zenberix.pages
{
	class add_page_tbl : com.prideren.zenberix.om.OMPage
	{
		const String help_str = 
			"MNM_ENC_NAME 1 data "
				+ "MNM_TBL_NAME 1 data\n";

		public add_page_tbl()
		{
			OMsetHelp(help_str);
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sEnc = getParam(oReadNM, 
					com.prideren.zenberix.om.OMRoutineNames.OM_ENC_NAME);
			String sTbl = getParam(oReadNM, 
					com.prideren.zenberix.om.OMRoutineNames.OM_TBL_NAME);
			com.prideren.zenberix.om.OMLexedEnc oEnc;

			// An InvalidCastException from the lookup is reported as the bad-parameter error; any
			// other exception from the lookup passes through unchanged.
			try
			{
				oEnc = oVerse.OMgetLexedPageEnc(sEnc);
			}
			catch (System.InvalidCastException)
			{
				throw com.prideren.zenberix.om.OMErrors.OMcreate(com.prideren.zenberix.om.OMErrors.OM_BAD_PARM_ERR, 
						this, 
						"add_page_tbl");
			}

			oEnc.OMaddPageTbl(sTbl);
		}
	}
}
