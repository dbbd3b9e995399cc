using System;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.omnechannel
{
	/// <summary>
	/// Page that sets a channel's high watermark in messages. GENERIC_PARAMETER holds either a
	/// positive count or the word "unlimited".
	/// </summary>
	internal class set_channel_high_watermark_msgs : ZenberixChannelPage
	{

/*! \brief Constructor.
 *
 * Initializes the object.
 */
		public set_channel_high_watermark_msgs()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 <channel> MNM_GENERIC_PARAMETER 1 <high_watermark_msgs>\n");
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
		override public void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNm, OMMessage oWriteMsg, string sLang)
		{
			//parameters
			string sChannelName = OMPage.getParam(oReadNm, ZENBERIXMsgTags.OMNECHANNEL_NAME);
			string sHiMsgs = OMPage.getParam(oReadNm, ZENBERIXMsgTags.GENERIC_PARAMETER);

			object o = oVerse.OMfetchObject(sChannelName + ":ZenberixChannel");
			if (o == null) {
				throw OMErrors.OMcreate(OMErrors.OME_INVALID_PARAMETER, this, "set_channel_high_watermark_msgs");
			}
			ZenberixChannel ocZenberixChannel;
			try {
				ocZenberixChannel = (ZenberixChannel)o;
			} catch (System.InvalidCastException) {
				throw OMErrors.OMcreate(OMErrors.OME_WRONG_PARAMETER_TYPE, this, "set_channel_high_watermark_msgs");
			}
			// "unlimited" must match exactly, case included, and is passed on as -1.
			if(sHiMsgs.CompareTo("unlimited") == 0){
                ocZenberixChannel.setHiMsgs(-1L);
				return;
			}
			else{
			// The same parameter is read again as a number, so "500" gives 500. Zero and negative
			// values are rejected, so -1 can only arrive through "unlimited".
			long lHiMsgs = OMPage.getParamLong(oReadNm,ZENBERIXMsgTags.GENERIC_PARAMETER);
	        if (lHiMsgs <= 0) {
		        throw OMErrors.OMcreate(OMErrors.OME_WRONG_PARAMETER_TYPE, this, "set_channel_high_watermark_msgs");
	        }
            ocZenberixChannel.setHiMsgs(lHiMsgs);
			}
		}

	}

}
