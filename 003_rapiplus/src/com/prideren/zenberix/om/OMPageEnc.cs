using System;

namespace com.prideren.zenberix.om
{
	/// <summary> OMPageEnc: the encyclopaedia of pages; finds a page by its reference and runs it for the verse.</summary>
	internal class OMPageEnc : OMEnc
	{
		protected internal ZENBERIXVerse PRO_oController;

		public OMPageEnc(ZENBERIXVerse oController, string sName) : base(sName, PAGE_TYPE)
		{
			PRO_oController = oController;
		}

		/// <summary> Runs the page registered under sPage.</summary>
		public virtual void OMrunPage(string sDeviceName, string sPage, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMPage oPage;
			try
			{
				oPage = (OMPage)OMgetObject(sPage);
			}
			catch (OMException x)
			{
				OMincFailureMeters("no_known_object");
				throw x;
			}
			catch (InvalidCastException)
			{
				OMincFailureMeters("no_known_object");
				throw OMErrors.OMcreate(6, this, "OMrunPage");
			}
			runPage(oPage, sDeviceName, sPage, oReadNM, oWriteMsg, sLang);
		}

		/// <summary> Runs the page named sPage without it being registered (no help entry), e.g. for a response.</summary>
		public virtual void OMrunHelpLessPage(string sDeviceName, string sPage, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMPage oPage;
			lock (this)
			{
				try
				{
					oPage = (OMPage)getObject(sPage);
				}
				catch (OMException x)
				{
					OMincFailureMeters("no_known_object");
					throw x;
				}
				catch (InvalidCastException)
				{
					OMincFailureMeters("no_known_object");
					throw OMErrors.OMcreate(6, this, "OMrunHelpLessPage");
				}
			}
			runPage(oPage, sDeviceName, sPage, oReadNM, oWriteMsg, sLang);
		}

		/// <summary> The lexical reference entry of sLexRef.</summary>
		public virtual OMLexRefEntry OMgetPageRef(string sLexRef)
		{
			string sPage = getConfiguredPage(sLexRef);
			if (sPage == null)
			{
				throw OMErrors.OMcreate(7, this, "OMgetPageRef");
			}
			OMPage oPage;
			lock (this)
			{
				oPage = (OMPage)getObject(sPage);
			}
			return new OMLexRefEntry(sLexRef, sPage, oPage.OMgetHelp(), 0, isFullyQualifiedPage(sPage));
		}

		protected internal virtual void runPage(OMPage oPage, string sDeviceName, string sPage, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			if (PRO_oController.OMpageLoggingEnabled())
			{
				OMMisc.OMlog("page " + sPage + " requested on " + sDeviceName);
			}
			try
			{
				oPage.OMrunPage(PRO_oController, sDeviceName, oReadNM, oWriteMsg, sLang);
			}
			catch (OMException x)
			{
				OMincFailureMeters(sPage);
				throw x;
			}
			catch (Exception e)
			{
				OMincFailureMeters(sPage);
				throw OMErrors.OMcreate(1009, this, "Exception : " + e);
			}
			OMincSuccessMeters(sPage);
		}
	}
}
