/*
 * Request page that reads an encyclopaedia name and a package name, fetches that encyclopaedia
 * from the verse by name, and adds the package to it; it writes nothing to the reply.
 */
using System;

namespace com.prideren.zenberix.pages
{
	using NM	= com.prideren.zenberix.om.OMRoutineNames;

	class add_package_to_enc : com.prideren.zenberix.om.OMPage
	{

		const String help_str = 
			"MNM_ENC_NAME 1 data "
				+ "MNM_PACKAGE 1 data\n";

		public add_package_to_enc()
		{
			OMsetHelp(help_str);
		}

		public override void OMrunPage(com.prideren.zenberix.om.ZENBERIXVerse oVerse,
				String sCurDevice, 
				com.prideren.zenberix.om.OMNM   oReadNM,
				com.prideren.zenberix.om.OMMessage oWriteMsg,
				String sLang)
		{
			String sEnc = getParam(oReadNM, NM.OM_ENC_NAME);

			String sPackageName = getParam(oReadNM, NM.OM_PACKAGE);

			// The lookup result is used directly, so any failure to find the encyclopaedia comes
			// from OMgetEnc itself or from the call made on its result.
			oVerse.OMgetEnc(sEnc).OMaddPackage(sPackageName);
		}
	}
}
