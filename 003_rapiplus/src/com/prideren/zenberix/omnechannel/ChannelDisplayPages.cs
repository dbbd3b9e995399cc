/*
 * Implements command pages, each a ZenberixChannelPage whose OMrunPage reads parameters from the
 * request OMNM and finds a ZenberixChannel in the verse's object store. The store key is the
 * channel name plus ":ZenberixChannel". The page then either switches a channel feature on or off,
 * or writes a report into the reply OMMessage. Every page that takes a required name reports a
 * missing store entry as eInvalidParameter and an entry of another type as eWrongNM. Report pages
 * build text in a StringBuilder, wrap it as MNM_OMNECHANNEL_STRING data in a new OMNM and append
 * its serialized form to the reply, while the message-list pages append stored messages directly.
 * The info and meters pages also accept no name and then report every channel in the store.
 */
using com.prideren.zenberix.om;
using System;
using System.Collections;
using System.Text;

namespace com.prideren.zenberix.omnechannel
{
    /// <summary>
    /// Switches off meter tracing on one named channel and writes nothing to the reply on success.
    /// </summary>
    class disable_tracing_channel_meters : ZenberixChannelPage
    {

        public disable_tracing_channel_meters()
        {
            // The help text lists one required channel-name data item.
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {

            // The lookup below appends the ":ZenberixChannel" suffix, so the caller passes the
            // bare name: for example "feed1" is looked up under the key "feed1:ZenberixChannel".
            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            // No stored object under that key means the name is unknown, and this is reported as
            // an invalid parameter.
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "disable_tracing_channel_meters");
            ZenberixChannel oZenberixChannel;
            // An explicit cast from object throws InvalidCastException when the stored object is
            // not a ZenberixChannel. That case is turned into eWrongNM, so the caller gets a page
            // error rather than a raw runtime exception.
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "disable_tracing_channel_meters");
            }

            // Success is signalled only by returning without an exception.
            oZenberixChannel.disableTracingMeters();
        }

    }

    /// <summary>
    /// Dumps a channel's own text description, either for one named channel or, when no name is
    /// given, for every channel in the store.
    /// </summary>
    class display_channel_info : ZenberixChannelPage
    {
        public display_channel_info()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {

            Object oZenberixChannelAsObj = null;
            // The name is optional here: an empty name switches to the all-channels branch below.
            string sZenberixChannelName = getOptParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);
            if (empty(sZenberixChannelName))
            {
                // Walks the object store entries and picks those whose key ends with the channel
                // suffix, so other kinds of object in the same store are skipped. Each match goes
                // to display, which does its own type check. If no key matches, the reply is left
                // unchanged and the page returns normally.
                IDictionaryEnumerator e = (IDictionaryEnumerator)
                    oVerse.OMgetObjectStore().Values.GetEnumerator();
                while (e.MoveNext())
                {
                    // The key is cast to String, so the store is expected to hold string keys.
                    if (((String)e.Entry.Key).EndsWith(":ZenberixChannel"))
                    {
                        display(oWriteMsg, e.Entry.Value);
                    }
                }
                // Returning here keeps the named lookup below from running in the all-channels
                // case.
                return;
            }

            oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "display_channel_info");

            this.display(oWriteMsg, oZenberixChannelAsObj);
        }


        /// <summary>
        /// Casts one store object, asks it to dump itself into a StringBuilder and appends the text
        /// as one MNM_OMNECHANNEL_STRING item. A second item holding two newlines follows, so
        /// channels stay apart when several are displayed.
        /// </summary>
        private void display(OMMessage oWriteMsg, Object oObj)
        {
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "display_channel_info");
            }

            OMNM oNM = new OMNM();
            StringBuilder sb = new StringBuilder();
            oZenberixChannel.dump(sb);
            oNM.OMaddData(OMInterface.MNM_OMNECHANNEL_STRING, sb.ToString());
            oNM.OMaddData(OMInterface.MNM_OMNECHANNEL_STRING, "\n\n");

            // Each call appends a separately serialized OMNM, so in the all-channels case the
            // reply holds one block per channel, in store enumeration order.
            oWriteMsg.OMappendMsg(oNM.OMwriteMsg());

        }





    }

    /// <summary>
    /// Prints the counters of one channel or of all channels, using either the current meters or
    /// the lifetime meters.
    /// </summary>
    class display_channel_meters : ZenberixChannelPage
    {
        public display_channel_meters()
        {
            // Square brackets mark both parameters as optional.
            OMsetHelp("[MNM_OMNECHANNEL_NAME 1 data] [MNM_GENERIC_PARAMETER 1 <lifetime>]\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {

            Object oZenberixChannelAsObj = null;
            // Stays false when the parameter is absent, which selects the current meters.
            bool lifeTime = false;
            string sZenberixChannelName = getOptParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);
            string param = getOptParam(oReadNM, OMInterface.MNM_GENERIC_PARAMETER);

            // Only the exact text "lifetime" selects the lifetime meters. CompareTo is
            // case-sensitive, so "Lifetime" or any other value falls back to the current meters.
            if (!empty(param) && param.CompareTo("lifetime")==0)
            {
                lifeTime = true;
            }

            // With no channel name, every channel in the store is printed, all with the same meter
            // choice.
            if (empty(sZenberixChannelName))
            {
                IDictionaryEnumerator e = (IDictionaryEnumerator)
                    oVerse.OMgetObjectStore().Values.GetEnumerator();
                while (e.MoveNext())
                {
                    if (((String)e.Entry.Key).EndsWith(":ZenberixChannel"))
                    {
                        display(oWriteMsg, e.Entry.Value,lifeTime);
                    }
                }
                return;
            }

            oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "display_channel_meters");

            this.display(oWriteMsg, oZenberixChannelAsObj, lifeTime);
        }


        /// <summary>
        /// Formats one channel's meters as a fixed-layout table. Each label is padded with leading
        /// spaces so the colons line up. Each value goes through Convert.ToString and then
        /// OMrightAdjust with width 14. Blank lines split the rows into groups.
        /// </summary>
        private void display(OMMessage oWriteMsg, Object oObj, bool bLifeTime)
        {
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "display_channel_info");
            }

            ZenberixChannelMeters meters;

            // bLifeTime picks which meters object feeds the whole table; both branches fill the
            // same layout.
            if (bLifeTime)
            {
                meters = oZenberixChannel.getLifeTimeMeters();
            }
            else
            {
                meters = oZenberixChannel.getMeters();
            }

            OMNM oNM = new OMNM();
            StringBuilder sb = new StringBuilder();

            // Every row passes the same width of 14 to OMrightAdjust, so the values form one
            // aligned column under the aligned labels.
            string sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetLogicalReads()),14);
            sb.Append("          Buffers received : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getMsgsRcvd()), 14);
            sb.Append("         Messages received : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetBytesRecv()),14);
            sb.Append("            Bytes received : "+sTemp+"\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getRqsRcvd()), 14);
            sb.Append("         Requests received : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getImplicitRqsRcvd()), 14);
            sb.Append("Implicit requests received : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getRpsRcvd()), 14);
            sb.Append("        Responses received : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getElseRcvd()),14);
            sb.Append("    Else messages received : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getEmptyRcvd()), 14);
            sb.Append("   Empty messages received : "+sTemp+"\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetLargestLogicalRcvd()), 14);
            sb.Append("   Largest buffer received : " + sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getLargestMsgRcvd()), 14);
            sb.Append("  Largest message received : " + sTemp+"\n");
            sb.Append("\n");

            // The sent half mirrors the received half row for row, so a layout change to one group
            // generally needs the same change in the other.
            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetLogicalWrites()), 14);
            sb.Append("              Buffers sent : " + sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getMsgsSent()), 14);
            sb.Append("             Messages sent : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetBytesSent()),14);
            sb.Append("                Bytes sent : "+sTemp+"\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getRqsSent()), 14);
            sb.Append("             Requests sent : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getImplicitRqsSent()), 14);
            sb.Append("    Implicit Requests sent : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getRpsSent()), 14);
            sb.Append("            Responses sent : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getElseSent()),14);
            sb.Append("        Else messages sent : "+sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getEmptySent()), 14);
            sb.Append("       Empty messages sent : "+sTemp+"\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.OMgetLargestLogicalSent()), 14);
            sb.Append("       Largest buffer sent : " + sTemp+"\n");

            sTemp = OMMisc.OMrightAdjust(Convert.ToString(meters.getLargestMsgSent()), 14);
            sb.Append("      Largest message sent : " + sTemp + "\n");
            sb.Append("\n");

            // The whole table goes out as one MNM_OMNECHANNEL_STRING item with no separate
            // separator item; the table's own final blank line separates channels in the
            // all-channels case.
            oNM.OMaddData(OMInterface.MNM_OMNECHANNEL_STRING, sb.ToString());

            oWriteMsg.OMappendMsg(oNM.OMwriteMsg());

        }


    }

    /// <summary>
    /// Prints per-second rates for one named channel by dividing each counter by the seconds
    /// elapsed since the meters were last reset.
    /// </summary>
    class display_channel_rates : ZenberixChannelPage
    {
        public display_channel_rates()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {
            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "display_channel_rates");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "display_channel_rates");
            }

            // This meters object supplies only the reset time for the header; the counters below
            // are read from PRO_oMeters.
            ZenberixChannelMeters meters = oZenberixChannel.getMeters();


            OMNM oNM = new OMNM();
            StringBuilder sb = new StringBuilder();

            double elapsedTime;

            elapsedTime = oZenberixChannel.PRO_oMeters.OMelapsedSinceReset();
            // A zero elapsed time is replaced with a tiny positive value, so the double divisions
            // below give large finite figures instead of Infinity or NaN. For example, 3 buffers
            // over 0.00000001 seconds comes out near 300000000.
            if (elapsedTime == 0) elapsedTime = 0.00000001;
            
            // The reset instant is formatted twice, once as a time with milliseconds and once in
            // the local-time-zone format. Both are printed with the elapsed seconds rounded to two
            // decimals.
            DateTime oLastResetDateTime = meters.OMgetResetTime();
            string sFmtDate = OMMisc.OMgetFmtTime(oLastResetDateTime, OMMisc.OMgetFmtTime_LocalTimeZone);
            string sFmtTime = OMMisc.OMgetFmtTime(oLastResetDateTime, OMMisc.OMgetFmtTime_display_format_with_milli);
            sb.Append("             Rates start time : " + sFmtTime + " " + sFmtDate + " (" + OMMisc.OMfmtDbl(elapsedTime,2) + " seconds ago)\n\n");

            // Each rate is count / elapsedTime, formatted to two decimals and right-adjusted to
            // width 12. For example, 500 buffers read over 2.5 seconds gives 200.00.
            string sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.OMgetLogicalReads() / elapsedTime, 2), 12);
            sb.Append("             Buffers read/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getMsgsRcvd() / elapsedTime, 2), 12);
            sb.Append("            Messages read/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.OMgetBytesRecv() / elapsedTime, 2), 12);
            sb.Append("               Bytes read/sec : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getRqsRcvd() / elapsedTime, 2), 12);
            sb.Append("            Requests read/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getImplicitRqsRcvd() / elapsedTime, 2), 12);
            sb.Append("   Implicit requests read/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getRpsRcvd() / elapsedTime, 2), 12);
            sb.Append("           Responses read/sec : " + sTemp + "\n");

            // The else-received rate is computed before the blank line is appended, then printed
            // under the label Data messages; the else-sent row below uses the same label.
            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getElseRcvd() / elapsedTime, 2), 12);
            sb.Append("\n");

            sb.Append("       Data messages read/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getEmptyRcvd() / elapsedTime, 2), 12);
            sb.Append("      Empty messages read/sec : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.OMgetLogicalWrites() / elapsedTime, 2), 12);
            sb.Append("          Buffers written/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getMsgsSent() / elapsedTime, 2), 12);
            sb.Append("         Messages written/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.OMgetBytesSent() / elapsedTime, 2), 12);
            sb.Append("            Bytes written/sec : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getRqsSent() / elapsedTime, 2), 12);
            sb.Append("         Requests written/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getImplicitRqsSent() / elapsedTime, 2), 12);
            sb.Append("Implicit requests written/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getRpsSent() / elapsedTime, 2), 12);
            sb.Append("        Responses written/sec : " + sTemp + "\n");
            sb.Append("\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getElseSent() / elapsedTime, 2), 12);
            sb.Append("    Data messages written/sec : " + sTemp + "\n");

            sTemp = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl(oZenberixChannel.PRO_oMeters.getEmptySent() / elapsedTime, 2), 12);
            sb.Append("   Empty messages written/sec : " + sTemp + "\n");

            // All rate rows go out as a single MNM_OMNECHANNEL_STRING item.
            oNM.OMaddData(OMInterface.MNM_OMNECHANNEL_STRING, sb.ToString());

            oWriteMsg.OMappendMsg(oNM.OMwriteMsg());

        }


    }


    /// <summary>
    /// Copies the channel's stored close messages into the reply.
    /// </summary>
    class display_close_messages : ZenberixChannelPage
    {
        public display_close_messages()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {
            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "display_close_messages");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "display_close_messages");
            }

            // Entries are appended one by one in list order, and an empty list appends nothing.
            // Each entry must be an OMMessage: this cast is outside any try block, so an
            // InvalidCastException would propagate out of the page unmapped.
            IList oZenberixMessageList = oZenberixChannel.getCloseMsgList();
            int size = oZenberixMessageList.Count;

            for (int i=0;i<size;i++)
            {
                oWriteMsg.OMappendMsg((OMMessage)oZenberixMessageList[i]);
            }
        }
    }

    /// <summary>
    /// Works like the close-message page, but reads the channel's open message list.
    /// </summary>
    class display_open_messages : ZenberixChannelPage
    {
        public display_open_messages()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {
            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "display_open_messages");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "display_open_messages");
            }

            // Same ordering and cast rules as the close-message page: each entry is appended in
            // list order and must be an OMMessage.
            IList oZenberixMessageList = oZenberixChannel.getOpenMsgList();
            int size = oZenberixMessageList.Count;

            for (int i = 0; i < size; i++)
            {
                oWriteMsg.OMappendMsg((OMMessage)oZenberixMessageList[i]);
            }
        }


    }





    /// <summary>
    /// Turns on broadcast for one named channel and adds no reply content.
    /// </summary>
    class enable_channel_broadcast : ZenberixChannelPage
    {
        public enable_channel_broadcast()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {

            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "enable_channel_broadcast");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_broadcast");
            }

            oZenberixChannel.enableBroadcast();
        }


    }

    /// <summary>
    /// Turns on the channel heartbeat with a period given in seconds.
    /// </summary>
    class enable_channel_heartbeat : ZenberixChannelPage
    {
        public enable_channel_heartbeat()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_TM_EXEC_FREQUENCY 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {

            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);
            // The frequency is read here but parsed only after the channel lookup. An unknown
            // channel is therefore reported as eInvalidParameter even when the frequency text is
            // also bad.
            string sTemp = getParam(oReadNM, OMInterface.MNM_TM_EXEC_FREQUENCY);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "enable_channel_heartbeat");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_heartbeat");
            }

            long lPeriodInMs;
            try
            {
                lPeriodInMs = (long)(Convert.ToDouble(sTemp)*1000);
            }
            catch (FormatException)
            {
                // Unparseable text and out-of-range text are both reported as eWrongNM.
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_heartbeat");
            }
            catch (OverflowException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_heartbeat");
            }


            // The period is passed as computed, including 0 after truncation or a negative value
            // from negative input.
            oZenberixChannel.enableHeartbeat(lPeriodInMs);
        }


    }

    /// <summary>
    /// Turns on throttling for one named channel, with a maximum logical buffer length.
    /// </summary>
    class enable_channel_throttling : ZenberixChannelPage
    {
        public enable_channel_throttling()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_BUFFER_LOGICAL_MAX_LEN 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                      OMNM oReadNM, OMMessage oWriteMsg,
                                      String sLang)
        {

            // The channel name and the length are both read up front, and the channel lookup again
            // comes before the parse.
            string sZenberixConnName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);
            string sTemp = getParam(oReadNM, OMInterface.MNM_BUFFER_LOGICAL_MAX_LEN);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixConnName+":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "enable_channel_throttling");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch(InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_throttling");
            }

            long lLogicalMaxLen;
            try
            {

                // The length must be an integer: Convert.ToInt64 rejects text such as "1.5" with
                // FormatException, which becomes eWrongNM. Only that exception type is translated
                // here.
                lLogicalMaxLen = Convert.ToInt64(sTemp);
            }
            catch (FormatException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_channel_throttling");
            }


            // The parsed value is passed unchanged, so zero or negative lengths reach
            // enableThrottling as given.
            oZenberixChannel.enableThrottling(lLogicalMaxLen);
        }
    }










    /// <summary>
    /// Mirror of disable_tracing_channel_meters: the lookup and error mapping are the same, and
    /// only the final call differs.
    /// </summary>
    class enable_tracing_channel_meters : ZenberixChannelPage
    {

        public enable_tracing_channel_meters()
        {
            OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");
        }


        public override void OMrunPage(ZENBERIXVerse oVerse, String sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {

            string sZenberixChannelName = getParam(oReadNM, OMInterface.MNM_OMNECHANNEL_NAME);

            object oZenberixChannelAsObj = oVerse.OMfetchObject(sZenberixChannelName + ":ZenberixChannel");
            if (oZenberixChannelAsObj == null)
                throw OMErrors.OMcreate(OMErrors.eInvalidParameter, this, "enable_tracing_channel_meters");
            ZenberixChannel oZenberixChannel;
            try
            {
                oZenberixChannel = (ZenberixChannel)oZenberixChannelAsObj;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(OMErrors.eWrongNM, this, "enable_tracing_channel_meters");
            }

            // Like the disable page, success is signalled only by returning without an exception,
            // and nothing is written to the reply.
            oZenberixChannel.enableTracingMeters();
        }

    }
}
