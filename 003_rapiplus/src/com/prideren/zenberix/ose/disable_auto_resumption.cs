using com.prideren.zenberix.om;

namespace com.prideren.zenberix.ose
{
	/// <summary>
	/// Page that turns off automatic resumption on the selected engine.
	/// </summary>
	internal class disable_auto_resumption : ZenberixStreamEnginePage
	{

/*! \brief Constructor.
 *
 * Initializes the object.
 */
		public disable_auto_resumption()
		{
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

			// No parameter besides the engine is read.
			oEngine.autoResumption(false);
		}

	}

}
