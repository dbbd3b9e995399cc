/*
 * Enables the connector named by the request's device-name field through the verse, and writes
 * nothing to the reply.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class enable_connector : OMPage
    {
        public enable_connector()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMenableConnector(OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME));
        }
    }
}
