/*
 * Reports the names of the devices on the verse's broadcast list.
 */
using System;
using System.Collections;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class list_broadcast_devices : OMPage
    {
        public list_broadcast_devices()
            : base()
        {
        }
        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg ,string sLang)
        {
            IEnumerator oEnum = null;
            OMDeviceInfo devInfo = null;
            OMNM oNM = new OMNM();


            oEnum = oVerse.OMgetBroadcastDvList().GetEnumerator();

            while (oEnum.MoveNext())
            {
                devInfo = (OMDeviceInfo)oEnum.Current;

                // English callers get each name as a line of generic text. Any other language gets
                // each name as a separate device-name field that a program can read. Either way,
                // all fields go into one OMNM, which is written to the reply once after the loop.
                if (0 == sLang.CompareTo("english"))
                {
                    oNM.OMaddData(OM_FIELD_ID.GENERIC_TEXT, devInfo.OMgetDeviceName() + "\n");
                }
                else
                {
                    oNM.OMaddData(OM_FIELD_ID.DEVICE_NAME, devInfo.OMgetDeviceName());
                }
            }
            oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
        }
    }
}
