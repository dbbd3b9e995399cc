/*
 * Base page that carries a channel and a stream engine, injected by OseEnc, and by default replies
 * with a text dump of both.
 */
using System;

using ZenberixChannel = com.prideren.zenberix.omnechannel.ZenberixChannel;
using OMNM = com.prideren.zenberix.om.OMNM;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMMessage = com.prideren.zenberix.om.OMMessage;

namespace com.prideren.zenberix.ose
{
    internal class OseStdPage:ZenberixStreamEnginePage
    {
        protected internal ZenberixChannel PRO_oChannel;
        protected internal ZenberixStreamEngine PRO_oEngine;


        public OseStdPage()
        {
            PRO_oChannel = null;
            PRO_oEngine = null;
        }

        public virtual void setChannel(ZenberixChannel oChannel)
        {
            PRO_oChannel = oChannel;
        }

        public virtual void setEngine(ZenberixStreamEngine oEngine)
        {
            PRO_oEngine = oEngine;
        }

		public virtual ZenberixChannel getChannel()
		{
			return PRO_oChannel;
		}

        public virtual ZenberixStreamEngine getEngine()
        {
            return PRO_oEngine;
        }

        /// <summary>
        /// Writes two lines under field 20008, the ToString of the channel and the ToString of the
        /// engine, into a fresh message that is appended to the reply. Both must have been set,
        /// because ToString is called on each without a null check.
        /// </summary>
        public override void OMrunPage(ZENBERIXVerse oVerse,
									System.String sDeviceName,
									OMNM oReadNM,
									OMMessage oWriteMsg,
									System.String sLang)
		{
			OMNM oWriteNM = new OMNM();
			System.Text.StringBuilder sBuff = new System.Text.StringBuilder();
			
			oWriteNM.OMaddData(20008, "     ZenberixChannel : " + getChannel().ToString() + "\n");
			oWriteNM.OMaddData(20008, "ZenberixStreamEngine : " + getEngine().ToString() + "\n");
			oWriteMsg.OMappendMsg(oWriteNM.OMwriteMsg());
		}
	}
}
