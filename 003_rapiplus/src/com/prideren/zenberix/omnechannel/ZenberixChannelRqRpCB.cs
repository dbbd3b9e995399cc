namespace com.prideren.zenberix.omnechannel
{

	using OMStdNmCB = com.prideren.zenberix.callbacks.OMStdNmCB;
	using OMErrors = com.prideren.zenberix.om.OMErrors;
	using OMException = com.prideren.zenberix.om.OMException;
	using OMMessage = com.prideren.zenberix.om.OMMessage;
	using OMMisc = com.prideren.zenberix.om.OMMisc;
	using OMNM = com.prideren.zenberix.om.OMNM;

	/// <summary>
	/// This class implements Request/Response messaging glue used internally to the
	/// protocol framework implementation.
	/// </summary>
	internal class ZenberixChannelRqRpCB : OMStdNmCB
	{

		/// <summary>
		/// OMNM messages queued for the current request, in send order. This is per-instance state,
		/// so one instance handles one request at a time.
		/// </summary>
		private System.Collections.IList PRI_oMsgList; // cache for response messages
		private ZenberixChannel PRI_oChannel; // our Channel back pointer

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ZenberixChannelRqRpCB()
		{
			PRI_oMsgList = new System.Collections.ArrayList();
			PRI_oChannel = null;
		}

		/// <summary>
		/// Set the channel for which we are implementing our callback logic.
		/// </summary>
		/// <param name="oChannel">  the Channel object </param>
		public virtual void setChannel(ZenberixChannel oChannel)
		{
			PRI_oChannel = oChannel;
		}

		/// <summary>
		/// OMcall method that gets called when we get a new network message. <seealso cref="OMStdNmCB#OMcall"/>
		/// </summary>
		/// <param name="oReadNM">  the network message from the wire </param>
		/// <param name="oContext">  our user defined context </param>
		public override void OMcall(string sDeviceName, OMNM oReadNM, object oContext)
		{
			string sRequest = null; // our current request
			string sResponse = null; // our current response

			// get our full fat request or response out of the network message
			if (oReadNM.OMgetNumberOfFields() == 0)
			{
				// should never happen...
				return; // no dummy requests or responses allowed...
			}

			// handle each situation
			if (oReadNM.OMgetFieldCount(32767) > 0)
			{ // this must be resp (response field)
				sResponse = oReadNM.OMgetDataString(32767, 0);
				// An empty response string falls through and the message is dropped. OMhandleElse
				// is not called for it.
				if (sResponse.Length > 0)
				{
					OMhandleResponse(sDeviceName, sResponse, oReadNM, oContext);
					return;
				}
			}
			else if (oReadNM.OMgetFieldCount(0) > 0)
			{ // we got a request (request field)
				sRequest = oReadNM.OMgetDataString(0, 0);
				// An empty request string is likewise dropped without any handler.
				if (sRequest.Length > 0)
				{
					OMhandleRequest(sDeviceName, sRequest, oReadNM, oContext);
					return;
				}
			}
			else
			{ // we got a msg with no rq or rp -- raw protocol message
				OMhandleElse(sDeviceName, oReadNM, oContext);
			}
		}

		/// <summary>
		/// Method to process an incoming request.
		/// </summary>
		/// <param name="sDeviceName">  our destination device </param>
		/// <param name="sRequest">  a request message </param>
		/// <param name="oReadNM">  the network message containing the request </param>
		/// <param name="oContext">  our user defined context</param>
		public virtual void OMhandleRequest(string sDeviceName, string sRequest, OMNM oReadNM, object oContext)
		{
			string sLang = "no_known_language"; // our language
			int iError = 0; // assume no error
			OMMessage oMsg;

			// Messages left from the previous request are cleared here, including ones never sent
			// because that request was discarded.
			PRI_oMsgList.Clear(); // clear our queue

			// create a new write-only OMMessage for our request
			oMsg = new OMMessage();

			// Try to read the requested output flag. All other cases assume no header/footer.
			if (oReadNM.OMgetFieldCount(32765) > 0)
			{
				sLang = oReadNM.OMgetDataString(32765, 0);
			}

			// Is English the requested locale to process?
			if (sLang.CompareTo("english") == 0)
			{ // this prcessor only outputs English responses
				// The header is queued before the page runs, so it is sent first, even if the
				// request later fails.
				addTextHeader(sRequest, oReadNM, sLang); // add a response header in english
			}

			System.DateTime oStartTime = System.DateTime.Now; // record when page stated execution

			try
			{
				// Only OMException is caught. Any other exception leaves this method before a
				// response is sent.
				srvcRequest(sDeviceName, sRequest, oReadNM, oMsg, sLang);
			}
			catch (OMException oThrow)
			{
				// On failure the message still goes out with whatever the page wrote, and the
				// error code goes into the trailer.
				iError = oThrow.OMgetFirstError();
			}

			// a discarded message gets no response
			if (oMsg.OMgetType() == 19)
			{
				return;
			}

			System.DateTime oEndTime = System.DateTime.Now; // record when page finished execution
			System.TimeSpan oDif = oEndTime.Subtract(oStartTime);
			double fTime = oDif.TotalMilliseconds;

			// handle each response in our message by converting it into
			// a local NM object that we can manipulate
			addResponseMsgs(oMsg);

			// The footer is left out on error, though the header was sent.
			if (sLang.CompareTo("english") == 0 && iError == 0)
			{ // End only makes sense for English output & no error -- output response tail
				addTextFooter(sRequest, oReadNM, sLang); // add a response footer
			}

			// Milliseconds are converted to seconds, so 250 ms becomes 0.25.
			finishResponse(sDeviceName, sRequest, oReadNM, fTime / 1000.0, iError); // add a response trailer

			// send our message back to the client
			sendResponse();
		}

		/// <summary>
		/// Method to process an incoming response.
		/// </summary>
		/// <param name="sDeviceName">  our destination device </param>
		/// <param name="sResponse">  a response message </param>
		/// <param name="oReadNM">  the network message containing the response </param>
		/// <param name="oContext">  our user defined context</param>
		public virtual void OMhandleResponse(string sDeviceName, string sResponse, OMNM oReadNM, object oContext)
		{
			// nothing special to do here right now
		}

		/// <summary>
		/// Method to process an incoming raw protocol message.
		/// </summary>
		/// <param name="sDeviceName">  our destination device </param>
		/// <param name="oReadNM">  the network message containing the request </param>
		/// <param name="oContext">  our user defined context</param>
		public virtual void OMhandleElse(string sDeviceName, OMNM oReadNM, object oContext)
		{
			// nothing special to do here right now
		}

		/// <summary>
		/// Method to add our next response message fields.
		/// </summary>
		/// <param name="sResponse">  our response message string </param>
		/// <param name="oReadNM">  the network message containing the request </param>
		/// <param name="oWriteNM">  the network message we are adding to</param>
		protected internal virtual void finishResponseMsg(string sResponse, OMNM oReadNM, OMNM oWriteNM)
		{
			// Each response message carries the request string in the response field, and echoes
			// the flag, record name and record id when the request has them.
			oWriteNM.OMaddData(32767, sResponse); // add our response message

			if (oReadNM.OMgetFieldCount(32765) > 0)
			{
				string sFlag = oReadNM.OMgetDataString(32765, 0);
				oWriteNM.OMaddData(32765, sFlag);
			}

			// copy over the record name if it exists
			if (oReadNM.OMgetFieldCount(32761) > 0)
			{
				oReadNM.OMcopyField(oWriteNM, 32761);
			}

			// copy over the record id if it exists
			if (oReadNM.OMgetFieldCount(32760) > 0)
			{
				oReadNM.OMcopyField(oWriteNM, 32760);
			}
		}

		/// <summary>
		/// Method to finish our response after writing our OMNM request messages for this
		/// instance, including the execution meters.
		/// </summary>
		/// <param name="sRequest">  our response message string </param>
		/// <param name="oReadNM">  the network message containing the request </param>
		/// <param name="dElapsed">  the time, in seconds, the request took to run </param>
		/// <param name="iError">  the error encountered, if any</param>
		protected internal virtual void finishResponse(string sDevice, string sRequest, OMNM oReadNM, double dElapsed, int iError)
		{
			int i, iCount;
			OMNM oMsg;

			// finish the messages that are already in the list
			for (i = 0, iCount = PRI_oMsgList.Count; i < iCount; i++)
			{
				oMsg = (OMNM) PRI_oMsgList[i];
				// Messages with no fields are sent as they are, without the request fields stamped
				// on.
				if (oMsg.OMgetNumberOfFields() > 0L)
				{
					finishResponseMsg(sRequest, oReadNM, oMsg);
				}
			}

			// the last NM contains all the timing meters
			oMsg = new OMNM();
			// A trailer message is always appended last, so the client gets at least one message
			// carrying the status field.
			finishResponseMsg(sRequest, oReadNM, oMsg);

			// if the client wants execution statistics information, add it in...
			if (oReadNM.OMgetFieldCount(32753) > 0)
			{
				oReadNM.OMcopyField(oMsg, 32752); // copy the flag field over
				oMsg.OMaddData(32753, System.Convert.ToString(dElapsed));
			}

			// if the client wants out node information, add it in...
			if (oReadNM.OMgetFieldCount(32746) > 0)
			{
				// PRI_oChannel must be set before a request asks for node information, or this
				// dereferences null.
				OMMisc.OMaddNodeInfo(PRI_oChannel.getZenberixVerse(), sDevice, oMsg);
			}

			// Success adds field 32766 with no data. An error adds two values to it: the code
			// first, then its description.
			if (iError == 0)
			{ // success...
				oMsg.OMaddField(32766);
			}
			else
			{ // error occured
				oMsg.OMaddData(32766, System.Convert.ToString(iError));
				oMsg.OMaddData(32766, OMErrors.OMgetErrorDesc(iError));
			}

			// add our NM to the message cache now
			PRI_oMsgList.Add(oMsg);
		}

		/// <summary>
		/// Method to actually send the messages to the client.
		/// </summary>
		protected internal virtual void sendResponse()
		{
			int i, iCount;

			// send our messages back to the client
			if (PRI_oChannel != null)
			{
				for (i = 0, iCount = PRI_oMsgList.Count; i < iCount; i++)
				{
					PRI_oChannel.sendMsg((OMNM) PRI_oMsgList[i]);
				}
			}
		}

		/// <summary>
		/// Method to add our English text message header if the client asked for it and to set
		/// the application specific name and version in the header.
		/// </summary>
		/// <param name="sRequest">  the requested service </param>
		/// <param name="oReadNM">  our request message </param>
		/// <param name="sLang">  the locale for our client</param>
		protected internal virtual void addTextHeader(string sRequest, OMNM oReadNM, string sLang)
		{
			OMNM oMsg = new OMNM();
			System.Text.StringBuilder oHeader = new System.Text.StringBuilder();
			System.Globalization.Calendar oCalendar = new System.Globalization.GregorianCalendar();
			System.DateTime date = System.DateTime.Now;
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			int iMinLen;
			int iTmpLen;
			int iCount;
			int i;

			// handle the current time
			if (oCalendar.GetHour(date) < 10)
			{
				buf.Append("0");
			}
			buf.Append(oCalendar.GetHour(date));
			buf.Append(":");
			if (oCalendar.GetMinute(date) < 10)
			{
				buf.Append("0");
			}
			buf.Append(oCalendar.GetMinute(date));
			buf.Append(":");
			if (oCalendar.GetSecond(date) < 10)
			{
				buf.Append("0");
			}
			buf.Append(oCalendar.GetSecond(date));
			string sTime = buf.ToString();

			buf = new System.Text.StringBuilder();
			buf.Append(oCalendar.GetYear(date));
			buf.Append("-");
			if (oCalendar.GetMonth(date) < 10)
			{
				buf.Append("0");
			}
			buf.Append(oCalendar.GetMonth(date));
			buf.Append("-");
			if (oCalendar.GetDayOfMonth(date) < 10)
			{
				buf.Append("0");
			}
			buf.Append(oCalendar.GetDayOfMonth(date));
			string sDate = buf.ToString();

			// PRO_oVerse and the admin name must be non-null, since sName.Length is used below.
			string sName = PRO_oVerse.OMgetAdminName(); // our admin name
			buf = new System.Text.StringBuilder();
			buf.Append("(");
			buf.Append(sName);
			buf.Append("@");
			buf.Append(OMMisc.OMgetEnv("MML_DOMAIN_NAME"));
			buf.Append(")");
			string sMMLName = buf.ToString();

			string sPB = "Powered by ZENBERIX(r)";
			// The box width is the largest of the three line widths below, so every row fits.
			iMinLen = 0;

			// compute our box size
			iTmpLen = 5 + sName.Length + 1 + sMMLName.Length + 1 + 3 + 1; // "---" = 3, surrounding spaces = 2
			if (iMinLen < iTmpLen)
			{
				iMinLen = iTmpLen;
			}
			iTmpLen = sPB.Length + 1; // surrounding spaces = 2
			if (iMinLen < iTmpLen)
			{
				iMinLen = iTmpLen;
			}
			// For example, an 8-character time, a 6-character request and a 10-character date give
			// 1+8+1+6+1+10+1 = 28.
			iTmpLen = 1 + sTime.Length + 1 + sRequest.Length + 1 + sDate.Length + 1; // surrounding spaces = 2
			if (iMinLen < iTmpLen)
			{
				iMinLen = iTmpLen;
			}

			iCount = iMinLen;

			oHeader = new System.Text.StringBuilder();
			oHeader.Append(" ");
			for (i = 0; i < 3; i++)
			{
				oHeader.Append("-");
			}
			oHeader.Append(" ");
			oHeader.Append(sName);
			oHeader.Append(" ");
			oHeader.Append(sMMLName);
			oHeader.Append(" ");
			// Each row is sized so that the text between the bars totals iCount characters. A
			// negative count appends nothing.
			for (i = 0; i < (iCount - 1 - sName.Length - 1 - sMMLName.Length - 3 - 1); i++)
			{
				oHeader.Append("-");
			}
			oHeader.Append(" ");
			oHeader.Append("\n");
			oHeader.Append("|");
			for (i = 0; i < iCount; i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append("|");
			oHeader.Append("\n");
			oHeader.Append("|");
			for (i = 0; i < (iCount - sPB.Length - 1); i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append(sPB);
			oHeader.Append(" ");
			oHeader.Append("|");
			oHeader.Append("\n");
			oHeader.Append("|");
			for (i = 0; i < iCount; i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append("|");
			oHeader.Append("\n");
			oHeader.Append("|");
			oHeader.Append(" ");
			oHeader.Append(sTime);
			for (i = 0; i < (iCount - sTime.Length - 1 - sDate.Length - 1); i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append(sDate);
			oHeader.Append(" ");
			oHeader.Append("|");
			oHeader.Append("\n");
			oHeader.Append("|");

			// This roughly centres the request. With iCount 28 and a 6-character request, it gives
			// (28-6)/2-1 = 10.
			int iSpaces = (iCount - sRequest.Length) / 2 - 1;

			// The request never starts before the end of the time column. Since iCount covers
			// time, request and date, the trailing count below stays positive.
			if (iSpaces < (1 + sTime.Length))
			{
				iSpaces = 1 + sTime.Length;
			}
			for (i = 0; i < iSpaces; i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append(sRequest);
			// This pads the line to iCount. For example, 28-10-6-1 = 11 spaces, plus the final
			// space, gives 10+6+11+1 = 28.
			for (i = 0; i < (iCount - iSpaces - sRequest.Length - 1); i++)
			{
				oHeader.Append(" ");
			}
			oHeader.Append(" ");
			oHeader.Append("|");
			oHeader.Append("\n");
			oHeader.Append(" ");
			for (i = 0; i < iCount; i++)
			{
				oHeader.Append("-");
			}
			oHeader.Append("\n");
			oHeader.Append("\n");
			oMsg.OMaddData(20008, oHeader.ToString()); // text field
			PRI_oMsgList.Add(oMsg); // add our message
		}

		/// <summary>
		/// Method to add our English text message footer if the client asked for it.
		/// </summary>
		/// <param name="sRequest">  the requested service </param>
		/// <param name="oReadNM">  our request message </param>
		/// <param name="sLang">  the locale for our client</param>
		protected internal virtual void addTextFooter(string sRequest, OMNM oReadNM, string sLang)
		{
			OMNM oMsg = new OMNM();

			oMsg.OMaddData(20008, "\nDone.\n"); // text field
			PRI_oMsgList.Add(oMsg); // add our message
		}

		/// <summary>
		/// Method to copy our response messages into our NM messages.
		/// </summary>
		/// <param name="oMsg">  the response message coupling us to the datacast page </param>
		protected internal virtual void addResponseMsgs(OMMessage oMsg)
		{
			// this is where we copy the responses into NM msgs
			OMNM oTmp = null, oNM = null;
			bool bNotDone;

			try
			{
				// An empty page result adds no messages, leaving only the header, footer and
				// trailer.
				if (oMsg.OMgetMsgLen() > 0)
				{ // only copy if response message created...
					oNM = new OMNM(oMsg);
					bNotDone = oNM.OMfirst();
					while (bNotDone)
					{ // copy over each OMNM in our OMMessage
						// The copy from OMcopy is stored, not oNM, which OMnext keeps advancing.
						oTmp = oNM.OMcopy();
						PRI_oMsgList.Add(oTmp);
						bNotDone = oNM.OMnext(); // try to get next if available
					}
				}
			}
			catch (OMException e)
			{
				// Error code 7 ends the loop quietly. Any other code is rethrown to the caller of
				// addResponseMsgs.
				if (e.OMgetLastError() != 7)
				{
					throw e; // anything but end of tokens is an error...
				}
			}
		}

		/// <summary>
		/// Method to fashion our request message we passed in from the client with
		/// our response fields into an implict format to return to the client.
		/// </summary>
		/// <param name="sRequest"> the requested service </param>
		/// <param name="oReadNM"> our request network message </param>
		/// <param name="oWriteMsg"> our response message  </param>
		/// <param name="sLang"> the locale for our client <seealso cref="OMException"/></param>
		protected internal virtual void srvcRequest(string sDeviceName, string sRequest, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			// handle the client request
			if (PRO_oPageEnc != null)
			{
				// With no page encoder, oWriteMsg stays empty and no error is raised.
				PRO_oPageEnc.OMrunPage(sDeviceName, sRequest, oReadNM, oWriteMsg, sLang);
			}
		}
	} // end of class ZenberixChannelRqRpCB
}
