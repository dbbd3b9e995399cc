using com.prideren.zenberix.cache;
using com.prideren.zenberix.om;
using System;
using System.Collections;
using System.Text;

namespace com.prideren.zenberix.ose
{
	/// <summary> The implementation of a watch instance that is called by predefined control, data, snapshot or
	/// authentication watches.  This instance and its support code were created in support of a
	/// request-to-create watch instance so that users could submit authenticate requests to for-pay
	/// content without worrying about details of connectivity management inherent in the ZenberixStreamEngine.</summary>
	internal class WatchInfo : OMPrimal
	{
		/// <summary> Image request watch type.</summary>
		/// <since> 3.9
		/// </since>
		public const int WATCH_IMAGE = 1;
		
		/// <summary> Continuous updates watch type.</summary>
		/// <since> 3.9
		/// </since>
		public const int WATCH_UPDATES = 2;
		
		/// <summary> Image request merged with continuous updates watch type.</summary>
		/// <since> 3.9
		/// </since>
		public const int WATCH_IMAGE_AND_UPDATES = 3;
		public const int TYP_IMAGE = WATCH_IMAGE, TYP_UPDATE = WATCH_UPDATES, TYP_BOTH = WATCH_IMAGE_AND_UPDATES;
		
		/// <summary> Connection to DQ.x Management for requesting image and updates.</summary>
		protected internal ZenberixStreamEngine PRO_oEngine = null;
		
		/// <summary> The mux associated with this watch instance.</summary>
		protected internal ZenberixCache PRO_oCache = null;
		
		/// <summary> Request information of the image, continuous updates and cancel continuous updates requests.</summary>
		protected internal RqInfo PRO_oRqInfo = null;
		
		/// <summary> A list of keys identifying subscribed records.  One entry is the original keys
		/// of the RqInfo object (if not null) plus the key(s) specified by the end user.
		/// An entry per-user can also be passed.
		/// 
		/// <p>Each entry is of type OMField[].  The number of elements in the array is the
		/// same the number of elements in the RqInfo key array (if present) and the number of keys in
		/// in the per-user array.  For this reason all per-user arrays must have the same number
		/// of elements.</p></summary>
		protected internal System.Collections.IList PRO_oKeysList = null;
		
		/// <summary> A list of field identifiers mapped to translation strings for non-record data.</summary>
		protected internal System.Collections.IList PRO_oFldsList = null;
		
		/// <summary> Watch notification callback.</summary>
		protected internal WatchCb PRO_oNotify = null;
		
		/// <summary> Context returned with notification message handle.</summary>
		protected internal System.Object PRO_oContext = null;
		
		/// <summary> Watch type.</summary>
		protected internal int PRO_iType;
		
		/// <summary> Request to manage.</summary>
		protected internal OMRequest PRO_oRequest = null;
		
		/// <summary> Last message sequence number processed.</summary>
		protected internal long PRO_lLastProcSeqNum;
		
		/// <summary> Time out notification enabled.</summary>
		protected internal bool PRO_bTimeOut;
		
		/// <summary> Flash notifications enabled.</summary>
		protected internal bool PRO_bNotifyFlash;
		
		/// <summary> Current flash state.</summary>
		protected internal bool PRO_bFlashState;
		
		/// <summary> Tacit status</summary>
		protected internal bool PRO_bTacit;
		
		/// <summary> Time of last update.</summary>
		protected internal long PRO_lLastMsg;
		
		/// <summary> Flash notification interval.</summary>
		protected internal long PRO_lFlashInterval;
		
		/// <summary> Flash notification timer object.</summary>
		protected internal Flasher PRO_oFlasher;
		
		/// <summary> This watch instance is enabled and can be notified?</summary>
		protected internal bool PRO_bEnabled;
		
		/// <summary> This watch instance has been activated?</summary>
		protected internal bool PRO_bActivated;
		
		/// <summary> This watch instance has been deleted?</summary>
		protected internal bool PRO_bDeleted;
		
		/// <summary> Request name to turn on continuous updates.</summary>
		protected internal System.String PRO_sUpdateRq;
		
		/// <summary> Request name to turn off continuous updates.</summary>
		protected internal System.String PRO_sUpdateCancelRq;
		
		/// <summary> Shortcut watch keys.</summary>
		protected internal System.String[] PRO_asKeys;
		
		/// <summary> Number of filters attached.</summary>
		protected internal int PRO_iFilters;
		
		/// <summary> Messages are polled enabled?</summary>
		protected internal bool PRO_bPolled;
		
		/// <summary> Current aggregated message.</summary>
		protected internal OMNM PRO_oCurNm;
		
		/// <summary> Count of updates received.</summary>
		protected internal long PRO_lUpdates;
		
		/// <summary> Count of images received.</summary>
		protected internal long PRO_lImages;
		
		/// <summary> Count of merged updates received.</summary>
		protected internal long PRO_lMergedUpdates;
		
		/// <summary> Count of current message merges.</summary>
		protected internal long PRO_lCurMerged;
		
		/// <summary> Count of callback firings.</summary>
		protected internal long PRO_lCallbackFired;
		
		/// <summary> Count of messages ignored (disabled).</summary>
		protected internal long PRO_lIgnored;
		
		/// <summary> An integer used by modules in processing functions to mark an instance.</summary>
		protected internal int PRO_iFindMark;
		
		/// <summary> Watch constructor.  This constructor creates a watch that invokes an image request on
		/// DQ.x Management (if not part of an already calsed image request, a continuous updates request,
		/// or an image request with continuous updates request.</summary>
		/// <param name="oEngine">
		/// </param>
		/// <param name="oRqInfo">RqInfo object creates a watch using the original (if any) keys, the request
		/// keys plus the watch keys of this instance 
		/// 
		/// When requesting an image the watch is global and a cache object
		/// is mapped to fields found in the original instance's request.
		/// 
		/// When requesting a continuous updates or continuous update with image a cache object is created
		/// to index the watch's cache using a selected single field identifier or the first key.</param>
		/// <param name="asKeys">Array of application provided keys
		/// </param>
		/// <param name="iType">Watch type: Zenberix.OSE.WATCH_IMAGE, Zenberix.OSE.WATCH_UPDATE, Zenberix.OSE.WATCH_IMAGE_AND_UPDATES
		/// </param>
		/// <param name="oNotify">Notification Callback
		/// </param>
		/// <param name="sUpdateRq">DQ.x updates request for this watch
		/// </param>
		/// <param name="sUpdateCancelRq">DQ.x updates cancel request for this watch
		/// </param>
		/// <param name="oContext">Context to be returned with each callback message notification.
		/// </param>
		/// <param name="bTimeOut">Enable time out notification of this watch.
		/// </param>
		/// <param name="bNotifyFlash">Enable flash notification of this watch.
		/// </param>
		/// <param name="lFlashInterval">Flash interval time in seconds
		/// </param>
		/// <param name="bEnabled">Enable this watch for notification initially so.
		/// </param>
		/// <param name="bActivated">Activate DQ.x Management so that this watch can be notified about updates.
		/// </param>
		/// <returns> reference to newly created watch instance
		/// 
		/// </returns>
		/// <throws>  OMException Thrown if the arguments are not legal or null,</throws>
		protected internal WatchInfo(ZenberixStreamEngine oEngine, RqInfo oRqInfo, System.String[] asKeys, int iType, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bTimeOut, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated)
		{
			int[] aiKeys = null;
			
			if (oRqInfo == null || asKeys == null || oNotify == null || sUpdateRq == null || sUpdateCancelRq == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "WatchInfo");
			}
			
			for (int iIndex = 0; iIndex < asKeys.Length; iIndex++)
			{
				if (asKeys[iIndex] == null || asKeys[iIndex].Length == 0)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
				}
			}
			
			if (iType != WATCH_IMAGE && iType != WATCH_UPDATES && iType != WATCH_IMAGE_AND_UPDATES)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
			}
			
			// Preserve the keys for updates and updates cancel
			PRO_asKeys = new System.String[asKeys.Length];
			for (int iIndex = 0; iIndex < asKeys.Length; iIndex++)
			{
				PRO_asKeys[iIndex] = asKeys[iIndex];
			}
			
			OMField[] aoSelectors = oRqInfo.getSelectors();
			aiKeys = oRqInfo.getKeys();
			
			// Calculate the composite keys array size
			int iNumFlds;
			if (aoSelectors == null)
			{
				iNumFlds = aiKeys.Length;
			}
			else
			{
				iNumFlds = aiKeys.Length + aoSelectors.Length;
			}
			
			// Allocate the keys dictionary
			PRO_oKeysList = new System.Collections.ArrayList(1);
			OMField[] aoKeys = new OMField[iNumFlds];
			
			// Populate the composite key array
			for (int iKey = 0; iKey < aiKeys.Length; iKey++)
			{
				aoKeys[iKey] = new OMField(aiKeys[iKey], asKeys[iKey]);
			}
			
			if (aoSelectors != null)
			{
				for (int iSelector = 0; iSelector < aoSelectors.Length; iSelector++)
				{
					int iFieldId = aoSelectors[iSelector].OMgetFieldId();
					System.String sValue = aoSelectors[iSelector].OMgetDataString();
					
					if (sValue.Length == 0)
						aoKeys[aiKeys.Length + iSelector] = new OMField(iFieldId);
					else
						aoKeys[aiKeys.Length + iSelector] = new OMField(iFieldId, sValue);
				}
			}
			
			// Add the composite keys array to the list of watch keys
			PRO_oKeysList.Add(aoKeys);
			
			PRO_oEngine = oEngine;
			PRO_oFlasher = new Flasher();
			PRO_oRqInfo = oRqInfo;
			PRO_oNotify = oNotify;
			PRO_oContext = oContext;
			PRO_iType = iType;
			PRO_bTimeOut = bTimeOut;
			PRO_bNotifyFlash = bNotifyFlash;
			PRO_lFlashInterval = lFlashInterval;
			PRO_bFlashState = false;
			PRO_bEnabled = bEnabled;
			PRO_bActivated = bActivated;
			PRO_sUpdateRq = sUpdateRq;
			PRO_sUpdateCancelRq = sUpdateCancelRq;
			
			PRO_lLastProcSeqNum = -1;
		}
		
		/// <summary> Watch constructor.  This constructor creates a tacit watch requires no DQ.x Management request.</summary>
		/// <param name="oEngine">
		/// </param>
		/// <param name="aiFlds">keyless watch instance from an array of integers.  This constructor is used
		/// to create tacit watches (watches that do not perform an update or image request with
		/// DQ.x Management).
		/// 
		/// The length of the array must equal the length of the array of data strings.
		/// 
		/// 
		/// 
		/// </param>
		/// <param name="asData">Array of data corresponding with the array of field identifiers passed in the
		/// first parameter.  An entry in the array can be passed as a <b>null</b>.  In this case
		/// this entry is interepreted as a wild-card field to match any data.  This character cannot
		/// be passed in a search expression.
		/// 
		/// </param>
		/// <param name="oNotify">Notification Callback
		/// </param>
		/// <param name="sUpdateRq">DQ.x updates request for this watch
		/// </param>
		/// <param name="sUpdateCancelRq">DQ.x updates cancel request for this watch
		/// </param>
		/// <param name="oContext">Context to be returned with each callback message notification.
		/// </param>
		/// <param name="bNotifyFlash">Enable flash notification of this watch.
		/// </param>
		/// <param name="lFlashInterval">Flash interval time in seconds
		/// </param>
		/// <param name="bEnabled">Enable this watch for notification initially so.
		/// </param>
		/// <param name="bActivated">Activate DQ.x Management so that this watch can be notified about updates.
		/// </param>
		/// <returns> reference to newly created watch instance
		/// 
		/// </returns>
		/// <throws>  OMException Thrown if the arguments are not legal or null,</throws>
		protected internal WatchInfo(ZenberixStreamEngine oEngine, int[] aiFlds, System.String[] asData, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated)
		{
			if (aiFlds == null || asData == null || oNotify == null || sUpdateRq == null || sUpdateCancelRq == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "WatchInfo");
			}
			
			if (aiFlds.Length != asData.Length)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
			}
			
			// The watch keys must be in range and not be reserved
			for (int iFld = 0; iFld < aiFlds.Length; iFld++)
			{
				if (aiFlds[iFld] < 0 || aiFlds[iFld] > OMConsts.OM_MAX_FIELD_ID)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
				}
				
				// Reserved from DQ
				if (aiFlds[iFld] >= RqInfo.MNM_RSVD_MAX && aiFlds[iFld] <= RqInfo.MNM_RSVD_MAX)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
				}
				
				// Internally reserved
				for (int iIndex = 0; iIndex < RqInfo.PRO_aiRsvd.Length; iIndex++)
				{
					if (aiFlds[iFld] == RqInfo.PRO_aiRsvd[iIndex])
					{
						throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "WatchInfo");
					}
				}
			}
			
			// Turn the fields and data into an array of OMFields
			PRO_oFldsList = new System.Collections.ArrayList(1);
			OMField[] aoSubs = new OMField[aiFlds.Length];
			for (int iClause = 0; iClause < asData.Length; iClause++)
			{
				if (asData[iClause] != null)
					aoSubs[iClause] = new OMField(aiFlds[iClause], asData[iClause]);
				else
					aoSubs[iClause] = new OMField(aiFlds[iClause]);
			}
			
			// Place this list of fields in our fields list.  This gives us room (on the application level)
			// to specify multiple watch triggers.
			PRO_oFldsList.Add(aoSubs);
			
			PRO_oEngine = oEngine;
			PRO_oFlasher = new Flasher();
			PRO_oRqInfo = null;
			PRO_oNotify = oNotify;
			PRO_oContext = oContext;
			PRO_iType = WATCH_UPDATES;
			PRO_bTimeOut = false;
			PRO_bNotifyFlash = bNotifyFlash;
			PRO_lFlashInterval = lFlashInterval;
			PRO_bFlashState = false;
			PRO_bEnabled = bEnabled;
			PRO_bActivated = bActivated;
			PRO_sUpdateRq = sUpdateRq;
			PRO_sUpdateCancelRq = sUpdateCancelRq;
			
			PRO_lLastProcSeqNum = -1;
		}
		
		public virtual int getType()
		{
			return PRO_iType;
		}
		
		public virtual com.prideren.zenberix.om.OMField[] getKeys()
		{
			return getKeys(0);
		}

		public bool isPolled()
		{
			return PRO_bPolled;
		}

		public virtual com.prideren.zenberix.om.OMField[] getKeys(int iIndex)
		{
			if (PRO_oKeysList != null)
			{
				if (PRO_oKeysList.Count >= iIndex + 1)
				{
					return (OMField[]) PRO_oKeysList[iIndex];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		
		public virtual com.prideren.zenberix.om.OMField[] getSubscriptions()
		{
			return getSubscriptions(0);
		}
		
		public virtual com.prideren.zenberix.om.OMField[] getSubscriptions(int iIndex)
		{
			if (PRO_oFldsList != null)
			{
				if (PRO_oFldsList.Count >= iIndex + 1)
				{
					return (OMField[]) PRO_oFldsList[iIndex];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		
		public virtual System.Object getContext()
		{
			return PRO_oContext;
		}
		
		public virtual OMRequest getRqObj()
		{
			return PRO_oRequest;
		}
		
		public virtual RqInfo getRqInfo()
		{
			return PRO_oRqInfo;
		}
		
		public virtual long getUpdatesCount()
		{
			return PRO_lUpdates;
		}
		
		public virtual long getImagesCount()
		{
			return PRO_lImages;
		}
		
		public virtual long getIgnoredCount()
		{
			return PRO_lIgnored;
		}
		
		public virtual long getMergedCount()
		{
			return PRO_lMergedUpdates;
		}
		
		public virtual long getCurMerged()
		{
			return PRO_lCurMerged;
		}
		
		public virtual void setFlashInterval(long lFlashInterval)
		{
			if (lFlashInterval <= 0)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "setFlashInterval");
			}
			PRO_lFlashInterval = lFlashInterval;
		}
		
		public virtual long getFlashInterval()
		{
			return PRO_lFlashInterval;
		}
		
		public virtual bool isFlashEnabled()
		{
			return PRO_bNotifyFlash;
		}
		
		public virtual void  enableFlash()
		{
			PRO_bNotifyFlash = true;
		}
		
		public virtual void  disableFlash()
		{
			PRO_bNotifyFlash = false;
		}
		
		public virtual bool isEnabled()
		{
			return PRO_bEnabled;
		}
		
		public virtual bool isActivated()
		{
			return PRO_bActivated;
		}
		
		public virtual bool isTacit()
		{
			return PRO_bTacit;
		}
		
		public virtual void  enable()
		{
			PRO_bEnabled = true;
		}
		
		public virtual void  disable()
		{
			PRO_bEnabled = false;
		}
		
		public virtual void attachFilter(FilterInfo oFilter)
		{
			if (oFilter == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "WatchInfo");
			}
			
			oFilter.attach(this);
			PRO_iFilters++;
		}
		
		public virtual void detachFilter(FilterInfo oFilter)
		{
			if (oFilter == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "WatchInfo");
			}
			
			oFilter.detach(this);
			PRO_iFilters--;
		}
		
		public virtual void resetMeters()
		{
			PRO_lUpdates = 0;
			PRO_lImages = 0;
			PRO_lMergedUpdates = 0;
			PRO_lCurMerged = 0;
			PRO_lCallbackFired = 0;
			PRO_lIgnored = 0;
		}
		
		public virtual void dump(bool bShowRq)
		{
			System.Text.StringBuilder oBuffer = new System.Text.StringBuilder();
			dump(oBuffer, bShowRq);
			Console.Out.WriteLine((oBuffer.ToString()));
		}
		
		public virtual void  dump(StringBuilder oBuffer, bool bShowRq)
		{
			int iCount = 0;
			
			int iType = getType();
			System.String sType;
			switch (iType)
			{
				
				case WATCH_IMAGE: 
					sType = "image";
					break;
				
				case WATCH_UPDATES: 
					sType = "updates";
					break;
				
				case WATCH_IMAGE_AND_UPDATES: 
					sType = "image and updates";
					break;
				
				default: 
					sType = "unknown";
					break;
				
			}
			oBuffer.Append("      Watch Type : " + sType + "\n");

			oBuffer.Append("            Keys : ");
			
			// Dump the watch keys list
			if (PRO_oKeysList != null)
			{
				for (int iList = 0; iList < PRO_oKeysList.Count; iList++)
				{
					OMField[] aoKeys = (OMField[]) PRO_oKeysList[iList];
					
					if (iCount != 0)
					{
						oBuffer.Append("                   ");
					}
					
					for (int iKeys = 0; iKeys < aoKeys.Length; iKeys++)
					{
						if (aoKeys[iKeys].OMgetDataString().Length != 0)
						{
							oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 1 " + aoKeys[iKeys].OMgetDataString() + " ");
						}
						else
						{
							oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 0 ");
						}
					}
					
					iCount++;
					oBuffer.Append("\n");
				}
			}
			
			// Dump the watch subscription fields list
			if (PRO_oFldsList != null)
			{
				for (int iList = 0; iList < PRO_oFldsList.Count; iList++)
				{
					OMField[] aoKeys = (OMField[]) PRO_oFldsList[iList];
					
					if (iCount != 0)
					{
						oBuffer.Append("                   ");
					}
					
					for (int iKeys = 0; iKeys < aoKeys.Length; iKeys++)
					{
						if (aoKeys[iKeys].OMgetDataString().Length != 0)
						{
							oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 1 " + aoKeys[iKeys].OMgetDataString() + " ");
						}
						else
						{
							oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 0 ");
						}
					}

					iCount++;
					oBuffer.Append("\n");
				}
			}

			if (iCount == 0)
				oBuffer.Append("\n");

			// Dump a filter key combinations for attached filters
			if (PRO_iFilters > 0)
			{
				oBuffer.Append("     Filter Keys : ");
				
				for (int iFilter = 0; iFilter < PRO_oEngine.PRO_oFilters.Count; iFilter++)
				{
					FilterInfo oFilter = (FilterInfo) PRO_oEngine.PRO_oFilters[iFilter];
					
					if (oFilter.isAttached(this))
					{
						iCount = 0;
						
						for (int iList = 0; iList < oFilter.PRO_oKeysList.Count; iList++)
						{
							OMField[] aoKeys = (OMField[]) oFilter.PRO_oKeysList[iList];
							if (iCount != 0)
							{
								oBuffer.Append("                   ");
							}
							
							for (int iKeys = 0; iKeys < aoKeys.Length; iKeys++)
							{
								if (aoKeys[iKeys].OMgetDataString().Length != 0)
								{
									oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 1 " + aoKeys[iKeys].OMgetDataString() + " ");
								}
								else
								{
									oBuffer.Append(aoKeys[iKeys].OMgetFieldId() + " 0 ");
								}
							}
							
							iCount++;
							oBuffer.Append("\n");
						}

						if (iCount == 0)
							oBuffer.Append("\n");
					}
				}
			}
			if (PRO_bEnabled)
			{
				oBuffer.Append("          Status : enabled\n");
			}
			else
			{
				oBuffer.Append("          Status : disabled\n");
			}
			if (PRO_bActivated)
			{
				oBuffer.Append("          Active : true\n");
			}
			else
			{
				oBuffer.Append("          Active : false\n");
			}
			if (PRO_bPolled)
			{
				oBuffer.Append("    Notification : polled\n");
			}
			else
			{
				oBuffer.Append("    Notification : asynchronous\n");
			}
			if (PRO_bTacit)
			{
				oBuffer.Append("           Tacit : true\n");
			}
			else
			{
				oBuffer.Append("           Tacit : false\n");
			}
			oBuffer.Append("       Update rq : " + PRO_sUpdateRq + "\n");
			oBuffer.Append("Update cancel rq : " + PRO_sUpdateCancelRq + "\n");
			oBuffer.Append(" Timeout Enabled : " + PRO_bTimeOut.ToString() + "\n");
			oBuffer.Append("   Flash Enabled : " + PRO_bNotifyFlash.ToString() + "\n");
			oBuffer.Append(" Update messages : " + getUpdatesCount().ToString() + "\n");
			oBuffer.Append("  Image messages : " + getImagesCount().ToString() + "\n");
			oBuffer.Append(" Merged messages : " + getMergedCount().ToString() + "\n");
			oBuffer.Append("Currently merged : " + getCurMerged().ToString() + "\n");
			oBuffer.Append("Ignored messages : " + getIgnoredCount().ToString() + "\n");
			oBuffer.Append("Attached filters : " + PRO_iFilters.ToString() + "\n");
			oBuffer.Append("\n");

			if (bShowRq == true && PRO_oRequest != null)
			{
				PRO_oRequest.OMdump(false, oBuffer);
			}
			
			if (PRO_oCache != null)
			{
				PRO_oCache.dump(oBuffer);
			}
		}
		
		/// <summary> Method to activate the watch instance.</summary>
		protected internal void activate()
		{
			PRO_bActivated = true;
		}
		
		/// <summary> Returns the index of watch key list in the keys list.</summary>
		/// <param name="aoKeys">
		/// </param>
		/// <returns>
		/// </returns>
		protected internal int keysAt(OMField[] aoKeys)
		{
			int iIndex = - 1;
			
			// Iterate through the list of watch keys
			for (int iKey = 0; iKey < PRO_oKeysList.Count; iKey++)
			{
				OMField[] aoList = (OMField[]) PRO_oKeysList[iKey];
				
				// Compare the query key list with the watch key list
				bool bMatch = true;
				
				if (aoKeys.Length == aoList.Length)
				{
					for (int iTest = 0; iTest < aoList.Length; iTest++)
					{
						// If the field ids are different then these do not match
						if (aoKeys[iTest].OMgetFieldId() != aoList[iTest].OMgetFieldId())
						{
							bMatch = false;
							break;
						}
						// If the data strings provided have different lengths or if there
						// is a character mismatch then these do not match.
						else if (aoKeys[iTest].OMgetDataString().CompareTo(aoList[iTest].OMgetDataString()) != 0)
						{
							bMatch = false;
							break;
						}
					}
					
					if (bMatch == true)
					{
						iIndex = iKey;
						break;
					}
				}
			}

			return iIndex;
		}
		
		/// <summary> Returns the index of field subscription list in the field subscriptions list.</summary>
		/// <param name="aoFld">
		/// </param>
		/// <returns>
		/// </returns>
		protected internal int fieldsAt(OMField[] aoFld)
		{
			int iIndex = - 1;
			
			// Iterate through the list of watch fields
			for (int iKey = 0; iKey < PRO_oFldsList.Count; iKey++)
			{
				OMField[] aoList = (OMField[]) PRO_oFldsList[iKey];
				
				// Lists of different length do not match
				if (aoFld.Length != aoList.Length)
					continue;
				
				// Compare the query key list with the watch key list
				bool bMatch = true;
				
				for (int iTest = 0; iTest < aoList.Length; iTest++)
				{
					// If the field ids are different then these do not match
					if (aoFld[iTest].OMgetFieldId() != aoList[iTest].OMgetFieldId())
					{
						bMatch = false;
						break;
					}
					// If the data strings provided have different lengths or if there
					// is a character mismatch then these do not match.
					else if (aoFld[iTest].OMgetDataString().CompareTo(aoList[iTest].OMgetDataString()) != 0)
					{
						bMatch = false;
						break;
					}
				}
				
				if (bMatch == true)
				{
					iIndex = iKey;
					break;
				}
			}

			return iIndex;
		}
		
		/// <summary> Method to expand the watch and subscribe to additional field updates for a watch.</summary>
		/// <param name="aoFld">
		/// </param>
		/// <throws>  OMException Thrown if the watch is not an image or image and updates watch type.</throws>
		protected internal void  expandImage(OMField[] aoFlds)
		{
			// The watch type must be image or image and updates
			if (PRO_iType != WATCH_IMAGE && PRO_iType != WATCH_IMAGE_AND_UPDATES)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "expandImage");
			}

			// The request information object must be present
			if (PRO_oRqInfo == null || PRO_oRequest == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "expandImage");
			}

			// Set the request's undefined field member to the new fields
			PRO_oRequest.OMupdateRqNM(aoFlds);
		}
		
		/// <summary> Method to contract the watch's subscription of field updates for a watch.</summary>
		/// <param name="aoFld">
		/// </param>
		/// <throws>  OMException Thrown if the watch is not an image or image and updates watch type.</throws>
		protected internal void  contractImage(OMField[] aoFlds)
		{
			// The watch type must be image or image and updates
			if (PRO_iType != WATCH_IMAGE && PRO_iType != WATCH_IMAGE_AND_UPDATES)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "expandImage");
			}

			// The request information object must be present
			if (PRO_oRqInfo == null || PRO_oRequest == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "expandImage");
			}

			// Clear the request's undefined field member to the new fields
			PRO_oRequest.OMdeleteFromRqNM(aoFlds);
		}
		
		/// <summary> Method to expand the watch by a new keys vector.		
		/// 
		/// Note: do this pre or post a watch addition, do cancel updates and updates for these.</summary>
		/// <param name="aoKeys"> A key set to append to the watch.  The key's length needs to be equal
		/// to the field identifier list length.  This must be done even for a watch
		/// that has no RqInfo object since there will be no request information on what
		/// field identifiers to match to - that's the idea to expand.
		/// 
		/// </param>
		/// <throws>  OMException Thrown if the watch is built from few keys than field identifiers attached</throws>
		protected internal bool expandKeys(OMField[] aoFld, OMSubscriptions oSub)
		{
			OMField[] aoKeys = new OMField[aoFld.Length];

			// Copy the input key to append
			int iFldId;
			System.String sValue;
			for (int iIndex = 0; iIndex < aoFld.Length; iIndex++)
			{
				iFldId = aoFld[iIndex].OMgetFieldId();
				sValue = aoFld[iIndex].OMgetDataString();
				aoKeys[iIndex] = new OMField(iFldId, sValue);
			}
			
			// Add the composite keys vector to the list of watch keys
			if (PRO_oKeysList == null)
			{
				PRO_oKeysList = new System.Collections.ArrayList(1);
			}

			IList oWatchList = (IList) oSub.OMfind(aoFld);
			if (oWatchList != null && oWatchList.Contains(this))
				return false;

			PRO_oKeysList.Add(aoKeys);
			
			return true;
		}
		
		/// <summary> Method to expand the watch by a new keys vector.		
		/// 
		/// Note: do this pre or post a watch addition, do cancel updates and updates for these.</summary>
		/// <param name="aoKeys"> A key set to append to the watch.  The key's length needs to be equal
		/// to the field identifier list length.  This must be done even for a watch
		/// that has no RqInfo object since there will be no request information on what
		/// field identifiers to match to - that's the idea to expand.
		/// 
		/// </param>
		/// <throws>  OMException Thrown if the watch is built from few keys than field identifiers attached</throws>
		protected internal bool expandSub(OMField[] aoFld, OMSubscriptions oSub)
		{
			OMField[] aoSubs = new OMField[aoFld.Length];

			// Check for reserved field identifiers
			int iFldId;
			for (int iFld = 0; iFld < aoFld.Length; iFld++)
			{
				iFldId = aoFld[iFld].OMgetFieldId();
				if (iFldId < 0 || iFldId > OMConsts.OM_MAX_FIELD_ID)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "expand");
				}
				
				// Reserved from DQ
				if (iFldId >= RqInfo.MNM_RSVD_MAX && iFldId <= RqInfo.MNM_RSVD_MAX)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "expand");
				}
				
				// Internally reserved
				for (int iIndex = 0; iIndex < RqInfo.PRO_aiRsvd.Length; iIndex++)
				{
					if (iFldId == RqInfo.PRO_aiRsvd[iIndex])
					{
						throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "expand");
					}
				}
			}

			// Copy the input key to append
			System.String sValue;
			for (int iIndex = 0; iIndex < aoFld.Length; iIndex++)
			{
				iFldId = aoFld[iIndex].OMgetFieldId();
				sValue = aoFld[iIndex].OMgetDataString();
				if (sValue.Length == 0)
					aoSubs[iIndex] = new OMField(iFldId);
				else
					aoSubs[iIndex] = new OMField(iFldId, sValue);
			}
			
			// Place this list of fields in our fields list.  This gives us room (on the application level)
			// to specify multiple watch triggers.
			if (PRO_oFldsList == null)
			{
				PRO_oFldsList = new System.Collections.ArrayList(1);
			}

			IList oWatchList = (IList) oSub.OMfind(aoFld);
			if (oWatchList != null && oWatchList.Contains(this))
				return false;

			PRO_oFldsList.Add(aoSubs);
			
			return true;
		}
		
		/// <summary> Method to contract the watch by a new keys vector.
		/// 
		/// Note: do this pre or post a watch addition, do cancel updates and updates for these.</summary>
		/// <param name="aoKeys"> A key set to append to the watch.  The key's length needs to be equal
		/// to the field identifier list length.  This must be done even for a watch
		/// that has no RqInfo object since there will be no request information on what
		/// field identifiers to match to - that's the idea to expand.
		/// 
		/// </param>
		/// <throws>  OMException Thrown if the watch is built from few keys than field identifiers attached</throws>
		protected internal bool contractKeys(OMField[] aoFlds)
		{
			// Look for the key list in the watch (the same list must be passed).
			// Deleting a list of keys of different length will cause a failure on match attempts
			// for this watch.
			int iIndex = keysAt(aoFlds);
			
			// Remove the keys
			if (iIndex > - 1)
			{
				PRO_oKeysList.RemoveAt(iIndex);
			}
			else
			{
				return false;
			}

			return true;
		}
		
		/// <summary> Method to contract the watch by a new keys vector.
		/// 
		/// Note: do this pre or post a watch addition, do cancel updates and updates for these.</summary>
		/// <param name="aoKeys"> A key set to append to the watch.  The key's length needs to be equal
		/// to the field identifier list length.  This must be done even for a watch
		/// that has no RqInfo object since there will be no request information on what
		/// field identifiers to match to - that's the idea to expand.
		/// 
		/// </param>
		/// <throws>  OMException Thrown if the watch is built from few keys than field identifiers attached</throws>
		protected internal bool contractSub(OMField[] aoFld)
		{
			// Check for reserved field identifiers
			int iFldId;
			for (int iFld = 0; iFld < aoFld.Length; iFld++)
			{
				iFldId = aoFld[iFld].OMgetFieldId();
				if (iFldId < 0 || iFldId > OMConsts.OM_MAX_FIELD_ID)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "contract");
				}
				
				// Reserved from DQ
				if (iFldId >= RqInfo.MNM_RSVD_MAX && iFldId <= RqInfo.MNM_RSVD_MAX)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "contract");
				}
				
				// Internally reserved
				for (int iRsvd = 0; iRsvd < RqInfo.PRO_aiRsvd.Length; iRsvd++)
				{
					if (iFldId == RqInfo.PRO_aiRsvd[iRsvd])
					{
						throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "contract");
					}
				}
			}

			// Look for the field list in the watch (the same list must be passed).
			// Deleting a list of fields of different length will cause a failure on match attempts
			// for this watch.
			int iIndex = fieldsAt(aoFld);
			
			// Remove the fields
			if (iIndex > - 1)
			{
				PRO_oFldsList.RemoveAt(iIndex);
			}
			else
			{
				return false;
			}

			return true;
		}
		
		/// <summary> Returns a message formed of (union of both RqInfo and watch keys) and the update and update cancel
		/// requests. These updates request are persistent, but non-existent until the watch performs
		/// the request.</summary>
		/// <returns>
		/// </returns>
		protected internal OMMessage buildUpdatesRq()
		{
			OMMessage oMsg = new OMMessage();
			
			// Add the watch key list to the message
			if (PRO_oKeysList != null)
			{
				for (int iList = 0; iList < PRO_oKeysList.Count; iList++)
				{
					OMNM oKeys = new OMNM();
					
					OMField[] aoKeys = (OMField[]) PRO_oKeysList[iList];
					
					// Place the keys in the container
					for (int iKey = 0; iKey < aoKeys.Length; iKey++)
					{
						if (aoKeys[iKey].OMgetDataString().Length == 0)
						{
							oKeys.OMaddData(32762, System.Convert.ToString(aoKeys[iKey].OMgetFieldId()));
						}
						else
						{
							oKeys.OMaddData(aoKeys[iKey].OMgetFieldId(), aoKeys[iKey].OMgetDataString());
						}
					}
					
					// Add the updates request
					oKeys.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateRq);
					
					// Add this to the message as a new NM
					oMsg.OMappendBuf(oKeys.OMwriteBuf());
				}
			}
			
			// Add the watch fields and/or time out
			if (PRO_oFldsList != null)
			{
				for (int iList = 0; iList < PRO_oFldsList.Count; iList++)
				{
					OMNM oKeys = new OMNM();
					
					OMField[] aoKeys = (OMField[]) PRO_oFldsList[iList];
					
					// Place the keys in the container
					for (int iKey = 0; iKey < aoKeys.Length; iKey++)
					{
						if (aoKeys[iKey].OMgetDataString().Length == 0)
						{
							oKeys.OMaddData(32762, System.Convert.ToString(aoKeys[iKey].OMgetFieldId()));
						}
						else
						{
							oKeys.OMaddData(aoKeys[iKey].OMgetFieldId(), aoKeys[iKey].OMgetDataString());
						}
					}
					
					// Add the updates request
					oKeys.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateRq);
					
					// Add this to the message as a new NM
					oMsg.OMappendBuf(oKeys.OMwriteBuf());
				}
			}
			
			return oMsg;
		}
		
		/// <summary> Returns cancel updates messages for each of the watch's key lists.  Filter out keys
		/// that other existing watches are using.</summary>
		/// <param name="oSub">
		/// </param>
		/// <returns> an OMMessage containing cancel updates requests for each watch key combination.
		/// </returns>
		protected internal OMMessage buildCancelUpdatesRq(OMSubscriptions oSub)
		{
			OMMessage oMsg = new OMMessage();
			
			// For the keys, three levels of checking are important before we really
			// send a continuous updates cancel.  First, check to see if this watch has keys
			// because it may really be a per-fields watch on the back end.  Second, for
			// each set of keys check to see if another watch exists that has the same set.
			// and user input mux.
			if (PRO_oKeysList != null)
			{
				for (int iList = 0; iList < PRO_oKeysList.Count; iList++)
				{
					OMNM oKeys = new OMNM();
					OMField[] aoKeys = (OMField[]) PRO_oKeysList[iList];
					IList oWatchList = (IList) oSub.OMfind(aoKeys);
					
					// Since there is no no other watch that uses these keys and RqInfo
					// it is safe to turn off this updates request.
					if (oWatchList == null)
					{
						// Place the keys in the container
						for (int iKey = 0; iKey < aoKeys.Length; iKey++)
						{
							if (aoKeys[iKey].OMgetDataString().Length == 0)
							{
								oKeys.OMaddData(32762, System.Convert.ToString(aoKeys[iKey].OMgetFieldId()));
							}
							else
							{
								oKeys.OMaddData(aoKeys[iKey].OMgetFieldId(), aoKeys[iKey].OMgetDataString());
							}
						}
						
						// Add the updates cancel request
						oKeys.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateCancelRq);
						
						oMsg.OMappendBuf(oKeys.OMwriteBuf());
					}
				}
			}
			
			// Save the per-user keys in the container
			if (PRO_oFldsList != null)
			{
				for (int iList = 0; iList < PRO_oFldsList.Count; iList++)
				{
					OMNM oKeys = new OMNM();
					OMField[] aoKeys = (OMField[]) PRO_oFldsList[iList];
					IList oWatchList = (IList) oSub.OMfind(aoKeys);
					
					// Since there is no no other watch that uses these keys and RqInfo
					// it is safe to turn off this updates request.
					if (oWatchList == null)
					{
						// Place the keys in the container
						for (int iKey = 0; iKey < aoKeys.Length; iKey++)
						{
							if (aoKeys[iKey].OMgetDataString().Length == 0)
							{
								oKeys.OMaddData(32762, System.Convert.ToString(aoKeys[iKey].OMgetFieldId()));
							}
							else
							{
								oKeys.OMaddData(aoKeys[iKey].OMgetFieldId(), aoKeys[iKey].OMgetDataString());
							}
						}
						
						// Add the updates cancel request
						oKeys.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateCancelRq);
						
						oMsg.OMappendBuf(oKeys.OMwriteBuf());
					}
				}
			}
			
			return oMsg;
		}
		
		/// <summary> Method to build an updates request message for a watch.</summary>
		/// <param name="aoFld">
		/// </param>
		/// <returns>
		/// </returns>
		protected internal OMMessage buildExpandedUpdateRq(OMField[] aoFld)
		{
			OMMessage oMsg = new OMMessage();
			OMNM oRqInfo = new OMNM();
			int iIndex;
			
			// Add a field for each field passed
			for (iIndex = 0; iIndex < aoFld.Length; iIndex++)
			{
				if (aoFld[iIndex].OMgetDataString().Length == 0)
				{
					oRqInfo.OMaddData(32762, System.Convert.ToString(aoFld[iIndex].OMgetFieldId()));
				}
				else
				{
					oRqInfo.OMaddData(aoFld[iIndex].OMgetFieldId(), aoFld[iIndex].OMgetDataString());
				}
			}
			
			// Add the updates request
			oRqInfo.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateRq);
			
			// Add this to the message as a new NM
			oMsg.OMappendBuf(oRqInfo.OMwriteBuf());
			return oMsg;
		}

		/// <summary> Method to build an updates cancel request message for a watch.</summary>
		/// <param name="aoFld">
		/// </param>
		/// <returns>
		/// </returns>
		protected internal OMMessage buildContractedUpdateRq(OMField[] aoFld)
		{
			OMMessage oMsg = new OMMessage();
			OMNM oRqInfo = new OMNM();
			int iIndex;
			
			// Add a field for each field passed
			for (iIndex = 0; iIndex < aoFld.Length; iIndex++)
			{
				if (aoFld[iIndex].OMgetDataString().Length == 0)
				{
					oRqInfo.OMaddData(32762, System.Convert.ToString(aoFld[iIndex].OMgetFieldId()));
				}
				else
				{
					oRqInfo.OMaddData(aoFld[iIndex].OMgetFieldId(), aoFld[iIndex].OMgetDataString());
				}
			}
			
			// Add the cancel updates request
			oRqInfo.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_sUpdateCancelRq);
			
			// Add this to the message as a new NM
			oMsg.OMappendBuf(oRqInfo.OMwriteBuf());
			return oMsg;
		}

		/// <summary> Method to build an image request message for a watch.</summary>
		/// <param name="asKeys">
		/// </param>
		/// <returns>
		/// </returns>
		protected internal OMNM buildImageRq(RqInfo oInfo, System.String[] asKeys)
		{
			OMNM oRqInfo = new OMNM();
			int[] aiKeys = oInfo.getKeys();
			OMField[] aoFld = null;
			
			// Make sure that they are the same
			if (asKeys.Length != aiKeys.Length)
			{
				throw OMErrors.OMcreate(OMError.OM_ARG_ILLEGAL, this, "buildImageRq");
			}
			
			// Add a field for each key passed
			for (int iIndex = 0, iCount = aiKeys.Length; iIndex < iCount; iIndex++)
			{
				oRqInfo.OMaddData(aiKeys[iIndex], asKeys[iIndex]);
			}
			
			// Add any fields to the image request
			aoFld = oInfo.getInterestFields();
			if (aoFld != null)
			{
				for (int iIndex = 0; iIndex < aoFld.Length; iIndex++)
				{
					oRqInfo.OMaddData(aoFld[iIndex]);
				}
			}
			
			// Set the image request name
			oRqInfo.OMaddData(OMConsts.OM_RQTYPE_FID, oInfo.getRqName());
			return oRqInfo;
		}
		
		///<summary> Builds an image request from the watch's own keys and request information.
		/// </summary>
		/// <returns> an OMNM request
		/// 
		/// </returns>
		protected internal OMNM buildImageRq()
		{
			OMNM oRqInfo = new OMNM();
			// What keys did we use to create this watch
			int[] aiKeys = PRO_oRqInfo.getKeys();
			OMField[] aoFld = null;
			
			// Add a field for each key passed
			for (int iIndex = 0, iCount = aiKeys.Length; iIndex < iCount; iIndex++)
			{
				oRqInfo.OMaddData(aiKeys[iIndex], PRO_asKeys[iIndex]);
			}
			
			// Add any fields to the image request
			aoFld = PRO_oRqInfo.getInterestFields();
			if (aoFld != null)
			{
				for (int iIndex = 0; iIndex < aoFld.Length; iIndex++)
				{
					oRqInfo.OMaddData(aoFld[iIndex]);
				}
			}
			
			// Set the image request name
			oRqInfo.OMaddData(OMConsts.OM_RQTYPE_FID, PRO_oRqInfo.getRqName());
			return oRqInfo;
		}
		
		public void setMux(int[] aiKeys)
		{
			lock (this)
			{
				if (PRO_oCache != null)
				{
					throw OMErrors.OMcreate(OMError.OM_MUX_SET, this, "setMux");
				}
				PRO_oCache = new ZenberixCache(aiKeys);
			}
		}
		
		public void setMux(int iSize, int[] aiKeys)
		{
			lock (this)
			{
				if (PRO_oCache != null)
				{
					throw OMErrors.OMcreate(OMError.OM_MUX_SET, this, "setMux");
				}

				PRO_oCache = new ZenberixCache(iSize, aiKeys);
			}
		}
		
		public void  clearMux()
		{
			lock (this)
			{
				if (PRO_oCache == null)
				{
					throw OMErrors.OMcreate(OMError.OM_ARG_NULL, this, "cleartMux");
				}
				PRO_oCache = null;
			}
		}
		
		/// <summary> Method to set polled notification.</summary>
		protected internal void  setPolled()
		{
			lock (this)
			{
				PRO_bPolled = true;
				PRO_oCurNm = new OMNM();
				PRO_lCurMerged = 0;
			}
		}
		
		/// <summary> Method to set asynchronous notification.</summary>
		protected internal void  setAsync()
		{
			lock (this)
			{
				PRO_bPolled = false;
				PRO_oCurNm = null;
				PRO_lCurMerged = 0;
			}
		}
		
		/// <summary> Method to notify the callback (available to filter modules).</summary>
		/// <param name="oNm">NetMessage to  notify with.
		/// </param>
		protected internal void  notifyImage(OMNM oNm)
		{
			lock (this)
			{
				PRO_lImages++;
				if (!PRO_bDeleted && PRO_bEnabled == true)
				{
					// Notify ...
					try
					{
						PRO_oNotify.notify(oNm, WatchCb.MSG_IMAGE, this, PRO_oContext);
						PRO_lCallbackFired++;
					}
					// protect from exceptions from user
					// catch everything, RuntimeError too
					catch (System.Exception)
					{
					}
				}
				else
				{
					PRO_lIgnored++;
				}
			}
		}
		
		/// <summary> Method to notify the callback (available to all filter modules and core).</summary>
		/// <param name="oNm">NetMessage to  notify with.
		/// </param>
		protected internal void  notifyAsync(OMNM oNm, long lSeqNum)
		{
			lock (this)
			{
				PRO_lUpdates++;
				// Drop if deleted or disabled
				if (!PRO_bDeleted && PRO_bEnabled == true)
				{
					// Ignore duplicate updates sent in the image and updates together
					// case (image sent - an update arrives before image completed, then the
					// watch receives the update twice).
					if (PRO_lLastProcSeqNum == lSeqNum)
					{
						return ;
					}
					
					PRO_lLastProcSeqNum = lSeqNum;
					
					// Notify ...
					if (PRO_bPolled == false)
					{
						try
						{
							PRO_oNotify.notify(oNm, WatchCb.MSG_UPDATE, this, PRO_oContext);
						}
						// protect from exceptions from user
						// catch everything, RuntimeError too
						catch (System.Exception)
						{
						}

						PRO_lCallbackFired++;
					}
					else
					{
						// Add to list
						if (PRO_oCache != null)
						{
							PRO_oCache.update(oNm);
						}
						else
						{
							PRO_oCurNm.OMmerge(oNm);
						}
						
						PRO_lMergedUpdates++;
						PRO_lCurMerged++;
					}
				}
				else
				{
					PRO_lIgnored++;
				}
			}
		}
		
		/// <summary> Method to notify the caller from a polled source.</summary>
		protected internal void  notifyPolled()
		{
			lock (this)
			{
				System.Collections.IList oCache = null;
				OMNM oNewNm = null;
				OMNM oToProc;

				// no call back if deleted
				if (!PRO_bDeleted)
				{
					if (PRO_bEnabled == true)
					{
						if (PRO_bPolled == true)
						{
							if (PRO_lCurMerged > 0)
							{
								try
								{
									oNewNm = new OMNM();

									if (PRO_oCache != null)
									{
										oCache = PRO_oCache.getChanged();
							
										for (int iRec = 0, iCount = oCache.Count; iRec < iCount; iRec++)
										{
											oToProc = (OMNM) oCache[iRec];

											PRO_oNotify.notify(oToProc, WatchCb.MSG_UPDATE, this, PRO_oContext);

											PRO_lCallbackFired++;
										}
									}
									else
									{
										PRO_oNotify.notify(PRO_oCurNm, WatchCb.MSG_UPDATE, this, PRO_oContext);
										PRO_lCallbackFired++;
									}
								}
								// protect from exceptions from user
								// catch everything, RuntimeError too
								catch (System.Exception)
								{
								}
								finally
								{
									// Setup for the next time
									PRO_oCurNm = oNewNm;
									PRO_lCurMerged = 0;
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary> Method to notify the caller in the cache a flash on.</summary>
		protected internal void  notifyFlashOn(OMNM oNm)
		{
			lock (this)
			{
				PRO_oFlasher.change();
				
				if (!PRO_bDeleted)
				{
					// Notify ...
					if (PRO_bEnabled == true)
					{
						try
						{
							PRO_oNotify.notify(oNm, WatchCb.MSG_FLASH_ON, this, PRO_oContext);
							PRO_lCallbackFired++;
						}
						// protect from exceptions from user
						// catch everything, RuntimeError too
						catch (System.Exception)
						{
						}
					}
				}
				
				PRO_bFlashState = true;
			}
		}
		
		/// <summary> Method to notify the caller in the cache a flash off.</summary>
		protected internal void  notifyFlashOff()
		{
			lock (this)
			{
				PRO_bFlashState = false;
				
				if (!PRO_bDeleted)
				{
					// Notify ...
					if (PRO_bEnabled == true && PRO_bNotifyFlash == true)
					{
						try
						{
							PRO_oNotify.notify(null, WatchCb.MSG_FLASH_OFF, this, PRO_oContext);
							PRO_lCallbackFired++;
						}
						// protect from exceptions from user
						// catch everything, RuntimeError too
						catch (System.Exception)
						{
						}
					}
				}
			}
		}
		
		/// <summary> Method to notify the caller in the cache a time out event (image request has expired
		/// before image records were sent).</summary>
		protected internal void  notifyTimeOut()
		{
			lock (this)
			{
				if (!PRO_bDeleted)
				{
					// Notify ...
					if (PRO_bEnabled == true)
					{
						try
						{
							PRO_oNotify.notify(null, WatchCb.MSG_TIME_OUT, this, PRO_oContext);
							PRO_lCallbackFired++;
						}
						// protect from exceptions from user
						// catch everything, RuntimeError too
						catch (System.Exception)
						{
						}
					}
				}
			}
		}
	}
}
