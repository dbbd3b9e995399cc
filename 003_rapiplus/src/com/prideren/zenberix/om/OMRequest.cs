using System;
using System.Text;
using System.Collections;

namespace com.prideren.zenberix.om
{
	
	
	/// <summary> Details on a particular RTX service request.  This includes it's response data.
	/// 
	/// 
	/// The body of a service request must be given as an OMNM object or a string.  
	/// If you give the body in string form then the OMRequest will build an OMNM holding that
	/// string as its command field.
	/// 
	/// If you create this object passing it an OMNM containing that service request then the
	/// OMRequest class will use that OMNM object for all operations
	/// requiring the request body NM.
	/// 
	/// The OMRequest object passes the body OMNM object through to the RTX API server. 
	/// 
	/// </summary>
	/// <seealso cref="OMService">
	/// </seealso>
	/// <seealso cref="OMNM">
	/// </seealso>
	/// <seealso cref="OMResponse">
	/// </seealso>
	/// <seealso cref="OMConst">
	/// </seealso>
	internal class OMRequest:Observable
	{
		
		public const int MAX_RP_COUNT = 1;  // For single response handling.
		/// <summary>
		/// Zero, for both the response count and the timeout, is read throughout as "no limit".
		/// </summary>
		public const int UNBOUNDED = 0;
		public const int NO_RESPONSE_LIMIT = 0;
		
		private const int FLD_COMMAND = 0;
		private const int TAG_USER_CONTROL = 24000;
		private const int TAG_DEMUX_INFO = 32747;
		private const int TAG_SESSION_INFO = 32758;
		private const int TAG_USER_ID = 32760;
		private const int TAG_RETURN_CODE = 32766;
		private const int TAG_SERVICE_NAME = 32767;
		
		
		/// <summary>   The current responses being built based on code 98</summary>
		private IList PRI_oCurRpList;
		
		/// <summary>   All responses received</summary>
		private IList PRI_oFinRpList;
		
		/// <summary>   Client object that is interested in this response. Will be here
        /// whenever the response is being processed as a result
        /// of a FILTER operation.
        /// 
        /// </summary>
        /// <seealso cref="OMService.add">
        /// </seealso>
        private object PRI_oCbObj;
		
		/// <summary>   Flag indicating whether request is complete or not.  </summary>
		private bool PRI_bDone;
		
		/// <summary>   Flagging whether we are matching responses to requests or not *</summary>
		private bool PRI_bMatchRqs;
		
		/// <summary>   Flagging whether we store all the messages returned with a response  *</summary>
		private bool PRI_bStoreMsgs;
		
		/// <summary>   Flag to demultiplex the responses if we are using this as a consumer            *</summary>
		private bool PRI_bDemuxRps;
		
		private string PRI_sRequest;
		private long PRI_lStartTime;   // time request was started.(ms)
		private long PRI_lTimeOut;   // the total amount of time for the request to run before giving up. It includes
		
		// waiting to get out of the queue and getting processed.
		private long PRI_lTotalRpMsgs;
		private long PRI_lTotalRps;
		private string PRI_sMark;   // added tag to header of body NM
		
        /// <summary>   denotes beginning of user specified params *</summary>
		private int PRI_iMark;

        /// <summary>   Number of finalized responses received.    *</summary>
		private int PRI_iRpCount;
		
		/// <summary>   Finish dispatching after we have gotten this many responses.  0 means that dispatching will go until it gets a response code.   Defaults to 1.  </summary>
		private int PRI_iMaxRpCount;
		
		/// <summary>   The request message that we queued up in its OMMessage form.    *</summary>
		private OMMessage PRI_oRqMsg;

        /// <summary>   A place for the holder of the object to put something he might want to use for later identification.  For instance, if a web server were using a request this object can be the servlet request            *</summary>
		private object PRI_oContext;
        
		private int PRI_iRpItemIndex;   // The index of the response into the 'responses under construction' list
		
		/// <summary>   Number of suspensions                                                 *</summary>
		private int PRI_iSuspensions;
		
		/// <summary>   Flag to denote whether the OMRequest is suspended at the moment        *</summary>
		private bool PRI_bSuspended;
		
		/// <summary>   Flag to denote whether or not this OMRequest should auto resume        *</summary>
		private bool PRI_bAutoResume;
		
		/// <summary>   Flag to denote whether or not to pass thru the resume response        *</summary>
		private bool PRI_bAutoResPassThru;
		
		private string PRI_sSuspKey;   // The suspend key for this OMRequest to find it's suspended request.
		private string PRI_sSuspSrvr;  // The suspend server for this OMRequest to find it's suspended request.
		
		
		/// <summary> Create a new OMRequest with default rq handling parameters for a single request
		/// and its responses.
		/// 
		/// This initializes the request with no expectation of matching responses with
		/// requests, storing the response messages, or using the context of the request
		/// in a particular way.  It is allowing for 1 response before terminating the
		/// request.
		/// 
		/// </summary>
		/// <param name="sRequest">The request to send.
		/// 
		/// 
		/// </param>
		public OMRequest(System.String sRequest):this(sRequest, false, true, true, null)
		{

		}
		
		/// <summary> Create a new OMRequest with default rq handling parameters for a single request
		/// and its responses.
		/// 
		/// This initializes the request with no expectation of matching responses with
		/// requests, storing the response messages, or using the context of the request
		/// in a particular way.  It is allowing for 1 response before terminating the
		/// request.
		/// 
		/// </summary>
		/// <param name="sRequest">    The request to send.
		/// 
		/// </param>
		/// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(System.String sRequest, System.Object oContext):this(sRequest, false, true, true, oContext)
		{

		}
		
		/// <summary> Create a new OMRequest with default rq handling parameters for a single request
		/// and its responses but if bMatchRqs is true we need to set the handling of the OMRequest object
		/// so that it will match it's responses to this particular request.  This initializes the request
		/// with one expected response, storing the response messages, and allowing the context of the request
		/// to be what is in the response context.
		/// 
		/// </summary>
		/// <param name="sRequest">    The request to send.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   Whether or not to attempt to match responses up with requests <b>true</b>,
		/// denoting 'yes' or <br/><b>false</b> denoting 'no'.
		/// 
		/// </param>
		public OMRequest(System.String sRequest, bool bMatchRqs):this(sRequest, bMatchRqs, true, true, null)
		{

		}
		
		/// <summary> Create a new OMRequest.  This initializes the request.
		/// 
		/// </summary>
		/// <param name="sRequest">    The request given in String form.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   Whether or not to attempt to match responses up with requests <b>true</b>,
		/// denoting 'yes' or <br/><b>false</b> denoting 'no'.
		/// 
		/// </param>
		/// <param name="bStoreMsgs">  Whether or not to store the response NMs themselves denoting
		/// 'yes' with <b>true</b> or 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="bDemuxRps">   Whether or not the service will be recieving demultiplexed messages
		/// representing individual responses to the request.  'Yes' is denoted with
		/// <b>true</b> and 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(System.String sRequest, bool bMatchRqs, bool bStoreMsgs, bool bDemuxRps, System.Object oContext)
		{
			// A null or empty string fails with error 11 before any state is set.
			if (sRequest == null || sRequest.Length == 0)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			initRequest(sRequest, bMatchRqs, bStoreMsgs, bDemuxRps, null, null, oContext);
		}
		
		
		/// <summary> The same as the OMRequest constructor with default rq handling parameters
		/// for a single request and its responses except that here, the request is an OMNM object.
		/// 
		/// This initializes the request with no expectation of matching responses with
		/// requests, storing the response messages, or using the context of the request
		/// in a particular way.  The request is initialized to only handle a single response and
		/// then be done.
		/// 
		/// </summary>
		/// <param name="oRqNM">       The request NM.

        /// </param>
        public OMRequest(OMNM oRqNM):this(oRqNM, false, true, true, null)
		{

		}
		
		/// <summary> The same as the OMRequest constructor for a single request and its
		/// responses except that here, the request is an OMNM object.
		/// 
		/// This initializes the request with no expectation of matching responses with
		/// requests, storing the response messages, or using the context of the request
		/// in a particular way.  The request is initialized to only handle a single response and
		/// then be done.
		/// 
		/// </summary>
		/// <param name="oRqNM">       The request NM.
		/// 
		/// </param>
		/// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(OMNM oRqNM, System.Object oContext):this(oRqNM, false, true, true, oContext)
		{

		}
		
		/// <summary> The same as the OMRequest constructor for a single request and its
		/// responses except that here, the request is an OMNM object.
		/// 
		/// This initializes the request with no expectation of matching responses with
		/// requests, storing the response messages, or using the context of the request
		/// in a particular way.  The request is initialized to only handle a single response and
		/// then be done.
		/// This will have one expected response, storing the response messages, and allowing the context of the request
		/// to be what is in the response context.
        /// 
        /// </summary>
        /// <param name="oRqNM">       The request NM.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   Whether or not to attempt to match responses up with requests <b>true</b>,
		/// denoting 'yes' or <br/><b>false</b> denoting 'no'.
		/// 
		/// </param>
		public OMRequest(OMNM oRqNM, bool bMatchRqs):this(oRqNM, bMatchRqs, true, true, null)
		{

		}
		
		/// <summary> The same as the OMRequest constructor except that here, the request is an OMMessage
		/// object.
		/// 
		/// </summary>
		/// <param name="oMsg">        The request message.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   Whether or not to attempt to match responses up with requests <b>true</b>,
		/// denoting 'yes' or <br/><b>false</b> denoting 'no'.
		/// 
		/// </param>
		/// <param name="bStoreMsgs">  Whether or not to store the response NMs themselves denoting
		/// 'yes' with <b>true</b> or 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="bDemuxRps">   Whether or not the service will be recieving demultiplexed messages
		/// representing individual responses to the request.  'Yes' is denoted with
		/// <b>true</b> and 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(OMMessage oMsg, bool bMatchRqs, bool bStoreMsgs, bool bDemuxRps, System.Object oContext):this(new OMNM(oMsg), bMatchRqs, bStoreMsgs, bDemuxRps, oContext)
		{
			
		}
		
		
		/// <summary> The same as the OMRequest constructor except that here, the request is an OMNM
		/// object.
		/// 
		/// </summary>
		/// <param name="oRqNM">       The request NM.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   Whether or not to attempt to match responses up with requests <b>true</b>,
		/// denoting 'yes' or <br/><b>false</b> denoting 'no'.
		/// 
		/// </param>
		/// <param name="bStoreMsgs">  Whether or not to store the response NMs themselves denoting
		/// 'yes' with <b>true</b> or 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="bDemuxRps">   Whether or not the service will be recieving demultiplexed messages
		/// representing individual responses to the request.  'Yes' is denoted with
		/// <b>true</b> and 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(OMNM oRqNM, bool bMatchRqs, bool bStoreMsgs, bool bDemuxRps, System.Object oContext)
		{
			if (oRqNM == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			// An NM without a command field fails with error 7. Otherwise value 0 of that field
			// becomes the request string.
			if (oRqNM.OMgetFieldCount(FLD_COMMAND) == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMRequest");
			}
			string sRqStr = oRqNM.OMgetDataString(FLD_COMMAND, 0);
			initRequest(sRqStr, bMatchRqs, bStoreMsgs, bDemuxRps, oRqNM, null, oContext);
		}
		
		
		/// <summary> The same as the OMRequest constructor except that here, the request is an OMNM
		/// object and the attribute, bMatchRqs, must be true.
		/// 
		/// </summary>
		/// <param name="oRqNM">       The request NM. This must have a unique tag set in the rq
		/// header at the user id tag or it cannot be properly
		/// matched up with its response.
		/// 
		/// </param>
		/// <param name="bMatchRqs">   This must be <b>true</b>.  If it is not, you need to use one of the 
		/// other constructors here.  Matching the response with the request
		/// via a unique tag in the rq OMNM is necessary to ensure that 
		/// responses will not be returned to a previously sent request.
		/// <p/>
        /// The OMNM will be given a tag, 32760, and unique value identifying
        /// the request at the time it is sent.  This tag in the request OMNM
        /// is called the 'header tag' itself as it is located in the 98 header.
		/// 
		/// </param>
		/// <param name="bStoreMsgs">  Whether or not to store the response NMs themselves denoting
		/// 'yes' with <b>true</b> or 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="bDemuxRps">   Whether or not the service will be recieving demultiplexed messages
		/// representing individual responses to the request.  'Yes' is denoted with
		/// <b>true</b> and 'no' with <b>false</b>.
		/// 
		/// </param>
		/// <param name="sId">         This is the external unique value being inserted in
		/// in the rq NM at the header tag.  This value must be unique so
		/// that responses will not be improperly matched with this rq.
		/// Null will use a system generated Id.
        /// 
        /// </param>
        /// <param name="oContext">    The OMRequest context that the holder of the object wants to use.
		/// 
		/// </param>
		public OMRequest(OMNM oRqNM, bool bMatchRqs, bool bStoreMsgs, bool bDemuxRps, System.String sId, System.Object oContext)
		{
			if (oRqNM == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			if (oRqNM.OMgetFieldCount(FLD_COMMAND) == 0)
			{
				throw OMErrors.OMcreate(7, this, "OMRequest");
			}
			string sRqStr = oRqNM.OMgetDataString(FLD_COMMAND, 0);
			initRequest(sRqStr, bMatchRqs, bStoreMsgs, bDemuxRps, oRqNM, sId, oContext);
		}
		
		
		/// <summary> Return the original encoded request. </summary>
		public virtual System.String OMgetRequest()
		{
			return PRI_sRequest;
		}
		
		
		/// <summary> Check whether or not this request is complete.  Completion means receiving
		/// a response with a return code. </summary>
		public virtual bool OMisDone()
		{
			return PRI_bDone;
		}
		
		
		/// <summary> Check whether or not this request is suspended.
		/// 
		/// If the request is suspended then it can be resumed by using 
		/// {@link OMService#resume}.  
		/// 
		/// If the request is suspended then {@link #OMgetResumeRq} 
		/// and {@link #OMgetAbortRq} will retrieve requests identifying the suspended 
		/// request so that it can be resumed or aborted.
		/// </summary>
		public virtual bool OMisSuspended()
		{
			return PRI_bSuspended;
		}
		
		
		/// <summary> Set the callback object for this request. </summary>
		public virtual void  OMsetCbObj(System.Object oCb)
		{
			PRI_oCbObj = oCb;
		}
		
		
		/// <summary> Get the callback object for this request. </summary>
		public virtual System.Object OMgetCbObj()
		{
			return PRI_oCbObj;
		}
		
		
		/// <summary> Check whether or not this request has the auto resume flag set. </summary>
		public virtual bool OMisAutoResuming()
		{
			return PRI_bAutoResume;
		}
		
		
		/// <summary> Set whether or not the request should auto resume. </summary>
		public virtual void  OMsetAutoResume(bool bAutoResume)
		{
			PRI_bAutoResume = bAutoResume;
		}
		
		
		/// <summary> Set whether or not the request should pass thru the auto resume process. </summary>
		public virtual void  OMsetAutoResPassThru(bool bPassThru)
		{
			PRI_bAutoResPassThru = bPassThru;
		}
		
		
		/// <summary> Check whether or not the request should pass thru the auto resume process. </summary>
		public virtual bool OMpassThruAutoRes()
		{
			return PRI_bAutoResPassThru;
		}
		
				
		/// <summary> Get the total time for the request in milliseconds.  Zero means no limit.
        /// 
        /// </summary>
		public virtual long OMgetTimeOut()
		{
			return PRI_lTimeOut;
		}
		
		/// <summary> Get the number of responses requested that are being returned. </summary>
		public virtual int OMgetRpCount()
		{
			return PRI_iRpCount;
		}
		
		
		/// <summary> Get the number of seconds it took to get the response. </summary>
		public virtual double OMgetRpTime(int iRpNum)
		{
			int iSz = PRI_oFinRpList.Count;
			// An index at or past the finished count returns -1 rather than throwing. A negative
			// index passes this test and then throws from the list indexer.
			if (iSz < (iRpNum + 1))
			{
				return - 1;
			}
			var oRp = (OMResponse) PRI_oFinRpList[iRpNum];
			long lElapsed = (oRp.PRO_lStartTime - oRp.PRO_lRqStartTime);
			// Milliseconds are converted to seconds; for example, 1500 ms gives 1.5. The value is
			// measured from the request start to the response's first data, or to its return code
			// if no data came.
			return (lElapsed/1000.0);
		}

        /// <summary> Get the total response count. </summary>
		public virtual long OMgetTotalRpCount()
		{
			return PRI_lTotalRps;
		}
		
		/// <summary> Get the total message count. </summary>
		public virtual long OMgetTotalMsgCount()
		{
			return PRI_lTotalRpMsgs;
		}
		
		/// <summary> Get the context for this request. </summary>
		public virtual System.Object OMgetContext()
		{
			return PRI_oContext;
		}
		
		/// <summary> Get the maximum number of responses that are allowed. </summary>
		public virtual int OMgetMaxRpCount()
		{
			return PRI_iMaxRpCount;
		}
		
		
		/// <summary> Get the request in NM form.  
		/// 
		/// This is the same request NM that will be sent to the RTX API server.
		/// </summary>
		public virtual OMNM OMgetRqNM()
		{
			// Each call decodes a new OMNM, so changes to the returned NM do not reach the stored
			// message unless it is passed back through OMsetRqNM.
			return new OMNM(PRI_oRqMsg); // request in NM form
		}
		
		
		/// <summary> Get the request message.  This is the same body NM that will be sent to the RTX API server. </summary>
		public virtual OMMessage OMgetRqMsg()
		{
			return PRI_oRqMsg;
		}
		
		
		/// <summary> This sets the request body NM.  This can be modified to your need
		/// before a OMService.add.  
		/// 
		/// </summary>
		/// <param name="oNm"> The new request NM.
		/// </param>
		public virtual void  OMsetRqNM(OMNM oNm)
		{
			if (oNm == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			if (PRI_bMatchRqs)
			{
				// The mark and demux field are added to the caller's NM before it is written,
				// mirroring initRequest. The command field is not added, so the supplied NM must
				// already carry it.
				oNm.OMaddData(TAG_USER_ID, PRI_sMark);
			}
			if (PRI_bDemuxRps)
			{
				oNm.OMaddField(TAG_DEMUX_INFO);
			}
			PRI_oRqMsg = oNm.OMwriteMsg();
			// setChanged only flags this Observable as changed; no observers are notified from
			// here.
			setChanged();
		}
		
		
		/// <summary> This updates the request body NM.  This can be modified to your need
		/// before a OMService.add.  
		/// 
		/// </summary>
		/// <param name="aoFlds"> Array containing the fields which the current NM should be updated with.
		/// 
		/// </param>
		public virtual void  OMupdateRqNM(OMField[] aoFlds)
		{
			if (aoFlds == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			// The current body is decoded, and the new fields are appended after whatever it
			// already holds, including any mark and demux field, before it is written back.
			OMNM oNm = new OMNM(PRI_oRqMsg);
			for (int i = 0; i < aoFlds.Length; i++)
			{
				oNm.OMaddData(aoFlds[i]);
			}
			PRI_oRqMsg = oNm.OMwriteMsg();
			setChanged();
		}
		
		
		/// <summary> This creates a new OMNM for the request body NM with the fields supplied in the array argument.
		/// This method can be encapsulated in the OMsetRqNM() method for setting 
		/// the fields of the body NM before a OMService.add.  
		/// 
		/// </summary>
		/// <param name="aoFlds">  Array containing the fields for which the NM should be constructed.
		/// 
		/// </param>
		public virtual OMNM OMcreateRqNM(OMField[] aoFlds)
		{
			OMNM oNm = new OMNM();
			if (aoFlds == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			for (int i = 0; i < aoFlds.Length; i++)
			{
				oNm.OMaddData(aoFlds[i]);
			}
			if (PRI_bMatchRqs)
			{
				oNm.OMaddData(TAG_USER_ID, PRI_sMark);
			}
			if (PRI_bDemuxRps)
			{
				oNm.OMaddField(TAG_DEMUX_INFO);
			}
			// The command field is added last, after the caller's fields, mark and demux field.
			// The result is only returned; PRI_oRqMsg stays unchanged until it is passed to
			// OMsetRqNM.
			oNm.OMaddData(FLD_COMMAND, PRI_sRequest);
			return oNm;
		}
		
		/// <summary> This delete the array of fields from the body NM.  
		/// 
		/// </summary>
		/// <param name="aoFlds">  Array containing the fields which should be deleted.
		/// 
		/// </param>
		public virtual void  OMdeleteFromRqNM(OMField[] aoFlds)
		{
			if (aoFlds == null)
			{
				throw OMErrors.OMcreate(11, this, "OMRequest");
			}
			OMNM oNm = new OMNM(PRI_oRqMsg);
			for (int i = 0; i < aoFlds.Length; i++)
			{
				oNm.OMdeleteData(aoFlds[i]);
			}
			PRI_oRqMsg = oNm.OMwriteMsg();
			setChanged();
		}
		
		public static bool OMhasResumeRq(OMNM oNm)
		{
			int fld = TAG_SESSION_INFO;
			int size = oNm.OMgetFieldCount(fld);
			// At least two session-info values, the server and the key, are needed to build a
			// resume or abort request. One value is not enough.
			if (size > 1)
			{
				return true;
			}
			return false;
		}
		
		public static OMNM OMgetAbortRq(OMNM oNm)
		{
			int fld = TAG_SESSION_INFO;
			int size = oNm.OMgetFieldCount(fld);
			OMNM oRet = null;
			if (size > 1)
			{
				// Value 0 is the server, which becomes the command field of the new request. Value
				// 1 is the key. Fewer than two values yields null.
				string sSrvr = oNm.OMgetDataString(fld, 0);
				string sKey = oNm.OMgetDataString(fld, 1);
				oRet = new OMNM();
				oRet.OMaddData(FLD_COMMAND, sSrvr);
				oRet.OMaddData(TAG_SESSION_INFO, sKey);
				oRet.OMaddData(TAG_USER_CONTROL, "abort");
			}
			return oRet;
		}
		
		
		/// <summary> Create a  resume RS_SERVICE_SESSION service request.  </summary>
		public OMNM OMgetResumeRq()
		{
			if (PRI_sSuspSrvr == null || PRI_sSuspKey == null)
			{
				return null;
			}
			OMNM oNm = new OMNM();
			oNm.OMaddData(FLD_COMMAND, PRI_sSuspSrvr);
			oNm.OMaddData(TAG_SESSION_INFO, PRI_sSuspKey);
			return oNm;
		}
		
		
		/// <summary> Create an abort RS_SERVICE_SESSION service request.
		/// This will ask the OM API server to abort all downstream submissions
		/// that it has made for this RTX API request.  Use this if you want to stop a downstream request.  </summary>
		public OMNM OMgetAbortRq()
		{
			if (PRI_sSuspSrvr == null || PRI_sSuspKey == null)
			{
				return null;
			}
			OMNM oNm = new OMNM();
			oNm.OMaddData(FLD_COMMAND, PRI_sSuspSrvr);
			oNm.OMaddData(TAG_SESSION_INFO, PRI_sSuspKey);
			oNm.OMaddData(TAG_USER_CONTROL, "abort");
			return oNm;
		}
		
		
		/// <summary> Set the maximum number of responses. 
		/// 
		/// </summary>
		/// <param name="iMaxRpCount">The max number. Zero indicates that all 'avaliable' responses should be 
        /// returned.
		/// </param>
		public virtual void  OMsetMaxRpCount(int iMaxRpCount)
		{
			// Zero is allowed and means no limit on responses, matching UNBOUNDED.
			if (iMaxRpCount < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMsetMaxRpCount");
			}
			PRI_iMaxRpCount = iMaxRpCount;
		}
		
		
		/// <summary> Set the timeout length for the request in milliseconds.  This will stop the
        /// request if it has not been completed in this amount of time.
        /// </summary>
		public virtual void  OMsetTimeOut(long lTimeOut)
		{
			// Zero is allowed and means no time limit, matching NO_RESPONSE_LIMIT.
			if (lTimeOut < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMsetTimeOut");
			}
			PRI_lTimeOut = lTimeOut;
		}
		
		
		/// <summary> Start the request timeout clock until the first response is received </summary>
		public virtual void  OMstartClock()
		{
			// DateTime ticks are 100 ns units counted from year 1, and 621355968000000000 is the
			// tick count at 1970-01-01. Subtracting it and dividing by 10000 gives milliseconds
			// since that epoch. Because DateTime.Now is local time, the value carries the local
			// zone offset, so only differences between two such stamps are meaningful. This class
			// only ever subtracts them.
			PRI_lStartTime = (DateTime.Now.Ticks - 621355968000000000) / ((long) 10000);
		}
		
		
		/// <summary> Get the request id in String form. </summary>
		public System.String OMgetId()
		{
			return PRI_sMark;
		}
		
		
		/// <summary> Get the suspend key in String form. </summary>
		public System.String OMgetSuspKey()
		{
			return PRI_sSuspKey;
		}
		
		
		/// <summary> Check whether or not this request matches requests to responses. </summary>
		public bool OMmatchingRqs()
		{
			return PRI_bMatchRqs;
		}
		
		
		/// <summary> Check whether or not this request is to store all the response messages. </summary>
		public bool OMstoringRpMsgs()
		{
			return PRI_bStoreMsgs;
		}
		
		
		/// <summary> Check whether or not this request will be demultiplexed. </summary>
		public bool OMDemuxingRps()
		{
			return PRI_bDemuxRps;
		}
		
		
		/// <summary> Consume a response NM.  The request is completed in either a
        /// success or failure, it is suspended so that it can be resumed, 
        /// or more responses are waiting.
		/// 
		/// </summary>
		/// <param name="oRpNM">The incoming response NM.
		/// </param>
		public bool OMconsume(OMNM oRpNM)
		{
			bool bRet;
			lock (this)
			{
				if (oRpNM == null)
				{
					throw OMErrors.OMcreate(11, this, "OMconsume");
				}
				// A response without a service name is dropped, and false tells the caller it was
				// not consumed. Every other path returns true.
				string sServerName = oRpNM.OMgetDataString(TAG_SERVICE_NAME, 0);
				if (sServerName == null)
				{
					/* skip bad responses */
					return false;
				}
				// When matching, a response lacking the mark at PRI_iMark, or carrying a different
				// value there, is ignored and reported as not consumed (false).
				if (PRI_bMatchRqs)
				{
					string sMyTag = oRpNM.OMgetDataString(TAG_USER_ID, PRI_iMark);
					if ((sMyTag == null) || sMyTag.CompareTo(PRI_sMark) != 0)
					{
						/* skip bad responses */
						return false;
					}
				}
				string sNum, sId;
				// Demux info counts only when it has at least two values (number and id). With
				// fewer, every message maps to the single response keyed by two empty strings.
				if (oRpNM.OMgetFieldCount(TAG_DEMUX_INFO) >= 2)
				{
					sNum = oRpNM.OMgetDataString(TAG_DEMUX_INFO, 0);
					sId = oRpNM.OMgetDataString(TAG_DEMUX_INFO, 1);
					if (sNum == null)
					{
						/* skip bad responses */
						return false;
					}
					if (sId == null)
					{
						sId = "";
					}
				}
				else
				{
					sNum = "";
					sId = "";
				}
				// findResponse sets PRI_iRpItemIndex to the slot of the returned response. The
				// RemoveAt below depends on nothing changing PRI_oCurRpList in between, which
				// holding the lock ensures. Note that the demux number is passed as the server
				// name and the demux id as the response number.
				OMResponse oRp = findResponse(sNum, sId);
				int iCount = oRpNM.OMgetFieldCount(TAG_RETURN_CODE);
                // Any response that gets this far clears the suspended flag. Only a session-info
                // response without a return code sets it again below.
                PRI_bSuspended = false;
                if (iCount > 0)
				{
					// This is a response with a return code
					var sCode = oRpNM.OMgetDataString(TAG_RETURN_CODE, 0);
					// With two return code values, the first is parsed as the numeric code and the
					// second is the text. Convert.ToInt32 throws FormatException or
					// OverflowException if the first value is not a valid int, and the lock is
					// released as the exception leaves. With a single value the code is forced to
					// 0 and the text comes from OMErrors.
					if (iCount > 1)
					{
						oRp.PRO_iCode = System.Convert.ToInt32(sCode);
						oRp.PRO_sCode = oRpNM.OMgetDataString(TAG_RETURN_CODE, 1);
					}
					else
					{
						oRp.PRO_iCode = 0;
						oRp.PRO_sCode = OMErrors.OMgetErrorDesc(0);
					}
					oRp.PRO_lEndTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
					// When a return code arrives before any data message, the response has no
					// start time yet, so start and end are made equal and its elapsed time reads
					// zero.
					if (oRp.PRO_lStartTime == 0)
						oRp.PRO_lStartTime = oRp.PRO_lEndTime;
					if (PRI_bStoreMsgs)
						oRp.PRO_oRpCodeMsg = oRpNM.OMcopy();
					// Any return code marks the request done. PRI_iMaxRpCount is not consulted
					// here, so stopping after that many responses is left to the caller.
					PRI_bDone = true;
					PRI_iRpCount++;
					PRI_lTotalRps++;
					PRI_oFinRpList.Add(oRp);
					// The finished response moves from the in-progress list to the finished list.
					// A later message with the same demux key will start a fresh response.
					PRI_oCurRpList.RemoveAt(PRI_iRpItemIndex);
					setChanged();
				}
				else
				{
					// Check for suspend
					int fld = TAG_SESSION_INFO;
					int iSessParmCount = oRpNM.OMgetFieldCount(fld);
					// A session-info field without a return code means the request was suspended.
					// The method returns early, so this message is neither counted in
					// PRI_lTotalRpMsgs nor stored.
					if (iSessParmCount > 0)
					{
						// This is a suspend response
						PRI_sSuspKey = null;
						PRI_sSuspSrvr = null;
						PRI_bSuspended = true;
						PRI_iSuspensions++;
						if (iSessParmCount > 0)
						{
							PRI_sSuspSrvr = oRpNM.OMgetDataString(fld, 0);
						}
						if (iSessParmCount > 1)
						{
							PRI_sSuspKey = oRpNM.OMgetDataString(fld, 1);
						}
						bRet = true;
						return bRet;
					}
					else
					{
						PRI_bDone = false;
						// The first data message of a response fixes its start time. Later
						// messages leave it alone, so OMgetRpTime measures time to first data.
						if (oRp.PRO_lStartTime == 0)
							oRp.PRO_lStartTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
						// OMcopy is stored instead of the incoming NM, so later changes to that NM
						// by the caller do not alter the stored messages.
						if (PRI_bStoreMsgs)
							oRp.PRO_oRpMsgs.Add(oRpNM.OMcopy());
						PRI_lTotalRpMsgs++;
					}
				}
				bRet = true;
			}
			return bRet;
		}
		
		
		/// <summary> Get an OM API client response. </summary>
		public OMResponse OMgetRp(int iRpIndex)
		{
			if (iRpIndex < 0)
			{
				throw OMErrors.OMcreate(6, this, "OMgetRp");
			}
			OMResponse oRp;
			lock (this)
			{
				// An index at or past the finished count throws from ArrayList's indexer. Negative
				// values are rejected above.
				oRp = (OMResponse) PRI_oFinRpList[iRpIndex];
			}
			return oRp;
		}
		
		/// <summary> Returns a String representation of the OMRequest. </summary>
		public override System.String ToString()
		{
			var oBuf = new StringBuilder();
			oBuf.Append("<OMRequest '");
			oBuf.Append(PRI_sRequest);
			// The output has the form "<OMRequest 'cmd'3,10 (hash)>", where 3 is total responses
			// and 10 is total data messages.
			oBuf.Append("'" + PRI_lTotalRps.ToString() + "," + PRI_lTotalRpMsgs.ToString());
			oBuf.Append(" (" + GetHashCode().ToString() + ")>");
			return oBuf.ToString();
		}
		
		/// <summary> Prints out the contents of the OMRequest.  </summary>
		public virtual void  OMdump(bool bDumpMsgs)
		{
			var oBuf = new StringBuilder();
			OMdump(bDumpMsgs, oBuf);
			System.Console.Out.WriteLine(oBuf.ToString());
		}
		
		public void  OMdump(bool bDumpMsgs, StringBuilder oBuf)
		{
			lock (this)
			{
				oBuf.Append("<OMRequest> (" + GetHashCode().ToString() + ")\n");
				oBuf.Append("                Request : " + PRI_sRequest + "\n");
				oBuf.Append("              Responses : " + PRI_iRpCount.ToString() + "\n");
				oBuf.Append("        Total Responses : " + PRI_lTotalRps.ToString() + "\n");
				oBuf.Append("Total Response Messages : " + PRI_lTotalRpMsgs.ToString() + "\n");
				if (PRI_iMaxRpCount == 0)
				{
					oBuf.Append("          Max responses : unlimited\n");
				}
				else
				{
					oBuf.Append("          Max responses : " + PRI_iMaxRpCount.ToString() + "\n");
				}
				if (PRI_lTimeOut == 0)
				{
					oBuf.Append("                Timeout : unlimited\n");
				}
				else
				{
					// The timeout is stored in milliseconds; for example, 2500 prints as 2.5
					// seconds.
					oBuf.Append("                Timeout : " + (PRI_lTimeOut / 1000.0f).ToString() + " seconds\n");
				}
				oBuf.Append("        Store responses : " + PRI_bStoreMsgs.ToString() + "\n");
				oBuf.Append("        Match responses : " + PRI_bMatchRqs.ToString() + "\n");
				oBuf.Append("  Demultiplex responses : " + PRI_bDemuxRps.ToString() + "\n");
				oBuf.Append("            Auto resume : " + PRI_bAutoResume.ToString() + "\n");
				oBuf.Append("  Auto resume pass thru : " + PRI_bAutoResPassThru.ToString() + "\n");
				oBuf.Append("              Suspended : " + PRI_bSuspended.ToString() + "\n");
				oBuf.Append("            Suspend key : " + PRI_sSuspKey + "\n");
				oBuf.Append("         Suspend server : " + PRI_sSuspSrvr + "\n");
				oBuf.Append("            Suspensions : " + PRI_iSuspensions.ToString() + "\n");
				oBuf.Append("\n");
				int count = PRI_oFinRpList.Count;
				for (int i = 0; i < count; i++)
				{
					var oRp = (OMResponse) PRI_oFinRpList[i];
					oBuf.Append("      Response code # " + i.ToString() + " : " + oRp.PRO_iCode.ToString() + " (" + oRp.PRO_sCode + ")\n");
					oBuf.Append("     Server unique name : ");
					if (oRp.PRO_sSrvrName != null)
					{
						oBuf.Append(oRp.PRO_sSrvrName);
					}
					oBuf.Append("\n");
					oBuf.Append(" Server response number : ");
					if (oRp.PRO_sSrvrRpNum != null)
					{
						oBuf.Append(oRp.PRO_sSrvrRpNum);
					}
					oBuf.Append("\n");
					// Times are printed in seconds relative to the request's start, with six
					// decimal places.
					System.String sTime = OMMisc.OMfmtDbl(((long) (oRp.PRO_lStartTime - oRp.PRO_lRqStartTime)) / (double) 1000, 6);
					oBuf.Append("    Response start time : " + sTime + " seconds\n");
					sTime = OMMisc.OMfmtDbl(((long) (oRp.PRO_lEndTime - oRp.PRO_lRqStartTime)) / (double) 1000, 6);
					oBuf.Append("      Response end time : " + sTime + " seconds\n");
					if (PRI_bStoreMsgs)
					{
						IList oMsgs = oRp.PRO_oRpMsgs;
						int iMsgCount;
						// Message lists can be absent, so null counts as zero messages.
						if (oMsgs == null)
							iMsgCount = 0;
						else
							iMsgCount = oMsgs.Count;
						oBuf.Append("          Message count : " + iMsgCount.ToString() + "\n\n");
						if (bDumpMsgs && iMsgCount > 0)
						{
							for (int j = 0; j < oMsgs.Count; j++)
							{
								var oNm = (OMNM) oMsgs[j];
								if (oNm != null)
								{
									oNm.OMdump(oBuf);
									oBuf.Append("\n");
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary> Reset the Request so it can be reused. </summary>
		public void  OMreset()
		{
			lock (this)
			{
				setChanged();
				PRI_oCurRpList.Clear();
				PRI_oFinRpList.Clear();
				PRI_bDone = false;
				PRI_lTimeOut = 0;
				PRI_iRpCount = 0;
				// -1 marks that no response slot is current until findResponse runs again.
				PRI_iRpItemIndex = - 1;
				PRI_lStartTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
			}
		}
		
		/// <summary> This either finds or creates a new response based on the server name and server response channel number. </summary>
		protected internal OMResponse findResponse(System.String sSrvrName, System.String sSrvrRpNum)
		{
			OMResponse oRpXT = null;
			bool bNeedAdd = false;
			int iSz = PRI_oCurRpList.Count;
			for (int i = 0; i < iSz; i++)
			{
				oRpXT = (OMResponse) PRI_oCurRpList[i];
				// A stored response with a null PRO_sSrvrName or PRO_sSrvrRpNum would throw here.
				// Responses created below always get non-null strings because OMconsume
				// substitutes "" for missing values.
				if ((oRpXT.PRO_sSrvrName.CompareTo(sSrvrName)) == 0 && (oRpXT.PRO_sSrvrRpNum.CompareTo(sSrvrRpNum)) == 0)
				{
					// bNeedAdd becomes true when a match is found, so the !bNeedAdd test below
					// means "nothing matched". PRI_iRpItemIndex is a side effect that OMconsume
					// relies on for RemoveAt.
					bNeedAdd = true;
					PRI_iRpItemIndex = i;
					break;
				}
			}
			// No existing OMResponse, create one.
			if (!bNeedAdd)
			{
				// The new response takes the request's current start time, so its elapsed times
				// are measured from initRequest, OMstartClock or OMreset, whichever ran last.
				oRpXT = new OMResponse(sSrvrName, sSrvrRpNum, PRI_lStartTime);
				PRI_oCurRpList.Add(oRpXT);
				PRI_iRpItemIndex = PRI_oCurRpList.Count - 1;
			}
			return oRpXT;
		}
		
		
		/// <summary> Initialize a request. </summary>
		protected internal virtual void  initRequest(System.String sRequest, bool bMatchRqs, bool bStoreMsgs, bool bDemuxRps, OMNM oRqNM, System.String sId, System.Object oContext)
		{
			PRI_sRequest = sRequest;
			PRI_bMatchRqs = bMatchRqs;
			PRI_bStoreMsgs = bStoreMsgs;
			PRI_bDemuxRps = bDemuxRps;
			PRI_bDone = false;
			PRI_bAutoResume = true;
			PRI_iRpCount = 0;
			// The defaults are one response, no time limit (0) and auto resume on. Callers change
			// these through OMsetMaxRpCount, OMsetTimeOut and OMsetAutoResume.
			PRI_iMaxRpCount = MAX_RP_COUNT;
			PRI_oContext = oContext;
			PRI_lTimeOut = NO_RESPONSE_LIMIT;
			PRI_lTotalRps = 0;
			PRI_lTotalRpMsgs = 0;
			PRI_iRpItemIndex = - 1;
			PRI_oCurRpList = new ArrayList();
			PRI_oFinRpList = new ArrayList();
			OMNM oNm;
			if (oRqNM == null)
			{
				oNm = new OMNM();
				oNm.OMaddData(FLD_COMMAND, sRequest);
			}
			else
			{
				// The caller's NM itself receives the mark and demux field; it is not copied
				// first.
				oNm = oRqNM;
			}
			if (bMatchRqs)
			{
				// The count of user id values already in the NM is taken before the mark is
				// appended, so it is the index the mark will occupy. For example, with two
				// existing values the mark lands at index 2. OMconsume reads the response's user
				// id at this same index, so the response must echo the values in order.
				PRI_iMark = oNm.OMgetFieldCount(TAG_USER_ID);
				if (sId == null)
				{
					// With no sId the mark is the decimal text of this object's hash code. It is
					// fixed here and reused by OMsetRqNM and OMcreateRqNM, so rebuilding the body
					// keeps the same mark.
					PRI_sMark = Convert.ToString(GetHashCode());
				}
				else
				{
					PRI_sMark = sId; // used for multiple requests of the same name
				}
				oNm.OMaddData(TAG_USER_ID, PRI_sMark);
			}
			else
			{
				PRI_sMark = null;
				PRI_iMark = 0;
			}
			if (bDemuxRps)
			{
				oNm.OMaddField(TAG_DEMUX_INFO);
			}
			// The body is kept only in its written OMMessage form. Every later edit decodes it,
			// changes it and writes it back.
			PRI_oRqMsg = oNm.OMwriteMsg();
			// The start time is taken after the body is built. Responses created before any
			// OMstartClock or OMreset are measured from this point.
			PRI_lStartTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
			setChanged();
		}
	}
}
