/*
 * Writes the text of the request's GENERIC_TEXT field to the log through OMMisc.OMlog; no reply is
 * produced.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class log_msg : OMPage
    {

        public log_msg()
            : base()
        {
            this.OMsetHelp("MNM_TEXT 1 <msg>\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMMisc.OMlog(OMPage.getParam(oReadNM, OM_FIELD_ID.GENERIC_TEXT));
        }
    }
}
