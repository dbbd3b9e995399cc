using System;
using com.prideren.zenberix.omnechannel;
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;
using System.Collections;
using com.prideren.zenberix.cache;
using com.prideren.rapi;

namespace com.prideren.zenberix.ose
{
	internal class Flasher : Observable
	{
        public Flasher()
        {
        }
        public void  change()
        {
            setChanged();
            return ;
        }
	}
}
namespace com.prideren.zenberix.cache
{
	using com.prideren.zenberix.om;
	
	internal class CacheEntry
	{
		internal string[] asKeys;
		internal OMNM oPermData;
		internal OMNM oCurData;
		internal long lPermUpdates = (long) 0;
		internal long lCurUpdates = (long) 0;
		internal bool bChanged;
		internal System.DateTime oLastUpdate;
		
		
		internal CacheEntry(string[] asKeysIn)
		{
			asKeys = new string[asKeysIn.Length];
			for (int i = 0, j = asKeys.Length; i < j; i ++)
			{
				asKeys[i] = asKeysIn[i];
			}
			oPermData = new OMNM();
			oCurData = new OMNM();
		}
		
		internal bool update(OMNM oNm)
		{
			bool rc = false;
			bool dataUpdated = merge(oNm, oPermData, oCurData);
			
			lPermUpdates++;
			lCurUpdates++;
			if (!bChanged)
			{
				if (dataUpdated)
				{
					bChanged = true;
					rc = true;
				}
			}
			oLastUpdate = System.DateTime.Now;
			return rc;
		}
		
		internal bool merge(OMNM oNewNm, OMNM oCacheNm, OMNM oDiffNm)
		{
			IList fldLst = oNewNm.OMgetFieldList();
			int n = fldLst.Count;
			bool modified = false;
			for (int i = 0; i < n; i++)
			{
				int fld = Convert.ToInt32(fldLst[i]);
				int prevUpdatesCnt = oCacheNm.OMgetFieldCount(fld);
				int newUpdatesCnt = oNewNm.OMgetFieldCount(fld);
				int diffUpdatesCnt = oDiffNm.OMgetFieldCount(fld);
				
				int oldFieldCount;
				if (newUpdatesCnt < prevUpdatesCnt)
				{
					oldFieldCount = newUpdatesCnt;
				}
				else
				{
					oldFieldCount = prevUpdatesCnt;
				}
				
				int newFieldCount = newUpdatesCnt - oldFieldCount;
				int j;
				OMField oNewField;
				for (j = 0; j < oldFieldCount; j++)
				{
					oNewField = oNewNm.OMgetData(fld, j);
					if (!oCacheNm.OMgetData(fld, j).Equals(oNewField))
					{
						oCacheNm.OMreplaceData(fld, j, oNewField);
						if (diffUpdatesCnt >= j + 1)
						{
							oDiffNm.OMreplaceData(fld, j, oNewField);
						}
						else
						{
							oDiffNm.OMaddData(oNewField);
						}
						modified = true;
					}
				}
				
				for (int k = 0; k < newFieldCount; k++)
				{
					modified = true;
					oNewField = oNewNm.OMgetData(fld, k + oldFieldCount);
					oCacheNm.OMaddData(oNewField);
					oDiffNm.OMaddData(oNewField);
				}
			}
			return modified;
		}
		
		override public System.String ToString()
		{
			System.Text.StringBuilder oBuf = new System.Text.StringBuilder();
			
			oBuf.Append("\n                         Keys : ");
			for (int i = 0, j = asKeys.Length; i < j; i ++)
			{
				oBuf.Append(asKeys[i]);
				oBuf.Append(" ");
			}
			oBuf.Append("\n");
			
			oBuf.Append("               Global updates : " + lPermUpdates + "\n");
			oBuf.Append(" Updates since last retrieval : " + lCurUpdates + "\n");
			oBuf.Append("Modified since last retrieval : " + bChanged + "\n");
			oBuf.Append("             Last update time : " + OMMisc.OMgetFmtTime(oLastUpdate, 9) + "\n");
			try
			{
				oBuf.Append("                 Global data : ");
				oPermData.OMdump(oBuf);
				oBuf.Append("   Data since last retrieval : ");
				oCurData.OMdump(oBuf);
			}
			catch (OMException oEx)
			{
				oBuf.Append(oEx);
			}
			return oBuf.ToString();
		}
	}
	internal class clear_cache_changed : OMPage
	{
		public clear_cache_changed() : base()
		{
            PRO_sCategory = "ZenberixCache";
		}
		
		override public void  OMrunPage(ZENBERIXVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
		{
			System.String sComment = OMPage.getParam(oReadNM, 23002);
            object oCache = oVerse.OMfetchObject(sComment + ":" + "ZenberixCache");
            if (oCache == null)
            {
                throw OMErrors.OMcreate(7, this, "clear_cache_changed");
            }
            ZenberixCache cache;
            try
            {
                cache = (ZenberixCache) oCache;
            }
            catch (System.InvalidCastException)
            {
                throw OMErrors.OMcreate(6, this, "clear_cache_changed");
            }
            cache.clearChanged();
		}
	}
	internal class display_cache_changed : OMPage
	{
		public display_cache_changed() : base()
		{
            PRO_sCategory = "ZenberixCache";
		}
		
		override public void  OMrunPage(ZENBERIXVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
		{
			System.String sComment = OMPage.getParam(oReadNM, 23002);
            object oCache = oVerse.OMfetchObject(sComment + ":" + "ZenberixCache");
			OMNM oNmRet = new OMNM();
			System.Text.StringBuilder sbufNm = new System.Text.StringBuilder();
						
            if (oCache == null)
            {
                throw OMErrors.OMcreate(7, this, "display_cache_info");
            }
            ZenberixCache cache;
            try
            {
                cache = (ZenberixCache) oCache;
            }
            catch (System.InvalidCastException)
            {
                throw OMErrors.OMcreate(6, this, "display_cache_info");
            }

            System.Collections.IList oCacheEntryList = cache.getChanged();
			for (int i = 0; i < oCacheEntryList.Count; i++)
			{
				((OMNM) oCacheEntryList[i]).OMdump(sbufNm);
			}
			oNmRet.OMaddData(20008, sbufNm.ToString());
			oWriteMsg.OMappendMsg(oNmRet.OMwriteMsg());
		}
	}
	
	internal class display_cache_info : OMPage
	{
		public display_cache_info() : base()
		{
            PRO_sCategory = "ZenberixCache";
		}
		
		override public void  OMrunPage(ZENBERIXVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
		{
			System.String sComment = OMPage.getParam(oReadNM, 23002);
            object oCache = oVerse.OMfetchObject(sComment + ":" + "ZenberixCache");
			OMNM oNmRet = new OMNM();
			System.Text.StringBuilder sbufNm = new System.Text.StringBuilder();

            if (oCache == null)
            {
                throw OMErrors.OMcreate(7, this, "display_cache_info");
            }
            ZenberixCache cache;
            try
            {
                cache = (ZenberixCache) oCache;
            }
            catch (System.InvalidCastException)
            {
                throw OMErrors.OMcreate(6, this, "display_cache_info");
            }
			cache.dump(sbufNm);
			oNmRet.OMaddData(20008, sbufNm.ToString());
			oWriteMsg.OMappendMsg(oNmRet.OMwriteMsg());
		}
	}
}
namespace com.prideren.zenberix.om
{
	internal interface OMCallOutCallback:OMCallback
	{
		void  OMcall(System.Object oContext);
	}
	
	internal struct OMCallback_Fields
	{
		public const int CONNECTOR_CALLBACK = 1;
		public const int TIMER_CALLBACK = 2;
		public const int STREAM_CALLBACK = 3;
		public const int NM_CALLBACK = 4;
		public const int OPEN_CLOSE_CALLBACK = 5;
	}
	
	internal interface OMConnectionListener
	{
        void statusChange(OMConnectionEvent oEvent);
	}
	
	internal interface OMConnectorCallback:OMCallback
	{
		void  OMcall(System.String sDeviceName, OMServerStream oServer, System.Object oContext);
	}
	
	internal interface OMNmCallback:OMCallback
	{
		void  OMcall(System.String sDeviceName, OMNM oNm, System.Object oContext);
	}
	
	internal interface OMNotifier
	{
		
		
		void  OMpreNotify(System.String sDeviceName);
		void  OMpostNotify(System.String sDeviceName);
	}
	
	internal interface OMOpenCloseCallback:OMCallback
	{
		void  OMcall(System.String sDeviceName, System.Object oContext);
	}
	
	internal interface OMStreamCallback:OMCallback
	{
		void  OMcall(System.String sDeviceName, OMMessage oMsg, System.Object oContext);
	}

	internal interface OMTimerCallback:OMCallback
	{
        void  OMcall(System.String sDeviceName, System.Object oContext);
	}

	internal interface Observer
	{
		void  update(Observable o, System.Object arg);
	}
}
namespace com.prideren.zenberix.omnechannel
{
	internal interface EndOfRecordCB
	{
		void  endOfRcd(long lMsgs, long lBytes, System.Object oContext);
	}
	
	internal interface HeartbeatListener
	{
		void  quietChannel(long lLastMsgRcvd, ZenberixChannel oChannel, System.Object oContext);
	}
}
namespace com.prideren.zenberix.ose
{
	internal interface CmdCb
	{
		void  notify(int iCmd, System.Object oContext);
	}
	
	internal interface RqCb
	{
		void  notify(OMRequest oRq, OMNM oNM, System.Object oContext);
	}
	
	internal abstract class WatchCb
	{
		public const int MSG_IMAGE = 1, MSG_UPDATE = 2, MSG_FLASH_ON = 3, MSG_FLASH_OFF = 4, MSG_TIME_OUT = 5;
		public abstract void  notify(OMNM oNM, int iType, WatchInfo oWatch, System.Object oContext);
	}
}
namespace com.prideren.rapi
{
	public enum AlertType
	{
		/// <summary>Undefined  </summary>
		Undefined = 0,
		/// <summary>Connection has been opened  </summary>
		ConnectionOpened = 1,
		/// <summary>Connection has been closed  </summary>
		ConnectionClosed = 2,
		/// <summary>Connection has been broken  </summary>
		ConnectionBroken = 3,
		/// <summary>Login has completed  </summary>
		LoginComplete = 4,
		/// <summary>Login has failed  </summary>
		LoginFailed = 5,
		/// <summary>A service error has been reported; contact Welteno for resolution  </summary>
		ServiceError = 6,
		/// <summary>Received a forced logout notification  </summary>
		ForcedLogout = 7,
		/// <summary>Received a quiet heartbeat indication
		/// </summary>
		QuietHeartbeat = 8,
		/// <summary>Trading has been disabled for the current user  </summary>
		TradingDisabled = 9,
		/// <summary>Trading has been enabled for the current user  </summary>
		TradingEnabled = 10,
		/// <summary>Shutdown in progress  </summary>
		ShutdownSignal = 11
	}
	
	public enum BarType
	{
		/// <summary>Undefined  </summary>
		Undefined = 0,
		/// <summary>Bars of a fixed range wide (or however many of the smallest unit of measure) </summary>
		Range = 1,
		/// <summary>Tick bars of a fixed number of ticks </summary>
		Tick = 2,
		/// <summary>Volume bars or a fixed volume size </summary>
		Volume = 3,
		/// <summary>Second chart, just like TICK_BAR with a sub_type of SECOND  </summary>
		Second = 4,
		/// <summary>Minute chart, just like RANGE_BAR with a sub_type of SECOND  </summary>
		Minute = 5,
		/// <summary>Daily chart; range of time may span mulitple days  </summary>
		Daily = 6,
		/// <summary>Weekly chart; range of time may span mulitple weeks  </summary>
		Weekly = 7,
		Null = Undefined
	}
	
	public enum CallbackType
	{
		/// <summary>Invalid callback type or unsupported value  </summary>
		Undefined = 0,
		/// <summary> Image data  </summary>
		Image = 1,
		/// <summary> Update data  </summary>
		Update = 2,
		/// <summary> History data  </summary>
		History = 3
	}
	
	public enum CmpOperator
	{
		/// <summary>No operator defined  </summary>
		None = 0,
		/// <summary>a == b  </summary>
		EqualTo = 1,
		/// <summary>a &lt; b  </summary>
		LessThan = 2,
		/// <summary>a &gt; b  </summary>
		GreaterThan = 3,
		/// <summary>a &lt;= b  </summary>
		LessThanOrEqualTo = 4,
		/// <summary>a &gt;= b  </summary>
		GreaterThanOrEqualTo = 5,
		/// <summary>a !=b  </summary>
		NotEqualTo = 6,
		/// <summary>!(a &gt; b)  </summary>
		NotGreaterThan = 7,
		/// <summary>!(a &lt; b)  </summary>
		NotLessThan = 8,
		Undefined = None
	}

    public enum ConnectionId
    {
        /// <summary> Undefined connection ID  </summary>
        Undefined = 0,

        /// <summary>Market data server
        /// </summary>
        MarketData = 1,

        /// <summary>Trading system
        /// </summary>
        TradingSystem = 2,

        /// <summary>Historical data
        /// </summary>
        History = 3,

        /// <summary>Profit and Loss system 
        /// </summary>
        PnL = 4,

        /// <summary>Symbol list server
        /// </summary>
        Repository = 5
    }

    public enum DboUpdateType
    {
        /// <summary> Undefined update type  </summary>
        Undefined = 0,
        /// <summary> Image data  </summary>
        Image = 1,
        /// <summary> New information  </summary>
        New = 2,
        /// <summary> Change information  </summary>
        Change = 3,
        /// <summary> Delete information  </summary>
        Delete = 4
    }

    public enum SearchField
    {
        /// <summary>All symbols </summary>
        Any = 0,
        /// <summary>Exchange </summary>
        Exchange = 1,
        /// <summary> Product code  </summary>
        ProductCode = 2,
        /// <summary> Instrument type  </summary>
        InstrumentType = 3,
        /// <summary> Trading symbol  </summary>
        Symbol = 4,
        /// <summary> Security description  </summary>
        Description = 5,
        /// <summary> Expiration date  </summary>
        ExpirationDate = 6
    }


    public enum SearchOperator
    {
        Equals = 0,
        Contains = 1,
        StartsWith = 2,
        EndsWith = 3
    }

    [Flags()]
    public enum SubscriptionFlags
    {
        /// <summary>No subscription data are sent.  </summary>
        None = 0,
        /// <summary>Most recent trade amount data are sent.  </summary>
        Prints = 0x1,
        /// <summary>Highest bid and/or lowest ask data are sent when a new bid and/or ask is the Highest bid and/or lowest ask.(includes bids and asks at limit prices). </summary>
        Quotes = 0x2,
        /// <summary>Highest bid and/or lowest ask data are sent when a new limit bid and/or ask is the Highest bid and/or lowest ask. </summary>
        Best = 0x4,
        /// <summary>Previous day's closing price data are sent at the start of the current day.  </summary>
        Close = 0x8,
        /// <summary>Most recent trade amount data are sent, including different types of trade data.</summary>
        PrintsCond = 0x10,
        /// <summary>Daily settlement data are sent.</summary>
        Settlement = 0x20,
        /// <summary>Day's opening price data are sent at the start of the current day.</summary>
        Open = 0x40,
        /// <summary>Market mode (open, closed, etc.)data are sent.</summary>
        MarketMode = 0x80,
        /// <summary>Daily high/low price data are sent.</summary>
        HighLow = 0x100,
        /// <summary>Day's trade volume data are sent.</summary>
        TradeVolume = 0x200,
        /// <summary>Closing indicator for EOD pricing data are sent at the start of the current day. </summary>
        ClosingIndicator = 0x400,
        /// <summary>Opening indicator for BOD pricing data are sent at the start of the current day.</summary>
        OpeningIndicator = 0x800,
        /// <summary>Futures open interest data are sent.</summary>
        OpenInterest = 0x1000,
        RefData = 0x2000,
        /// <summary>Midprice bid and/or ask data are sent when a new bid and/or ask is made.</summary>
        MidPrice = 0x4000,
        /// <summary>Market high bid price and low ask price.</summary>
        HighBidLowAsk = 0x8000,
        /// <summary>Market high and low limit prices for current session.</summary>
        PriceLimit = 0x10000,
        /// <summary> Projected settlement price data are sent.</summary>
        ProjectedSettlement = 0x20000,
        /// <summary>All subscription data are sent.</summary>
        All = 0x3FFFF
    }

    public enum UpdateType
    {
        /// <summary> Undefined update type  </summary>
        Undefined = 0,
        /// <summary> Single update type with data in one VHF record</summary>
        Solo = 1,
        /// <summary> First update type with data that requires multiple VHF records</summary>
        Begin = 2,
        /// <summary> Middle update type with data that requires multiple VHF records</summary>
        Middle = 3,
        /// <summary> Last update type with data that requires multiple VHF records</summary>
        End = 4,
        /// <summary> Update type detailing all keys that are being deleted; clear the list</summary>
        Clear = 5,
        /// <summary> For JAVA Clint Usage </summary>
        Aggregated = 6
    }
}
namespace com.prideren.rapi
{
	internal enum ConnEvent
	{
		LoginEnter,
		LoginExitOk,
		LoginExitNotOk,
		LogoutEnter,
		LogoutExitOk,
		LogoutExitNotOk,
		ConnOpened,
		ConnClosed,
		ConnBroken,
		QuietHeartbeat,
		WeltenoLoginOk,
		WeltenoLoginNotOk,
		ForcedLogout
	}

	internal enum ConnState
	{
		NotLoggedIn,
		InLoginRoutine,
		LoginInProgress,
		LoginFailed,
		LoggedIn,
		InLogoutRoutine,
		LogoutFailed
	}
	
	internal enum SessionEvent
	{
		/// <summary>Current state is InLoginRoutine </summary>
		LoginEnter,
		
		/// <summary>Exit login routine; still waiting for connection events </summary>
		LoginExitWaitForConnEvents,
		
		/// <summary>Exit login routine; don't wait for connection events </summary>
		LoginExitDontWaitForConnEvents,
		
		/// <summary>Current state is InLogoutRoutine </summary>
		LogoutEnter,
		
		/// <summary>Exit logout routine </summary>
		LogoutExit,
		
		/// <summary>Current state is InShutdownRoutine </summary>
		ShutdownEnter,
		
		/// <summary>Exit shutdown routine </summary>
		ShutdownExit
	}
	
	internal enum SessionEvent2
	{
		/// <summary>Current state is InLoginRoutine </summary>
		LoginEnter,
		
		/// <summary>Exit login routine; still waiting for connection events. Let current session state remain LoginInProgress</summary>
		LoginExitWaitForConnEvents,
		
		/// <summary>Exit login routine; don't wait for connection events. Assume current session state will go to LoggedIn state  </summary>
		LoginExitDontWaitForConnEvents,
		
		/// <summary>LoginOk event </summary>
		LoginOk,
		
		/// <summary>LoginNotOk event </summary>
		LoginNotOk,
		
		/// <summary>Current state is InLogoutRoutine </summary>
		LogoutEnter,
		
		/// <summary>Exit logout routine  </summary>
		LogoutExit,
		
		/// <summary>Current state is InShutdownRoutine </summary>
		ShutdownEnter,
		
		/// <summary> Exit shutdown routine</summary>
		ShutdownExit
	}
	
	internal enum SessionState
	{
		/// <summary> Not logged in.  </summary>
		NotLoggedIn,
		
		/// <summary> In login routine.  </summary>
		InLoginRoutine,
		
		/// <summary> Waiting for connection events.  </summary>
		LoginInProgress,
		
		/// <summary> Logged in; can take requests.  </summary>
		LoggedIn,
		
		/// <summary> Login failed.  </summary>
		LoginFailed,
		
		/// <summary> In logout routine.  </summary>
		InLogoutRoutine,
		
		/// <summary> Waiting for connection events.  </summary>
		LogoutInProgress,
		
		/// <summary> In shutdown routine.  </summary>
		InShutdownRoutine,
		
		/// <summary> Shutdown.  </summary>
		Shutdown,
		Logout
	}
	
	internal enum SessionState2
	{
		/// <summary> Not logged in.  </summary>
		NotLoggedIn,
		
		/// <summary> In login routine.  </summary>
		InLoginRoutine,
		
		/// <summary> Waiting for LoginOk event.  </summary>
		LoginInProgress,
		
		/// <summary> Logged in; can take requests.  </summary>
		LoggedIn,
		
		/// <summary> Login failed.  </summary>
		LoginFailed,
		
		/// <summary> In logout routine.  </summary>
		InLogoutRoutine,
		
		/// <summary> Waiting for LogoutOk event.  </summary>
		LogoutInProgress,
		
		/// <summary> In shutdown routine.  </summary>
		InShutdownRoutine,
		
		/// <summary> Shutdown.  </summary>
		Shutdown
	}

    internal enum RqState
    {
        Init,
        RqSent,
        RpRcvd,
        NoRq = Init, NotSent = Init, RqNeeded = Init, RqNone = Init, RqWait = Init
    }
}
