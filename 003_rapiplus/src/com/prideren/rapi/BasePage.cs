/*
 * Base for OM pages tagged "RApi.NET": OMrunPage looks up the REngine stored in the verse under
 * Constants.RENGINE_NAME and passes it to the subclass's runPage.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    internal abstract class BasePage : OMPage
    {
        protected internal abstract void runPage(REngine oEngine, ZENBERIXVerse oVerse, string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg, string sLang);

        public BasePage()
        {
            PRO_sCategory = "RApi.NET";
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            try
            {
                REngine oEngine = (REngine)oVerse.OMfetchObject(Constants.RENGINE_NAME);
                if (oEngine == null)
                {
                    throw OMErrors.OMcreate(11, this, "RApiPage::OMrunPage");
                }

                runPage(oEngine, oVerse, sDeviceName, oReadNM, oWriteMsg, sLang);
            }
            catch (Exception e)
            {
                // Any failure, including a missing engine, is written back as one text field
                // holding the exception instead of propagating to the caller.
                OMNM oNM = new OMNM();

                oNM.OMaddData(20008, e.ToString());

                oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
            }

        }
    }
}
