using System;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	public class StrategyLegInfo
	{
		/// <summary>
		/// The symbol for the leg of a strategy.
		/// </summary>
		public String Symbol {
			get { return sSymbolPRI; }
			set { sSymbolPRI = value; }
		}
		private String sSymbolPRI;

		/// <summary>
		/// The exchange that the instrument trades on.
		/// </summary>
		public String Exchange {
			get { return sExchangePRI; }
			set { sExchangePRI = value; }
		}
		private String sExchangePRI;

		/// <summary>
		/// The product code of this leg.
		/// </summary>
		public String ProductCode {
			get { return sProductCodePRI; }
			set { sProductCodePRI = value; }
		}
		private String sProductCodePRI;

		/// <summary>
		/// The instrument type of this leg.
		/// </summary>
		public String InstrumentType {
			get { return sInstrumentTypePRI; }
			set { sInstrumentTypePRI = value; }
		}
		private String sInstrumentTypePRI;
		
		/// <summary>
		/// The ratio or quantity of the leg.
		/// </summary>
		public int Ratio {
			get { return iRatioPRI; }
			set { iRatioPRI = value; }
		}
		private int iRatioPRI;

		/// <summary>
		/// This method is used to create formatted information about the StrategyLeg.
		/// It prints a list of the values contained in the object.
		/// </summary>
		/// <param name="sb">StringBuilder to contain the information about the StrategyLeg.</param>
		public void Dump ( StringBuilder sb )
		{
			sb.AppendFormat ( " StrategyLegInfo : \n" );
			sb.AppendFormat ( "          symbol : {0}\n", sSymbolPRI );
			sb.AppendFormat ( "        exchange : {0}\n", sExchangePRI );
			sb.AppendFormat ( "    product code : {0}\n", sProductCodePRI );
			sb.AppendFormat ( " instrument type : {0}\n", sInstrumentTypePRI );
			sb.AppendFormat ( "           ratio : {0}\n", iRatioPRI );
		}

		#region non-public methods

		public StrategyLegInfo()
		{
		}

		/// <summary>
		/// Constructs a strategy leg from an OMNM.
		/// </summary>
		/// <param name="oNM">The OMNM containing the info</param>
		internal StrategyLegInfo ( OMNM oNM )
		{
			extract ( oNM );
		}

		/// <summary>
		/// This method is used to extract a strategy leg
		/// </summary>
		/// <param name="oNM">The OMNM containing the info</param>
		internal void extract ( OMNM oNM )
		{
			if ( oNM == null )
			{
				throw OMErrors.OMcreate ( 6, this, "extract" );
			}

			sSymbolPRI = oNM.OMgetDataString ( 54326, 0 );

			// If the symbol is not present, then don't extract the rest.
			if ( string.IsNullOrEmpty ( sSymbolPRI ) == true )
			{
				return;
			}

			sExchangePRI = oNM.OMgetDataString ( 54546, 0 );
			Utils.extractInt32 ( oNM, 54156, 0, 0, out iRatioPRI );
			sProductCodePRI = oNM.OMgetDataString ( 54462, 0 );
			sInstrumentTypePRI = oNM.OMgetDataString ( 54463, 0 );
		}

		/// <summary>
		/// This method is used to determine if an OMNM contains a strategy leg symbol.
		/// </summary>
		/// <param name="oNM">The OMNM containing the info</param>
		/// <returns>True if the symbol field is present, false otherwise.</returns>
		internal static bool isMatch ( OMNM oNM )
		{
			if ( oNM.OMgetFieldCount ( 54326 ) <= 0 )
			{
				return false;
			}

			return true;
		}
		#endregion non-public methods
	}
}
