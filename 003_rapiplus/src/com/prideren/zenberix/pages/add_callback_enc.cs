/*
 * Request page that reads the encyclopaedia name field from the incoming message and passes it to
 * OMaddCallbackEnc on the verse; it writes nothing to the reply.
 */
using System;

namespace com.prideren.zenberix.pages
{
	class add_callback_enc : com.prideren.zenberix.om.OMPage
	{

		const String help_str = 
			"MNM_ENC_NAME 1 data\n";

		public add_callback_enc()
		{
			OMsetHelp(help_str);
		}
		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice,
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			oVerse.OMaddCallbackEnc(getParam(oReadNM, 
						com.prideren.zenberix.om.OMRoutineNames.OM_ENC_NAME));
		}
	}
}
