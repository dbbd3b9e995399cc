using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    /// <summary>
    /// No help text is set, and the request parameters are not read.
    /// </summary>
    internal class unset_trace_file : OMPage
    {
        /**
         * Constructor
         */
        public unset_trace_file() 
        {
        }

        /**
         * Executes the page
         *
         * @param oVerse the area containing the current contexts
         * @param sDeviceName the current device
         * @param oReadNM the action message being processed
         * @param oWriteMsg the reply message to be sent to the user
         * @param sLang the language used in the request
         */
        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            // The device, language and reply message are ignored; the trace file is unset
            // regardless of who asks.
            OMMisc.OMunsetTraceFile();
        }
    }
}
