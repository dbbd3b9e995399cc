/*
 * Request page that reads an encyclopaedia name and registers it through OMaddLexedPageEnc, the
 * same call add_lexed_page_enc makes. When the request language is English it also appends a
 * confirmation message; otherwise the encyclopaedia is added without any reply text.
 */
using System;

namespace com.prideren.zenberix.pages
{
	using NM = com.prideren.zenberix.om.OMRoutineNames;

	class add_enc : com.prideren.zenberix.om.OMPage
	{
		const String help_str = 
			"MNM_ENC_NAME 1 data\n";

		public add_enc()
		{
			OMsetHelp(help_str);
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sName;
			com.prideren.zenberix.om.OMNM _NM = null;

			sName = getParam(oReadNM, NM.OM_ENC_NAME); 
			
			// Registration runs before the language check, so a failure here means no reply
			// message is built.
			oVerse.OMaddLexedPageEnc(sName);


			if (sLang.CompareTo(com.prideren.zenberix.om.OMConstants.LANG_ENGLISH)==0)
			{	
				// build response message
				_NM = new com.prideren.zenberix.om.OMNM();

				// add fields to Response nm
				_NM.OMaddData(com.prideren.zenberix.om.OMRoutineNames.OM_MYMESSAGE,
						"Encyclopaedia " + sName + " has been added.\n");

				oWriteMsg.OMappendMsg(_NM.OMwriteMsg());
			}
		}
	}
}
