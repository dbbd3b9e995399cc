using System;
using System.Text;
using System.Collections.Generic;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	public class StrategyListInfo
	{
		/// <summary>
		/// The list of exchanges that contain the requested strategies.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> Exchanges
		{
			get { return new System.Collections.ObjectModel.Collection<string>(oExchangeListPRI); }
		}
		private List<string> oExchangeListPRI;

		/// <summary>
		/// The list of product types of the requested strategies.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> Products
		{
			get { return new System.Collections.ObjectModel.Collection<string>(oProductListPRI); }
		}
		private List<string> oProductListPRI;

		/// <summary>
		/// The list of types of the requested strategies.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> StrategyTypes
		{
			get { 
				return new System.Collections.ObjectModel.Collection<string>(oStrategyTypeListPRI);
			}
		}
		private List<string> oStrategyTypeListPRI;

		/// <summary>
		/// The list of expirations (CCYYMM format) of the requested strategies.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> Expirations
		{
			get { 
				return new System.Collections.ObjectModel.Collection<string>(oExpirationCCYYMMListPRI);
			}
		}
		private List<string> oExpirationCCYYMMListPRI;

		/// <summary>
		/// The list of symbols of the requested strategies.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> Symbols
		{
			get { return new System.Collections.ObjectModel.Collection<string>(oSymbolListPRI); }
		}
		private List<string> oSymbolListPRI;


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

		public StrategyListInfo ()
		{
			oExchangeListPRI = new List<string>();
			oProductListPRI = new List<string>();
			oStrategyTypeListPRI = new List<string>();
			oExpirationCCYYMMListPRI = new List<string>();
			oSymbolListPRI = new List<string>();

			clearHandles ();
		}

		/// <summary>
		/// This method is used to create formatted information about the StrategyList.
		/// It prints a list of the values contained in the object.
		/// </summary>
		/// <param name="sb">StringBuilder to contain the information about the StrategyList.</param>
		public void Dump ( StringBuilder sb )
		{
			sb.AppendFormat ( "    StrategyListInfo : \n" );
			sb.AppendFormat ( "             Context : {0}\n", oUserCtxPRI );
			sb.AppendFormat ( "             Rp Code : {0}\n", iRpCodePRI );

			if ( oExchangeListPRI.Count > 0 )
			{
				if ( ( oProductListPRI.Count == 0 ) || ( oExchangeListPRI.Count > 1 ) )
				{
					sb.AppendFormat ( "           Exchanges : ({0})\n", oExchangeListPRI.Count );
					foreach ( string sExchanges in oExchangeListPRI )
					{
						sb.AppendFormat ( "                     : {0}\n", sExchanges );
					}
				}
				else
				{
					sb.AppendFormat ( "            Exchange : ({0})\n", oExchangeListPRI[0] );
				}
			}

			if ( oProductListPRI.Count > 0 )
			{
				if ( ( oStrategyTypeListPRI.Count == 0 ) || ( oProductListPRI.Count > 1 ) )
				{
					sb.AppendFormat ( "       Product Codes : ({0})\n", oProductListPRI.Count );
					foreach ( string sProductCodes in oProductListPRI )
					{
						sb.AppendFormat ( "                     : {0}\n", sProductCodes );
					}
				}
				else
				{
					sb.AppendFormat ( "        Product Code : ({0})\n", oProductListPRI[0] );
				}
			}

			if ( oStrategyTypeListPRI.Count > 0 )
			{
				if ( ( oExpirationCCYYMMListPRI.Count == 0 ) || ( oStrategyTypeListPRI.Count > 1 ) )
				{
					sb.AppendFormat ( "      Strategy Types : ({0})\n", oStrategyTypeListPRI.Count );
					foreach ( string sStrategyTypes in oStrategyTypeListPRI )
					{
						sb.AppendFormat ( "                     : {0}\n", sStrategyTypes );
					}
				}
				else
				{
					sb.AppendFormat ( "       Strategy Type : ({0})\n", oStrategyTypeListPRI[0] );
				}
			}

			if ( oExpirationCCYYMMListPRI.Count > 0 )
			{
				if ( ( oSymbolListPRI.Count == 0 ) || ( oExpirationCCYYMMListPRI.Count > 1 ) )
				{
					sb.AppendFormat ( "         Expirations : ({0})\n", oExpirationCCYYMMListPRI.Count );
					foreach ( string sExpirations in oExpirationCCYYMMListPRI )
					{
						sb.AppendFormat ( "                     : {0}\n", sExpirations );
					}
				}
				else
				{
					sb.AppendFormat ( "          Expiration : ({0})\n", oExpirationCCYYMMListPRI[0] );
				}
			}

			if ( oSymbolListPRI.Count > 0 )
			{
				sb.AppendFormat ( "     Strategy Symbol : ({0})\n", oSymbolListPRI.Count );
				foreach ( string sSymbols in oSymbolListPRI )
				{
					sb.AppendFormat ( "                     : ({0})\n", sSymbols );
				}
			}
		}


		#region non-public methods

		internal void clearHandles ()
		{
			oExchangeListPRI.Clear ();
			oProductListPRI.Clear ();
			oStrategyTypeListPRI.Clear ();
			oExpirationCCYYMMListPRI.Clear ();
			oSymbolListPRI.Clear ();
			iRpCodePRI = 0;
			oUserCtxPRI = null;
		}

		#endregion non-public methods
	} // end - StrategyListInfo
}
