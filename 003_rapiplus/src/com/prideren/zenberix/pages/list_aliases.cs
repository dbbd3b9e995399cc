/*
 * Writes each entry from the verse's alias collection on its own line and appends the text to the
 * reply. Each entry is cast to string, so the collection must hold strings. An empty collection
 * yields empty text.
 */
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_aliases : OMPage
    {
        public list_aliases()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            IEnumerator oEnum = null;
            StringBuilder oData = new StringBuilder();
            OMNM oNM = new OMNM();

            oEnum = oVerse.OMgetAliases().GetEnumerator();

            while (oEnum.MoveNext())
            {
                oData.Append((string)oEnum.Current + "\n");
            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }
    }
}
