/*
 * Holds a snapshot of one bar replay request together with the result code it received. The
 * internal constructor fills it from a ReplayBarParams plus a separate code, while the public
 * constructor and setters let a caller fill it by hand. Dump then writes each property as a
 * labelled line into a caller-supplied StringBuilder.
 */
using System;
using System.Text;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    //  BarReplayInfo is a class used when bars are requested.  
    //  This class contains all the information available
    //  for the request.  For example, Symbol, Exchange, Time,
    //  RpCode, etc.
    public class BarReplayInfo
    {
        /// <summary>
        /// Every field starts at null, zero, false or BarType.Null; the public constructor leaves
        /// these defaults in place, and Dump prints them as they are for anything never set.
        /// </summary>
        private string PRI_sExchange	     = null;
        private string PRI_sSymbol	     = null;
        private BarType PRI_eType            = BarType.Null;
        private int PRI_iSpecifiedMinutes    = 0;
        private double PRI_dSpecifiedRange   = 0;
        private int PRI_iSpecifiedSeconds    = 0;
        private int PRI_iSpecifiedTicks      = 0;
        private long PRI_lSpecifiedVolume    = 0;
        private bool PRI_bCustomSession      = false;
        /// <summary>
        /// OpenSsm and CloseSsm stay 0 unless the source request had CustomSession set, because the
        /// internal constructor copies them only in that case.
        /// </summary>
        private int PRI_iOpenSsm             = 0;
        private int PRI_iCloseSsm            = 0;
        private bool PRI_bVolumeProfile      = false;
        /// <summary>
        /// Start and end times are each held as a whole part and a separate microsecond part, and
        /// Dump joins each pair into one value with a dot.
        /// </summary>
        private int PRI_iStartSsboe          = 0;
        private int PRI_iStartUsecs          = 0;
        private int PRI_iEndSsboe            = 0;
        private int PRI_iEndUsecs            = 0;
        /// <summary>
        /// The dates are kept exactly as the strings that were given; nothing in this class parses
        /// or checks their format.
        /// </summary>
        private string PRI_sStartCcyymmdd    = null;
        private string PRI_sEndCcyymmdd      = null;
        private object PRI_oUserCtx          = null;
        /// <summary>
        /// This value comes from the constructor's separate argument, not from the request
        /// parameters.
        /// </summary>
        private int PRI_iRpCode              = 0;

        //  Exchange name
        public string Exchange
        {
            get { return PRI_sExchange; } set { PRI_sExchange = value; }
        }

        //  Symbol name
        public string Symbol
        {
            get { return PRI_sSymbol; } set { PRI_sSymbol = value; }
        }

        // Bar type
        public BarType Type
        {
            get { return PRI_eType; } set { PRI_eType = value; }
        }

        //  Minutes for Minute Bars
        public int SpecifiedMinutes
        {
            get { return PRI_iSpecifiedMinutes; }
            set { PRI_iSpecifiedMinutes = value; }
        }

        //  Bar Range for Range Bars
        public double SpecifiedRange
        {
            get { return PRI_dSpecifiedRange; }
            set { PRI_dSpecifiedRange=value; }
        }

        //  Seconds for Second Bars
        public int SpecifiedSeconds
        {
            get { return PRI_iSpecifiedSeconds; }
            set { PRI_iSpecifiedSeconds = value; }
        }

        // Ticks for Tick Bars
        public int SpecifiedTicks
        {
            get { return PRI_iSpecifiedTicks; }
            set { PRI_iSpecifiedTicks=value; }
        }

	// Volume for Volume Bars
        public long SpecifiedVolume
        {
            get { return PRI_lSpecifiedVolume; }
            set { PRI_lSpecifiedVolume = value; }
        }

	// Custom Session or not
        public bool CustomSession
        {
            get { return PRI_bCustomSession; }
            set { PRI_bCustomSession = value; }
        }

	// Session open time (ssm) for custom session
        public int OpenSsm
        {
            get { return PRI_iOpenSsm; }
            set { PRI_iOpenSsm = value; }
        }

	// Session close time (ssm) for custom session
        public int CloseSsm
        {
            get { return PRI_iCloseSsm; }
            set { PRI_iCloseSsm = value; }
        }

	// For subscribing volume profile or not
        public bool VolumeProfile
        {
            get { return PRI_bVolumeProfile; }
            set { PRI_bVolumeProfile = value; }
        }

        //  Start time, ssboe and usecs
        public int StartSsboe
        {
            get { return PRI_iStartSsboe; } set { PRI_iStartSsboe = value; }
        }
        public int StartUsecs
        {
            get { return PRI_iStartUsecs; } set { PRI_iStartUsecs = value; }
        }

        //  End time, ssboe and usecs
        public int EndSsboe
        {
            get { return PRI_iEndSsboe; } set { PRI_iEndSsboe = value; }
        }
        public int EndUsecs
        {
            get { return PRI_iEndUsecs; } set { PRI_iEndUsecs = value; }
        }

        //  Start date
        public string StartCcyymmdd
        {
            get { return PRI_sStartCcyymmdd; } set { PRI_sStartCcyymmdd = value; }
        }

        //  End date
        public string EndCcyymmdd
        {
            get { return PRI_sEndCcyymmdd; } set { PRI_sEndCcyymmdd = value; }
        }

        //  RpCode
        public int RpCode
        {
            get { return PRI_iRpCode; } set { PRI_iRpCode = value; }
        }

        //  User context
        public object Context
        {
            get { return PRI_oUserCtx; } set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Leaves every field at its default, for callers that fill the object through the setters.
        /// </summary>
        public BarReplayInfo() { }

        // Internal constructor
        internal BarReplayInfo(ReplayBarParams oParams, int iRpCode)
        {
            // Each value is read from the request's properties one by one; for Context this
            // assigns the same object reference, so the receiver gets back the very instance that
            // was set on the request.
            PRI_sExchange = oParams.Exchange;
            PRI_sSymbol = oParams.Symbol;
            PRI_eType = oParams.Type;
            PRI_iSpecifiedMinutes = oParams.SpecifiedMinutes;
            PRI_dSpecifiedRange = oParams.SpecifiedRange;
            PRI_iSpecifiedTicks = oParams.SpecifiedTicks;
            PRI_iSpecifiedSeconds = oParams.SpecifiedSeconds;
            PRI_lSpecifiedVolume = oParams.SpecifiedVolume;

            PRI_bCustomSession = oParams.CustomSession;
            // With CustomSession false the request's session times are ignored, so a request with
            // OpenSsm 3600 and CustomSession false yields OpenSsm 0 here.
            if (PRI_bCustomSession)
            {
                PRI_iOpenSsm = oParams.OpenSsm;
                PRI_iCloseSsm = oParams.CloseSsm;
            }

            // The request's Profile flag is stored under the name VolumeProfile in this class.
            PRI_bVolumeProfile = oParams.Profile;
            PRI_oUserCtx = oParams.Context;
            PRI_iStartSsboe = oParams.StartSsboe;
            PRI_iStartUsecs = oParams.StartUsecs;
            PRI_iEndSsboe = oParams.EndSsboe;
            PRI_iEndUsecs = oParams.EndUsecs;
            PRI_sStartCcyymmdd = oParams.StartCcyymmdd;
            PRI_sEndCcyymmdd = oParams.EndCcyymmdd;

            PRI_iRpCode = iRpCode;
        }

        // dump the content of this class object
        public void Dump(StringBuilder sb)
        {
            // Output is appended after whatever sb already holds, and nothing is cleared first;
            // every line ends in a bare newline character, and the labels are padded so the colons
            // line up.
            sb.AppendFormat("       BarReplayInfo : \n");
            sb.AppendFormat("              symbol : {0}\n", Symbol);
            sb.AppendFormat("            exchange : {0}\n", Exchange);
            sb.AppendFormat("            bar type : {0}\n", Type);
            sb.AppendFormat("   specified minutes : {0}\n", SpecifiedMinutes);
            sb.AppendFormat("     specified range : {0}\n", SpecifiedRange);
            sb.AppendFormat("   specified seconds : {0}\n", SpecifiedSeconds);
            sb.AppendFormat("     specified ticks : {0}\n", SpecifiedTicks);
            sb.AppendFormat("    specified volume : {0}\n", SpecifiedVolume);
            sb.AppendFormat("      custom session : {0}\n", CustomSession);
            // Both session times are printed even when CustomSession is false, in which case they
            // show 0.
            sb.AppendFormat(" session start (ssm) : {0}\n", OpenSsm);
            sb.AppendFormat("   session end (ssm) : {0}\n", CloseSsm);
            sb.AppendFormat("      volume profile : {0}\n", VolumeProfile);
            // The six-zero format pads the microseconds, so StartSsboe 1000 with StartUsecs 42
            // prints as 1000.000042 rather than 1000.42.
            sb.AppendFormat("     start timestamp : {0}.{1:000000}\n",
                                                   StartSsboe, StartUsecs);
            sb.AppendFormat("       end timestamp : {0}.{1:000000}\n",
                                                   EndSsboe, EndUsecs);
            sb.AppendFormat("          start date : {0}\n", StartCcyymmdd);
            sb.AppendFormat("            end date : {0}\n", EndCcyymmdd);
            sb.AppendFormat("             rp code : {0}\n", RpCode);
            // The context object is formatted through its ToString, and a null context leaves the
            // field blank.
            sb.AppendFormat("             context : {0}\n", Context);
        }

    } // class BarReplayInfo
}
