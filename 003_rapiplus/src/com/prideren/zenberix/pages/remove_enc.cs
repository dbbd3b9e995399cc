/*
 * Removes a named encyclopaedia once nothing subscribes to it.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class remove_enc : OMPage
    {

        public remove_enc()
            : base()
        {
            this.OMsetHelp("MNM_ENC_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            string key = "";
            OMNM oNM = null;

            key = OMPage.getParam(oReadNM, OM_FIELD_ID.ENC_NAME);

            // A reference count above zero raises an encyclopaedia-remove error, so an
            // encyclopaedia still in use is kept; the count must reach 0 before removal.
            if (oVerse.OMgetEnc(key).OMgetRefCount() > 0)
            {
                throw (OMErrors.OMcreate(OMErrors.VIR_ENC_REMOVE_ERROR, this, "remove_enc"));
            }

            oVerse.OMremoveEnc(key);

            // Only English callers receive the confirmation line; the encyclopaedia is removed
            // either way.
            if (0 == sLang.CompareTo("english"))
            {
                // build and send back response for English Only

                oNM = new OMNM();
                oNM.OMaddData(OM_FIELD_ID.GENERIC_TEXT, "Encyclopaedia " + key + " has been removed.\n");
                oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
            }
        }
    }
}
