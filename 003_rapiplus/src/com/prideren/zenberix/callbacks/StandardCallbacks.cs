/*
 * Provides ready-made callbacks for the ZENBERIXVerse device framework, and all of them reach it
 * through the inherited PRO_oVerse. Stream handlers either parse incoming messages and drop them
 * or forward them to the source device's related device. Timer handlers print, report process
 * status, or keep retrying a failed device until one candidate opens. Open/close handlers queue a
 * destroy request, print a device report, or log the event. request_handler_callback keeps pending
 * requests keyed by name, each with an optional timeout event, and completes them as responses
 * arrive. standard_admin_callback runs a request through the page encoder, times it, and queues a
 * finished reply to the sender.
 */
using com.prideren.zenberix.om;
using System;
using System.Management;
using System.Text;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// Parses every entry of an incoming message and then forwards the unchanged message to the
	/// source device's related device.
	/// </summary>
	class parse_and_redirect_callback : OMStdStreamCB
	{
		/// <summary>
		/// One parser is reused across calls, and OMsetMsg rebinds it to the current message before
		/// each walk.
		/// </summary>
		private OMNM PRI_oReadNM;

		public parse_and_redirect_callback()
		{
			PRI_oReadNM = new OMNM();
		}

		public override void OMcall(string sDeviceName, OMMessage oReadMsg, object oContext)
		{
			OMDeviceInfo oDevInfo = null;
			OMDeviceInfo oOutInfo = null;

			// If the source device lookup returns null, the callback throws before anything is
			// parsed or forwarded.
			if ((oDevInfo = PRO_oVerse.OMgetDeviceInState(sDeviceName, 5, 2, false)) == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO, this, "parse_and_redirect_callback");
			}

			PRI_oReadNM.OMsetMsg(oReadMsg);

			// The loop body is empty, so it only advances the parser until OMnext returns false;
			// OMnext runs at least once.
			do
			{
			} while (PRI_oReadNM.OMnext());

			// When the related device cannot be found, the message is dropped without an error.
			if ((oOutInfo = PRO_oVerse.OMgetDeviceInState(oDevInfo.OMgetRelatedDevice(), 5, 2, false)) != null)
			{
				PRO_oVerse.OMsendMessage(oOutInfo.OMgetDeviceName(), oReadMsg);
			}
		}
	}

	/// <summary>
	/// Writes one console line naming the device each time the timer fires.
	/// </summary>
	class print_timer_callback : OMStdTimerCB
	{
		public print_timer_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			System.Console.Out.WriteLine("Device " + sDeviceName + " calls...");
		}
	}

	/// <summary>
	/// On each tick, builds a name/value record of this process's unique name, category, start
	/// time, device count and encoder count under fixed numeric field ids, then sends it through
	/// OMlogNet.
	/// </summary>
	class process_timer_callback : OMStdTimerCB
	{
		public process_timer_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			OMNM oStatusNm = new OMNM();

			oStatusNm.OMaddData(30003, PRO_oVerse.OMgetUniqueName());
			oStatusNm.OMaddData(10123, OMMisc.OMgetProcCategory());
			oStatusNm.OMaddData(31204, OMMisc.OMgetFmtTime(PRO_oVerse.OMgetStartTime(), 3));
			oStatusNm.OMaddData(31203, OMMisc.OMgetFmtTime(PRO_oVerse.OMgetStartTime(), 1));
			oStatusNm.OMaddData(31200, "-1");
			// Counts are converted to strings because every field in this record is added as text.
			oStatusNm.OMaddData(31201, PRO_oVerse.OMgetDeviceCount().ToString());
			oStatusNm.OMaddData(31202, PRO_oVerse.OMgetEncCount().ToString());
			oStatusNm.OMaddData(31802, "19.6.0.1");

			OMMisc.OMlogNet(oStatusNm);
		}
	}

	/// <summary>
	/// Works like redirect_stream_callback, with two differences: the related device is looked up
	/// with 4 as the state argument, and the message goes onto that device's queue through
	/// OMaddToQueue rather than being sent directly.
	/// </summary>
	class redirect_queue_callback : OMStdStreamCB
	{
		public redirect_queue_callback()
		{ }

		public override void OMcall(string sDeviceName, OMMessage oReadMsg, object oContext)
		{
			OMDeviceInfo oDevInfo = null;
			OMDeviceInfo oOutInfo = null;

			if ((oDevInfo = PRO_oVerse.OMgetDeviceInState(sDeviceName, 5, 2, false)) == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO,
					this, "redirect_queue_callback");
			}

			if ((oOutInfo = PRO_oVerse.OMgetDeviceInState(
							   oDevInfo.OMgetRelatedDevice(), 5, 4, false)) != null)
			{
				PRO_oVerse.OMaddToQueue(oOutInfo.OMgetDeviceName(), oReadMsg);
			}
		}
	}

	/// <summary>
	/// Forwards each incoming message unchanged with OMsendMessage. A missing source device raises
	/// OM_ERR_DEV_INFO, and a missing related device drops the message.
	/// </summary>
	class redirect_stream_callback : OMStdStreamCB
	{
		public redirect_stream_callback()
		{ }

		public override void OMcall(string sDeviceName, OMMessage oReadMsg, object oContext)
		{
			OMDeviceInfo oDevInfo = null;
			OMDeviceInfo oOutInfo = null;

			if ((oDevInfo = PRO_oVerse.OMgetDeviceInState(sDeviceName, 5, 2, false)) == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO,
					this, "redirect_stream_callback");
			}

			if ((oOutInfo = PRO_oVerse.OMgetDeviceInState(
				oDevInfo.OMgetRelatedDevice(), 5, 2, false)) != null)
			{
				PRO_oVerse.OMsendMessage(oOutInfo.OMgetDeviceName(), oReadMsg);
			}
		}
	}

	/// <summary>
	/// Tracks outstanding requests and completes them as responses arrive. Requests are stored
	/// under their request name, so several may share one key; they are told apart by their
	/// position among that key's items.
	/// </summary>
	class request_handler_callback : OMStdRqRpCB
	{
		/// <summary>
		/// Keyed list of pending OMRequest objects. It is internal and is also returned by
		/// OMgetRqList, so code outside this class can change it.
		/// </summary>
		internal OMList PRI_oRqList;

		public request_handler_callback()
		{
			PRI_oRqList = new OMList();
		}

		public virtual void OMaddRequest(OMRequest oRq)
		{
			PRI_oRqList.OMadd(oRq.OMgetRequest(), oRq);

			// Only a positive timeout schedules an event, keyed by the request object. Both delete
			// paths later cancel that event.
			if (oRq.OMgetTimeOut() > 0)
			{
				PRO_oVerse.OMinsertEvent(oRq, oRq.OMgetContext(), false,
				oRq.OMgetTimeOut());
			}
		}

		/// <summary>
		/// Finds the request by reference among the items under its key and counts its position, so
		/// OMremove takes out that exact item. Example: with three requests under "Q" and oRq
		/// third, iCounter ends at 2 and OMremove("Q", 2) runs.
		/// </summary>
		public virtual void OMdeleteRequest(OMRequest oRq)
		{
			int iCounter = 0;
			string sKey = oRq.OMgetRequest();

			bool bMatch = false;
			OMRequest oFetchRq = (OMRequest)PRI_oRqList.OMgetFirstKeyedItem(sKey);

			while (oFetchRq != null)
			{
				if (oFetchRq == oRq)
				{
					bMatch = true;
					break;
				}

				iCounter++;
				oFetchRq = (OMRequest)PRI_oRqList.OMgetNextKeyedItem();
			}

			if (bMatch)
			{
				PRI_oRqList.OMremove(sKey, iCounter);

				// Unlike deleteRequest, this path does not catch errors from OMdeleteEvent, so an
				// error reaches the caller after the list entry is already removed.
				if (oRq.OMgetTimeOut() != 0)
				{
					PRO_oVerse.OMdeleteEvent(oRq);
				}
			}
			else
			{
				// A request not in the list, including one already removed, raises
				// OM_ERR_NOT_FOUND.
				throw OMErrors.OMcreate(OMErrors.OM_ERR_NOT_FOUND,
					this, "OMdeleteRequest");
			}
		}

		public virtual OMList OMgetRqList()
		{
			return PRI_oRqList;
		}

		/// <summary>
		/// Offers the response to each pending request under the response name, in list order. The
		/// first request that consumes it and reports done is notified, and the walk stops there.
		/// </summary>
		public override void OMhandleResponse(string sDeviceName,
			string sResponse, OMNM oReadNM, object oContext)
		{
			int iCounter = 0;
			bool bRefresh = false;
			OMRequest oFetchRq;

			oFetchRq = (OMRequest)PRI_oRqList.OMgetFirstKeyedItem(sResponse);

			while (oFetchRq != null)
			{
				// OMisDone is checked only when OMconsume returns true. A request that does not
				// consume the data is skipped and the index advances.
				if (oFetchRq.OMconsume(oReadNM) && oFetchRq.OMisDone())
				{
					oFetchRq.notifyObservers(oFetchRq.OMgetContext());

					// A request with no maximum (0), or with fewer replies than its maximum, stays
					// listed for later replies. One that has reached its maximum is removed below.
					if (((oFetchRq.OMgetMaxRpCount() == 0) ||
						(oFetchRq.OMgetRpCount() < oFetchRq.OMgetMaxRpCount())))
					{
						break;
					}

					bRefresh = true;
					break;
				}

				iCounter++;
				oFetchRq = (OMRequest)PRI_oRqList.OMgetNextKeyedItem();
			}

			// oFetchRq and iCounter still refer to the matched request, because the loop was left
			// by break.
			if (bRefresh)
			{
				deleteRequest(oFetchRq, sResponse, iCounter);
			}
		}

		/// <summary>
		/// This handler ignores incoming requests and other traffic.
		/// </summary>
		public override void OMhandleRequest(string sDeviceName,
			string sRequest, OMNM oReadNM, object oContext)
		{ }

		public override void OMhandleElse(string sDeviceName,
			OMNM oReadNM, object oContext)
		{ }

		/// <summary>
		/// Removes the item at iIndex under sResponse, then cancels its timeout event.
		/// OM_ERR_NOT_FOUND from the cancel is treated as nothing to cancel; any other OMException
		/// is rethrown.
		/// </summary>
		protected internal virtual void deleteRequest(OMRequest oRq,
			 string sResponse, int iIndex)
		{
			PRI_oRqList.OMremove(sResponse, iIndex);

			try
			{
				if (oRq.OMgetTimeOut() != 0)
				{
					PRO_oVerse.OMdeleteEvent(oRq);
				}
			}
			catch (OMException oEx)
			{
				if (oEx.OMgetLastError() != OMErrors.OM_ERR_NOT_FOUND)
				{
					throw oEx;
				}
			}
		}
	}

	/// <summary>
	/// Timer callback that retries a failed device on each tick. The timer's related device is the
	/// one to recover, and its recover device (or the device itself when none is set) is the one
	/// tried. On success the timer is torn down; on failure the next candidate is stored for the
	/// following tick.
	/// </summary>
	class salvager_callback : OMStdTimerCB
	{
		public salvager_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			// The casts expect timer and I/O device info objects; a lookup that returns another
			// type throws InvalidCastException.
			OMTimerDeviceInfo oTimer = (OMTimerDeviceInfo)PRO_oVerse.OMgetDeviceInState(sDeviceName, 8, 1, false);
			if (oTimer == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO, this, "OMcall");
			}

			string sRcvrDev = oTimer.OMgetRelatedDevice();

			OMIODeviceInfo oRcvrDev = (OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(sRcvrDev, 8, 2, false);
			if (oRcvrDev == null)
			{
				// The timer is removed before throwing, so it stops firing for a device that
				// cannot be found.
				extinguishTimer(sDeviceName);
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO, this, "OMcall");
			}

			string sTestDev;
			if ((sTestDev = oRcvrDev.OMgetRecoverDevice()) == null)
			{
				sTestDev = sRcvrDev;
			}

			OMIODeviceInfo oTestDev = (OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(sTestDev, 8, 2, false);
			if (oTestDev == null)
			{
				extinguishTimer(sDeviceName);
				throw OMErrors.OMcreate(OMErrors.OM_ERR_DEV_INFO, this, "OMcall");
			}

			// is it already open because someone else is trying to recover it
			if (oTestDev.OMgetState() == 5)
			{
				OMMisc.OMlog(sRcvrDev + " has been recovered by opening " + sTestDev + ".");

				// Setting the recover device back to the failed device means any later recovery
				// starts by trying that device itself.
				oRcvrDev.OMsetRecoverDevice(sRcvrDev);

				extinguishTimer(sDeviceName);

				return;
			}

			OMMisc.OMlog(sDeviceName + " attempting to recover " + sRcvrDev + " by opening " + sTestDev + ".");

			// no, so try to open it
			try
			{
				// SSL devices are opened with OMopenSslClient and all others with OMopenClient.
				// Open errors are swallowed because the state check that follows decides success.
				if (oTestDev is OMSslDeviceInfo)
				{
					PRO_oVerse.OMopenSslClient(sTestDev);
				}
				else
				{
					PRO_oVerse.OMopenClient(sTestDev);
				}
			}
			catch (OMException)
			{ }

			// The state is read again because the open attempt may have changed it.
			if (oTestDev.OMgetState() == 5)
			{
				OMMisc.OMlog(sRcvrDev + " has been recovered by opening " + sTestDev + ".");

				oRcvrDev.OMsetRecoverDevice(sRcvrDev);

				extinguishTimer(sDeviceName);

				return;
			}

			// not open, so try that device's recovery device
			string sNextDevice = oTestDev.OMgetRelatedDevice();
			// Candidates form a chain through each device's related device, and a null or empty
			// link wraps back to the failed device. Example: failed A with recover device B, and
			// B's related device is C. One tick tries B and stores C; the next tries C and, if C
			// has none, stores A.
			if ((sNextDevice == null) || (sNextDevice.Length == 0))
				sNextDevice = sRcvrDev;

			oRcvrDev.OMsetRecoverDevice(sNextDevice);
		}

		/// <summary>
		/// Disables, closes and removes the timer. Each step has its own try, so an OMException in
		/// one step still lets the later steps run.
		/// </summary>
		private void extinguishTimer(string sTimer)
		{
			try { PRO_oVerse.OMdisableTimer(sTimer); }
			catch (OMException) { };

			try { PRO_oVerse.OMcloseTimer(sTimer); }
			catch (OMException) { };

			try { PRO_oVerse.OMremoveTimer(sTimer); }
			catch (OMException) { };
		}
	}

	/// <summary>
	/// Accepts name/value callbacks and does nothing with them.
	/// </summary>
	class silent_nm_callback : OMStdNmCB
	{
		public silent_nm_callback()
		{ }

		public override void OMcall(string sDeviceName, OMNM oReadNm, object oContext)
		{ }
	}

	/// <summary>
	/// Parses each incoming message from OMfirst through every OMnext and discards the result.
	/// Nothing is forwarded or logged.
	/// </summary>
	class silent_stream_callback : OMStdStreamCB
	{
		public silent_stream_callback()
		{ }

		public override void OMcall(string sDeviceName, OMMessage oReadMsg, object oContext)
		{
			OMNM oReadNM = new OMNM(oReadMsg);

			bool bStatus = oReadNM.OMfirst();

			while (bStatus)
			{
				bStatus = oReadNM.OMnext();
			}
		}
	}

	/// <summary>
	/// Serves admin requests through the page encoder and queues a finished reply to the sending
	/// device. Responses go to the encoder's help-less runner, and no reply is sent for them.
	/// </summary>
	class standard_admin_callback : OMStdRqRpCB
	{
		public standard_admin_callback()
		{ }

		public override void OMhandleRequest(string sDeviceName, string sRequest,
			OMNM oReadNM, object oContext)
		{
			// If the request has no text-type field, this placeholder stays in place, so the
			// English-only header and footer are skipped.
			string sLang = "no_known_language";
			string sAdmin;
			int iError = 0;

			sAdmin = PRO_oVerse.OMgetAdminName();

			// Only the first text-type value is taken as the language.
			if (oReadNM.OMgetFieldCount(OMUtilityConstants.OM_TM_TEXT_TYPE) > 0)
			{
				sLang = oReadNM.OMgetDataString(
					OMUtilityConstants.OM_TM_TEXT_TYPE, 0);
			}

			OMMessage oWriteMsg = new OMMessage();
			OMMessage oFinishedMsg = new OMMessage();

			// if its english, create a head tag
			// (html/head/title is special when using text)
			if (sLang.CompareTo("english") == 0)
			{
				// The header is written first so that the page output follows it inside oWriteMsg.
				addTextHeader(sRequest, new OMNM(), oWriteMsg, sLang, sAdmin);
			}

			// Timing covers srvcRequest alone, not the header or the finishing steps.
			System.DateTime then = System.DateTime.Now; // timestamp before
			try
			{
				srvcRequest(sDeviceName, sRequest, oReadNM, oWriteMsg, sLang);
			}
			catch (OMException oEx)
			{
				// An OMException becomes an error code, so a reply carrying that code is still
				// sent. Other exception types propagate, and no reply goes out.
				iError = oEx.OMgetFirstError();
			}

			// if this is an incremental domain message, just return
			if (oWriteMsg.OMgetType() == 19)
			{
				return;
			}

			System.DateTime now = System.DateTime.Now;
			System.TimeSpan ts = now.Subtract(then);
			// The elapsed time is passed on in seconds, so 250 ms becomes 0.25.
			double elapsed = ts.TotalMilliseconds; // timestamp for afters

			// The footer is added only for English requests that finished without an OMException.
			if (sLang.CompareTo("english") == 0 && iError == 0)
			{
				addTextFooter(sRequest, oReadNM, oWriteMsg, sLang);
			}

			finishResponse(PRO_oVerse, sRequest, sDeviceName, oReadNM,
				oWriteMsg, oFinishedMsg, elapsed / 1000.0, iError);

			sendResponse(sDeviceName, oFinishedMsg);
		}

		/// <summary>
		/// When no text-type field is present, the language here stays null rather than the
		/// placeholder. Whatever srvcResponse writes into oWriteMsg stays in this method, because
		/// nothing is sent back.
		/// </summary>
		public override void OMhandleResponse(string sDeviceName,
			string sResponse, OMNM oReadNM, object oContext)
		{
			OMMessage oWriteMsg = new OMMessage();

			string sLang = null;

			if (oReadNM.OMgetFieldCount(OMUtilityConstants.OM_TM_TEXT_TYPE) > 0)
			{
				sLang = oReadNM.OMgetDataString(
					OMUtilityConstants.OM_TM_TEXT_TYPE, 0);
			}

			srvcResponse(sDeviceName, sResponse, oReadNM, oWriteMsg, sLang);
		}

		public override void OMhandleElse(string sDeviceName,
			OMNM oReadNM, object oContext)
		{ }

		/// <summary>
		/// Copies each non-empty record of the page output into oFinishedMsg after OMfinishRspMsg
		/// fills its response fields from the request. It then appends one trailer record with the
		/// error code, plus execution time and node info when the request asked for them.
		/// </summary>
		protected internal static void finishResponse(ZENBERIXVerse oVerse, string sRequest,
			string sDevice, OMNM oReadNM, OMMessage oWriteMsg, OMMessage oFinishedMsg,
			double dElapsed, int iError)
		{

			OMNM oWriteNM = null;
			try
			{
				if (oWriteMsg.OMgetMsgLen() > 0)
				{
					bool bStatus;
					oWriteNM = new OMNM(oWriteMsg);

					bStatus = oWriteNM.OMfirst();

					while (bStatus)
					{
						if (oWriteNM.OMgetNumberOfFields() > 0)
						{
							OMStdRqRpCB.OMfinishRspMsg(oReadNM, oWriteNM);
							oFinishedMsg.OMappendMsg(oWriteNM.OMwriteMsg());
						}

						bStatus = oWriteNM.OMnext();
					}
				}
			}
			catch (OMException oEx)
			{
				// OM_ERR_NOT_FOUND ends the walk early but still lets the trailer be written. Any
				// other error propagates, and no trailer is appended.
				if (oEx.OMgetLastError() != OMErrors.OM_ERR_NOT_FOUND)
				{
					throw oEx;
				}
			}

			oWriteNM = new OMNM();

			OMStdRqRpCB.OMfinishRspMsg(oReadNM, oWriteNM);

			// Execution time is added only when the request carried an OM_TM_EXEC_TIME field, and
			// the request's estimate field is copied alongside it.
			if (oReadNM.OMgetFieldCount(OMUtilityConstants.OM_TM_EXEC_TIME) > 0)
			{
				oReadNM.OMcopyField(oWriteNM, OMUtilityConstants.OM_TM_EXEC_EST);
				oWriteNM.OMaddData(OMUtilityConstants.OM_TM_EXEC_TIME, System.Convert.ToString(dElapsed));
			}

			if (oReadNM.OMgetFieldCount(OMUtilityConstants.OM_TM_NODE_INFO) > 0)
			{
				OMMisc.OMaddNodeInfo(oVerse, sDevice, oWriteNM);
			}

			// Success is marked by an error code field with no data. A failure adds two values
			// under that same field: the numeric code, then its description.
			if (iError == 0)
			{
				oWriteNM.OMaddField(OMUtilityConstants.OM_TM_ERROR_CODE);
			}
			else
			{
				oWriteNM.OMaddData(OMUtilityConstants.OM_TM_ERROR_CODE,
					System.Convert.ToString(iError));

				oWriteNM.OMaddData(OMUtilityConstants.OM_TM_ERROR_CODE,
					OMErrors.OMgetErrorDesc(iError));
			}

			oFinishedMsg.OMappendMsg(oWriteNM.OMwriteMsg());
		}

		protected internal virtual void sendResponse(string sDeviceName, OMMessage oWriteMsg)
		{
			PRO_oVerse.OMgetDeviceInState(sDeviceName, 5, 2, false);
			PRO_oVerse.OMqueueMessage(sDeviceName, oWriteMsg);
		}

		protected internal static void addTextHeader(string sRequest, OMNM oWriteNm,
			OMMessage oWriteMsg, string sLang, string sAdmin)
		{

			StringBuilder sbText = new StringBuilder(
				OMPage.addTextHeader(sRequest, sAdmin));

			oWriteNm.OMaddData(OMUtilityConstants.OM_TM_TEXT_DATA, sbText.ToString());
			oWriteMsg.OMappendMsg(oWriteNm.OMwriteMsg());
		}

		protected internal static void addTextFooter(string sRequest,
			OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{ }

		protected internal virtual void srvcResponse(string sDeviceName,
			string sRequest, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// Without a page encoder, oWriteMsg stays as it was.
			if (PRO_oPageEnc != null)
			{
				PRO_oPageEnc.OMrunHelpLessPage(sDeviceName, sRequest,
					oReadNM, oWriteMsg, sLang);
			}
		}

		/// <summary>
		/// Request counterpart of srvcResponse. With no encoder and a non-English request,
		/// oWriteMsg is empty, so finishResponse skips the walk and sends only the trailer.
		/// </summary>
		protected internal virtual void srvcRequest(string sDeviceName, string sRequest,
			OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			if (PRO_oPageEnc != null)
			{
				PRO_oPageEnc.OMrunPage(sDeviceName, sRequest,
					oReadNM, oWriteMsg, sLang);
			}
		}
	}

	/// <summary>
	/// When called, queues the request built by OMcreateDestroyRequest to that same device.
	/// </summary>
	class start_close_client_callback : OMStdOpenCloseCB
	{
		public start_close_client_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			PRO_oVerse.OMqueueMessage(sDeviceName, OMMisc.OMcreateDestroyRequest());
		}
	}

	/// <summary>
	/// Prints a console report for one device: its name, type, enabled/disabled lines and
	/// open/close state. A device the lookup cannot return is reported and skipped without an
	/// error.
	/// </summary>
	class status_callback : OMStdOpenCloseCB
	{
		public status_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			OMDeviceInfo oDev = null;
			OMStatus oInput = null;
			OMStatus oOutput = null;
			OMStatus oStatus = null;

			string sInStatus = null;
			string sOutStatus = null;
			string sMainStatus = null;

			int iDevType = 0;
			int iIOType = 0;

			if ((oDev = PRO_oVerse.OMgetDeviceInState(sDeviceName,
				8, 6, false)) == null)
			{
				System.Console.Out.WriteLine("cannot find device " + sDeviceName);
				return;
			}

			System.Console.Out.WriteLine(" Device name : " + oDev.OMgetDeviceName());

			// Device types outside the four handled cases print no type or enabled lines.
			iDevType = oDev.OMgetType();

			switch (iDevType)
			{
				case OMUtilityConstants.OM_DEV_TIMER_TYPE:
					System.Console.Out.WriteLine("        Type : timer");

					// A missing status object is reported as disabled, the same as a disabled one.
					oStatus = oDev.OMgetStatus();
					if (oStatus != null)
					{
						if (oStatus.OMisEnabled()) { sMainStatus = "enabled"; }
						else
							sMainStatus = "disabled";
					}
					else
						sMainStatus = "disabled";

					System.Console.Out.WriteLine("       State : " + sMainStatus);
					break;

				case OMUtilityConstants.OM_DEV_QUEUE_TYPE:
					System.Console.Out.WriteLine("        Type : queue");

					oStatus = oDev.OMgetStatus();
					if (oStatus != null)
					{
						if (oStatus.OMisEnabled()) { sMainStatus = "enabled"; }
						else
							sMainStatus = "disabled";
					}
					else
						sMainStatus = "disabled";

					System.Console.Out.WriteLine("       State : " + sMainStatus);
					break;

				case OMUtilityConstants.OM_DEV_CNXNR_TYPE:
					System.Console.Out.WriteLine("        Type : connector");

					oStatus = oDev.OMgetStatus();
					if (oStatus != null)
					{
						if (oStatus.OMisEnabled()) { sMainStatus = "enabled"; }
						else
							sMainStatus = "disabled";
					}
					else
						sMainStatus = "disabled";

					System.Console.Out.WriteLine("       State : " + sMainStatus);
					break;

				case OMUtilityConstants.OM_DEV_IO_TYPE:
					// Write leaves the line open so the IO subtype completes it, giving for
					// example "Type : io (client)".
					System.Console.Out.Write("        Type : io");

					iIOType = ((OMIODeviceInfo)oDev).OMgetIOType();

					oInput = ((OMIODeviceInfo)oDev).OMgetInputStatus();
					oOutput = ((OMIODeviceInfo)oDev).OMgetOutputStatus();

					switch (iIOType)
					{
						case OMUtilityConstants.OM_DEV_IO_CLIENT_TYPE:
							System.Console.Out.WriteLine(" (client)");
							break;

						case OMUtilityConstants.OM_DEV_IO_SERVER_TYPE:
							System.Console.Out.WriteLine(" (server)");
							break;

						case OMUtilityConstants.OM_DEV_IO_IN_FILE_TYPE:
							System.Console.Out.WriteLine(" (input file)");
							break;

						case OMUtilityConstants.OM_DEV_IO_OUT_FILE_TYPE:
							System.Console.Out.WriteLine(" (output file)");
							break;

						default:
							System.Console.Out.WriteLine(" (unknown)");
							break;
					}

					if (oInput != null)
					{
						if (oInput.OMisEnabled()) { sInStatus = "enabled"; }
						else
							sInStatus = "disabled";
					}
					else
						sInStatus = "disabled";

					if (oOutput != null)
					{
						if (oOutput.OMisEnabled()) { sOutStatus = "enabled"; }
						else
							sOutStatus = "disabled";
					}
					else
						sOutStatus = "disabled";

					System.Console.Out.WriteLine(" Input State : " + sInStatus);
					System.Console.Out.WriteLine("Output State : " + sOutStatus);
					break;
			}
			// A state outside these six values prints no state line, and only the trailing blank
			// lines appear.
			switch (oDev.OMgetState())
			{
				case OMUtilityConstants.OM_DEV_UNINIT_STATE:
					System.Console.Out.WriteLine("       State : closed\n");
					break;

				case OMUtilityConstants.OM_DEV_OPENING_STATE:
				case OMUtilityConstants.OM_DEV_OPENING_STATE_NET:
					System.Console.Out.WriteLine("       State : open pending\n");
					break;

				case OMUtilityConstants.OM_DEV_OPEN_STATE:
					System.Console.Out.WriteLine("       State : open\n");
					break;

				case OMUtilityConstants.OM_DEV_CLOSING_STATE:
				case OMUtilityConstants.OM_DEV_CLOSING_STATE_NET:
					System.Console.Out.WriteLine("       State : close pending\n");
					break;
			}
			System.Console.Out.WriteLine("\n");
		}
	}

	class tell_tale_callback : OMStdOpenCloseCB
	{
		public tell_tale_callback()
		{ }

		public override void OMcall(string sDeviceName, object oContext)
		{
			// The "r" format gives an RFC 1123 style string, and the same text goes to both the
			// console and OMlog.
			System.DateTime now = System.DateTime.Now;

			string sMsg = " open/close callback called for device " + sDeviceName +
				" at " + now.ToString("r");

			System.Console.Out.WriteLine(sMsg);

			OMMisc.OMlog(sMsg);
		}
	}
}
