/*
 * Writes each string from OMMisc.OMgetEnvList on its own line and appends the result to the reply.
 * No language check is made and no request fields are read.
 */
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_envs : OMPage
    {

        public list_envs()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder(8192);
            OMNM oNM = new OMNM();

            IEnumerator oEnum = OMMisc.OMgetEnvList().GetEnumerator();

            while (oEnum.MoveNext())
            {
                oData.Append((string)oEnum.Current + "\n");
            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());

        }
    }
}
