using System;

using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    // BarParams is used to request bar for a symbol
    //	
    //   This class defines bar type, bar size, and custom session
    //   of bars. Depending on the bar type, a variable must be set:
    //
    //   Range bar    : SpecifiedRange
    //   Tick bar	  : SpecifiedTicks
    //   Volume bar   : SpecifiedVolume
    //   Minute bar	  : SpecifiedMinutes
    //   Second bar	  : SpecifiedSeconds
    //   Custom bars  : Specific value(s) for each bar type in the custom session      
    //
    // Custom session defines the time of the form SSM (SecondsSinceMidnight)	  
    // for a bar.

    public class BarParams
    {
        private string PRI_sExchange   = null;
        private string PRI_sSymbol     = null;
        private BarType PRI_eType      = BarType.Null;
        private double PRI_dSpecifiedRange     = 0;
        private int PRI_iSpecifiedTicks        = 0;
        private long PRI_lSpecifiedVolume      = 0;
        private int PRI_iSpecifiedMinutes      = 0;
        private int PRI_iSpecifiedSeconds      = 0;
        private bool PRI_bCustomSession        = false;
        private int PRI_iOpenSsm               = 0;
        private int PRI_iCloseSsm              = 0;
        private bool PRI_bProfile              = false;
        private object PRI_oContext            = null;

        //  Exchange name
        public string Exchange
        {
            get { return PRI_sExchange; } set { PRI_sExchange = value; }
        }

        //  Symbol
        public string Symbol
        {
            get { return PRI_sSymbol; } set { PRI_sSymbol = value; }
        }

	// Bar type
        public BarType Type
        {
            get { return PRI_eType; } set { PRI_eType = value; }
        }

	// Minutes for a bar.  The corresponding type must be MINUTE.
	// Must be positive.
        public int SpecifiedMinutes
        {
            get { return PRI_iSpecifiedMinutes; } set { PRI_iSpecifiedMinutes = value; }
        }

	// Range for a bar.  The corresponding type must be RANGE.
	// Must be positive.
        public double SpecifiedRange
        {
            get { return PRI_dSpecifiedRange; } set { PRI_dSpecifiedRange = value; }
        }

	// Seconds for a bar.  The corresponding type must be SECOND.
	// Must be positive.
        public int SpecifiedSeconds
        {
            get { return PRI_iSpecifiedSeconds; } set { PRI_iSpecifiedSeconds = value; }
        }

	// Tick size for a bar.  The corresponding type must be TICK.
	// Must be positive.
        public int SpecifiedTicks
        {
            get { return PRI_iSpecifiedTicks; } set { PRI_iSpecifiedTicks = value; }
        }

	// Volume size for a bar.  The corresponding type must be VOLUME.
	// Must be positive.
        public long SpecifiedVolume
        {
            get { return PRI_lSpecifiedVolume; } set { PRI_lSpecifiedVolume = value; }
        }

	// Flag for Custom Session.
        // Must be false unless range, tick, or volume bars are requested.
        public bool CustomSession
        {
            get { return PRI_bCustomSession; } set { PRI_bCustomSession = value; }
        }

	// Define a session open time for a bar in the form SSM (SecondsSinceMidnight)
	// for custom session.
        // Valid range is [0, 86400].  This value is considered
	// only if CustomSession is true.
        public int OpenSsm
        {
            get { return PRI_iOpenSsm; } set { PRI_iOpenSsm = value; }
        }

        // Define a session close time for a bar in the form SSM
        // (SecondsSinceMidnight) for custom session.
        // Valid range is [0, 86400].  This value is considered
        // only if CustomSession is true.
        public int CloseSsm
        {
            get { return PRI_iCloseSsm; } set { PRI_iCloseSsm = value; }
        }

	// Flag to retrieve volume profile in each bar.
        public bool Profile
        {
            get { return PRI_bProfile; } set { PRI_bProfile = value; }
        }

        //  User context to be passed back when this request is finished
        public object Context
        {
            get { return PRI_oContext; } set { PRI_oContext = value; }
        }

        /// <summary>
        /// Every field keeps its default, including Type Null, so isValid returns false until
        /// Exchange, Symbol, Type and the matching size are set.
        /// </summary>
        public BarParams()
        {}

        //  Determine if request params make sense
        internal virtual bool isValid()
        {
            // An empty Exchange or Symbol is rejected the same as a null one; the method reports
            // failure by returning false and never throws.
            if (string.IsNullOrEmpty(PRI_sExchange) || string.IsNullOrEmpty(PRI_sSymbol))
            {
                return false;
            }

            // Null is the default type, so a BarParams whose Type was never set always fails here.
            if (PRI_eType == BarType.Null)
            {
                return false;
            }

            if (PRI_bCustomSession)
            {
                // A custom session is accepted only for range, tick and volume bars; minute or
                // second bars with CustomSession true are rejected.
                if (PRI_eType != BarType.Range && PRI_eType != BarType.Tick &&
                    PRI_eType != BarType.Volume)
                {
                    return false;
                }

	        // Both bounds are inclusive, so 0 and 86400 pass. No order between open and close is
	        // checked here.
	        if (PRI_iOpenSsm < 0 || PRI_iOpenSsm > 86400 ||
                    PRI_iCloseSsm < 0 || PRI_iCloseSsm > 86400)
	        {
	            return false;
	        }
            }

	    // Make sure specified range is positive
	    if (PRI_eType == BarType.Range && PRI_dSpecifiedRange <= 0)
	    {
                return false;
	    }

	    // Make sure specified ticks is positive
	    if (PRI_eType == BarType.Tick && PRI_iSpecifiedTicks <= 0)
	    {
	        return false;
	    }

	    // Make sure specified volume is positive
	    if (PRI_eType == BarType.Volume && PRI_lSpecifiedVolume <= 0)
	    {
	        return false;
	    }

	    // Make sure specified minutes is positive
	    if (PRI_eType == BarType.Minute && PRI_iSpecifiedMinutes <= 0)
	    {
	        return false;
	    }

	    // Make sure specified seconds is positive
	    if (PRI_eType == BarType.Second && PRI_iSpecifiedSeconds <= 0)
	    {
	        return false;
	    }

	    // Only the size field that matches Type was checked. Size fields for other types, Profile
	    // and Context may hold any value.
	    return true;
        }

    } // class BarParams
}
