/*
 * Appends the logger's dump to the reply message as one text block. It reads no request parameters
 * and does no language check.
 */
using System;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_log_info : OMPage {

    public display_log_info()
	{
	}
    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	{
      OMNM oNM = new OMNM();
      StringBuilder sbOut = new StringBuilder();

	  OMMisc.OMgetLogger().OMdump(sbOut);
	  OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());
    }   
  }

}
