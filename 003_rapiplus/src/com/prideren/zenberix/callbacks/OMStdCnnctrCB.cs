/*
 * Holds what a connector callback carries: an encoder object and two names. The encoder name is
 * registered with the shared controller when it is set and released when it is unset. The
 * constructor tags the instance with type 1, and OMcall does nothing until a subclass overrides
 * it. OMsetStreamEnc and OMunsetStreamEnc call through PRO_oVerse, so OMsetController must run
 * first.
 */
using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdCnnctrCB class contains the OMStdCnnctrCB
	/// script, which is the base class for all standard
	/// connector callbacks.
	/// </summary>
	internal class OMStdCnnctrCB : OMStdCB , OMConnectorCallback
	{
		protected internal OMEnc PRO_oCallbackEnc;
		
		protected internal String PRO_sStreamCB;
		
		protected internal String PRO_sStreamEnc;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdCnnctrCB()
		{
			OMsetType(1);
		}

		public virtual void OMsetCallbackEnc(OMEnc oEnc)
		{
			if (oEnc == null)
			{
				throw OMErrors.OMcreate(11, this,
				"OMsetCallbackEnc");
			}
			PRO_oCallbackEnc = oEnc;
		}

		public virtual OMEnc OMgetCallbackEnc()
		{
			return PRO_oCallbackEnc;
		}

		public virtual void OMsetStreamCB(String sStreamCB)
		{
			if (sStreamCB == null)
			{
				throw OMErrors.OMcreate(6, this,
				"OMsetStreamCB");
			}
			PRO_sStreamCB = sStreamCB;
		}

		public virtual String OMgetStreamCB()
		{
			return PRO_sStreamCB;
		}

		public virtual void OMsetStreamEnc(String sStreamEnc)
		{
			if (sStreamEnc == null)
			{
				throw OMErrors.OMcreate(6, this,
				"OMsetStreamEnc");
			}
			// Takes a reference through the controller before the name is stored, so a throw from
			// that call leaves the old name in place.
			PRO_oVerse.OMgetPageEncRef(sStreamEnc);
			PRO_sStreamEnc = sStreamEnc;
		}

		public virtual void OMunsetStreamEnc()
		{
			// Hands back the reference taken in OMsetStreamEnc, then leaves the name empty rather
			// than null.
			PRO_oVerse.OMputEncRef(PRO_sStreamEnc);
			PRO_sStreamEnc = "";
		}

		public virtual String OMgetStreamEnc()
		{
			return PRO_sStreamEnc;
		}

		public virtual void OMcall(String sDeviceName, OMServerStream oServer, Object oContext)
		{
		}
	}
}
