using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.omnechannel
{
	/// <summary>
	/// Page that sets a channel's input clone to the named device; unset_input_clone clears it.
	/// </summary>
	internal class set_input_clone : ZenberixChannelPage
	{

/*! \brief Constructor.
 *
 * Initializes the object.
 */
		public set_input_clone()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_DEVICE_NAME 1 data\n");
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
			//parameters
			string sChannelName = OMPage.getParam(oReadNM, ZENBERIXMsgTags.OMNECHANNEL_NAME);
			// The device name is not checked here; setInputClone receives it as sent.
			string sDevice = OMPage.getParam(oReadNM, ZENBERIXMsgTags.DEVICE_NAME);

			// The lookup key is the channel name plus ":ZenberixChannel".
			object o = oVerse.OMfetchObject(sChannelName + ":ZenberixChannel");
			if (o == null) {
				throw OMErrors.OMcreate(OMErrors.OME_INVALID_PARAMETER, this, "set_input_clone");
			}
			ZenberixChannel ocZenberixChannel;
			try {
				ocZenberixChannel = (ZenberixChannel)o;
			} catch (System.InvalidCastException) {
				throw OMErrors.OMcreate(OMErrors.OME_WRONG_PARAMETER_TYPE, this, "set_input_clone");
			}
			ocZenberixChannel.setInputClone(sDevice);
		}
	}
}
