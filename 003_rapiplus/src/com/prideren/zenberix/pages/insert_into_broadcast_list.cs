/*
 * Adds the device named in the request's device-name field to the verse's broadcast list; nothing
 * is written back to the reply.
 */
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class insert_into_broadcast_list : OMPage
    {
        public insert_into_broadcast_list()
            : base()
        {
            this.OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMinsertIntoBroadcastList(OMPage.getParam(oReadNM, OM_FIELD_ID.DEVICE_NAME));
        }
    }
}
