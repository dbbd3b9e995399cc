/*
 * Abstract base for pages that act on a stream engine; it tags them with a category and resolves
 * the target engine from the request.
 */
using System;

using OMPage = com.prideren.zenberix.om.OMPage;
using OMNM = com.prideren.zenberix.om.OMNM;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMErrors = com.prideren.zenberix.om.OMErrors;

namespace com.prideren.zenberix.ose
{
    internal abstract class ZenberixStreamEnginePage:OMPage
    {
        public ZenberixStreamEnginePage()
        {
            PRO_sCategory = "ZenberixStreamEngine.NET";
        }

        /// <summary>
        /// Looks up the engine named by parameter 23001 under that name plus
        /// ":ZenberixStreamEngine", e.g. "ose:ZenberixStreamEngine". A missing object raises code 7
        /// and an object of another type raises code 6.
        /// </summary>
        protected internal ZenberixStreamEngine getEngine(ZENBERIXVerse oVerse, OMNM oNm)
		{
			string sName = OMPage.getParam(oNm, 23001);
			System.Object oEngine = oVerse.OMfetchObject(sName + ":ZenberixStreamEngine");
			
			if(oEngine == null)
			{
				throw OMErrors.OMcreate(7, this, "getEngine");
			}
			
			try
			{
				return (ZenberixStreamEngine) oEngine;
			}
			catch(System.InvalidCastException)
			{
				throw OMErrors.OMcreate(6, this, "getEngine");
			}
		}

	}
}
