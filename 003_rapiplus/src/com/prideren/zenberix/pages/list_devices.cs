/*
 * Writes the name of every device the verse knows, one per line, and appends the text to the
 * reply. No type filter and no language check are applied, so every entry of OMgetDeviceList is
 * listed.
 */
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_devices : OMPage
    {

        public list_devices()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMDeviceInfo devInfo = null;
            IEnumerator oEnum = null;
            StringBuilder oData = new StringBuilder();
            OMNM oNM = new OMNM();

            oEnum = oVerse.OMgetDeviceList().GetEnumerator();

            while (oEnum.MoveNext())
            {
                devInfo = (OMDeviceInfo)oEnum.Current;
                oData.Append(devInfo.OMgetDeviceName() + "\n");
            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }
    }
}
