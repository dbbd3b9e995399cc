/*
 * Lists encyclopaedia names, one per line, in the reply text.
 */
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_enc : OMPage
    {
        public list_enc()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMEnc oEnc = null;
            IEnumerator oEnum = null;
            StringBuilder oData = new StringBuilder();
            OMNM oNM = new OMNM();

            oEnum = oVerse.OMgetEncList().GetEnumerator();

            while (oEnum.MoveNext())
            {
                oEnc = (OMEnc)oEnum.Current;
                // Only encyclopaedias of type OBJFACTORY are listed, the same set the help page
                // describes; others are skipped silently.
                if (oEnc.OMgetType() == OMEnc.OBJFACTORY)
                {
                    oData.Append(oEnc.OMgetName() + "\n");
                }
            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }
    }
}
