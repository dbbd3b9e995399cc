/*
 * Reports when the verse started, as a separate date and time, and how long it has been running
 * since then. The text is appended to the reply whatever the language.
 */
using System;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class display_uptime : OMPage
    {
        public display_uptime()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMNM oNM = new OMNM();
            StringBuilder oData = new StringBuilder();
            DateTime oCurTime = DateTime.Now;
            TimeSpan oDeltaTime;

            long lElapsedTime;

            oDeltaTime = oCurTime.Subtract(oVerse.OMgetStartTime());
            // The cast drops fractions of a second, so 90.7 seconds since the start becomes 90
            // before OMelapsed formats it.
            lElapsedTime = (long)oDeltaTime.TotalSeconds;
            oData.Append("      Start Date : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.DATE) + "\n");
            oData.Append("      Start Time : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.TIME) + "\n");
            oData.Append("\n");
            oData.Append("         Elapsed : " + OMMisc.OMelapsed(lElapsedTime));
            oData.Append("\n");
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        } 
    } 
}
