/*
 * Replay bar request parameters that add a start and end time to the base bar parameters. Times
 * are given as seconds plus microseconds and as date strings. isValid checks the time bounds by
 * bar type.
 */
using System;

namespace com.prideren.rapi
{
	/// <summary>Replay Bar View Parameters.</summary>
    /// <seealso cref="REngine.GetReplayBarViewParams"/>
	public class ReplayBarParams : BarParams
	{
		/// <summary>
		/// The int fields start at 0 because the constructor sets nothing, so StartUsecs and
		/// EndUsecs begin at 0, not at the -1 default marker.
		/// </summary>
		private int                  PRI_iStartSsboe;
		/// <remarks>Set to 0 to use the default value.</remarks>
		public  int   StartSsboe
		{
			get { return PRI_iStartSsboe; }
			set { PRI_iStartSsboe = value; }
		}

		private int                  PRI_iStartUsecs;
		/// <remarks>Set to -1 to use the default value.</remarks>
		public  int   StartUsecs
		{
			get { return PRI_iStartUsecs; }
			set { PRI_iStartUsecs = value; }
		}

		private int                  PRI_iEndSsboe;
		/// <remarks>Set to 0 to use the default value.</remarks>
		public  int   EndSsboe
		{
			get { return PRI_iEndSsboe; }
			set { PRI_iEndSsboe = value; }
		}

		private int                  PRI_iEndUsecs;
		/// <remarks>Set to -1 to use the default value.</remarks>
		public  int   EndUsecs
		{
			get { return PRI_iEndUsecs; }
			set { PRI_iEndUsecs = value; }
		}

		private string               PRI_sStartCcyymmdd;
		public  string StartCcyymmdd
		{
			get { return PRI_sStartCcyymmdd; }
			set { PRI_sStartCcyymmdd = value; }
		}

		private string               PRI_sEndCcyymmdd;
		public  string EndCcyymmdd
		{
			get { return PRI_sEndCcyymmdd; }
			set { PRI_sEndCcyymmdd = value; }
		}

		public ReplayBarParams() : base()
		{
		    ;
		}
		
        /// <summary>:(internal)</summary>
		internal override bool isValid()
		{
			bool bSuccess;
			
			bSuccess = base.isValid();
			if (bSuccess == false)
			{
				return false;
			}
			
			// Range, tick and volume replays need explicit times. A Ssboe of 0 or less, or a Usecs
			// below 0, fails, so the default markers are refused for these types. For example,
			// Type Tick with StartSsboe 0 returns false.
			if (Type == BarType.Range || Type == BarType.Tick || Type == BarType.Volume)
			{
				if (PRI_iStartSsboe <= 0 || PRI_iEndSsboe <= 0)
				{
					return false;
				}
				if (PRI_iStartUsecs < 0 || PRI_iEndUsecs < 0)
				{
					return false;
				}
			}
			else if (Type == BarType.Second)
			{
                // Second and Minute bars accept 0 and reject only negative seconds. Microseconds
                // and the date strings are not checked for them.
                if (PRI_iStartSsboe < 0 || PRI_iEndSsboe < 0) 
                {
                    return false;
                }
            }
			else if (Type == BarType.Minute)
			{
				if (PRI_iStartSsboe < 0 || PRI_iEndSsboe < 0)
				{
					return false;
				}
			}
			else if (Type == BarType.Daily)
			{
				// Daily bars, and any type not listed above, pass as soon as the base check
				// passes.
				;
			}
			return true;
		}
	}
}
