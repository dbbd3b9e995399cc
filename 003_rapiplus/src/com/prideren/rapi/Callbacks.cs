using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
	/// <summary>
	/// Field keys, request types and result codes used when reading the incoming data.
	/// </summary>
	internal static class CallbackConstants
	{
		internal const int AK_TRADE_DATE = 16;
		internal const int OMAK_OPEN = 19;
		internal const int AK_OPENINT = 64;
		internal const int AK_SYMBOL = 10100;
		internal const int AK_EXCH = 10101;
		internal const int AK_ORD_NUM = 10300;
		internal const int AK_STATUS = 10303;
		internal const int TSIAK_ORIG_EXCH_ORD_ID = 10311;
		internal const int AK_CANCEL_SIZE = 10318;
		internal const int AK_CANCEL_REPORT_ID = 10321;
		internal const int AK_SIDE = 12003;
		internal const int AK_DURATION = 12005;
		internal const int AK_ORD_TYPE = 12008;
		internal const int AK_TEXT = 20008;
		internal const int TSIAK_USERNAME = 31003;
		internal const int OMAK_RP_CODE = 32764;
		internal const int OMAK_SSBOE = 50100;
		internal const int OMAK_USECS = 50101;
		internal const int OMAK_JTOP_BID_IM_SIZE = 53630;
		internal const int OMAK_JTOP_ASK_IM_SIZE = 53631;
		internal const int TSIAK_ACCT_ID = 54008;
		internal const int TSIAK_FCM_ID = 54013;
		internal const int TSIAK_IB_ID = 54014;
		internal const int TSIAK_FILL_TYPE = 54054;
		internal const int TSIAK_USER_TAG_LIST = 54119;
		internal const int TSIAK_USER_TAG = 54120;
		internal const int TSIAK_SETTL_DATE = 54132;
		internal const int TSIAK_SETTL_CURR = 54143;
		internal const int OMAK_JTOP_BID_PX = 54331;
		internal const int OMAK_JTOP_BID_SIZE = 54332;
		internal const int OMAK_JTOP_ASK_PX = 54333;
		internal const int OMAK_JTOP_ASK_SIZE = 54334;
		internal const int AK_USER_MSG = 54347;
		internal const int OMAK_JTOP_BID_ORDERS = 54399;
		internal const int OMAK_JTOP_ASK_ORDERS = 54400;
		internal const int TSIAK_DEST_WIN_NAME = 54629;
		internal const int TSIAK_ORIGINATOR_WIN_NAME = 54671;
		internal const int AK_ENTRY_TYPE = 54710;
		internal const int OMAK_JTOP_ASK_SSBOE = 57100;
		internal const int OMAK_JTOP_BID_SSBOE = 57101;
		internal const int OMAK_JTOP_ASK_USECS = 57102;
		internal const int OMAK_JTOP_BID_USECS = 57103;
		internal const int MDAK_MKTDEPTH_UPDATE_TYPE = 57608;

		internal const int OMRQT_SNAPSHOT = 1;
		internal const int OMRQT_SUBSCRIPTION = 2;
		internal const int OMRQT_HISTORY = 10000;

		internal const int OM_NO_ERROR = 0;
		internal const int OM_ERROR_INTERNAL = 6;
		internal const int OM_ERROR_WARNING = 7;
		internal const int OM_ERROR_INVALID_FORMAT = 11;
	}

	/// <summary>
	/// This class internally represents an open interest event.  This class is one of the the
	/// preferred means to represent and communicate open interest information.  Instances of this class are
	/// returned in the OpenInterestCallback registered with the Engine.  It is also available via
	/// the LastOpenInterest property of the LiveTick class.
	/// </summary>
    public class OpenInterestInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private long PRI_lQuantity;
        private bool PRI_bQuantity;
        private CallbackType PRI_eCallbackType;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        private object PRI_oUserCtx;

		/// <summary>
		/// Get or set the CallbackType.
		/// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
			set { PRI_eCallbackType = value; }
        }

		/// <summary>
		/// Get or set the exchange.
		/// </summary>
		public string Exchange
		{
			get { return PRI_sExchange; }
			set { PRI_sExchange = value; }
		}

		/// <summary>
		/// Get or set the quantity flag.
		/// </summary>
		public bool QuantityFlag
		{
			get { return PRI_bQuantity; }
			set { PRI_bQuantity = value; }
		}

		/// <summary>
		/// Get or set the OpenInterestInfo quantity.
		/// </summary>
		public long Quantity
		{
			get { return PRI_lQuantity; }
			set { PRI_lQuantity = value; }
		}

		/// <summary>
		/// Get or set the symbol.
		/// </summary>
		public string Symbol
		{
			get { return PRI_sSymbol; }
			set { PRI_sSymbol = value; }
		}

		/// <summary>
		/// Get or set the ssboe.
		/// </summary>
		public int Ssboe
		{
			get { return PRI_iSsboe; }
			set { PRI_iSsboe = value; }
		}

		/// <summary>
		/// Get or set the usecs.
		/// </summary>
		public int Usecs
		{
			get { return PRI_iUsecs; }
			set { PRI_iUsecs = value; }
		}

		/// <summary>
		/// Get or set the context.
		/// </summary>
		public Object Context
		{
			get { return PRI_oUserCtx; }
			set { PRI_oUserCtx = value; }
		}

		/// <summary>
		/// Default constructor for the OpenInterestInfo class.
		/// </summary>
        public OpenInterestInfo()
        {
            return;
        }

		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public void Dump(StringBuilder sb)
		{
			// dump the content
			sb.AppendFormat(" OpenInterestInfo : \n");
			sb.AppendFormat("           symbol : {0}\n", Symbol);
			sb.AppendFormat("         exchange : {0}\n", Exchange);
			sb.AppendFormat("         quantity : {0}({1})\n", Quantity, QuantityFlag);
			sb.AppendFormat("    callback type : {0}\n", CallbackType);
			sb.AppendFormat("          context : {0}\n", Context);
			sb.AppendFormat("        timestamp : {0}.{1:000000}\n", Ssboe, Usecs);
		}


/// <summary>
/// Internal constructor for the OpenInterestInfo class.
/// </summary>
        internal OpenInterestInfo(OMNM oNM, PriceRefData oPrd)
        {
            extract(oNM, oPrd);
            return;
        }

		/// <summary>
		/// Internal method for turning the incoming data from the infrastructure into objects.
		/// </summary>
        internal void extract(OMNM oNM, PriceRefData oPrd)
        {
            if (oNM == null)
            {
                throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INTERNAL, this, "extract"));
            }
            
            PRI_sExchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, 0);
            PRI_sSymbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, 0);

            string sOpenInterest = oNM.OMgetDataString(CallbackConstants.AK_OPENINT, 0);
            if (string.IsNullOrEmpty(sOpenInterest))
            {
                PRI_bQuantity = false;
                PRI_lQuantity = 0;
            }
            else
            {
                if (Utils.TryParseInt64(sOpenInterest, out PRI_lQuantity) == false)
                {
                    throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INTERNAL, null, "Utils.TryParseInt64"));
                }

                PRI_bQuantity = true;
            }

            Utils.extractInt32(oNM, CallbackConstants.OMAK_SSBOE, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, CallbackConstants.OMAK_USECS, 0, 0, out PRI_iUsecs);
        }


		/// <summary>
		/// Internal method to see if the incoming data will potentially be interpreted
		/// as an OpenInterestInfo.
		/// </summary>
		/// <returns>true if the incoming data can be interpreted as an OpenInterestInfo instance.</returns>
		internal static bool isMatch(OMNM oNM)
		{
			if (oNM.OMgetFieldCount(CallbackConstants.AK_OPENINT) <= 0)
			{
				return (false);
			}

			return (true);
		}
	}

	/// <summary>
	/// This class internally represents an open price event.  This class is one of the the
	/// preferred means to represent and communicate open price information.  Instances of this class are
	/// returned in the OpenPriceCallback registered with the Engine.  It is also available via
	/// the LastOpenPrice property of the LiveTick class.
	/// </summary>
    public class OpenPriceInfo
	{
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private double PRI_dPrice;
        private CallbackType PRI_eCallbackType;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        private object PRI_oUserCtx;

		/// <summary>
		/// Get or set the CallbackType.
		/// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
			set { PRI_eCallbackType = value; }
        }

		/// <summary>
		/// Get or set the exchange.
		/// </summary>
        public string Exchange
        {
            get { return PRI_sExchange; }
			set { PRI_sExchange = value; }
        }

		/// <summary>
		/// Get or set the price.
		/// </summary>
        public double Price
        {
            get { return PRI_dPrice; }
			set { PRI_dPrice = value; }
        }

		/// <summary>
		/// Get or set the symbol.
		/// </summary>
        public string Symbol
        {
            get { return PRI_sSymbol; }
			set { PRI_sSymbol = value; }
        }

		/// <summary>
		/// Get or set the ssboe.
		/// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }
			set { PRI_iSsboe = value; }
        }

		/// <summary>
		/// Get or set the usecs.
		/// </summary>
        public int Usecs
        {
            get { return PRI_iUsecs; }
			set { PRI_iUsecs = value; }
        }

		/// <summary>
		/// Get or set the context.
		/// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }
			set { PRI_oUserCtx = value; }
        }


		/// <summary>
		/// Default constructor for the OpenPriceInfo class.
		/// </summary>
		public OpenPriceInfo()
		{
			return;	// added to make FxCop happy.
		}

		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public void Dump(StringBuilder sb)
		{
			// dump the content
			sb.AppendFormat(" OpenPriceInfo : \n");
			sb.AppendFormat("        symbol : {0}\n", PRI_sSymbol);
			sb.AppendFormat("      exchange : {0}\n", PRI_sExchange);
			sb.AppendFormat("         price : {0}\n", PRI_dPrice);
			sb.AppendFormat(" callback type : {0}\n", PRI_eCallbackType);
			sb.AppendFormat("       context : {0}\n", PRI_oUserCtx);
			sb.AppendFormat("     timestamp : {0}.{1:000000}\n", PRI_iSsboe, PRI_iUsecs);
        }


/// <summary>
/// Internal constructor for the OpenPriceInfo class.
/// </summary>
        internal OpenPriceInfo(OMNM oNM, PriceRefData oPrd)
        {
            extract(oNM, oPrd);
            return;
        }

		/// <summary>
		/// Internal method for turning the incoming data from the infrastructure into objects.
		/// </summary>
        internal void extract(OMNM oNM, PriceRefData oPrd)
        {
            if (oNM == null || oPrd == null)
            {
                throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INTERNAL, this, "extract"));
            }
            if (Double.IsNaN(oPrd.FtoqPrice))
            {
                throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INVALID_FORMAT, this, "extract"));
            }

            PRI_sExchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, 0);
            PRI_sSymbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, 0);
            double dOpen;
            Utils.extractDouble(oNM, CallbackConstants.OMAK_OPEN, 0, out dOpen);

            if (Double.IsNaN(dOpen) == false)
            {
                PRI_dPrice = dOpen * oPrd.FtoqPrice;
            }
            else
            {
                PRI_dPrice = Double.NaN;
            }

            Utils.extractInt32(oNM, CallbackConstants.OMAK_SSBOE, 0, 0, out PRI_iSsboe);
            Utils.extractInt32(oNM, CallbackConstants.OMAK_USECS, 0, 0, out PRI_iUsecs);
        }


		/// <summary>
		/// Internal method to see if the incoming data will potentially be interpreted
		/// as an OpenPriceInfo.
		/// </summary>
		/// <returns>true if the incoming data can be interpreted as an OpenPriceInfo instance.</returns>
		internal static bool isMatch(OMNM oNM)
		{
			if (oNM.OMgetFieldCount(CallbackConstants.OMAK_OPEN) <= 0)
			{
				return (false);
			}

			return (true);
		}
	}

	/// <summary>
	/// This class internally represents a set of lists related to option chains.  This class is one of the the
	/// preferred means to represent and communicate an option chain structure.  Instances of this class are
	/// returned in the SearchOptionsCallback registered with the Engine.  This callback type is registered
	/// due to the invocation of the Engine.SearchOptions call.
	/// </summary>
    public class OptionListInfo
    {
		// These are internal because the callback methods provide the caller with these in 
		// read only collection format.
        internal List<string> PRO_oExchangeList;
        internal List<string> PRO_oProductList;
        internal List<string> PRO_oExpirationCCYYMMList;
        internal List<RefDataInfo> PRO_oRefDataList;

		// These are private because we force these to be treated atomically.
        private int PRI_iRpCode;
        private object PRI_oUserCtx;

		/// <summary>
		/// Get the addressable list of exchanges.
		/// </summary>
		public ReadOnlyCollection<string> Exchanges { get { return PRO_oExchangeList.AsReadOnly(); } }

		/// <summary>
		/// Get the addressable list of expirations.
		/// </summary>
		public ReadOnlyCollection<string> Expirations { get { return PRO_oExpirationCCYYMMList.AsReadOnly(); } }

		/// <summary>
		/// Get the addressable list of instruments.
		/// </summary>
		public ReadOnlyCollection<RefDataInfo> Instruments { get { return PRO_oRefDataList.AsReadOnly(); } }

		/// <summary>
		/// Get the addressable list of products.
		/// </summary>
		public ReadOnlyCollection<string> Products { get { return PRO_oProductList.AsReadOnly(); } }

		/// <summary>
		/// Get or set the RpCode.
		/// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }
			set { PRI_iRpCode = value; }
        }

		/// <summary>
		/// Get or set the context.
		/// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }
			set { PRI_oUserCtx = value; }
        }

		/// <summary>
		/// Default constructor for the OptionListInfo class.
		/// </summary>
		public OptionListInfo()
		{
			PRO_oExchangeList = new List<string>();
			PRO_oProductList = new List<string>();
			PRO_oExpirationCCYYMMList = new List<string>();
			PRO_oRefDataList = new List<RefDataInfo>();
		}

		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public void Dump(StringBuilder sb)
		{
			sb.AppendFormat(" OptionListInfo : \n");
			sb.AppendFormat("        Context : {0}\n", PRI_oUserCtx);
			sb.AppendFormat("        Rp Code : {0}\n", PRI_iRpCode);

			if (PRO_oExchangeList.Count > 0)
			{
				if (PRO_oProductList.Count == 0 || PRO_oExchangeList.Count > 1)
				{
					sb.AppendFormat("   Exchanges : ({0})\n", PRO_oExchangeList.Count);
					foreach (string s in PRO_oExchangeList)
					{
						sb.AppendFormat("             : {0}\n", s);
					}
				}
				else
				{
					sb.AppendFormat("   Exchange : ({0})\n", PRO_oExchangeList[0]);
				}
			}

			if (PRO_oProductList.Count > 0)
			{
				if (PRO_oExpirationCCYYMMList.Count == 0 || PRO_oProductList.Count > 1)
				{
					sb.AppendFormat("   Product Codes : ({0})\n", PRO_oProductList.Count);
					foreach (string s in PRO_oProductList)
					{
						sb.AppendFormat("             : {0}\n", s);
					}
				}
				else
				{
					sb.AppendFormat("   Product Code : ({0})\n", PRO_oProductList[0]);
				}
			}

			if (PRO_oExpirationCCYYMMList.Count > 0)
			{
				if (PRO_oRefDataList.Count == 0 || PRO_oExpirationCCYYMMList.Count > 1)
				{
					sb.AppendFormat("   Expirations : ({0})\n", PRO_oExpirationCCYYMMList.Count);
					foreach (string s in PRO_oExpirationCCYYMMList)
					{
						sb.AppendFormat("             : {0}\n", s);
					}
				}
				else
				{
					sb.AppendFormat("   Expiration : ({0})\n", PRO_oExpirationCCYYMMList[0]);
				}
			}

			if (PRO_oRefDataList.Count > 0)
			{
				sb.AppendFormat("   RefDataInfo : ({0})\n", PRO_oRefDataList.Count);
				foreach (RefDataInfo oRdi in PRO_oRefDataList)
				{
					oRdi.Dump(sb);
				}
			}

	        return;
		}


/// <summary>
/// Get this info instance back to the cleared state.
/// </summary>
		internal void clearHandles()
		{
			PRO_oExchangeList.Clear();
			PRO_oProductList.Clear();
			PRO_oExpirationCCYYMMList.Clear();
			PRO_oRefDataList.Clear();
			PRI_iRpCode = 0;
			PRI_oUserCtx = null;
	        return;            
		}
	}

	/// <summary>
	/// This class internally represents an order book event.  This class is one of the the
	/// preferred means to represent and communicate order book information.  Instances of this class are
	/// returned in the OrderBookCallback registered with the Engine.
	/// </summary>
    public class OrderBookInfo
    {
        private string PRI_sExchange;
        private string PRI_sSymbol;
        private CallbackType PRI_eCallbackType;
        private int PRI_iRpCode;
        private int PRI_iSsboe;
        private int PRI_iUsecs;
        private object PRI_oUserCtx;

		/// <summary>
		/// This is a private list because we guarantee internally the order of the list
		/// i.e., this is a package private list.
		/// </summary>
        private List<AskInfo> PRI_oAsks;

		/// <summary>
		/// This is a private list because we guarantee internally the order of the list
		/// i.e., this is a package private list.
		/// </summary>
        private List<BidInfo> PRI_oBids;


		/// <summary>
		/// Get or set the CallbackType
		/// </summary>
        public CallbackType CallbackType
        {
            get { return PRI_eCallbackType; }
			set { PRI_eCallbackType = value; }
        }

		/// <summary>
		/// Get or set the exchange.
		/// </summary>
        public string Exchange
        {
            get { return PRI_sExchange; }
			set { PRI_sExchange = value; }
        }

		/// <summary>
		/// Get a collection of bids.
		/// </summary>
		public Collection<BidInfo> Bids { get { return new Collection<BidInfo> (PRI_oBids); } }

		/// <summary>
		/// Get a collection of asks.
		/// </summary>
		public Collection<AskInfo> Asks { get { return new Collection<AskInfo>(PRI_oAsks); } }

		/// <summary>
		/// Get or set the rpCode.
		/// </summary>
        public int RpCode
        {
            get { return PRI_iRpCode; }
			set { PRI_iRpCode = value; }
        }

		/// <summary>
		/// Get or set the symbol.
		/// </summary>
        public string Symbol
		{
            get { return PRI_sSymbol; }
			set { PRI_sSymbol = value; }
        }

		/// <summary>
		/// Get or set the ssboe.
		/// </summary>
        public int Ssboe
        {
            get { return PRI_iSsboe; }
			set { PRI_iSsboe = value; }
        }

		/// <summary>
		/// Get or set the usecs.
		/// </summary>
        public int Usecs
        {
            get { return PRI_iUsecs; }
			set { PRI_iUsecs = value; }
        }

		/// <summary>
		/// Get or set the context.
		/// </summary>
        public Object Context
        {
            get { return PRI_oUserCtx; }
			set { PRI_oUserCtx = value; }
        }


		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public void Dump(StringBuilder sb)
		{
			// dump the content
			sb.AppendFormat(" OrderBookInfo :\n");
			sb.AppendFormat("        symbol : {0}\n", PRI_sSymbol);
			sb.AppendFormat("      exchange : {0}\n", PRI_sExchange);
			sb.AppendFormat("     timestamp : {0}.{1:000000}\n", PRI_iSsboe, PRI_iUsecs);
			sb.AppendFormat(" callback type : {0}\n", PRI_eCallbackType);
			sb.AppendFormat("       context : {0}\n", PRI_oUserCtx);
			sb.AppendFormat("       rp code : {0}\n", PRI_iRpCode);
			sb.AppendFormat("\n");
			for (int i = PRI_oAsks.Count; i > 0; i--)
			{
				sb.AppendFormat("ask price : {0,12:#.000000} : ask size : {1,12} ({2}) : num orders : {3,8} : timestamp : {4}.{5:000000}\n",
					PRI_oAsks[i - 1].Price, PRI_oAsks[i - 1].Size, PRI_oAsks[i-1].ImpliedSize, PRI_oAsks[i - 1].NumOrders, PRI_oAsks[i - 1].Ssboe, PRI_oAsks[i - 1].Usecs);
			}
			sb.AppendFormat("\n");
			for (int i = 0; i < PRI_oBids.Count; i++)
			{
				sb.AppendFormat("bid price : {0,12:#.000000} : bid size : {1,12} ({2}) : num orders : {3,8} : timestamp : {4}.{5:000000}\n",
					PRI_oBids[i].Price, PRI_oBids[i].Size, PRI_oBids[i].ImpliedSize, PRI_oBids[i].NumOrders, PRI_oBids[i].Ssboe, PRI_oBids[i].Usecs);
			}
		}


/// <summary>
/// Constructor for the OrderBookInfo callback.
/// </summary>
        public OrderBookInfo()
        {
            PRI_oAsks = new List<AskInfo>();
            PRI_oBids = new List<BidInfo>();

            return;
        }

		/// <summary>
		/// Internal method to see if the incoming data will potentially be interpreted
		/// as an OrderBookInfo.
		/// </summary>
		/// <returns>true if the incoming data can be interpreted as an OrderBookInfo instance.</returns>
		internal static bool isMatch(OMNM oNM, int iType)
		{
			if (iType == CallbackConstants.OMRQT_SNAPSHOT)
			{
				return (false);
			}

			string s = oNM.OMgetDataString(CallbackConstants.MDAK_MKTDEPTH_UPDATE_TYPE, 0);

			if (string.IsNullOrEmpty(s))
			{
                return (false);
            }

			if (s != MdConn.PRO_sClearOrderBook)
			{
				return (false);
			}

			return (true);
		}


/// <summary>
/// This method extracts data from the incoming data.
/// </summary>
		internal void extract(OMNM oNM)
		{
			if (oNM == null)
			{
				throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INTERNAL, this, "extract"));
			}

			PRI_sSymbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, 0);
			PRI_sExchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, 0);
			Utils.extractInt32(oNM, CallbackConstants.OMAK_SSBOE, 0, 0, out PRI_iSsboe);
			Utils.extractInt32(oNM, CallbackConstants.OMAK_USECS, 0, 0, out PRI_iUsecs);
		}

/// <summary>
/// This method extracts data from the incoming data.
/// </summary>
		internal void extract(OMNM oNM, PriceRefData oPrd)
		{
			if (oNM == null || oPrd == null)
			{
				throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INTERNAL, this, "extract"));
			}
			if (Double.IsNaN(oPrd.FtoqPrice))
			{
				throw (OMErrors.OMcreate(CallbackConstants.OM_ERROR_INVALID_FORMAT, this, "extract"));
			}

			AskInfo oAsk = null;
			BidInfo oBid = null;
			Utils.extractInt32(oNM, CallbackConstants.OMAK_RP_CODE, 0, 0, out PRI_iRpCode);
			if (PRI_iRpCode == CallbackConstants.OM_ERROR_WARNING)
			{
				PRI_iRpCode = CallbackConstants.OM_NO_ERROR;
			}

			PRI_sSymbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, 0);
			PRI_sExchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, 0);
			Utils.extractInt32(oNM, CallbackConstants.OMAK_SSBOE, 0, 0, out PRI_iSsboe);
			Utils.extractInt32(oNM, CallbackConstants.OMAK_USECS, 0, 0, out PRI_iUsecs);

			int iAskCount = oNM.OMgetFieldCount(CallbackConstants.OMAK_JTOP_ASK_PX);
			for (int i = 0; i < iAskCount; i++)
			{
				double dDiscardAskPrice;
				double dAskPrice;
				Int64 iSize;
				Int64 iImpliedSize;
				int iNumOrders;
				int iAskSsboe;
				int iAskUsecs;

				Utils.extractDouble(oNM, CallbackConstants.OMAK_JTOP_ASK_PX, i, out dDiscardAskPrice);
				if (Double.IsNaN(dDiscardAskPrice) == false)
				{
					dAskPrice = dDiscardAskPrice * oPrd.FtoqPrice;
				}
				else
				{
					dAskPrice = Double.NaN;
				}

				Utils.extractInt64(oNM, CallbackConstants.OMAK_JTOP_ASK_SIZE, i, 0, out iSize);
				Utils.extractInt64(oNM, CallbackConstants.OMAK_JTOP_ASK_IM_SIZE, i, 0, out iImpliedSize);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_ASK_ORDERS, i, 0, out iNumOrders);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_ASK_SSBOE, i, 0, out iAskSsboe);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_ASK_USECS, i, 0, out iAskUsecs);

				oAsk = new AskInfo();
				oAsk.Exchange = PRI_sExchange;
				oAsk.Symbol = PRI_sSymbol;
				oAsk.Price = dAskPrice;
				oAsk.Size = iSize;
				oAsk.ImpliedSize = iImpliedSize;
				oAsk.NumOrders = iNumOrders;
				oAsk.Ssboe = iAskSsboe;
				oAsk.Usecs = iAskUsecs;
				oAsk.CallbackType = CallbackType.Image;
				oAsk.Context = PRI_oUserCtx;
				update(oAsk);
			}

			int iBidCount = oNM.OMgetFieldCount(CallbackConstants.OMAK_JTOP_BID_PX);
			for (int i = 0; i < iBidCount; i++)
			{
				double dDiscardBidPrice;
				double dBidPrice;
				Int64 iSize;
				Int64 iImpliedSize;
				int iNumOrders;
				int iBidSsboe;
				int iBidUsecs;

				Utils.extractDouble(oNM, CallbackConstants.OMAK_JTOP_BID_PX, i, out dDiscardBidPrice);
				if (Double.IsNaN(dDiscardBidPrice) == false)
				{
					dBidPrice = dDiscardBidPrice * oPrd.FtoqPrice;
				}
				else
				{
					dBidPrice = Double.NaN;
				}
				Utils.extractInt64(oNM, CallbackConstants.OMAK_JTOP_BID_SIZE, i, 0, out iSize);
				Utils.extractInt64(oNM, CallbackConstants.OMAK_JTOP_BID_IM_SIZE, i, 0, out iImpliedSize);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_BID_ORDERS, i, 0, out iNumOrders);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_BID_SSBOE, i, 0, out iBidSsboe);
				Utils.extractInt32(oNM, CallbackConstants.OMAK_JTOP_BID_USECS, i, 0, out iBidUsecs);

				oBid = new BidInfo();
				oBid.Exchange = PRI_sExchange;
				oBid.Symbol = PRI_sSymbol;
				oBid.Price = dBidPrice;
				oBid.Size = iSize;
				oBid.ImpliedSize = iImpliedSize;
				oBid.NumOrders = iNumOrders;
				oBid.Ssboe = iBidSsboe;
				oBid.Usecs = iBidUsecs;
				oBid.CallbackType = CallbackType.Image;
				oBid.Context = PRI_oUserCtx;
				update(oBid);
			}
		}


/// <summary>
/// This method assists in updating the Ask lists as expected for order book consistency.
/// </summary>
		internal void update(AskInfo oAsk)
		{
			update(oAsk, false);
		}

/// <summary>
/// This method assists in updating the Ask lists as expected for order book consistency.
/// </summary>
		internal void update(AskInfo oAsk, bool bKeepZeroQty)
		{
			if (Double.IsNaN(oAsk.Price))
			{
				return;
			}

			for (int i = PRI_oAsks.Count; i > 0; i--)
			{
				if (PRI_oAsks[i - 1].Price < oAsk.Price)
				{
					if (bKeepZeroQty || oAsk.Size != 0)
					{
						// keeping zero qty was requested or it wasn't zero, just shift it over and add it here

						PRI_oAsks.Insert(i, oAsk);
					}

					return;
				}
				else if (PRI_oAsks[i - 1].Price == oAsk.Price)
				{
					if (!bKeepZeroQty && oAsk.Size == 0)
					{
						// they don't want to keep zero qty and it is zero, so just remove it

						PRI_oAsks.RemoveAt(i - 1);
						return;
					}

					// update in place
					PRI_oAsks[i - 1].Size = oAsk.Size;
					PRI_oAsks[i - 1].ImpliedSize = oAsk.ImpliedSize;
					PRI_oAsks[i - 1].NumOrders = oAsk.NumOrders;
					PRI_oAsks[i - 1].Ssboe = oAsk.Ssboe;
					PRI_oAsks[i - 1].Usecs = oAsk.Usecs;
					return;
				}
			}

			// wasn't anywhere in the other spots, so put it in your first one

			if (bKeepZeroQty || oAsk.Size != 0)
			{
				PRI_oAsks.Insert(0, oAsk);
			}
		}


/// <summary>
/// This method assists in updating the Bid lists as expected for order book consistency.
/// </summary>
		internal void update(BidInfo oBid)
		{
			update(oBid, false);
		}

/// <summary>
/// This method assists in updating the Bid lists as expected for order book consistency.
/// </summary>
		internal void update(BidInfo oBid, bool bKeepZeroQty)
		{
			if (Double.IsNaN(oBid.Price))
			{
				return;
			}

			for (int i = PRI_oBids.Count; i > 0; i--)
			{
				if (PRI_oBids[i - 1].Price > oBid.Price)
				{
					if (bKeepZeroQty || oBid.Size != 0)
					{
						// keeping zero qty was requested or it wasn't zero, just shift it over and add it here

						PRI_oBids.Insert(i, oBid);
					}

					return;
				}
				else if (PRI_oBids[i - 1].Price == oBid.Price)
				{
					if (!bKeepZeroQty && oBid.Size == 0)
					{
						// they don't want to keep zero qty and it is zero, so just remove it

						PRI_oBids.RemoveAt(i - 1);
						return;
					}

					// update in place
					PRI_oBids[i - 1].Size = oBid.Size;
					PRI_oBids[i - 1].ImpliedSize = oBid.ImpliedSize;
					PRI_oBids[i - 1].NumOrders = oBid.NumOrders;
					PRI_oBids[i - 1].Ssboe = oBid.Ssboe;
					PRI_oBids[i - 1].Usecs = oBid.Usecs;
					return;
				}
			}

			// wasn't anywhere in the other spots, so put it in your first one

			if (bKeepZeroQty || oBid.Size != 0)
			{
				PRI_oBids.Insert(0, oBid);
			}
		}
	}

	/// <summary>
	/// This class internally represents an order bust event.  This class is one of the the
	/// preferred means to represent and communicate order updates and the corresponding
	/// data.  Instances of this class are returned in the OrderBustCallback registered with 
	/// the Engine.  It is also available via the LiveOrder class.
	/// </summary>
    public class OrderBustReport : OrderReport
    {
        private string PRI_sFillType;
        private string PRI_sSettlementDate;
        private string PRI_sSettlementCurrency;
        private string PRI_sTradeDate;

		/// <summary>
		/// Get or set the fill type.
		/// </summary>
        public string FillType
        {
            get { return PRI_sFillType; }
			set { PRI_sFillType = value; }
        }

		/// <summary>
		/// Get or set the settlement date.
		/// </summary>
        public string SettlementDate
        {
            get { return PRI_sSettlementDate; }
			set { PRI_sSettlementDate = value; }
        }

		/// <summary>
		/// Get or set the settlement currency.
		/// </summary>
        public string SettlementCurrency
        {
            get { return PRI_sSettlementCurrency; }
			set { PRI_sSettlementCurrency = value; }
        }

		/// <summary>
		/// Get or set the trade date.
		/// </summary>
        public string TradeDate
        {
            get { return PRI_sTradeDate; }
			set { PRI_sTradeDate = value; }
        }


		/// <summary>
		/// Default constructor for the OrderBustReport class.
		/// </summary>
        public OrderBustReport() : base()
        {
			PRI_sFillType = null;
			PRI_sSettlementDate = null;
			PRI_sSettlementCurrency = null;
			PRI_sTradeDate = null;

			return;
        }


		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public override void Dump(StringBuilder sb)
		{
			base.Dump(sb);

			sb.AppendFormat("      OrderBustReport : \n");
			sb.AppendFormat("            Fill Type : {0}\n", FillType);
			sb.AppendFormat("      Settlement Date : {0}\n", SettlementDate);
			sb.AppendFormat("  Settlement Currency : {0}\n", SettlementCurrency);
			sb.AppendFormat("           Trade Date : {0}\n", TradeDate);

			return;
		}


		/// <summary>
		/// Internal method for turning the incoming data from the infrastructure into objects.
		/// </summary>
		internal override void extract(REngine oEngine, OMNM oNM, int iType)
        {
            base.extract(oEngine, oNM, iType);

            ReportId = oNM.OMgetDataString(CallbackConstants.TSIAK_ORIG_EXCH_ORD_ID, 0); // bust always goes through TSIAK_ORIG_EXCH_ORD_ID
            PRI_sFillType = oNM.OMgetDataString(CallbackConstants.TSIAK_FILL_TYPE, 0);
            PRI_sSettlementDate = oNM.OMgetDataString(CallbackConstants.TSIAK_SETTL_DATE, 0);
            PRI_sSettlementCurrency = oNM.OMgetDataString(CallbackConstants.TSIAK_SETTL_CURR, 0);
            PRI_sTradeDate = oNM.OMgetDataString(CallbackConstants.AK_TRADE_DATE, 0);
		}
    }


	/// <summary>
	/// This class internally represents an order cancel event.  This class is one of the the
	/// preferred means to represent and communicate order updates and the corresponding
	/// data.  Instances of this class are returned in the OrderCancelCallback registered with 
	/// the Engine.  It is also available via the LiveOrder class.
	/// </summary>
	public class OrderCancelReport : OrderReport
	{
        private long PRI_lCancelledSize;

		/// <summary>
		/// Get or set the cancelled size.
		/// </summary>
        public long CancelledSize
        {
            get { return PRI_lCancelledSize; }
			set { PRI_lCancelledSize = value; }
        }


		/// <summary>
		/// Default constructor for the OrderCancelReport class.
		/// </summary>
		public OrderCancelReport() : base()
		{
			PRI_lCancelledSize = 0;

			return;
		}


		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public override void Dump(StringBuilder sb)
		{
			base.Dump(sb);

			sb.AppendFormat("    OrderCancelReport : \n");
			sb.AppendFormat("       Cancelled Size : {0}\n", CancelledSize);
		}


		/// <summary>
		/// Internal method for turning the incoming data from the infrastructure into objects.
		/// </summary>
		internal override void extract(REngine oEngine, OMNM oNM, int iType)
		{
			base.extract(oEngine, oNM, iType);

			ReportId = oNM.OMgetDataString(CallbackConstants.AK_CANCEL_REPORT_ID, 0);
			Utils.extractInt64(oNM, CallbackConstants.AK_CANCEL_SIZE, 0, 0, out PRI_lCancelledSize);
		}
	}


	/// <summary>
	/// This class internally represents an order failure event.  This class is one of the the
	/// preferred means to represent and communicate order updates and the corresponding
	/// data.  Instances of this class are returned in the OrderFailureCallback registered with 
	/// the Engine.  It is also available via the LiveOrder class.
	/// </summary>
	public class OrderFailureReport : OrderReport
	{
        private long PRI_lCancelledSize;
		private string PRI_sStatus;

		/// <summary>
		/// Get or set the cancelled size.
		/// </summary>
        public long CancelledSize
        {
            get { return PRI_lCancelledSize; }
			set { PRI_lCancelledSize = value; }
        }

		/// <summary>
		/// Get or set the status.
		/// </summary>
        public string Status
        {
            get { return PRI_sStatus; }
			set { PRI_sStatus = value; }
        }


		/// <summary>
		/// Default constructor for the OrderFailureReport class.
		/// </summary>
		public OrderFailureReport()
		{
			PRI_lCancelledSize = 0;

			return;
		}


		/// <summary>
		/// Utility method for debugging purposes used to format
		/// and display the contents of this class.
		/// </summary>
		/// <param name="sb">The string builder in which the content will be accumulated.</param>
		public override void Dump(StringBuilder sb)
		{
			base.Dump(sb);

			sb.AppendFormat("   OrderFailureReport : \n");
			sb.AppendFormat("       Cancelled Size : {0}\n", CancelledSize);
			sb.AppendFormat("               Status : {0}\n", Status);
		}


		/// <summary>
		/// Internal method for turning the incoming data from the infrastructure into objects.
		/// </summary>
		internal override void extract(REngine oEngine, OMNM oNM, int iType)
		{
			base.extract(oEngine, oNM, iType);
            
			ReportId = oNM.OMgetDataString(CallbackConstants.AK_CANCEL_REPORT_ID, 0);
			Utils.extractInt64(oNM, CallbackConstants.AK_CANCEL_SIZE, 0, 0, out PRI_lCancelledSize);
			PRI_sStatus = oNM.OMgetDataString(CallbackConstants.AK_STATUS, 0);
		}


/// <summary>
/// Extract information from an OrderParams object that was the original source for this update.
/// </summary>
		internal void extract(OrderParams oParams, bool bCached, int iRpCode)
		{
			ReportType = Constants.REPORT_TYPE_FAILURE;
			Status = Constants.LINE_STATUS_COMPLETE;

			if (bCached)
			{
				Text = "This order could not be submitted to the infrastructure.  Are your ticker symbol and exchange values valid?";
			}
			else if (iRpCode != CallbackConstants.OM_NO_ERROR)
			{
				Text = OMErrors.OMgetErrorDesc(iRpCode);
			}

			Account = oParams.Account;
			BuySellType = oParams.BuySellType;
			EntryType = oParams.EntryType;
			Exchange = oParams.Exchange;
			OrderDuration = oParams.Duration;
			OrderType = oParams.OrderType;
			Symbol = oParams.Symbol;
			TriggerExchange = oParams.TriggerExchange;
			TriggerSymbol = oParams.TriggerSymbol;

			Context = oParams.Context;
			UserMsg = oParams.UserMsg;
			Tag = oParams.Tag;
			UserTag = oParams.UserTag;

			OrderNum = string.Empty;
			AvgFillPrice = Double.NaN;
			ExchOrdId = string.Empty;
			InitialSequenceNumber = string.Empty;
			CurrentSequenceNumber = string.Empty;
			ReportId = string.Empty;
			User = string.Empty;

			int iSsboe;
			int iUsecs;
			Utils.getTimestamp(out iSsboe, out iUsecs);
			Ssboe = iSsboe;
			Usecs = iUsecs;

			CallbackType = CallbackType.Update;
		}


		/// <summary>
		/// Extract information from an ModifyOrderParams object that was the original source for this update.
		/// </summary>
		internal void extract(ModifyOrderParams oParams, bool bCached, int iRpCode)
		{
			ReportType = Constants.REPORT_TYPE_FAILURE;
			Status = Constants.LINE_STATUS_MODIFY_FAILED;

			if (bCached)
			{
				Text = "This modification could not be submitted to the infrastructure.  Are your ticker symbol and exchange values valid?";
			}
			else if (iRpCode != CallbackConstants.OM_NO_ERROR)
			{
				Text = OMErrors.OMgetErrorDesc(iRpCode);
			}

			Account = oParams.Account;
			OrderNum = oParams.OrderNum;
			Exchange = oParams.Exchange;
			Symbol = oParams.Symbol;
			CancelledSize = oParams.Qty;

			EntryType = oParams.EntryType;
			OrderDuration = oParams.Duration;
			OrderType = oParams.OrderType;
			Tag = string.Empty;
			TriggerExchange = oParams.TriggerExchange;
			TriggerSymbol = oParams.TriggerSymbol;
			UserMsg = oParams.UserMsg;
			UserTag = string.Empty;
			WindowName = oParams.WindowName;
			Context = oParams.Context;
			PriceToFill = oParams.Price;
			TriggerPrice = oParams.TriggerPrice;

			AvgFillPrice = Double.NaN;
			TotalFilled = 0;
			TotalUnfilled = 0;

			BuySellType = string.Empty;
			ExchOrdId = string.Empty;

			InitialSequenceNumber = string.Empty;
			CurrentSequenceNumber = string.Empty;
			ReportId = string.Empty;
			User = string.Empty;

			int iSsboe;
			int iUsecs;
			Utils.getTimestamp(out iSsboe, out iUsecs);
			Ssboe = iSsboe;
			Usecs = iUsecs;
		}


		/// <summary>
		/// Extract information from an OMNM object when it is a command failure that
		/// caused this update.
		/// </summary>
		internal void extract(REngine oEngine, OMRequest oRq, int iDataItemIndex, int iRpCode)
		{
			StringBuilder sb = new StringBuilder();
			OMNM oNM = oRq.OMgetRqNM();

			string sFcmId = oNM.OMgetDataString(CallbackConstants.TSIAK_FCM_ID, iDataItemIndex);
			string sIbId = oNM.OMgetDataString(CallbackConstants.TSIAK_IB_ID, iDataItemIndex);
			string sAccountId = oNM.OMgetDataString(CallbackConstants.TSIAK_ACCT_ID, iDataItemIndex);
			Account = new AccountInfo();
			Account.FcmId = sFcmId;
			Account.IbId = sIbId;
			Account.AccountId = sAccountId;

			Exchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, iDataItemIndex);
			Symbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, iDataItemIndex);
			EntryType = oNM.OMgetDataString(CallbackConstants.AK_ENTRY_TYPE, iDataItemIndex);

			string sRequest = oRq.OMgetRequest();
			sb.AppendFormat("{0} error : {1}", sRequest, iRpCode);
			Text = sb.ToString();

			OrderNum = oNM.OMgetDataString(CallbackConstants.AK_ORD_NUM, iDataItemIndex);
			ReportType = Constants.REPORT_TYPE_FAILURE;

			if (sRequest == Constants.CANCEL_ORDER_RQ)
			{
				Status = Constants.LINE_STATUS_CANCEL_FAILED;
			}
			else if (sRequest == Constants.MODIFY_ORDER_RQ)
			{
				Status = Constants.LINE_STATUS_MODIFY_FAILED;
			}
			else if (sRequest == Constants.SUBMIT_ORDER_LIST_RQ)
			{
				Status = Constants.LINE_STATUS_COMPLETE;
			}
			else
			{
				Status = string.Empty;
			}

			int iSsboe;
			int iUsecs;
			Utils.getTimestamp(out iSsboe, out iUsecs);
			Ssboe = iSsboe;
			Usecs = iUsecs;

			Context = oEngine.findOrderNumContext(oNM, iDataItemIndex);
		}


		/// <summary>
		/// Intended for internal use only - set the non-standard field to an external WindowName.
		/// </summary>
		internal void extractSynthetic(REngine oEngine, OMNM oNM, int iType)
		{
			ReportType = Constants.REPORT_TYPE_FAILURE;
			OrderNum = oNM.OMgetDataString(CallbackConstants.AK_ORD_NUM, 0);

			string sFcmId = oNM.OMgetDataString(CallbackConstants.TSIAK_FCM_ID, 0);
			if (string.IsNullOrEmpty(sFcmId))
			{
				return;
			}

			string sIbId = oNM.OMgetDataString(CallbackConstants.TSIAK_IB_ID, 0);
			if (string.IsNullOrEmpty(sIbId))
			{
				return;
			}

			string sAccountId = oNM.OMgetDataString(CallbackConstants.TSIAK_ACCT_ID, 0);
			if (string.IsNullOrEmpty(sAccountId))
			{
				return;
			}
			Account = new AccountInfo(sFcmId, sIbId, sAccountId);

			BuySellType = oNM.OMgetDataString(CallbackConstants.AK_SIDE, 0);
			EntryType = oNM.OMgetDataString(CallbackConstants.AK_ENTRY_TYPE, 0);
			Exchange = oNM.OMgetDataString(CallbackConstants.AK_EXCH, 0);
			OrderDuration = oNM.OMgetDataString(CallbackConstants.AK_DURATION, 0);
			OrderType = oNM.OMgetDataString(CallbackConstants.AK_ORD_TYPE, 0);
			OriginatorWindowName = oNM.OMgetDataString(CallbackConstants.TSIAK_ORIGINATOR_WIN_NAME, 0);
			Status = oNM.OMgetDataString(CallbackConstants.AK_STATUS, 0);
			Symbol = oNM.OMgetDataString(CallbackConstants.AK_SYMBOL, 0);
			Tag = oNM.OMgetDataString(CallbackConstants.TSIAK_USER_TAG, 0);
			Text = oNM.OMgetDataString(CallbackConstants.AK_TEXT, 0);
			User = oNM.OMgetDataString(CallbackConstants.TSIAK_USERNAME, 0);
			UserMsg = oNM.OMgetDataString(CallbackConstants.AK_USER_MSG, 0);
			UserTag = oNM.OMgetDataString(CallbackConstants.TSIAK_USER_TAG_LIST, 0);
			WindowName = oNM.OMgetDataString(CallbackConstants.TSIAK_DEST_WIN_NAME, 0);

			int iSsboe;
			Utils.extractInt32(oNM, CallbackConstants.OMAK_SSBOE, 0, 0, out iSsboe);
			int iUsecs;
			Utils.extractInt32(oNM, CallbackConstants.OMAK_USECS, 0, 0, out iUsecs);

			Ssboe = iSsboe;
			Usecs = iUsecs;

			Context = oEngine.findOrderNumContext(oNM, 0);

			if (iType == CallbackConstants.OMRQT_SNAPSHOT)
			{
				CallbackType = CallbackType.Image;
			}
			else if (iType == CallbackConstants.OMRQT_SUBSCRIPTION)
			{
				CallbackType = CallbackType.Update;
			}
			else if (iType == CallbackConstants.OMRQT_HISTORY)
			{
				CallbackType = CallbackType.History;
			}
			else
			{
				CallbackType = CallbackType.Undefined;
			}
		}
	}
}
