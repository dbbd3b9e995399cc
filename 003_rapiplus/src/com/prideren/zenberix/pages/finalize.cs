/*
 * Asks the runtime for a full garbage collection through GC.Collect; the request fields and the
 * reply are not used.
 */
using System;
using System.Diagnostics;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class finalize : OMPage
    {
        public finalize()
            : base()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            Process.GetCurrentProcess();
            GC.Collect();
        }
    }
}
