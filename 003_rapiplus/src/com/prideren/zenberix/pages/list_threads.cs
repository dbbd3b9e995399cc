/*
 * Lists the threads in OMMisc's process group by name, one per line, and appends the text to the
 * reply.
 */
using System.Collections;
using System.Threading;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_threads : OMPage
    {
        public list_threads()
            : base()
        {
        }

        //---------------------- OMrunPage ---------------------------//
        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();
            OMNM oNM = new OMNM();

            IEnumerator oEnum = OMMisc.OMgetProcGroup().GetEnumerator();

            while (oEnum.MoveNext())
            {
                // A thread that has finished or has not yet started reports IsAlive as false and
                // gets a (stale) suffix. A thread with no name prints an empty name before the
                // suffix or newline.
                if (((Thread)oEnum.Current).IsAlive)
                {
                    oData.Append(((Thread)oEnum.Current).Name + "\n");
                }
                else
                {
                    oData.Append(((Thread)oEnum.Current).Name + " (stale)\n");
                }

            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }
    }
}
