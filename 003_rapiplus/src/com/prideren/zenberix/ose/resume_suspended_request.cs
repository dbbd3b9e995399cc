/*
 * Page that asks the named stream engine to resume the suspended request whose key is given in
 * parameter 24000. It raises OMErrors code 7 when resumeSuspRq returns false.
 */
using System;
using OMException = com.prideren.zenberix.om.OMException;
using OMErrors = com.prideren.zenberix.om.OMErrors;
using OMNM = com.prideren.zenberix.om.OMNM;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMMessage = com.prideren.zenberix.om.OMMessage;
using OMPage = com.prideren.zenberix.om.OMPage;

namespace com.prideren.zenberix.ose
{
    internal class resume_suspended_request : ZenberixStreamEnginePage
    {
        public resume_suspended_request()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang)
        {
            ZenberixStreamEngine oEngine = getEngine(oVerse, oReadNM);
            String sKey = OMPage.getParam(oReadNM, 24000);

            if (!oEngine.resumeSuspRq(sKey))
            {
                throw OMErrors.OMcreate(7, this, "resume_suspended_request");
            }
        }
    }
}
