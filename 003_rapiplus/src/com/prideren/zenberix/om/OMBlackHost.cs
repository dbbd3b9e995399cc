using System;

namespace com.prideren.zenberix.om
{
    /**
     * Class OMBlackHost - a host that has been black listed, with the time
     * it was added, the time it was last seen and how often it was seen.
     */
    internal class OMBlackHost
    {
        /** the host name */
        private string PRI_sName;

        /** the time the host was added */
        private DateTime PRI_oAddTime;

        /** the time the host was last encountered */
        private DateTime PRI_oLastTime;

        /** the number of times the host was encountered */
        private int PRI_iEncounters;

        /**
         * Constructor
         *
         * @param sName the host name
         */
        public OMBlackHost(string sName)
        {
            PRI_sName = sName;
            // The constructor counts as the first encounter, so the add and last times both start
            // now and the count starts at 1.
            PRI_oAddTime = DateTime.Now;
            PRI_oLastTime = DateTime.Now;
            PRI_iEncounters = 1;
        }

        /**
         * Gets the host name
         *
         * @return the host name
         */
        public string OMgetHost()
        {
            return PRI_sName;
        }

        /**
         * Gets the time the host was added
         *
         * @return milliseconds since 1970-01-01 UTC
         */
        public long OMgetAddMillis()
        {
            // 621355968000000000 is the tick count of 1970-01-01 UTC, and 10000 ticks make one
            // millisecond. A local time is converted to UTC first, so the epoch itself returns 0.
            return (PRI_oAddTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000L;
        }

        /**
         * Gets the time the host was last encountered
         *
         * @return milliseconds since 1970-01-01 UTC
         */
        public long OMgetLastMillis()
        {
            return (PRI_oLastTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000L;
        }

        /**
         * Gets the number of encounters
         *
         * @return the number of encounters
         */
        public int OMgetEncounters()
        {
            return PRI_iEncounters;
        }

        /**
         * Records another encounter with the host
         */
        public void OMinc()
        {
            // Only the last time and the count change; the add time stays as it was when the host
            // was listed.
            PRI_oLastTime = DateTime.Now;
            PRI_iEncounters++;
        }
    }
}
