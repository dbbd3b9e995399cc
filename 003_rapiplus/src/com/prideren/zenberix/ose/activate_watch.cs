using System;
using System.Collections;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose
{
	/// <summary>
	/// Page that activates one watch, chosen by its zero-based position in the engine's watch list.
	/// </summary>
	internal class activate_watch : ZenberixStreamEnginePage
	{

/*! \brief Constructor.
 *
 * Initializes the object.
 */
		public activate_watch()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data +" + " \n");
		}

/*! \brief Route the page request internally.
 *
 * This method is called by ZenberixVerse when a user is requesting an OMNEpage to be executed
 *
 * @param oVerse the verse with which the page is associated.
 * @param sDeviceName the name of the device that sent the request. With "serial" being a valid name.
 * @param oReadNM the request that needs to be run
 * @param oWriteMsg response message that may contain notification of exceptions thrown,etc
 * @param sLang the language in which the message is being written
 * @throws com.prideren.zenberix.om.OMException.
 */
		override public void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			//engine
			ZenberixStreamEngine oEngine = getEngine(oVerse, oReadNM);

			//parameters
			int iWatch = OMPage.getParamInt(oReadNM, ZENBERIXMsgTags.INDEX_FIELD);

			IList lWatches = oEngine.getWatchList();
			// With three watches, only 0 to 2 are accepted; 3 or -1 fail as a wrong parameter
			// type. An already active watch is not skipped here.
			if (iWatch < 0 || iWatch >= lWatches.Count) {
				throw OMErrors.OMcreate(OMErrors.OME_WRONG_PARAMETER_TYPE, this, "activate_watch");
			}

			oEngine.activateWatch((WatchInfo)lWatches[iWatch]);
		}

	}

}
