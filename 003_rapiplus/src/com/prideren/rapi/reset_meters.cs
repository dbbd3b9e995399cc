/*
 * Status page handler that resets the engine's engine meters and callback meters, then answers
 * with the text "Done." in one TEXT field appended to the reply message.
 */
using System;
using System.Text;
using om = com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    internal class reset_meters : BasePage
    {
        public reset_meters() : base()
        {
        }

        protected internal override void runPage(REngine oEngine, om.ZENBERIXVerse oVerse, System.String sDeviceName, om.OMNM oReadNM, om.OMMessage oWriteMsg, System.String sLang)
        {
            om.OMNM oWriteNM = new om.OMNM();
            StringBuilder oStr = new StringBuilder();
            
            // Both resets run before the reply is built, so "Done." is written only after the
            // reset calls return without throwing.
            oEngine.INT_oEngineMeters.reset();
            oEngine.INT_oCallbackMeters.reset();
            oStr.AppendFormat("Done.\n");
            
            oWriteNM.OMaddData(Constants.TEXT, oStr.ToString());
            oWriteMsg.OMappendMsg(oWriteNM.OMwriteMsg());
        }
    }
}
