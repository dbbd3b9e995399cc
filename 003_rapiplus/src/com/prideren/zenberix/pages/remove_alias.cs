/*
 * Removes the alias whose key is in the request's first generic parameter field.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class remove_alias : OMPage
    {

        public remove_alias()
            : base()
        {
            this.OMsetHelp("MNM_GENERIC_PARAMETER 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            String key = null;
            OMNM oNM = null;

            key = OMPage.getParam(oReadNM, OM_FIELD_ID.GENERIC_PARAMETER1);

            oVerse.OMremoveAlias(key);

            // Only English callers get a confirmation line. Other languages get no reply, though
            // the alias is removed either way.
            if (0 == sLang.CompareTo("english"))
            {
                // build and send back response for English Only

                oNM = new OMNM();
                oNM.OMaddData(OM_FIELD_ID.GENERIC_TEXT, "Alias " + key + " has been removeed.\n");
                oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
            }
        }
    }
}
