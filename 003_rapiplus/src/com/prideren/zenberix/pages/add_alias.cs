/*
 * Request page that takes one generic parameter as an alias name and registers it with OMaddAlias
 * on the verse. Only when the request language is English does it also append a confirmation
 * message to the reply.
 */
using System;

namespace com.prideren.zenberix.pages
{
	class add_alias : com.prideren.zenberix.om.OMPage
	{
		const String help_str = 
			"MNM_GENERIC_PARAMETER 1 data\n";

		public add_alias()
		{
			OMsetHelp(help_str);
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice,
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sName;
			com.prideren.zenberix.om.OMNM _NM = null;

			// Parse Request NM
			sName = getParam(oReadNM, com.prideren.zenberix.om.OMRoutineNames.OM_GENERIC_PARAMETER); 
			
			oVerse.OMaddAlias(sName);

			// The alias is already added before this check, so requests in any other language
			// still add it and simply get no reply text.
			if (sLang.CompareTo(com.prideren.zenberix.om.OMConstants.LANG_ENGLISH)==0)
			{	
				_NM = new com.prideren.zenberix.om.OMNM();
				_NM.OMaddData(com.prideren.zenberix.om.OMRoutineNames.OM_MYMESSAGE,
						"Alias " + sName + " has been added.\n");

				oWriteMsg.OMappendMsg(_NM.OMwriteMsg());
			}
		}
	}
}
