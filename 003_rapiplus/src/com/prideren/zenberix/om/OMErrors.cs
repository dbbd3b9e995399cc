using System;
using System.Collections;

namespace com.prideren.zenberix.om
{
	/// <summary> OMErrors - the numbered error factory and the error codes of the runtime.</summary>
	public class OMErrors
	{
		/* the codes */
		public const int OM_NETREFUSED = 1;
		public const int ERROR_NO_MORE_ELEMENTS = 2;
		public const int OM_MESSAGE_TOO_LARGE = 3;
		public const int PRO_NOT_SUPPORTED_ID = 5;
		public const int OM_BADARGS = 6;
		public const int OM_NOEXIST = 7;
		public const int OM_EXISTS = 8;
		public const int OM_LOCKERROR = 9;
		public const int OM_STATEINVALID = 10;
		public const int OM_NULLARGS = 11;
		public const int OM_STREAM_DISABLED = 12;
		public const int OM_MISSING_DEVICE_PAGES_ERR = 17;
		public const int OM_ERR_FIELD_NOT_PRESENT = 23;
		public const int OM_INVALID_ENVIRONMENT = 24;
		public const int OM_IO_ERROR = 1001;
		public const int OM_HSHAKECORRUPT = 1002;
		public const int OM_SECURITY = 1003;
		public const int PRO_CANT_OPEN_DEVICE_ID = 1004;
		public const int OM_PARSE_ERROR = 1005;
		public const int OM_CLOSEFAIL = 1006;
		public const int OM_TYPE_UNEXPECTED = 1009;
		public const int CRITICAL_FAILURE = 1010;
		public const int OM_FAILED = 1011;

		/* the other names callers use for them */
		public const int BAD_PARAM_ERROR = OM_BADARGS;
		public const int BADARGS = OM_NULLARGS;
		public const int DEVICE_NOT_FOUND_ERROR = OM_NOEXIST;
		public const int DUPLICATE = OM_EXISTS;
		public const int eInvalidParameter = OM_BADARGS;
		public const int ERROR_BAD_STATE = OM_STATEINVALID;
		public const int ERROR_INVALID_ARGUMENTS = OM_NULLARGS;
		public const int eWrongNM = OM_BADARGS;
		public const int GENERAL_ERROR = OM_FAILED;
		public const int INVALID_DATA = OM_BADARGS;
		public const int NOEXIST = OM_NOEXIST;
		public const int OM_AUTH_FAILED = OM_HSHAKECORRUPT;
		public const int OM_BAD_ARG = OM_BADARGS;
		public const int OM_BAD_FIELD_ID = OM_BADARGS;
		public const int OM_BAD_PARM_ERR = OM_NOEXIST;
		public const int OM_BADARG = OM_BADARGS;
		public const int OM_ERR_DEV_INFO = OM_NOEXIST;
		public const int OM_ERR_DEV_TYPE = OM_BADARGS;
		public const int OM_ERR_INTERNAL = OM_NULLARGS;
		public const int OM_ERR_INVALID_ARG = OM_BADARGS;
		public const int OM_ERR_INVALID_STATE = OM_NULLARGS;
		public const int OM_ERR_INVALPAR = OM_BADARGS;
		public const int OM_ERR_KEY_EXISTS = OM_EXISTS;
		public const int OM_ERR_KEY_NOT_FOUND = OM_NOEXIST;
		public const int OM_ERR_NOT_FOUND = OM_NOEXIST;
		public const int OM_ERROR_ILLEGAL = OM_BADARGS;
		public const int OM_ERROR_RQIDUNKNOWN = OM_NOEXIST;
		public const int OM_ERROR_UNINITIALIZED = OM_NULLARGS;
		public const int OM_INCORRECT_STREAM_ID = OM_IO_ERROR;
		public const int OM_INDEX_OUT_OF_BOUNDS = OM_NOEXIST;
		public const int OM_INVALID_DATA = OM_NOEXIST;
		public const int OM_INVALID_PARAMETER = OM_BADARGS;
				public const int OM_NULL_DATA_STRUCTURE = OM_NULLARGS;
		public const int OM_NULLVALUE = OM_NULLARGS;
		public const int OM_PROCESSERROR = OM_STATEINVALID;
		public const int OM_WRONGSIZE = OM_PARSE_ERROR;
		public const int OME_INVALID_PARAMETER = OM_BADARGS;
		public const int OME_WRONG_PARAMETER_TYPE = OM_BADARGS;
		public const int PRO_IO_ERROR_ID = OM_IO_ERROR;
		public const int PRO_NULL_POINTER_ID = OM_NULLARGS;
		public const int PRO_UNEXPECTED_ID = OM_TYPE_UNEXPECTED;
		public const int VIR_DEVICE_NOT_FOUND = OM_NOEXIST;
		public const int VIR_ENC_REMOVE_ERROR = OM_LOCKERROR;
		public const int VIR_INVALID_ARGUMENT = OM_BADARGS;
		public const int VIR_QUEUEDEVICE_NOT_FOUND = OM_NOEXIST;

		/// <summary> codes of the channel (omnechannel) pages</summary>
		public class OMibERR_SRC
		{
			public const int OMibERR_UserLimit = 4;
			public const int OMibERR_EmptyZenberixChannelName = OM_NOEXIST;
			public const int OMibERR_UnableToOpenZenberixChannel = PRO_CANT_OPEN_DEVICE_ID;
		}

		private static readonly Hashtable PRI_oDesc = new Hashtable();

		static OMErrors()
		{
			PRI_oDesc[0] = "no error";
			PRI_oDesc[OM_NETREFUSED] = "connection refused or resource unavailable";
			PRI_oDesc[ERROR_NO_MORE_ELEMENTS] = "no more elements";
			PRI_oDesc[OM_MESSAGE_TOO_LARGE] = "message too large";
			PRI_oDesc[4] = "user limit reached";
			PRI_oDesc[PRO_NOT_SUPPORTED_ID] = "operation not supported";
			PRI_oDesc[OM_BADARGS] = "invalid parameter";
			PRI_oDesc[OM_NOEXIST] = "not found or no data";
			PRI_oDesc[OM_EXISTS] = "already exists";
			PRI_oDesc[OM_LOCKERROR] = "busy, in use";
			PRI_oDesc[OM_STATEINVALID] = "invalid state";
			PRI_oDesc[OM_NULLARGS] = "null parameter or not initialized";
			PRI_oDesc[OM_STREAM_DISABLED] = "stream disabled";
			PRI_oDesc[13] = "not licensed";
			PRI_oDesc[14] = "suspended";
			PRI_oDesc[OM_MISSING_DEVICE_PAGES_ERR] = "required data missing";
			PRI_oDesc[OM_ERR_FIELD_NOT_PRESENT] = "field not present";
			PRI_oDesc[OM_INVALID_ENVIRONMENT] = "invalid environment";
			PRI_oDesc[31] = "bad number";
			PRI_oDesc[OM_IO_ERROR] = "i/o error";
			PRI_oDesc[OM_HSHAKECORRUPT] = "handshake or authentication failed";
			PRI_oDesc[OM_SECURITY] = "security violation";
			PRI_oDesc[PRO_CANT_OPEN_DEVICE_ID] = "open failed";
			PRI_oDesc[OM_PARSE_ERROR] = "parse error";
			PRI_oDesc[OM_CLOSEFAIL] = "close failed";
			PRI_oDesc[OM_TYPE_UNEXPECTED] = "unexpected exception";
			PRI_oDesc[CRITICAL_FAILURE] = "critical failure";
			PRI_oDesc[OM_FAILED] = "operation failed";
		}

		public static string OMgetErrorDesc(int iCode)
		{
			string sDesc = (string)PRI_oDesc[iCode];
			return sDesc != null ? sDesc : "error " + iCode;
		}

		public static OMException OMcreate(int iCode, object oSource, string sMethod)
		{
			OMException oEx = new OMException();
			oEx.OMadd(iCode, where(oSource, sMethod));
			return oEx;
		}

		public static OMException OMappend(OMException oEx, int iCode, object oSource, string sMethod)
		{
			if (oEx == null)
			{
				return OMcreate(iCode, oSource, sMethod);
			}
			oEx.OMadd(iCode, where(oSource, sMethod));
			return oEx;
		}

		private static string where(object oSource, string sMethod)
		{
			string sSource = oSource == null ? null : (oSource is string ? (string)oSource : oSource.GetType().FullName);
			return sSource == null ? sMethod : sSource + "." + sMethod;
		}
	}
}
