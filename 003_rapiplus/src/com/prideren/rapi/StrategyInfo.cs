using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	public class StrategyInfo
	{
		/// <summary>
		/// The exchange code for the instrument.
		/// </summary>
		public String Exchange {
			get { return sExchangePRI; }
			set { sExchangePRI = value; }
		}
		private String sExchangePRI;

		/// <summary>
		/// The exchange defined symbol for the instrument.
		/// </summary>
		public String Symbol {
			get { return sSymbolPRI; }
			set { sSymbolPRI = value; }
		}
		private String sSymbolPRI;

		/// <summary>
		/// The code for the type of market for this instrument.
		/// </summary>
		public String ProductCode {
			get { return sProductCodePRI; }
			set { sProductCodePRI = value; }
		}
		private String sProductCodePRI;
		
		/// <summary>
		/// The type of strategy represented by the Symbol.
		/// </summary>
		public String StrategyType {
			get { return sStrategyTypePRI; }
			set { sStrategyTypePRI = value; }
		}
		private String sStrategyTypePRI;
		
		/// <summary>
		/// The legs of the strategy.
		/// </summary>
		public ReadOnlyCollection<StrategyLegInfo> Legs {
			get {
				return oListPRI.AsReadOnly(); 
			}
		}
		private List<StrategyLegInfo> oListPRI;
		
		/// <summary>
		/// The return code.
		/// </summary>
		public int RpCode {
			get { return iRpCodePRI; }
			set { iRpCodePRI = value; }
		}
		

		/// <summary>
		/// The user defined context.  Can be used to store user defined
		/// data associated with this instrument.
		/// </summary>
		public object Context {
			get { return oUserCtxPRI; }
			set { oUserCtxPRI = value; }
		}

		private int iRpCodePRI;
		private object oUserCtxPRI;
		
		public StrategyInfo ()
		{
			oListPRI = new List<StrategyLegInfo> ( 3 );
		}
		
		/// <summary>
		/// This method is used to create formatted information about the Strategy.
		/// It prints a list of the values contained in the object.
		/// </summary>
		/// <param name="sb">StringBuilder to contain the information about the Strategy.</param>
		public void Dump ( StringBuilder sb )
		{
			sb.AppendFormat ( " StrategyInfo : \n" );
			sb.AppendFormat ( "       symbol : {0}\n", sSymbolPRI );
			sb.AppendFormat ( "     exchange : {0}\n", sExchangePRI );
			sb.AppendFormat ( " product code : {0}\n", sProductCodePRI );
			sb.AppendFormat ( "         type : {0}\n", sStrategyTypePRI );
			sb.AppendFormat ( "      context : {0}\n", oUserCtxPRI );
			sb.AppendFormat ( "      rp code : {0}\n", iRpCodePRI );
			
			foreach ( StrategyLegInfo oLeg in oListPRI )
			{
				oLeg.Dump ( sb );
			}
		}

		#region non-public methods

		/// <summary>
		/// This method is used to add strategy leg info to a strategy message
		/// </summary>
		/// <param name="oLeg">The strategy leg info to add</param>
		internal void Add ( StrategyLegInfo oLeg )
		{
			oListPRI.Add ( oLeg );
		}

		/// <summary>
		/// This method is used to extract strategy_info from OMNM
		/// </summary>
		/// <param name="oNM">The OMNM containing the strategy_info</param>
		internal void extract ( OMNM oNM )
		{
			if ( oNM == null )
			{
				throw OMErrors.OMcreate ( 6, this, "extract" );
			}

			sSymbolPRI = oNM.OMgetDataString ( 10100, 0 );
			sExchangePRI = oNM.OMgetDataString ( 10101, 0 );
			String sRpCode = oNM.OMgetDataString ( 32764, 0 );
			if ( string.IsNullOrEmpty ( sRpCode ) == true )
			{
				iRpCodePRI = 0;
			}
			else if ( Utils.TryParseInt32 ( sRpCode, out iRpCodePRI ) == false )
			{
				// RP code did not parse; indicate error
				iRpCodePRI = 1011;
			}

			sProductCodePRI = oNM.OMgetDataString ( 749, 0 );
			sStrategyTypePRI = oNM.OMgetDataString ( 54139, 0 );
		}

		internal void clearHandles ()
		{
			sExchangePRI = string.Empty;
			sSymbolPRI = string.Empty;
			sProductCodePRI = string.Empty;
			sStrategyTypePRI = string.Empty;
			oListPRI.Clear ();
			iRpCodePRI = 0;
			oUserCtxPRI = null;
		}
		#endregion non-public methods
	}
}
