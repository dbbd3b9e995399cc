/*
 * Looks up the encyclopaedia named in the request's ENC_NAME field and flushes its cache; no reply
 * text is written.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{

    internal class flush_cache : OMPage
    {

        public flush_cache()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            string sEncName = OMPage.getParam(oReadNM, OM_FIELD_ID.ENC_NAME);
            oVerse.OMgetEnc(sEncName).OMflushCache();
        }
    }
}
