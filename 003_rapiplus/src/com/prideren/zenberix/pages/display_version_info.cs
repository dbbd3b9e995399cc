/*
 * Appends the text from OMMisc.OMgetVersion to the reply; the request fields and language are not
 * read.
 */
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class display_version_info : OMPage
    {
        public display_version_info()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMNM oNM = new OMNM();
            StringBuilder oData = new StringBuilder();

            oData.Append(OMMisc.OMgetVersion());
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());

        } 
    } 
} 
