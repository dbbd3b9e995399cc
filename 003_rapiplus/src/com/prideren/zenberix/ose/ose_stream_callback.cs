/*
 * Channel callback that routes replies and unsolicited messages to the stream engine's watches and
 * requests. OMhandleResponse keys each reply by field 32760 and unpacks "mnm" blocks into
 * sub-messages. It then feeds them to the matching watch request or other request, or aborts
 * orphaned resume requests. OMhandleElse delivers each message to every watch whose subscription
 * matches. Both return early once the engine is stopped or cleaned.
 */
using System;
using OMNM = com.prideren.zenberix.om.OMNM;
using OMException = com.prideren.zenberix.om.OMException;
using OMRequest = com.prideren.zenberix.om.OMRequest;
using OMField = com.prideren.zenberix.om.OMField;

namespace com.prideren.zenberix.ose
{
    internal class ose_stream_callback : com.prideren.zenberix.omnechannel.ZenberixChannelRqRpCB
	{
        public ose_stream_callback()
        {
        }
		
		
        public override void OMhandleResponse(System.String sDeviceName, System.String sResponse, OMNM oReadNM, System.Object oContext)
		{
			ZenberixStreamEngine oOse = (ZenberixStreamEngine) oContext;
			
			OMRequest oWatchRq = null;
			OMRequest oRq = null;
			
			OMNM oMnmNM = null;
			bool isMnm = false;
			
			int iFld;
			// Replies without field 32760 are ignored, and when the field has several values the
			// last one is the key.
			if((iFld = oReadNM.OMgetFieldCount(32760)) > 0)
			{
				System.String sKey = oReadNM.OMgetDataString(32760, iFld - 1);
				
				if(oOse.stopped() || oOse.cleaned())
				{
					return;
				}
				
				oWatchRq = (OMRequest)(oOse.PRO_oWatchRqs[sKey]);
				if(oWatchRq == null)
				{
                    oRq = (OMRequest)(oOse.PRO_oOtherRqs[sKey]);
                }
				
				System.String sType;
				// A missing block type means a single plain message, and "intrinsic" is handled
				// the same way. "mnm" needs a non-empty field 24005, which is parsed as a nested
				// message; otherwise the reply is traced and dropped.
				if((sType = oReadNM.OMgetDataString(24006, 0)) != null)
				{
					if(sType.CompareTo("mnm") == 0)
					{
						if((iFld = oReadNM.OMgetFieldCount(24005)) > 0)
						{
							OMField oFld = oReadNM.OMgetData(24005, 0);
							if(oFld.OMgetCurLen() > 0)
							{
								oMnmNM = new OMNM(oFld.OMgetData());
								isMnm = true;
							}
							else
							{
								oOse.trace(20, "empty mnm block");
								return;
							}
						}
						else
						{
							oOse.trace(20, "no mnm block");
							return;
						}
					}
				    else if (sType.CompareTo("intrinsic") != 0)
					{
						oOse.trace(20, "unknown block type " + sType);
						return;
					}
				}
				
				if(oWatchRq != null)
				{
					// The outer reply is consumed first. Only if it is accepted are the
					// sub-messages of an mnm block each given the outer response fields and
					// consumed in turn.
					if(oWatchRq.OMconsume(oReadNM))
					{
						bool bDone;
						if(isMnm)
						{
							bDone = oMnmNM.OMfirst();
							while(bDone)
							{
								addRspFlds(oReadNM, oMnmNM);
								oWatchRq.OMconsume(oMnmNM);
								bDone = oMnmNM.OMnext();
							}
						}
						
						if(oWatchRq.OMisDone())
						{
							WatchInfo oWatch = (WatchInfo) oWatchRq.OMgetContext();
							
							oWatch.notifyImage(oReadNM);
							
							if(oWatch.PRO_bDeleted)
							{
								return;
							}
							
							// When the watch had a timeout armed, the request is removed from the
							// callout. Error 11 ends handling, so no flash step runs; error 7 is
							// ignored, and any other error is rethrown.
							if(oWatch.PRO_bTimeOut)
							{
								try
								{
									oOse.PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
								}
								catch(OMException e)
								{
									int iRet = e.OMgetLastError();
									if(iRet == 11)
									{
										return;
									}
									if(iRet != 7)
									{
										throw e;
									}
								}
							}
							
							if(oWatch.PRO_bNotifyFlash)
							{
								handleFlash(oOse, oReadNM, oWatch);
							}
						}
					}
				}
				else if(oRq != null)
				{
					if(oRq.OMisSuspended())
					{
						oOse.unsuspendRq(oRq);
					}
					if(isMnm)
					{
						bool bDone = oMnmNM.OMfirst();
						while(bDone)
						{
							addRspFlds(oReadNM, oMnmNM);
							procRq(oOse, oRq, oMnmNM);
							bDone = oMnmNM.OMnext();
						}
					}
					else
					{
						procRq(oOse, oRq, oReadNM);
					}
				}
				else
				{
					// With no known request for the key, each message carrying a resume request is
					// treated as orphaned and aborted.
					if(isMnm)
					{
						bool bDone = oMnmNM.OMfirst();
						while(bDone)
						{
							addRspFlds(oReadNM, oMnmNM);
							if(hasResumeRq(oOse, oMnmNM))
							{
								sendAbort(oOse, oMnmNM);
							}
							bDone = oMnmNM.OMnext();
						}
					}
					else
					{
						if(hasResumeRq(oOse, oReadNM))
						{
							sendAbort(oOse, oReadNM);
						}
					}
				}
			}
		}

        public override void OMhandleElse(System.String sDeviceName, OMNM oReadNM, System.Object oContext)
		{
			ZenberixStreamEngine oOse = (ZenberixStreamEngine) oContext;
			
			if(oOse.stopped() || oOse.cleaned())
			{
				return;
			}
			
			// The sequence number is bumped once per message, before matching. It is the value
			// stamped on filter-matched watches and passed to notifyAsync.
			oOse.PRO_lSeqNum++;
			
			if((oOse.PRO_oFilters.Count) > 0)
			{
				object oFilterLock = oOse.PRO_oFilterSubs;
				System.Collections.IList filtered;
				lock (oFilterLock)
				{
					filtered = oOse.PRO_oFilterSubs.OMmatch(oReadNM);
				}
				
				for(int i = 0, iCnt = filtered.Count ; i < iCnt ; i++)
				{
					System.Collections.IList filtList = (System.Collections.IList) filtered[i];
					for(int j = 0, iCnt2 = filtList.Count ; j < iCnt2 ; j++)
					{
						System.Collections.IList watchList = ((FilterInfo) filtList[j]).PRO_oWatchList;
						for(int k = 0, iCnt3 = watchList.Count ; k < iCnt3 ; k++)
						{
							((WatchInfo) watchList[k]).PRO_lLastProcSeqNum = oOse.PRO_lSeqNum;
						}
					}
				}
			}
			System.Collections.IList matched;
			object oSubsLock = oOse.PRO_oSubs;
			lock (oSubsLock)
			{
				matched = oOse.PRO_oSubs.OMmatch(oReadNM);
			}
			
			for(int i = 0 ; i < matched.Count ; i++)
			{
				System.Collections.IList watchList = (System.Collections.IList) matched[i];
				// Each matched watch list is copied to an array before notifying, so callbacks
				// that change the list don't disturb the loop.
				WatchInfo[] watches = new WatchInfo[watchList.Count];
				watchList.CopyTo(watches , 0);
				for(int j = 0 ; j < watches.Length ; j++) {
					notifyWatch(oOse, watches[j], oReadNM);
				}
			}
		}

		/// <summary>
		/// Delivers the message and sequence number to the watch, and starts flashing only if the
		/// callback left the watch undeleted.
		/// </summary>
		protected void  notifyWatch(ZenberixStreamEngine oVE, WatchInfo oWatch, OMNM oReadNM)
		{
			oWatch.notifyAsync(oReadNM, oVE.PRO_lSeqNum);
			
			if(oWatch.PRO_bDeleted)
			{
				// client may call notify
				return ;
			}
			
			if(oWatch.PRO_bNotifyFlash)
			{
				handleFlash(oVE, oReadNM, oWatch);
			}
        }
		

		/// <summary>
		/// Acts only when the watch isn't already flashing. After notifyFlashOn, a still-live
		/// watch's flasher is scheduled one interval out, and PRO_lLastMsg is set to the current
		/// time in Unix-epoch milliseconds, which FlashHandler compares against.
		/// </summary>
		protected virtual void  handleFlash(ZenberixStreamEngine oVE, OMNM oReadNM, WatchInfo oWatch)
		{
			if(!oWatch.PRO_bFlashState)
			{
				oWatch.notifyFlashOn(oReadNM);				

				if(!oWatch.PRO_bDeleted)
				{
					oVE.PRO_oCallOut.OMinsert(oWatch.PRO_oFlasher, oWatch, false, oWatch.PRO_lFlashInterval);
					oWatch.PRO_lLastMsg = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
				}
			}
		}
		
		protected virtual void  handleResumption(ZenberixStreamEngine oOse, OMRequest oRq)
		{
			OMNM oResumeRq = null;
			
			// Resumes at once only when both the request and the engine allow auto-resume and the
			// connection status is 1. With auto-resume but another status, nothing is sent or
			// stored. Otherwise the request is kept in PRO_oResumableRqs under its suspension key.
			if(oRq.OMisAutoResuming() && oOse.PRO_bAutoResume)
			{
				if(oOse.getConnectionStatus() == 1)
				{
					if(oOse.shouldTrace(20))
					{
						oOse.trace(20, "resuming : " + (oRq == null ? null : oRq.ToString()));
					}
					if((oResumeRq = oRq.OMgetResumeRq()) != null)
					{
						oOse.sendMsg(oResumeRq);
					}
				}
			}
			else
			{
				if(oOse.shouldTrace(20))
				{
					oOse.trace(20, "will resume later : " + (oRq == null ? null : oRq.ToString()));
				}
				
				oOse.PRO_oResumableRqs[oRq.OMgetSuspKey()] = oRq;
			}
		}
		
		protected void  addRspFlds(OMNM oFromNm, OMNM oToNm)
		{
			oFromNm.OMcopyField(oToNm, 32767);
			oFromNm.OMcopyField(oToNm, 32765);
			oFromNm.OMcopyField(oToNm, 32761);
			oFromNm.OMcopyField(oToNm, 32760);
			oFromNm.OMcopyField(oToNm, 32747);
		}
		
		/// <summary>
		/// A consumed reply on a suspended request without pass-through goes to handleResumption.
		/// Otherwise the callback fires once the request is done, or on every reply if it doesn't
		/// store reply messages, and its exceptions are swallowed. A request with a timeout is then
		/// removed from the callout, ignoring error 7.
		/// </summary>
		protected virtual void  procRq(ZenberixStreamEngine oSe, OMRequest oRq, OMNM oNm)
		{
			if(oRq.OMconsume(oNm))
			{
				if(oRq.OMisSuspended() && !oRq.OMpassThruAutoRes())
				{
					handleResumption(oSe, oRq);
				}
				else
				{
					if(oRq.OMisDone() || !oRq.OMstoringRpMsgs())
					{
						RqCb oCb = (RqCb) oRq.OMgetCbObj();
						try
						{
							oCb.notify(oRq, oNm, oRq.OMgetContext());
						}
						catch(System.Exception)
						{
						}
						if(oRq.OMgetTimeOut() > 0)
						{
							try
							{
								oSe.PRO_oCallOut.OMdelete(oRq);
							}
							catch(OMException e)
							{
								if(e.OMgetLastError() != 7)
								{
									throw e;
								}
							}
						}
					}
				}
			}
		}
		
		protected virtual bool hasResumeRq(ZenberixStreamEngine oOse, OMNM oNm)
		{
			if(OMRequest.OMhasResumeRq(oNm))
			{
				oOse.trace(20, "has orphaned resume rq : " + (oNm == null ? null : oNm.ToString()));
				return true;
			}
			return false;
		}
		
		protected virtual void  sendAbort(ZenberixStreamEngine oOse, OMNM oNm)
		{
			if(oOse.getConnectionStatus() == 1)
			{
				if(oOse.shouldTrace(20))
				{
					oOse.trace(20, "sending abort for orphaned rq : " + (oNm == null ? null : oNm.ToString()));
				}
				oOse.sendMsg(OMRequest.OMgetAbortRq(oNm));
			}
		}
	}
}
