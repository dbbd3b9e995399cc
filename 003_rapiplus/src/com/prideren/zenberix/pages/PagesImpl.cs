/*
 * Each class here is a command page: it subclasses OMPage and overrides OMrunPage to read named
 * parts from the incoming OMNM, then either act on a device held by the ZENBERIXVerse or build a
 * text report. Constructors call OMsetHelp with the parts the page expects. Device-acting pages
 * look the device up with OMgetDeviceInState, raise errors by throwing the result of
 * OMErrors.OMcreate, and otherwise hand the work to a matching verse method. Report pages return
 * silently unless the language is English, collect all text in one StringBuilder, and pass it to
 * OMPage.appendText once at the end. The display_* pages share the same device-filter scan before
 * calling their own dump helper.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;
using com.prideren.zenberix.om;
using com.prideren.zenberix.callbacks;

namespace com.prideren.zenberix.pages
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class change_timer_frequency : com.prideren.zenberix.om.OMPage
    {
        public change_timer_frequency()
        {
            // The help text lists the two parts OMrunPage reads: the device name and the new
            // frequency as a decimal string.
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data "
                + "MNM_TM_EXEC_FREQUENCY 1 data\n");
        }

        /// <summary>
        /// Parses and validates the frequency before touching any device, so a bad number fails
        /// without side effects. The device is then found in the verse, the new value is stored on
        /// its timer info, and it is pushed to the running timer as well unless the timer is
        /// closed.
        /// </summary>
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";
            string sNewFreq = "";
            OMTimerDeviceInfo oInfo = null;
            OMTimerDevice oTimer = null;
            long lNewFreq = 0;
            OMDeviceInfo oDvInfo = null;

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);
            sNewFreq = OMPage.getParam(oReadNM, OM_K_partnames.MNM_TM_EXEC_FREQUENCY);

            try
            {
                // The decimal text is scaled by 1000 and the cast truncates toward zero, so "2.5"
                // gives 2500 and "0.0004" gives 0.4, truncated to 0. double.Parse uses the current
                // culture's number format.
                lNewFreq = (long)(1000.0 * double.Parse(sNewFreq));
            }
            catch (FormatException)
            {
                // Only a FormatException is mapped to error 6; any other exception from parsing
                // propagates as is.
                throw OMErrors.OMcreate(6, this, "change_timer_frequency");
            }

            // Zero and negative results are rejected with the same error 6, which also catches
            // small positive inputs that truncate to 0, such as "0.0004".
            if (lNewFreq <= 0)
                throw OMErrors.OMcreate(6, this, "change_timer_frequency");

            // A null result means the verse has no matching device, reported as error 7 before any
            // frequency is stored.
            if ((oDvInfo = oVerse.OMgetDeviceInState(sDevice,
                OM_K_dvi_states.DEVICE_INIT, 1, false)) == null)
                throw OMErrors.OMcreate(
                    7, this, "change_timer_frequency");

            // The cast throws InvalidCastException if the named device's info is not timer info.
            // The frequency is stored on the info before the state check below, so even when the
            // closed-timer error is thrown the stored frequency has already changed.
            oInfo = (OMTimerDeviceInfo)oDvInfo;

            /* set the time frequency  */
            oInfo.OMsetFrequency(lNewFreq);

            /* if the timer device is open, change the timer frequency to a new one also */
            if (oInfo.OMgetState() != OM_K_dvi_states.CLOSED)
            {
                // The live timer is updated only when the info has a device object attached; if
                // OMgetDevice returns null the new value stays only on the info and no error is
                // raised.
                if ((oTimer = (OMTimerDevice)oInfo.OMgetDevice()) != null)
                    oTimer.OMsetTimerFreq(lNewFreq);
            }
            else
                throw OMErrors.OMcreate(OM_K_errors.OM_E_CLOSED_TIMER, this, "change_timer_frequency");
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    internal class clear_hosts_black_list : com.prideren.zenberix.om.OMPage
    {
        /// <summary>
        /// Takes no parameters and sets no help text; every request clears the whole list.
        /// </summary>
        public clear_hosts_black_list()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // All work is delegated to the static OMMisc helper; the verse, device name and
            // message arguments are ignored.
            OMMisc.OMclearHostsBlackList();
        }
    }


    /**
     * Closes an application device. It only care the state of the device.
     * This does not care the calling task. 
     *
     * MNM_DEVICE_NAME  <device name>
     */
    /////////////////////////////////////////////////////////////////////////////////////////
    internal class close_device : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public close_device()
        {
            // The only part read is the device name.
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";
            OMDeviceInfo oDvInfo = null;

            // The device name is the only input; which close routine runs is decided entirely by
            // the type stored in the device info.
            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // A missing device is reported as error 7 and nothing is closed.
            if ((oDvInfo = oVerse.OMgetDeviceInState(sDevice, 
                OM_K_dvi_states.DEVICE_INIT, 6, false)) == null)
                throw OMErrors.OMcreate(7, this, "close_device");

            // Each device type maps to its own verse close routine, all called with the same name.
            // A type not listed in this switch falls through with no action and no error.
            switch (oDvInfo.OMgetType())
            {
                case OM_K_dvi_types.TIMER:
                    oVerse.OMcloseTimer(sDevice);
                    break;
                case OM_K_dvi_types.EXTERNAL:
                    oVerse.OMcloseExt(sDevice);
                    break;
                case OM_K_dvi_types.QUEUE:
                    oVerse.OMcloseQueue(sDevice);
                    break;
                case OM_K_dvi_types.IO:
                {
                    // The cast to OMIODeviceInfo reads the I/O subtype; an IO-typed info of
                    // another class would throw InvalidCastException. An I/O subtype not listed
                    // here closes nothing.
                    switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                    {
                        case OM_K_dvi_iotypes.CLIENT:
                            oVerse.OMcloseClient(sDevice);
                            break;
                        case OM_K_dvi_iotypes.SERVER:
                            oVerse.OMcloseServer(sDevice);
                            break;
                        case OM_K_dvi_iotypes.PIPE:
                            // PIPE devices close through the input-file routine and NULLPIPE
                            // devices through the output-file routine.
                            oVerse.OMcloseInputFile(sDevice);
                            break;
                        case OM_K_dvi_iotypes.NULLPIPE:
                            oVerse.OMcloseOutputFile(sDevice);
                            break;
                    }
                    break;
                }
                case OM_K_dvi_types.CONNECTOR:
                    oVerse.OMcloseConnector(sDevice);
                    break;
            }
        }
    }
    
    
    //////////////////////////////////////////////////////////////////////////////////////
    internal class collect : com.prideren.zenberix.om.OMPage
    {
        public collect()
        {
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {

            Process p = Process.GetCurrentProcess();
            // GC.Collect forces an immediate blocking collection of all generations; nothing is
            // written to the reply message.
            System.GC.Collect();
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class delete_from_hosts_black_list : com.prideren.zenberix.om.OMPage
    {
        public delete_from_hosts_black_list()
        {
            // The single generic parameter carries the entry to remove from the hosts black list.
            OMsetHelp(
                "MNM_GENERIC_PARAMETER 1 data");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The parameter is passed straight through with a fixed false as the second argument;
            // any matching or validation is left to OMMisc.
            OMMisc.OMdeleteFromHostsBlackList(OMPage.getParam(oReadNM, OM_K_partnames.MNM_GENERIC_PARAMETER), false);
        }
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class delete_request : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public delete_request()
        {
            // The help text shows the request key nested under the request part.
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data "
                + "MNM_REQUEST 1 data "
                + "    MNM_REQUEST_KEY 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // All reply text goes into this buffer and is written once at the end; it stays empty
            // unless the device's callback cannot handle requests.
            StringBuilder oData = new StringBuilder(8192);
            OMNM oMsg = new OMNM();
            // common parameters
            string sDevice = null;
            // parameters	
            string sRequest = null;
            string sKey = null;
            // etc
            OMCallback oCallback = null;
            OMList oRqList = null;
            request_handler_callback oRequestHandler = null;

            // Does not used in other language than English.
            if (sLang.CompareTo(OM_K_lang.ENGLISH) != 0)
                return;

            // The device and key are read by part name.
            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);
            // The request name is read by position through a different getParam overload, not by
            // part name.
            sRequest = OMPage.getParam(oReadNM, 0, 1);
            sKey = OMPage.getParam(oReadNM, OM_K_partnames.MNM_REQUEST_KEY);

            // Lookup happens only after the language check, so a non-English call returns before a
            // missing device can raise error 7.
            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OM_K_dvi_states.DEVICE_INIT,
                6, false);

            /* if there is no device whose name is passed */
            if (oDvInfo == null)
                throw OMErrors.OMcreate(7, this, "delete_request");

            /* if there is a callback */
            if ((oCallback = oDvInfo.OMgetCallback()) != null)
            {
                /* if there is a callback, cast it to request callback */
                try
                {
                    // An explicit cast throws InvalidCastException when the callback is another
                    // OMCallback type; the catch below turns that into a text reply and leaves
                    // oRequestHandler null.
                    oRequestHandler = (request_handler_callback)oCallback;
                }
                catch (InvalidCastException)
                {
                    // This is the only text the page ever produces; the handler stays null, so
                    // nothing is removed.
                    oData.Append("The device " + sDevice + " does not have a service routine that handles request queueing.\n");
                }
                
                if (oRequestHandler != null)
                {
                    // A handler with no request list ends the page at once, and no reply text is
                    // appended on that path.
                    oRqList = oRequestHandler.OMgetRqList();
                    if (oRqList == null)
                        return;

                    /* remove the request whose name is sRequest and whose key is sKey */
                    oRqList.OMremove(sRequest, int.Parse(sKey));
                }
            }

            // Runs on all other paths, including a device with no callback, in which case the
            // appended text is empty.
            OMPage.appendText(oWriteMsg, oMsg, oData.ToString());
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////
    internal class destroy_device : OMPage
    {
        public destroy_device()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /// <summary>
        /// Accepts only I/O devices of server type; any other type or subtype is error 6 and a
        /// missing device is error 7. The server's input and output are disabled first, then it is
        /// closed, and only after closing is it removed from the verse.
        /// </summary>
        public override void OMrunPage(ZENBERIXVerse oVerse, 
            string sDeviceName, 
            OMNM oReadNM, OMMessage oWriteMsg, 
            string sLang)
        {
            string sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice,
                OM_K_dvi_states.DEVICE_INIT, 6, false);

            /* if there is no device whose name is passed */
            if (oDvInfo == null)
                throw OMErrors.OMcreate(7, this, "destroy_device");

            /* if the given device is not I/O device */
            if (oDvInfo.OMgetType() != OM_K_dvi_types.IO)
                throw OMErrors.OMcreate(6, this, "destroy_device");

            /* if the I/O device isn't server type */
            if (((OMIODeviceInfo)oDvInfo).OMgetIOType() != OM_K_dvi_iotypes.SERVER)
                throw OMErrors.OMcreate(6, this, "destroy_device");

            // Both directions are turned off before the close, so no further traffic is handled on
            // a server that is being torn down.
            oVerse.OMdisableInput(sDevice);
            oVerse.OMdisableOutput(sDevice);

            oVerse.OMcloseServer(sDevice);
            // Removal comes last, after close, so the remove call operates on a server that is
            // already closed.
            oVerse.OMremoveServer(sDevice);
        }

    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class disable_connector : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_connector()
        {
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            // Unlike its siblings, this page sets no help text, yet it still reads the device name
            // part.
            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // No lookup or type check is done here; any handling of a missing or wrong-type device
            // is up to OMdisableConnector.
            oVerse.OMdisableConnector(sDevice);
        }

    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class disable_external : com.prideren.zenberix.om.OMPage
    {
        public disable_external()
        {
            // The only part read is the device name.
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // The name is passed straight to the verse; existence and type checks, if any, happen
            // there.
            oVerse.OMdisableExt(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    /**
     * old name : DISABLE_PIPE_INPUT
     * Disables pipe for reading. To use pipe as that use,
     * OPEN_PIPE_INPUT must be called first.
     *
     * MNM_DEVICE_NAME	<device name>
     *
     * @exception OM_E_NO_SUCH_DEVICE - the device which has the same name of the device
     *										specified by <device name> is not found
     * @exception OM_E_INAPPLICABLE_TYPE - the device specified by <device name> is not pipe
     *
     * @see om.OMverse#OMenablePipe()
     */
    internal class disable_input : OMPage
    {
        public disable_input()
        {
            // The only part read is the device name.
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The page checks the device type itself before choosing which disable routine to
            // call.
            string sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice,
                OM_K_dvi_states.DEVICE_INIT, 6,false);

            // A missing device is error 7.
            if (oDvInfo == null)
                throw OMErrors.OMcreate(7, this, "enable_input");

            // I/O devices have their input disabled; connectors are disabled as a whole through
            // OMdisableConnector.
            switch (oDvInfo.OMgetType())
            {
                case OM_K_dvi_types.IO:
                    oVerse.OMdisableInput(sDevice);
                    break;
                case OM_K_dvi_types.CONNECTOR:
                    oVerse.OMdisableConnector(sDevice);
                    break;
                default:
                    // Every other type, such as timers, queues or externals, is error 6.
                    throw OMErrors.OMcreate(6, this, "enable_input");
            }
        }
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class disable_input_recovery : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_input_recovery()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // The name is passed straight to the verse with no lookup here, so existence and type
            // checks, if any, happen inside OMdisableInputRecovery.
            oVerse.OMdisableInputRecovery(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    /**
     * old name : DISABLE_PIPE_OUTPUT
     * Disables pipe for writing. To use pipe as that use,
     * OPEN_PIPE_OUTPUT must be called first.
     *
     * MNM_DEVICE_NAME	<object name>
     *
     * @exception OM_E_NO_SUCH_DEVICE - the device which has the same name of the device
     *										specified by <object name> is not found
     * @exception OM_E_INAPPLICABLE_TYPE - the device specified by <device name> is not pipe
     *
     * @see om.OMverse#OMenablePipe()
     */
    internal class disable_output : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_output()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // Unlike disable_input, this page does no lookup or type dispatch of its own; the name
            // goes straight to OMdisableOutput, including for connectors.
            oVerse.OMdisableOutput(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class disable_output_recovery : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_output_recovery()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // The name is passed straight to the verse with no lookup here, so existence and type
            // checks, if any, happen inside OMdisableOutputRecovery.
            oVerse.OMdisableOutputRecovery(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    /** 
     * Disables queue. Then can not send and receive data thru that queue. 
     *
     * MNM_DEVICE_NAME	<device name>
     *
     * @exception OM_E_NO_SUCH_DEVICE - the device which has the same name of the device
     *										specified by <device name> is not found
     * @exception OM_E_INAPPLICABLE_TYPE - the device specified by <device name> is not queue
     */
    internal class disable_queue : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_queue()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // The name is passed straight to the verse; any checks on type or existence belong to
            // OMdisableQueue.
            oVerse.OMdisableQueue(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    /**
     * Disables timer. Then, timer does not generate a tick even though tick time is come
     *
     * MNM_DEVICE_NAME :	<device name>
     *
     * @exception OM_E_NO_SUCH_DEVICE - the device which has the same name of the device
     *										specified by <device name> is not found
     * @exception OM_E_INAPPLICABLE_TYPE - the device specified by <device name> is not timer
     */
    internal class disable_timer : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public disable_timer()
        {
            OMsetHelp(
                "MNM_DEVICE_NAME 1 data\n");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sCurDevice,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            string sDevice = "";

            sDevice = OMPage.getParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);

            // The name is passed straight to the verse; any checks on type or existence belong to
            // OMdisableTimer.
            oVerse.OMdisableTimer(sDevice);
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class display_buffer_info : com.prideren.zenberix.om.OMPage
    {
        public display_buffer_info()
        {
            // All four filters are optional, matching the getOptParam reads below, and only the
            // first non-empty one is used.
            OMsetHelp(
                "[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The report text is built here and written once; a non-English request returns before
            // anything is appended.
            StringBuilder oData = new StringBuilder(8192);
            OMNM oMsg = new OMNM();

            OMDeviceInfo oDvInfo = null;
            IEnumerator oIterator = null;
            // parameters
            string sRawParam = "";
            string sDvinfoName = null;
            int iMacro = 0;
            int iPartName = -1;
            // bIsEqual marks the current device as passing the filter, bFound ends the scan early,
            // bPrintOne asks for a single match, and bDone records that a filter was chosen.
            bool bIsEqual = false;
            bool bFound = false;
            bool bPrintOne = false;
            bool bDone = false;

            // -------------------------------
            // Check whether the Language is valid
            // -------------------------------
            if (sLang.CompareTo(OM_K_lang.ENGLISH) != 0)
                return;

            // ------------------------------------
            // Retrieve parameters.
            // ------------------------------------
            if (!bDone)
            {
                // Filters are checked in fixed priority order: device name, then aka, then group,
                // then category. The first non-empty one wins and the rest are ignored, so a
                // request carrying both a name and a group filters by name only.
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_NAME;
                    // Only a device-name filter asks for a single result: the scan stops at the
                    // first device whose name matches.
                    bPrintOne = true;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_AKA);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_AKA;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_GROUP_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_GROUP_NAME;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_CATEGORY);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_CATEGORY;
                    bPrintOne = false;
                    bDone = true;
                }
            }

            // The scan walks the verse's device list in its own order, so with several matching
            // devices the output follows that order.
            oIterator = oVerse.OMgetDeviceList().GetEnumerator();
            while (!bFound && oIterator.MoveNext())
            {
                oDvInfo = (OMDeviceInfo)oIterator.Current;

                // With no filter chosen, every device passes and only the type and state checks
                // below decide what is printed.
                if (bDone)
                {
                    switch (iPartName)
                    {
                        case OM_K_partnames.MNM_DEVICE_NAME:
                            sDvinfoName = oDvInfo.OMgetDeviceName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_AKA:
                            sDvinfoName = oDvInfo.OMgetAka();
                            break;
                        case OM_K_partnames.MNM_GROUP_NAME:
                            sDvinfoName = oDvInfo.OMgetGroupName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_CATEGORY:
                            sDvinfoName = oDvInfo.OMgetCategory();
                            break;
                        default:
                            throw OMErrors.OMcreate(7,
                                this, "display_buffer_info");
                    }

                    // string.CompareTo returns a positive value for a null argument, so a device
                    // whose aka, group or category is null never matches a non-empty filter.
                    if (sRawParam.CompareTo(sDvinfoName) == 0)
                        bIsEqual = true;
                    else
                        bIsEqual = false;
                }
                else
                    bIsEqual = true;

                if (bIsEqual)
                {
                    /* just print I/O devices */
                    if (oDvInfo.OMgetType() == OM_K_dvi_types.IO)
                    {
                        // Only I/O devices of client or server type reach the dump; other I/O
                        // subtypes are skipped.
                        iMacro = ((OMIODeviceInfo)oDvInfo).OMgetIOType();

                        /* just print client and server I/O devices */
                        if (iMacro == OM_K_dvi_iotypes.CLIENT
                        || iMacro == OM_K_dvi_iotypes.SERVER)
                        {
                            /* if the device isn't open, don't print it */
                            if (oDvInfo.OMgetState() == 5)
                                dumpSpecifiedDeviceInfo((OMIODeviceInfo)oDvInfo, oData);
                        }
                    }
                    // bFound is set as soon as the name matches, even if that device was not
                    // printed because of its type or state, so a name lookup ends the scan either
                    // way.
                    if (bPrintOne)
                        bFound = true;
                }
            }

            // The two column-heading lines are appended after all device rows, so they come at the
            // end of the report, and they are appended even when no device was printed.
            oData.Append(
"                     bytes              physical\n");
            oData.Append(
"                    behind                length\n");
            OMPage.appendText(oWriteMsg, oMsg,
                oData.ToString());
        }

        /// <summary>
        /// Writes one block per device: a name line with the aka in parentheses when it is present,
        /// then an input row and an output row, each showing the buffer's current length and
        /// physical length right-aligned, then a blank line.
        /// </summary>
        protected virtual internal void dumpSpecifiedDeviceInfo(OMIODeviceInfo oDvInfo, StringBuilder oData)
        {
            OMByteBuffer oIBuf = null;
            OMByteBuffer oOBuf = null;
            string sAka = null;
            string sDvinfoName = null;
            int iNoPrint = 0;

            // Both buffers are fetched before anything is appended, so an OMException from either
            // call skips this device completely instead of leaving a half-written block.
            try
            {
                /* get I/O device */
                oIBuf = oDvInfo.OMgetIODevice().OMgetInputBuffer();
                oOBuf = oDvInfo.OMgetIODevice().OMgetOutputBuffer();
            }
            catch (OMException)
            {
                return;
            }

            /* device name */
            oData.Append(oDvInfo.OMgetDeviceName());
            /* aka name */
            if ((sAka = oDvInfo.OMgetAka()) != null && sAka.Length > 0)
                oData.Append(" (" + sAka + ")\n");
            else
                oData.Append("\n");

            oData.Append("          input");
            // The current length is right-aligned in 11 characters: a value of 42 has 2 digits, so
            // the loop adds 9 spaces. A number longer than the width gets no padding and is not
            // cut.
            sDvinfoName = System.Convert.ToString(oIBuf.OMgetCurLen());
            iNoPrint = 11;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);

            sDvinfoName = System.Convert.ToString(oIBuf.OMgetPhysLen());
            // The physical length gets a 22-character field; 4096 has 4 digits, so 18 spaces come
            // before it.
            iNoPrint = 22;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);
            oData.Append("\n");

            // Both row labels are 15 characters wide, so the input and output number columns line
            // up.
            oData.Append("         output");
            sDvinfoName = System.Convert.ToString(oOBuf.OMgetCurLen());
            iNoPrint = 11;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);

            sDvinfoName = System.Convert.ToString(oOBuf.OMgetPhysLen());
            iNoPrint = 22;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);
            oData.Append("\n");

            // The extra newline leaves a blank line between device blocks.
            oData.Append("\n");
        }
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class display_callback_list : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public display_callback_list()
        {
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The report text is built here and written once at the end.
            StringBuilder oData = new StringBuilder(8192);
            OMNM oMsg = new OMNM();

            string sName = "";
            OMEnc oEnc = null;
            IEnumerator oIter = null;
            bool bPrintOne = false;

            // -------------------------------
            // Check whether the Language is valid
            // -------------------------------
            if (sLang.CompareTo(OM_K_lang.ENGLISH) != 0)
                return;

            // ------------------------------------
            // Retrieve parameters.
            // ------------------------------------
            if (oReadNM.OMgetFieldCount(OM_K_partnames.MNM_CALLBACK_NAME) > 0)
            {
                // If the callback-name part is present, only that one entry is printed; a name
                // with no matching entry is error 7.
                sName = OMPage.getParam(oReadNM, OM_K_partnames.MNM_CALLBACK_NAME);
                if ((oEnc = oVerse.OMgetEnc(sName)) == null)
                    throw OMErrors.OMcreate(7, this ,"help");

                bPrintOne = true;
            }
            // Without a name, every entry in the verse's list is passed to the dump helper,
            // followed by a blank line.
            if (bPrintOne)
                dumpSpecifiedEncInfo(oEnc, oData);
            else
            {
                oIter = oVerse.OMgetEncList().GetEnumerator();
                while (oIter.MoveNext())
                {
                    oEnc = (OMEnc)oIter.Current;
                    // The helper skips entries that are not of CALLBACK type, but the blank line
                    // below is still appended for them, so skipped entries leave extra empty
                    // lines.
                    dumpSpecifiedEncInfo(oEnc, oData);
                    oData.Append("\n");
                }
            }

            OMPage.appendText(oWriteMsg, oMsg, oData.ToString());
        }

        /// <summary>
        /// Prints the entry's name, its subscriber count from OMgetRefCount, a blank line, and then
        /// each page name from its page list on its own indented line. Entries of any type other
        /// than CALLBACK produce no text here.
        /// </summary>
        protected virtual internal void dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData)
        {
            if (oEnc.OMgetType() != OM_K_enc_types.CALLBACK)
                return;
            
            /* name of encyclopaedia */
            oData.Append(" Encyclopaedia Name : " + oEnc.OMgetName() + "\n");
            /* reference count */
            oData.Append("        Subscribers : " + oEnc.OMgetRefCount() + "\n");
            
            oData.Append("\n");

            
            IEnumerator oPageLists;
            // Each item in the page list is cast to string, so a non-string item would throw
            // InvalidCastException.
            if ((oPageLists = oEnc.OMgetPageList().GetEnumerator()) != null)
			{
			    while (oPageLists.MoveNext())
				    oData.Append("              " + (string)oPageLists.Current + "\n");
			}
        }

    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class display_device_callbacks : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public display_device_callbacks()
        {
            // Same optional filters and priority as display_buffer_info.
            OMsetHelp(
                "[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The report text is built here and written once; a non-English request returns before
            // anything is appended.
            StringBuilder oData = new StringBuilder(8192);
            OMNM oMsg = new OMNM();

            string sRawParam = "";
            string sDvinfoName = null;
            OMDeviceInfo oDvInfo = null;
            IEnumerator oIterator = null;
            int iPartName = -1;
            bool bIsEqual = false;
            bool bFound = false;
            bool bPrintOne = false;
            bool bDone = false;

            // Does not used in other language than English.
            if (sLang.CompareTo(OM_K_lang.ENGLISH) != 0)
                return;

            // ------------------------------------
            // Retrieve parameters.
            // ------------------------------------
            if (!bDone)
            {
                // Filter order is name, aka, group, category; the first non-empty one is used, and
                // only a name filter stops after one match.
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_NAME;
                    bPrintOne = true;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_AKA);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_AKA;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_GROUP_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_GROUP_NAME;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_CATEGORY);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_CATEGORY;
                    bPrintOne = false;
                    bDone = true;
                }
            }

            /* get the information about the specified device */
            oIterator = oVerse.OMgetDeviceList().GetEnumerator();
            // Unlike display_buffer_info, every matching device is dumped whatever its type or
            // state.
            while (!bFound && oIterator.MoveNext())
            {
                oDvInfo = (OMDeviceInfo)oIterator.Current;

                if (bDone)
                {
                    switch (iPartName)
                    {
                        case OM_K_partnames.MNM_DEVICE_NAME:
                            sDvinfoName = oDvInfo.OMgetDeviceName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_AKA:
                            sDvinfoName = oDvInfo.OMgetAka();
                            break;
                        case OM_K_partnames.MNM_GROUP_NAME:
                            sDvinfoName = oDvInfo.OMgetGroupName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_CATEGORY:
                            sDvinfoName = oDvInfo.OMgetCategory();
                            break;
                        default:
                            throw OMErrors.OMcreate(7,
                                this, "display_device_callbacks");
                    }

                    // A null field on the device never equals a non-empty filter, because
                    // CompareTo(null) returns a positive value.
                    if (sRawParam.CompareTo(sDvinfoName) == 0)
                        bIsEqual = true;
                    else
                        bIsEqual = false;
                }
                else
                    bIsEqual = true;

                if (bIsEqual)
                {
                    dumpSpecifiedDeviceInfo(oDvInfo, oData);
                    if (bPrintOne)
                        bFound = true;
                }
            }

            OMPage.appendText(oWriteMsg, oMsg, oData.ToString());
        }

        /// <summary>
        /// For each device it prints the name with the aka when present, then the full type name of
        /// each attached callback object and the salvager string, with an empty value wherever one
        /// is absent.
        /// </summary>
        protected virtual internal void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData)
        {
            OMCallback oCallback = null;
            string sAka = null;
            string sFuncName = "";
            string sStartClose = "";
            string sFinishOpen = "";
            string sEndNotifier = "";
            string sSalvager = "";
            /* name of a device */
            oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
            /* aka name */
            if ((sAka = oDvInfo.OMgetAka()) != null && sAka.Length > 0)
                oData.Append(" (" + sAka + ")\n");
            else
                oData.Append("\n");

            /* get the references to the callbacks about this device */
            if ((oCallback = oDvInfo.OMgetCallback()) != null)
                sFuncName = oCallback.GetType().FullName;
                
            // oCallback is reused for each lookup; each label keeps the empty string it started
            // with when its callback is null.
            if ((oCallback = oDvInfo.OMgetStartClose()) != null)
                sStartClose = oCallback.GetType().FullName;

            if ((oCallback = oDvInfo.OMgetFinishOpen()) != null)
                sFinishOpen = oCallback.GetType().FullName;

            if ((oCallback = oDvInfo.OMgetEndNotifier()) != null)
                sEndNotifier = oCallback.GetType().FullName;

            // The salvager is held as a string rather than a callback object, so it is printed as
            // stored, with null shown as empty.
            if ((sSalvager = oDvInfo.OMgetSalvager()) == null)
                sSalvager = "";

            // The print order (service, start close, finish open, salvager, end notifier) differs
            // from the order the values were read in.
            oData.Append(
"             Service Callback : " + sFuncName + "\n");
            oData.Append(
"         Start Close Callback : " + sStartClose + "\n");
            oData.Append(
"         Finish Open Callback : " + sFinishOpen + "\n");
            oData.Append(
"            Salvager Callback : " + sSalvager + "\n");
            oData.Append(
"        End Notifier Callback : " + sEndNotifier + "\n");
            oData.Append("\n");
        }
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////
    internal class display_device_counts : com.prideren.zenberix.om.OMPage
    {
        /**
         * Default Constructor
         */
        public display_device_counts()
        {
            // Same optional filters and priority as the other display pages.
            OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
        }

        /**
         * Family Polymorphism Implementation
         */
        public override void OMrunPage(ZENBERIXVerse oVerse,
            string sDeviceName,
            OMNM oReadNM, OMMessage oWriteMsg,
            string sLang)
        {
            // The report text is built here and written once; a non-English request returns before
            // anything is appended.
            StringBuilder oData = new StringBuilder(8192);
            OMNM oMsg = new OMNM();

            string sRawParam = "";
            string sDvinfoName = null;
            OMDeviceInfo oDvInfo = null;
            IEnumerator oIterator = null;
            int iPartName = -1;
            bool bIsEqual = false;
            bool bFound = false;
            bool bPrintOne = false;
            bool bDone = false;


            // Does not used in other language than English.
            if (sLang.CompareTo(OM_K_lang.ENGLISH) != 0)
                return;

            // ------------------------------------
            // Retrieve parameters.
            // ------------------------------------
            if (!bDone)
            {
                // Filter order is name, aka, group, category; only a name filter stops after the
                // first match.
                sRawParam= OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_NAME;
                    bPrintOne = true;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_AKA);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_AKA;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_GROUP_NAME);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_GROUP_NAME;
                    bPrintOne = false;
                    bDone = true;
                }
            }
            if (!bDone)
            {
                sRawParam = OMPage.getOptParam(oReadNM, OM_K_partnames.MNM_DEVICE_CATEGORY);
                if (sRawParam.Length != 0)
                {
                    iPartName = OM_K_partnames.MNM_DEVICE_CATEGORY;
                    bPrintOne = false;
                    bDone = true;
                }
            }

            /* get the information about the specified device */
            oIterator = oVerse.OMgetDeviceList().GetEnumerator();
            // As in display_device_callbacks, every matching device is counted regardless of type
            // or state.
            while (!bFound && oIterator.MoveNext())
            {
                oDvInfo = (OMDeviceInfo)oIterator.Current;

                if (bDone)
                {
                    switch (iPartName)
                    {
                        case OM_K_partnames.MNM_DEVICE_NAME:
                            sDvinfoName = oDvInfo.OMgetDeviceName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_AKA:
                            sDvinfoName = oDvInfo.OMgetAka();
                            break;
                        case OM_K_partnames.MNM_GROUP_NAME:
                            sDvinfoName = oDvInfo.OMgetGroupName();
                            break;
                        case OM_K_partnames.MNM_DEVICE_CATEGORY:
                            sDvinfoName = oDvInfo.OMgetCategory();
                            break;
                        default:
                            throw OMErrors.OMcreate(7,
                                this, "display_device_counts");
                    }

                    if (sRawParam.CompareTo(sDvinfoName) == 0)
                        bIsEqual = true;
                    else
                        bIsEqual = false;
                }
                else
                    bIsEqual = true;

                if (bIsEqual)
                {
                    dumpSpecifiedDeviceCounts(oDvInfo, oData);
                    if (bPrintOne)
                        bFound = true;
                }
            }

            OMPage.appendText(oWriteMsg, oMsg, oData.ToString());
        }

        /// <summary>
        /// Prints the name with the aka in parentheses when it is present, then the open and close
        /// counts each right-aligned in a 10-character field, then a blank line.
        /// </summary>
        protected virtual internal void dumpSpecifiedDeviceCounts(OMDeviceInfo oDvInfo, StringBuilder oData)
        {
            string sAka = null;
            /* name of a device */
            oData.Append(" Device name : " + oDvInfo.OMgetDeviceName());
            /* aka name */
            if ((sAka = oDvInfo.OMgetAka()) != null && sAka.Length > 0)
                oData.Append(" (" + sAka + ")");

            /* device open count */
            oData.Append("\n  Open count : ");
            string sDvinfoName = System.Convert.ToString(oDvInfo.OMgetOpenCount());
            // For an open count of 7 the loop appends 9 spaces before the single digit; a count
            // with more than 10 digits is printed with no padding.
            int iNoPrint = 10;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);
            oData.Append("\n");

            /* device close count */
            oData.Append(" Close count : ");
            sDvinfoName = System.Convert.ToString(oDvInfo.OMgetCloseCount());
            iNoPrint = 10;
            for (; iNoPrint > sDvinfoName.Length; iNoPrint--)
                oData.Append(" ");
            oData.Append(sDvinfoName);
            // The double newline leaves a blank line between devices.
            oData.Append("\n\n");
        }

    }
}
