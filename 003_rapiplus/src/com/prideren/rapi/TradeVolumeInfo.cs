/*
 * Holds one trade volume update: symbol, exchange, total volume and several seconds-plus-fraction
 * timestamp pairs read from an OMNM message. isMatch tests whether a message carries the volume
 * field, and the internal constructor or extract then copies each field out of the message by tag.
 * Dump writes the stored values as text. Every field also has a public property, so an instance
 * can be filled by hand. extract does not assign CallbackType or Context, so those keep whatever
 * value they already had.
 */
using com.prideren.zenberix.om;
using System;
using System.Text;

namespace com.prideren.rapi
{

    public class TradeVolumeInfo
    {
        /// <summary>
        /// Tag numbers used to look up each field in the OMNM message; extract and isMatch both
        /// read them.
        /// </summary>
        private const int TAG_SYMBOL    = 10100;
        private const int TAG_EXCHANGE  = 10101;
        private const int TAG_VOLUME    = 32;
        private const int TAG_SSBOE_IN  = 50400;
        private const int TAG_USECS_IN  = 50401;
        private const int TAG_NSECS_IN  = 50404;
        private const int TAG_SSBOE_OUT = 50600;
        private const int TAG_NSECS_OUT = 50604;
        private const int TAG_SSBOE     = 50100;
        private const int TAG_USECS     = 50101;

        private string  PRI_sExchange;
        private string  PRI_sSymbol;
        private long    PRI_lTotalVolume;
        /// <summary>
        /// True only when the message held a non-empty volume string that parsed, so a real volume
        /// of zero can be told apart from a missing field.
        /// </summary>
        private bool    PRI_bTotalVolume;
        private CallbackType PRI_eCallbackType;
        private int     PRI_iSourceSsboe;
        private int     PRI_iSourceUsecs;
        private int     PRI_iSourceNsecs;
        private int     PRI_iJopSsboe;                      
        private int     PRI_iJopNsecs;   
        private int     PRI_iSsboe;
        private int     PRI_iUsecs;
        private object  PRI_oUserCtx;

        // public get/set fields
        
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
            set { PRI_eCallbackType = value; }
        }
        
        public string Exchange
        {
            get { return PRI_sExchange; }
            set { PRI_sExchange = value; }
        }
        
        public string Symbol
        {
            get { return PRI_sSymbol; }
            set { PRI_sSymbol = value; }
        }

        public bool TotalVolumeFlag
        {
            get { return PRI_bTotalVolume; }
            set { PRI_bTotalVolume = value; }
        }

        // as provided by exchange | JOP

        public long TotalVolume
        {
            get { return PRI_lTotalVolume; }
            set { PRI_lTotalVolume = value; }
        }

        // source timestamp from exchange | JOP

        public int SourceSsboe
        {
            get { return PRI_iSourceSsboe; }
            set { PRI_iSourceSsboe = value; }
        }       
        
        public int SourceUsecs
        {
            get { return PRI_iSourceUsecs; }
            set { PRI_iSourceUsecs = value; }
        }           

        public int SourceNsecs
        {
            get { return PRI_iSourceNsecs; }
            set { PRI_iSourceNsecs = value; }
        }           
        
        // Timestamp written by JOP ("First Out") |

        public int JopSsboe
        {
            get { return PRI_iJopSsboe; }
            set { PRI_iJopSsboe = value; }
        }           

        public int JopNsecs
        {
            get { return PRI_iJopNsecs; }
            set { PRI_iJopNsecs = value; }
        }           

        // Timestamp written by client

        public int Ssboe
        {
            get { return PRI_iSsboe; }
            set { PRI_iSsboe = value; }
        }           
        
        public int Usecs
        {
            get { return PRI_iUsecs; }
            set { PRI_iUsecs = value; }
        }   
        
        // User Context (Optional)

        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, zero numbers and a false volume flag.
        /// </summary>
        public TradeVolumeInfo()
        {
        }

        // dump to string builder
        
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat("  TradeVolumeInfo : \n");
            sb.AppendFormat("           symbol : {0}\n", this.Symbol);
            sb.AppendFormat("         exchange : {0}\n", this.Exchange);
            sb.AppendFormat("     total volume : {0} ({1})\n", this.TotalVolume, this.TotalVolumeFlag);
          
            sb.AppendFormat("    callback type : {0}\n", this.CallbackType);
            sb.AppendFormat("          context : {0}\n", this.Context);
            // The fraction is zero-padded to six digits, so SourceSsboe 100 with SourceUsecs 42
            // prints as 100.000042.
            sb.AppendFormat(" source timestamp : {0}." + "{1:000000}\n", this.SourceSsboe, this.SourceUsecs);
            // The same seconds are printed again with the nanosecond part padded to nine digits,
            // so 42 nanoseconds prints as 100.000000042.
            sb.AppendFormat(" source timestamp : {0}." + "{1:000000000} (nanoseconds)\n", this.SourceSsboe, this.SourceNsecs);
            sb.AppendFormat("    jop timestamp : {0}." + "{1:000000000} (nanoseconds)\n", this.JopSsboe, this.JopNsecs);
            sb.AppendFormat("        timestamp : {0}." + "{1:000000}\n", this.Ssboe, this.Usecs);
        }

		/*
         *  internal constructors
         */
		
		// extract & store trade volume data.

		internal TradeVolumeInfo(OMNM oNM, PriceRefData oPrd)
		{
			// Delegates entirely to extract, so construction throws in the same cases extract
			// does.
			extract(oNM, oPrd);
		}

		/*
         *  internal functions
         */

		// refresh data in field tables
		// throws if oNM is null or the volume cannot be parsed. 

		internal void extract(OMNM oNM, PriceRefData oPrd)
		{
			// A null message is rejected before any field is touched, so the instance keeps its
			// earlier values.
			if (oNM == null)
			   throw OMErrors.OMcreate(6, this, "extract");

			// decode data
			
			this.PRI_sExchange = oNM.OMgetDataString(TAG_EXCHANGE, 0);
			// Exchange and symbol are stored before the volume is checked, so when parsing fails
			// these two fields already hold the new message's values.
			this.PRI_sSymbol = oNM.OMgetDataString(TAG_SYMBOL, 0);
			String sCount = oNM.OMgetDataString(TAG_VOLUME, 0);

			//
			// check if the tag VOLUME field exist before
		    // extracting quantity 
			//			
			if (String.IsNullOrEmpty(sCount))
			{
				// An absent or empty volume field is not an error: the volume becomes 0 and the
				// flag false.
				this.PRI_lTotalVolume = 0;
				this.PRI_bTotalVolume = false;
			} 
			else 
			{
				// A volume string that does not parse as a 64-bit integer makes extract throw, and
				// the remaining timestamp fields are then not read.
				if ( ! Utils.TryParseInt64(sCount, out this.PRI_lTotalVolume) )
				{
					throw OMErrors.OMcreate(6, this, "extract");
				}
				this.PRI_bTotalVolume = true;
			}

			//  timestamps in JOP
			
			//  timestamp values in JOP represent source timestamps
			
			Utils.extractInt32(oNM, TAG_SSBOE_IN, 0, 0,
							  out this.PRI_iSourceSsboe);
			// Each extractInt32 call fills one timestamp field from its tag; each is read
			// independently of the others.
			Utils.extractInt32(oNM, TAG_USECS_IN, 0, 0,
							  out this.PRI_iSourceUsecs);
			Utils.extractInt32(oNM, TAG_NSECS_IN, 0, 0,
							  out this.PRI_iSourceNsecs);

			//	timestamps written by JOP ("First Out")

			Utils.extractInt32(oNM, TAG_SSBOE_OUT, 0, 0, 
							   out this.PRI_iJopSsboe);			
			Utils.extractInt32(oNM, TAG_NSECS_OUT, 0, 0, 
							  out this.PRI_iJopNsecs);
			
			// The client timestamp pair is read last, after the source and JOP pairs.
			Utils.extractInt32(oNM, TAG_SSBOE, 0, 0,
							  out this.PRI_iSsboe);
			Utils.extractInt32(oNM, TAG_USECS, 0, 0,
							  out this.PRI_iUsecs);
		}

		// check if NM passed is our NM

		static internal bool isMatch(OMNM oNM)
		{
			// a trade volume message carries the volume field

			if ((oNM.OMgetFieldCount(TAG_VOLUME) <= 0))
				return false;

			// Reached only when the volume field occurs at least once; unlike extract, which
			// accepts a message without it, isMatch rejects such a message. A null message throws
			// at the field count call instead of returning false.
			return true;
		}
	}
}
