/*
 * Page encoder that gives every page it returns, whether cached or newly created, the channel and
 * stream engine last set on it. Both lookups cast the result to OseStdPage and raise OMErrors code
 * 6 for any other type, so only OseStdPage subclasses can be served. setChannel and setEngine
 * should be called before pages are fetched, because until then pages get null for both.
 */
using System;

using OMNM = com.prideren.zenberix.om.OMNM;
using OMErrors = com.prideren.zenberix.om.OMErrors;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMLexedEnc = com.prideren.zenberix.om.OMLexedEnc;
using ZenberixChannel = com.prideren.zenberix.omnechannel.ZenberixChannel;

namespace com.prideren.zenberix.ose
{
    internal class OseEnc:OMLexedEnc
    {
        protected internal ZenberixChannel PRO_oChannel;
        protected internal ZenberixStreamEngine PRO_oEngine;


		public OseEnc(ZENBERIXVerse oController, System.String sName) : base(oController, sName)
		{
			initOMLexedEnc();
		}

		public virtual void setChannel(ZenberixChannel oChannel)
		{
			PRO_oChannel = oChannel;
		}

		public virtual void setEngine (ZenberixStreamEngine oEngine)
		{
			PRO_oEngine = oEngine;
		}
		
		/// <summary>
		/// A cache miss returns null unchanged. A hit is re-stamped with the current channel and
		/// engine, so pages cached earlier pick up later setChannel or setEngine calls.
		/// </summary>
		protected internal override System.Object getCachedObject(System.String sPage)
		{
			System.Object oObj = base.getCachedObject(sPage);
			
			if(oObj == null)
			{
				return oObj;
			}
			
			OseStdPage oPage;
			try
			{
				oPage = (OseStdPage) oObj;
			}
			catch(System.InvalidCastException)
			{
				throw OMErrors.OMcreate(6, this, "getCachedObj");
			}
			
			oPage.setChannel(PRO_oChannel);
            oPage.setEngine(PRO_oEngine);
			
			return oPage;
		}

        protected internal override System.Object createInstance(System.String sPackage, System.String sPage)
        {
            System.Object oObj = base.createInstance(sPackage, sPage);

            OseStdPage oPage;
			try
			{
				oPage = (OseStdPage) oObj;
			}
			catch(System.InvalidCastException)
			{
				throw OMErrors.OMcreate(6, this, "createInstance");
			}
			
			oPage.setChannel(PRO_oChannel);
            oPage.setEngine(PRO_oEngine);

            return oPage;
        }

        protected internal override void initOMLexedEnc()
        {
            base.initOMLexedEnc();
            PRO_oChannel = null;
            PRO_oEngine = null;
        }
    }
}
