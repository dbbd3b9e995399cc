using com.prideren.zenberix.om;

namespace com.prideren.zenberix.callbacks
{
	/// <summary>
	/// The OMStdCB class contains the OMStdCB
	/// script, which is the base class for all standard
	/// callbacks.
	/// </summary>
	internal class OMStdCB : OMPrimal
	{
		protected internal ZENBERIXVerse PRO_oVerse;

		protected internal OMPageEnc PRO_oPageEnc;
		
		protected internal int PRO_iType;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OMStdCB()
		{
		}

		/// <summary>
		/// Keeps the type code in PRO_iType; each standard base class sets its own code in its
		/// constructor: 1 connector, 2 timer, 3 stream, 4 NM, 5 open/close.
		/// </summary>
		public virtual void OMsetType(int iType)
		{
			PRO_iType = iType;
		}

		public virtual int OMgetType()
		{
			return PRO_iType;
		}

		public virtual void OMsetPageEnc(OMPageEnc oEnc)
		{
			PRO_oPageEnc = oEnc;
		}

		public virtual OMPageEnc OMgetPageEnc()
		{
			return PRO_oPageEnc;
		}

		public virtual void OMsetController(ZENBERIXVerse oVerse)
		{
			// Null is rejected, so a set call never clears PRO_oVerse. Subclasses use it without a
			// null check, so this must run before them.
			if (oVerse == null)
			{
				throw OMErrors.OMcreate(11, this,
				"OMsetController");
			}
			PRO_oVerse = oVerse;
		}
	}
}
