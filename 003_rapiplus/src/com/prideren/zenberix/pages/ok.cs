/*
 * Does nothing when run and writes no reply text.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    class ok : OMPage
    {
        public ok()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
        }
    }
}
