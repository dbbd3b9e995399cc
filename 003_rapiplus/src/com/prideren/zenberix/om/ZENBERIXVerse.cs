using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace com.prideren.zenberix.om
{
    /// <summary>
    /// Implements a Domain contoller.   Loads and maintains a set of devices.
    /// </summary>
    internal class ZENBERIXVerse : OMPrimal, OMNotifier
    {
        /* Constants */

        /* Recovery frequency */
        public const long RECOVER_FREQUENCY = 4000;

        /* Log timer frequency */
        public const long LOG_TIMER_FREQUENCY = 30 * 60 * 1000;

        /* Process log timer frequency */
        public const long PROC_TIMER_FREQUENCY = 60 * 1000;

        /* Page Encyclopaedia name */
        public const string PAGES_ENC_NAME = "pages_encyclopaedia";

        /* Callback Encyclopaedia name */
        public const string CALLBACKS_ENC_NAME = "callbacks_encyclopaedia";

        /* Default salvager callback name */
        public const string SALVAGER_CALLBACK = "salvager_callback";

        /* Admin callback name */
        public const string ADMIN_CALLBACK = "standard_admin_callback";

        /* Default broadcasting callback name */
        public const string BROADCAST_CALLBACK = "silent_stream_callback";

        /* Connector callback name */
        public const string CONNECTOR_CALLBACK = "connector_callback";

        /* Log timer callback name */
        public const string LOG_TIMER_CALLBACK = "log_timer_callback";

        /* Process timer callback name */
        public const string PROC_TIMER_CALLBACK = "process_timer_callback";

        /* Admin client name */
        public const string ADMIN_CLNT_NAME = "admin_connection";

        /* Admin finish open callback name */
        public const string ADMIN_FINISH_OPEN_CALLBACK =
            "admin_client_finish_open_callback";

        /* Log action trace and log */
        public const int LOG_ACTION_TRACE_AND_LOG = 1;

        /* Log action trace */
        public const int LOG_ACTION_TRACE_ONLY = 2;

        /* Log action log */
        public const int LOG_ACTION_LOG_ONLY = 3;

        /* Instance Variables */

        /* reaper instance */
        internal OMReaper PRO_oReaper;

        /* device name -> transport */
        protected internal IDictionary PRO_oDeviceMap;

        /* device name -> broadcasting device */
        protected internal IDictionary PRO_oBroadcastDvMap;

        /* enc name -> enc object */
        protected internal IDictionary PRO_oEncMap;

        /* list of transports */
        protected internal IList PRO_oDeviceList;

        /* list of broadcasting devices */
        protected internal IList PRO_oBroadcastDvList;

        /* list of encs. */
        protected internal IList PRO_oEncList;

        /* list of aliases */
        protected internal IList PRO_oAliases;

        /* callout table */
        protected internal OMCallOut PRO_oCallOut;

        /* unique name */
        protected internal string PRO_sUniqueName;

        /* admin connector name */
        protected internal string PRO_sAdminName;

        /* output connector name */
        protected internal string PRO_sOutputCnnctrName;

        /* log timer name */
        protected internal string PRO_sLogTimer;

        /* process log timer name */
        protected internal string PRO_sProcTimer;

        /* admin client name */
        protected internal string PRO_sAdminClnt;

        /* recovery flag */
        protected internal bool PRO_bRecoverable;

        /* open connectors */
        protected internal bool PRO_bOpenCnnctrs;

        /* caller object */
        protected internal object PRO_oCaller;

        /* server start time */
        protected internal DateTime PRO_oStartTime;

        /* can we proceed? */
        protected internal bool PRO_bOkToRun;

        /* action log flag */
        protected internal bool PRO_bLogAction;

        /* kind of logging to do */
        protected internal int PRO_iLogAction;

        /* enable page logging */
        protected internal bool PRO_bLogPage;

        /* catch some race conditions */
        protected internal Object PRO_oDeviceLock;

        /// <summary>
        /// a simple place to keep track of the current widgets and gidgets
        /// </summary>
        protected internal IDictionary PRO_oObjectStore;

        /* store of callout tables */
        protected internal IList PRO_oCallOutStore;

        /// <summary>
        /// Constructor used for dynamic transports.
        /// </summary>
        /// <param name="sAdminName"> This domain's name, used as its admin transport. </param>
        public ZENBERIXVerse(string sAdminName)
        {
            try
            {
                initZENBERIXVerse(sAdminName, OMMisc.OMgetEnv("MML_DMN_SRVR_ADDR"), OMMisc.OMgetEnv("MML_LOC_BROK_ADDR"), OMMisc.OMgetEnv("MML_LOGGER_ADDR"), OMMisc.OMgetEnv("MML_DOMAIN_NAME"), OMMisc.OMgetEnv("MML_LOG_TYPE"), OMMisc.OMgetEnv("MML_LOG_FILE"), OMMisc.OMgetEnv("MML_LOG_FILE_DIR"), null, null, null, null, true, true, false, false, false, false, false);
            }
            catch (Exception x)
            {
                uninit(x);
            }
        }

        /// <summary>
        /// Constructor used for static transports.
        /// </summary>
        /// <param name="sAdminName"> This domain's name, used as its admin transport. </param>
        public ZENBERIXVerse(string sAdminName, string sDmnSrvrAddr, string sLocBrokAddr, string sLoggerAddr, string sDomainName, string sLogType, string sLogFile, string sLogDir, string sAdminClnt, string sAdminCertFile, string sAdminCertName, object oCaller, bool bStartReaper, bool bOpenCnnctrs, bool bOpenAdminClnt, bool bEncryptedAdminClnt, bool bUseLexedEnc)
        {

            try
            {
                initZENBERIXVerse(sAdminName, sDmnSrvrAddr, sLocBrokAddr, sLoggerAddr, sDomainName, sLogType, sLogFile, sLogDir, sAdminClnt, sAdminCertFile, sAdminCertName, oCaller, bStartReaper, bOpenCnnctrs, bOpenAdminClnt, bEncryptedAdminClnt, bUseLexedEnc, false, false);
            }
            catch (Exception x)
            {
                uninit(x);
            }
        }

        public virtual void OMpreNotify(string sDeviceName)
        {
            /* set recovery flag if appropriate and possible */
            try
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sDeviceName, 8, 6, false);
                if (oDvInfo != null && oDvInfo.OMgetType() == 2 && ((OMIODeviceInfo)oDvInfo).OMgetIOType() == 1)
                {
                    notifyClient((OMIODeviceInfo)oDvInfo);
                }
            }
            catch (OMException x)
            {
                OMMisc.OMlog(this + " : " + x);
            }
        }

        public virtual void OMpostNotify(string sDeviceName)
        {
            try
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sDeviceName, 8, 6, false);
                if (oDvInfo == null)
                {
                    return;
                }
                if (oDvInfo.OMgetType() == 2)
                {
                    int iIOType = ((OMIODeviceInfo)oDvInfo).OMgetIOType();
                    if (iIOType == 1 || iIOType == 4)
                    {
                        OMMisc.OMlog("Device " + sDeviceName + " has notified an error.");
                    }
                }
                else
                {
                    OMMisc.OMlog("Device " + sDeviceName + " has notified an error.");
                }
                oDvInfo.OMclear();
                lock (oDvInfo)
                {
                    if (oDvInfo.OMgetEndNotifier() != null)
                    {
                        try
                        {
                            oDvInfo.OMgetEndNotifier().OMcall(oDvInfo.OMgetDeviceName(), oDvInfo.OMgetContext());
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                /* signal recovery routine */
                if (PRO_oReaper != null)
                {
                    PRO_oReaper.OMtrigger();
                }
            }
            catch (OMException x)
            {
                OMMisc.OMlog(this + " : " + x);
            }
        }

        public virtual void OMinsertIntoBroadcastList(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(11, this, "OMinsertIntoBroadcastList");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2 && oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMinsertIntoBroadcastList");
                }

                if (oDvInfo.OMgetType() == 2)
                {
                    OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                    /* check the broadcast flag */
                    if (oIODvInfo.OMgetBroadcastFlag())
                    {
                        throw OMErrors.OMcreate(8, this, "OMinsertIntoBroadcastList");
                    }
                    /* set the broadcast flag */
                    oIODvInfo.OMsetBroadcastFlag();
                    /* add the device name to the broadcast device map */
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
                else if (oDvInfo.OMgetType() == 3)
                {
                    OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                    /* check the broadcast flag */
                    if (oCnnctrInfo.OMgetBroadcastFlag())
                    {
                        throw OMErrors.OMcreate(8, this, "OMinsertIntoBroadcastList");
                    }
                    /* set the broadcast flag */
                    oCnnctrInfo.OMsetBroadcastFlag();
                    /* add the device name to the broadcast device map */
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        public virtual void OMremoveFromBroadcastList(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(11, this, "OMremoveFromBroadcastList");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2 && oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveFromBroadcastList");
                }

                if (oDvInfo.OMgetType() == 2)
                {
                    OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                    /* check the broadcast flag */
                    if (!oIODvInfo.OMgetBroadcastFlag())
                    {
                        throw OMErrors.OMcreate(8, this, "OMremoveFromBroadcastList");
                    }
                    /* clear the broadcast flag */
                    oIODvInfo.OMclearBroadcastFlag();
                    /* remove the device name to the broadcast device map */
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }
                else if (oDvInfo.OMgetType() == 3)
                {
                    OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                    /* check the broadcast flag */
                    if (!oCnnctrInfo.OMgetBroadcastFlag())
                    {
                        throw OMErrors.OMcreate(8, this, "OMremoveFromBroadcastList");
                    }
                    /* clear the broadcast flag */
                    oCnnctrInfo.OMclearBroadcastFlag();
                    /* remove the device name fromthe broadcast device map */
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        public virtual void OMsendMessage(string sName, OMMessage oMsg)
        {
            if (sName == null || oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsendMessage");
            }
            /* get device info */
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                if (PRO_bOkToRun)
                {
                    throw OMErrors.OMcreate(7, this, "OMsendMessage");
                }
                /* else exit quietly */
                return;
            }

            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMsendMessage");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                OMIODevice oIODv = oIODvInfo.OMgetIODevice();
                int iIOType = oIODvInfo.OMgetIOType();
                int iState = oIODvInfo.OMgetState();

                /* make sure it is one of the transport types that
                * can send messages */
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMsendMessage");
                }
                /* make sure it is in a usable state! */
                if (iState != 3 && iState != 4 && iState != 6 && iState != 7 && iState != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMsendMessage");
                }
                oIODv.OMsendMessage(oMsg);
            }
            catch (System.NullReferenceException)
            {
                throw OMErrors.OMcreate(11, this, "OMsendMessage");
            }
            catch (OMException x)
            {
                throw x;
            }
        }

        public void OMsetCaller(object oCaller)
        {
            PRO_oCaller = oCaller;
        }

        public virtual void OMinsertEvent(Object oObj, Object oContext, bool bHandleAsync, long lDelta)
        {
            PRO_oCallOut.OMinsert(oObj, oContext, bHandleAsync, lDelta);
        }

        public virtual void OMdeleteEvent(Object oObj)
        {
            PRO_oCallOut.OMdelete(oObj);
        }

        public virtual void OMdisplayEvents(StringBuilder oBuf)
        {
            PRO_oCallOut.OMdump(oBuf);
        }

        public virtual void OMsendRequest(string sDevice, OMRequest oRq)
        {
            OMsendRequest(sDevice, 0, oRq);
        }

        public virtual void OMsendRequest(string sDevice, long lTimeOut, OMRequest oRq)
        {
            if (sDevice == null || oRq == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsendRequest");
            }
            com.prideren.zenberix.callbacks.request_handler_callback oRqHndlr;
            try
            {
                oRqHndlr = (com.prideren.zenberix.callbacks.request_handler_callback)OMgetCallback(sDevice);
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(6, this, "OMsendRequest");
            }
            if (oRqHndlr == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsendRequest");
            }
            oRq.OMstartClock();
            oRq.OMsetTimeOut(lTimeOut);
            oRqHndlr.OMaddRequest(oRq);
            OMsendMessage(sDevice, oRq.OMgetRqMsg());
        }

        public virtual void OMaddAlias(string sAlias)
        {
            lock (this)
            {
                if (PRO_sAdminClnt == null || sAlias == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddAlias");
                }
                if (PRO_oAliases.Contains(sAlias))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddAlias");
                }
                PRO_oAliases.Add(sAlias);
                OMgetEnc(PAGES_ENC_NAME).OMaddPageRef(sAlias, "run_page");
                if (OMgetDeviceInState(PRO_sAdminClnt, 5, 2, false) != null)
                {
                    OMNM oNm = new OMNM();
                    oNm.OMaddData(0, "register");
                    oNm.OMaddData(0, sAlias);
                    OMsendMessage(PRO_sAdminClnt, oNm.OMwriteMsg());
                }
            }
        }

        public virtual void OMremoveAlias(string sAlias)
        {
            lock (this)
            {
                if (PRO_sAdminClnt == null || sAlias == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMremoveAlias");
                }
                if (!PRO_oAliases.Contains(sAlias))
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveAlias");
                }
                PRO_oAliases.Remove(sAlias);
                OMgetEnc(PAGES_ENC_NAME).OMremovePageRef(sAlias);
                if (OMgetDeviceInState(PRO_sAdminClnt, 5, 2, false) != null)
                {
                    OMNM oNm = new OMNM();
                    oNm.OMaddData(0, "unregister");
                    oNm.OMaddData(0, sAlias);
                    OMsendMessage(PRO_sAdminClnt, oNm.OMwriteMsg());
                }
            }
        }

        public virtual void OMaddToQueue(string sName, OMMessage oMsg)
        {
            if (sName == null || oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddToQueue");
            }
            /* get device info */
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                if (PRO_bOkToRun)
                {
                    throw OMErrors.OMcreate(7, this, "OMaddToQueue");
                }
                /* else exit quietly */
                return;
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMaddToQueue");
                }
                OMQueueDeviceInfo oQueueInfo = (OMQueueDeviceInfo)oDvInfo;
                OMQueueDevice oQueueDv = (OMQueueDevice)oQueueInfo.OMgetDevice();
                int iState = oQueueInfo.OMgetState();
                /* make sure it is in a usable state! */
                if (iState != 3 && iState != 4 && iState != 6 && iState != 7 && iState != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddToQueue");
                }
                oQueueDv.OMaddToQueue(oMsg);
            }
            catch (System.NullReferenceException)
            {
                throw OMErrors.OMcreate(11, this, "OMaddToQueue");
            }
            catch (OMException x)
            {
                throw x;
            }
        }

        public virtual void OMqueueMessage(string sName, OMMessage oMsg)
        {
            if (sName == null || oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMqueueMessage");
            }
            /* get device info */
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                if (PRO_bOkToRun)
                {
                    throw OMErrors.OMcreate(7, this, "OMqueueMessage");
                }
                /* else exit quietly */
                return;
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMqueueMessage");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                OMIODevice oIODv = oIODvInfo.OMgetIODevice();
                int iIOType = oIODvInfo.OMgetIOType();
                int iState = oIODvInfo.OMgetState();

                /* make sure it is one of the transport types that can
                * send messages */
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMqueueMessage");
                }
                /* make sure it is in a usable state! */
                if (iState != 3 && iState != 4 && iState != 6 && iState != 7 && iState != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMqueueMessage");
                }
                oIODv.OMqueueMessage(oMsg);
            }
            catch (System.NullReferenceException)
            {
                throw OMErrors.OMcreate(11, this, "OMqueueMessage");
            }
            catch (OMException x)
            {
                throw x;
            }
        }

        /// <summary>
        /// Sends broadcast data over the distributors used by OMbroadcast
        /// transports.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMsendBroadcastMessage(OMMessage oMsg)
        {

            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsendBroadcastMessage");
            }
            IEnumerator oBroadcastDvs = new ArrayList(PRO_oBroadcastDvList).GetEnumerator();

            /* loop over the broadcast device map getting the device info,
            and calling the send method on it.   This throws an exception
            only if the distributor fails to distribute the message. */
            while (oBroadcastDvs.MoveNext())
            {
                /* dev info */
                OMDeviceInfo oDvInfo = (OMDeviceInfo)oBroadcastDvs.Current;
                if (oDvInfo.OMgetType() != 2)
                {
                    continue;
                }
                try
                {
                    OMsendMessage(oDvInfo.OMgetDeviceName(), oMsg);
                }
                catch (OMException x)
                {
                    if (x.OMgetLastError() != 12)
                    {
                        throw OMErrors.OMappend(x, 1011, this, "OMsendBroadcastMessage");
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new transport and adds it to the list of device.
        /// </summary>
        /// <param name="sName"> The new transport's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCBEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="sExtObject"> The name of the object being
        /// encapsulated. </param>
        /// <param name="sExtParam"> Parameter string. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddExt(string sName, string sRelatedDevice, string sCBEnc, string sFinishOpen, string sStartClose, string sExtObject, string sExtParam, object oContext)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null, oStartClose = null;
                if (sName == null || sCBEnc == null || sExtObject == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddExt");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddExt");
                }
                OMExtDeviceInfo oExtInfo;
                try
                {
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    oExtInfo = new OMExtDeviceInfo(sName, sRelatedDevice, oFinishOpen, oStartClose, sExtObject, sExtParam, oContext, this);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "OMaddExt");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oExtInfo;
                    PRO_oDeviceList.Add(oExtInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMaddExt");
                }
                logAction("added ext " + sName);
            }
        }

        /// <summary>
        /// Signals transport to recover.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenExt(string sName)
        {
            OMDeviceInfo oDvInfo = null;
            OMExtDeviceInfo oExtInfo = null;
            OMExtDevice oExt = null;
            OMRendezvous oMutex = null;
            /* used to determine the class of the extended object */
            System.Type extObjectType = null;
            /* used to determine the class of the extended object. */
            System.Reflection.Assembly extAssembly = null;
            bool updateStateOnFail = false;
            /* get transport info */
            oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenExt");
            }
            try
            {
                if (oDvInfo.OMgetType() != 5)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenExt");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenExt");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenExt");
                }
                updateStateOnFail = true;
                oMutex = new OMRendezvous();
                oExtInfo = (OMExtDeviceInfo)oDvInfo;
                /* find our type and instance it, we start with what the calling assembly knows */
                extAssembly = System.Reflection.Assembly.GetCallingAssembly();
                try
                {
                    // Get the type of the specified class.
                    extObjectType = extAssembly.GetType(oExtInfo.OMgetExtObject(), true, false);
                }
                catch (System.TypeLoadException)
                {
                    // Get a reference to the currently loaded assemblies.

                    System.Reflection.Assembly[] assemblyBundle = System.AppDomain.CurrentDomain.GetAssemblies();
                    int i = 0;

                    // Cycle through the assemblies retrieved and find our type .
                    while (assemblyBundle.Length > i)
                    {
                        try
                        {
                            extObjectType = assemblyBundle[i].GetType(oExtInfo.OMgetExtObject(), true, false);
                            extAssembly = assemblyBundle[i];
                            break;
                        }
                        catch (System.TypeLoadException)
                        {
                            i++;
                        }
                    }


                    if (extObjectType == null)
                    {
                        throw OMErrors.OMcreate(1004, this, "OMopenExt");
                    }
                }

                // Create an instance of an external device class.
                try
                {
                    oExt = (OMExtDevice)extAssembly.CreateInstance(oExtInfo.OMgetExtObject());
                }
                catch (System.InvalidCastException)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenExt");
                }
                catch (System.ArgumentException)
                {
                    throw OMErrors.OMcreate(1004, this, "OMopenExt");
                }

                if (oExt == null)
                {
                    throw OMErrors.OMcreate(1004, this, "OMopenExt");
                }

                oExt.setDeviceName(sName);
                oExt.setDeviceInfo(oExtInfo);
                oExt.setController(oExtInfo.OMgetController());
                oExt.setContext(oExtInfo.OMgetContext());

                oExt.initExtDevice(sName, oMutex, OMTags.SERVER_PRIORITY);
                oMutex.OMsignal(1, 0, false);
                if (oDvInfo.OMgetState() != 5 && oExt.PRO_oEx != null)
                {
                    throw oExt.PRO_oEx;
                }
            }
            catch (OMException x)
            {
                if (updateStateOnFail)
                {
                    oDvInfo.OMsetState(2);
                }
                throw OMErrors.OMappend(x, 1004, this, "OMopenExt");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened external " + sName);
        }

        /// <summary>
        /// Enables a transport for transmission of application-level messages.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableExt(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableExt");
            }
            try
            {
                if (oDvInfo.OMgetType() != 5)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableExt");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableExt");
                }
                if (oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableExt");
                }
                oDvInfo.OMenableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled external " + sName);
        }

        /// <summary>
        /// Disables a transport for transmission of application-level messages.
        /// </summary>
        /// <param name="oDvInfo"> The transport to disable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableExt(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableExt");
            }
            try
            {
                if (oDvInfo.OMgetType() != 5)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableExt");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableExt");
                }
                if (!oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableExt");
                }
                oDvInfo.OMdisableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled external " + sName);
        }

        /// <summary>
        /// Destroys transport created by a call to OMaddExt.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseExt(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseExt");
            }
            try
            {
                if (oDvInfo.OMgetType() != 5)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseExt");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseExt");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseExt");
                }
                if (((OMExtDeviceInfo)oDvInfo).OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(9, this, "OMcloseExt");
                }
                ((OMExtDeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed external " + sName);
        }

        /// <summary>
        /// Removes transport created by a call to OMaddExt.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveExt(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveExt");
                }
                if (oDvInfo.OMgetType() != 5)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveExt");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveExt");
                }
                OMExtDeviceInfo oExtInfo = (OMExtDeviceInfo)oDvInfo;
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveExt");
                }
                logAction("removed external " + sName);
            }
        }

        /// <summary>
        /// Creates a new queue transport and adds it to the list of domains.
        /// </summary>
        /// <param name="sName"> The new transport's name. </param>
        /// <param name="sCallback"> The callback to generate when queue
        /// is selected. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddQueue(string sName, string sCallback)
        {
            OMaddQueue(sName, null, CALLBACKS_ENC_NAME, sCallback, null, null, null);
        }

        /// <summary>
        /// Creates a new queue transport and adds it to the list of domains.
        /// </summary>
        /// <param name="sName"> The new transport's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCBEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when queue
        /// is selected. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddQueue(string sName, string sRelatedDevice, string sCBEnc, string sCallback, string sFinishOpen, string sStartClose, object oContext)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdStreamCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;

                if (sName == null || sCBEnc == null || sCallback == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddQueue");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddQueue");
                }

                OMQueueDeviceInfo oQueueInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdStreamCB)createCB(sCBEnc, sCallback, 3);
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    oQueueInfo = new OMQueueDeviceInfo(sName, sRelatedDevice, oCallback, oFinishOpen, oStartClose, oContext, this);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "OMaddQueue");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oQueueInfo;
                    PRO_oDeviceList.Add(oQueueInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMaddQueue");
                }
                logAction("added queue " + sName);
            }
        }

        /// <summary>
        /// Signals transport to recover.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenQueue(string sName)
        {
            OMDeviceInfo oDvInfo = null;
            OMQueueDeviceInfo oQueueInfo = null;
            OMQueueDevice oQueue = null;
            OMRendezvous oMutex = null;
            bool updateStateOnFail = false;
            /* get transport info */
            oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenQueue");
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenQueue");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenQueue");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenQueue");
                }
                updateStateOnFail = true;
                oMutex = new OMRendezvous();
                oQueueInfo = (OMQueueDeviceInfo)oDvInfo;
                oQueue = new OMQueueDevice(oQueueInfo.OMgetDeviceName(), (OMStreamCallback)oQueueInfo.OMgetCallback(), oQueueInfo.OMgetController(), oQueueInfo, oMutex, oQueueInfo.OMgetContext());
                oMutex.OMsignal(1, 0, false);
                if (oDvInfo.OMgetState() != 5 && oQueue.PRO_oEx != null)
                {
                    throw oQueue.PRO_oEx;
                }
            }
            catch (OMException x)
            {
                if (updateStateOnFail)
                {
                    oDvInfo.OMsetState(2);
                }
                throw OMErrors.OMappend(x, 1004, this, "OMopenQueue");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened queue " + sName);
        }

        /// <summary>
        /// Enables a transport for transmission of application-level messages.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableQueue(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableQueue");
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableQueue");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableQueue");
                }
                if (oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableQueue");
                }
                oDvInfo.OMenableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled queue " + sName);
        }

        /// <summary>
        /// Disables a transport for transmission of application-level messages.
        /// </summary>
        /// <param name="oDvInfo"> The transport to disable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableQueue(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableQueue");
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableQueue");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableQueue");
                }
                if (!oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableQueue");
                }
                oDvInfo.OMdisableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled queue " + sName);
        }

        public void OMdropQueue(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdropQueue");
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMdropQueue");
                }
                OMQueueDeviceInfo oQueueInfo = (OMQueueDeviceInfo)oDvInfo;
                OMQueueDevice oQueueDv = (OMQueueDevice)oQueueInfo.OMgetDevice();
                int iState = oQueueInfo.OMgetState();
                /* make sure it is in a usable state! */
                if (iState != 3 && iState != 4 && iState != 6 && iState != 7 && iState != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdropQueue");
                }
                oQueueDv.OMdropQueue();
            }
            catch (System.NullReferenceException)
            {
                throw OMErrors.OMcreate(11, this, "OMdropQueue");
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("dropped queue " + sName);
        }

        /// <summary>
        /// Destroys transport created by a call to OMaddQueue.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseQueue(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseQueue");
            }
            try
            {
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseQueue");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseQueue");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseQueue");
                }
                if (((OMQueueDeviceInfo)oDvInfo).OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(9, this, "OMcloseQueue");
                }
                ((OMQueueDeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed queue " + sName);
        }

        /// <summary>
        /// Removes transport created by a call to OMaddQueue.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveQueue(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveQueue");
                }
                if (oDvInfo.OMgetType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveQueue");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveQueue");
                }
                OMQueueDeviceInfo oQueueInfo = (OMQueueDeviceInfo)oDvInfo;
                com.prideren.zenberix.callbacks.OMStdCB cb;
                /* put back page enc */
                if ((cb = (com.prideren.zenberix.callbacks.OMStdCB)oQueueInfo.OMgetCallback()) != null)
                {
                    OMputEncRef((OMEnc)cb.OMgetPageEnc());
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveQueue");
                }
                logAction("removed queue " + sName);
            }
        }

        /// <summary>
        /// Creates a new timer and adds it to the list of devices.
        /// </summary>
        /// <param name="sName"> The new timer's name. </param>
        /// <param name="sCallback"> The callback associated with the timer. </param>
        /// <param name="lFrequency"> The frequency of the timer. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddTimer(string sName, string sCallback, long lFrequency)
        {
            OMaddTimer(sName, null, lFrequency, CALLBACKS_ENC_NAME, sCallback, null, null, null);
        }

        /// <summary>
        /// Creates a new timer and adds it to the list of devices.
        /// </summary>
        /// <param name="sName"> The new timer's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// timer is related. </param>
        /// <param name="lFrequency"> The frequency of the timer. </param>
        /// <param name="sCBEnc"> The name of the callback encyclopaedia
        /// for the timer's device. </param>
        /// <param name="sCallback"> The callback associated with the timer. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddTimer(string sName, string sRelatedDevice, long lFrequency, string sCBEnc, string sCallback, string sFinishOpen, string sStartClose, object oContext)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdTimerCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;

                if (sName == null || sCBEnc == null || sCallback == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddTimer");
                }
                if (lFrequency <= 0)
                {
                    throw OMErrors.OMcreate(6, this, "OMaddTimer");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddTimer");
                }

                OMTimerDeviceInfo oTimerInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdTimerCB)createCB(sCBEnc, sCallback, 2);
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    oTimerInfo = new OMTimerDeviceInfo(sName, sRelatedDevice, lFrequency, oCallback, oFinishOpen, oStartClose, oContext, this);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "OMaddTimer");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oTimerInfo;
                    PRO_oDeviceList.Add(oTimerInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMaddTimer");
                }
                logAction("added timer " + sName);
            }
        }

        /// <summary>
        /// Creates a new input file transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new input file's name. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddInputFile(string sName, string sCallback)
        {
            OMaddInputFile(sName, sName, null, PAGES_ENC_NAME, CALLBACKS_ENC_NAME, sCallback, null, null, null, null);
        }

        /// <summary>
        /// Creates a new input file transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new input file's name. </param>
        /// <param name="sPhysicalName"> The input file name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCBEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when reads
        /// are completed. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="sEndNotify"> The name of the notify-finish
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddInputFile(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCBEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, object oContext)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdStreamCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oEndNotify = null;

                if (sName == null || sCBEnc == null || sCallback == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddInputFile");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddInputFile");
                }

                OMIODeviceInfo oFileInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdStreamCB)createCB(sCBEnc, sCallback, 3);
                    if (sPageEnc != null)
                    {
                        oCallback.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                    }
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    if (sEndNotify != null && sEndNotify.Length != 0)
                    {
                        oEndNotify = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sEndNotify, 5);
                    }
                    oFileInfo = new OMIODeviceInfo(sName, sPhysicalName, null, sRelatedDevice, false, oCallback, oFinishOpen, oStartClose, oEndNotify, null, "system", oContext, 3, 0, sName, this, OMTags.DEFAULT_PRIORITY, 17, 1);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "OMaddInputFile");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oFileInfo;
                    PRO_oDeviceList.Add(oFileInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMaddInputFile");
                }
                logAction("added input file " + sName);
            }
        }

        /// <summary>
        /// Creates a new client transport and adds it to the list of
        /// devices.
        /// <para> Uses defaults where possible.</para>
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="iEncoding"> Encoding usded. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddClient(string sName, string sCallback, int iEncoding)
        {
            OMaddClient(sName, sName, null, PAGES_ENC_NAME, CALLBACKS_ENC_NAME, sCallback, null, null, null, RECOVER_FREQUENCY, null, iEncoding);
        }

        /// <summary>
        /// Creates a new client transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sPhysicalName"> The physical name of the new
        /// transport's device. </param>
        /// <param name="sProxyAddr"> The address of the client's
        /// proxy.
        /// </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="sFinishOpen"> The name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sEndNotify"> A finishing notifier, may be null </param>
        /// <param name="sSalvager"> The name of the salvager callback,
        /// may be null </param>
        /// <param name="sEnvKey"> The name of the environment string
        /// containing the Host List against which client's proxy will be checked. </param>
        /// <param name="lFrequency"> The frequency with which the new
        /// transport retries when it fails to open. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iEncoding"> Encoding to use. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddClient(string sName, string sPhysicalName, string sProxyAddr, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, string sSalvager, string sEnvKey, long lFrequency, object oContext, int iEncoding)
        {

            initAddClient(sName, sPhysicalName, sProxyAddr, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, sEndNotify, sSalvager, sEnvKey, lFrequency, oContext, false, 17, iEncoding);
        }

        /// <summary>
        /// Creates a new client transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sPhysicalName"> The physical name of the new
        /// transport's device. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="sFinishOpen"> The  name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The  name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sSalvager"> The name of the salvager callback,
        /// may be null </param>
        /// <param name="lFrequency"> The frequency with which the new
        /// transport retries when it fails to open. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iEncoding"> Encoding to use. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddClient(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sSalvager, long lFrequency, object oContext, int iEncoding)
        {
            initAddClient(sName, sPhysicalName, null, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, sSalvager, "system", lFrequency, oContext, false, 17, iEncoding);
        }

        /// <summary>
        /// Creates a new SSL client transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sPhysicalName"> The physical name of the new
        /// transport's device. </param>
        /// <param name="sProxyAddr"> The address of the client's
        /// proxy, may be null. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCertFile"> The certificate file to be read by SSL
        /// layer, may be null. </param>
        /// <param name="sCertName"> Name of the ssl certificate, may be
        /// null. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="sFinishOpen"> The name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sEndNotify"> A finishing notifier, may be null </param>
        /// <param name="sSalvager"> The name of the salvager callback,
        /// may be null </param>
        /// <param name="sEnvKey"> The name of the environment string
        /// containing the Host List against which client's proxy will be checked. </param>
        /// <param name="lFrequency"> The frequency with which the new
        /// transport retries when it fails to open. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddSslClient(string sName, string sPhysicalName, string sProxyAddr, string sRelatedDevice, string sCertFile, string sCertName, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, string sSalvager, string sEnvKey, long lFrequency, object oContext, int iEncoding)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdStreamCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oEndNotify = null;

                if (sName == null || sCallbackEnc == null || sCallback == null || sEnvKey == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddSslClient");
                }
                if (lFrequency <= 0)
                {
                    throw OMErrors.OMcreate(6, this, "OMaddSslClient");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddSslClient");
                }

                OMSslDeviceInfo oSslClientInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdStreamCB)createCB(sCallbackEnc, sCallback, 3);
                    if (sPageEnc != null)
                    {
                        oCallback.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                    }
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCallbackEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCallbackEnc, sStartClose, 5);
                    }
                    if (sEndNotify != null && sEndNotify.Length != 0)
                    {
                        oEndNotify = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCallbackEnc, sEndNotify, 5);
                    }
                    oSslClientInfo = new OMSslDeviceInfo(sName, sPhysicalName, sProxyAddr, sRelatedDevice, false, oCallback, oFinishOpen, oStartClose, oEndNotify, sSalvager, oContext, 1, lFrequency, sName, this, OMTags.DEFAULT_PRIORITY, 17, iEncoding, sCertFile, sCertName, sEnvKey);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "OMaddSslClient");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oSslClientInfo;
                    PRO_oDeviceList.Add(oSslClientInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMaddSslClient");
                }
                logAction("added ssl client " + sName);
            }
        }

        /// <summary>
        /// Adds a TNL (OMTransNet.dll) client transport to the list of devices.
        /// Calls the OMaddClient method with TNL flag set.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddTnlClient(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sSalvager, long lFrequency, object oContext)
        {
            initAddClient(sName, sPhysicalName, null, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, sSalvager, "system", lFrequency, oContext, false, 18, 1);
        }

        /// <summary>
        /// Adds a  broadcasting client transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sPhysicalName"> The physical name of the new
        /// client's device. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="sFinishOpen"> The  name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The  name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sEndNotify"> A finishing notifier, may be null </param>
        /// <param name="sSalvager"> The name of the salvager callback,
        /// may be null </param>
        /// <param name="lFrequency"> The frequency with which the new
        /// transport retries when it fails to open. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iEncoding"> Encoding to use. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastClient(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, string sSalvager, long lFrequency, object oContext, int iEncoding)
        {
            initAddClient(sName, sPhysicalName, null, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, sEndNotify, sSalvager, "system", lFrequency, oContext, true, 17, iEncoding);
        }

        /// <summary>
        /// Creates a new broadcasting client transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The name of the new client. </param>
        /// <param name="sPhysicalName"> The physical name of the new
        /// client's device. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate on reads. </param>
        /// <param name="sFinishOpen"> The  name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The  name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sSalvager"> The name of the salvager callback,
        /// may be null </param>
        /// <param name="lFrequency"> The frequency with which the new
        /// transport retries when it fails to open. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iEncoding"> Encoding to use. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastClient(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sSalvager, long lFrequency, object oContext, int iEncoding)
        {
            initAddClient(sName, sPhysicalName, null, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, sSalvager, "system", lFrequency, oContext, true, 17, iEncoding);
        }

        /// <summary>
        /// Adds a broadcasting TNL (OMTransNet.dll) client transport to the list of devices.
        /// Calls the OMaddBroadcastClient method with TNL flag set.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastTnlClient(string sName, string sPhysicalName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sSalvager, long lFrequency, object oContext)
        {
            initAddClient(sName, sPhysicalName, null, sRelatedDevice, sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, sSalvager, "system", lFrequency, oContext, true, 18, 1);

        }

        /// <summary>
        /// Returns the callback of a specified transport.
        /// </summary>
        /// <param name="sName"> The transport name. </param>
        /// <returns> The transport's callback. </returns>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual OMCallback OMgetCallback(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMgetCallback");
            }
            return oDvInfo.OMgetCallback();
        }

        /// <summary>
        /// Returns the open-finish callback of a transport.
        /// </summary>
        /// <param name="sName"> The transport name. </param>
        /// <returns> The transport's finish-open callback. </returns>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual OMCallback OMgetFinishOpen(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMgetFinishOpen");
            }
            return oDvInfo.OMgetFinishOpen();
        }

        /// <summary>
        /// Returns the start-close callback of a transport.
        /// </summary>
        /// <param name="sName"> The transport name. </param>
        /// <returns> The transport's start-close callback. </returns>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual OMCallback OMgetStartClose(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMgetStartClose");
            }
            return oDvInfo.OMgetStartClose();
        }

        /// <summary>
        /// Returns the end-notify callback of a transport.
        /// </summary>
        /// <param name="sName"> The transport name. </param>
        /// <returns> The transport's  end-notify callback. </returns>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual OMCallback OMgetEndNotifier(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMgetStartClose");
            }
            return oDvInfo.OMgetEndNotifier();
        }

        /// <summary>
        /// Creates a new filter transport and adds it to the list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="sEndNotify"> The name of the notify-finish
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events.  May be null </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, sEndNotify, oContext, iPriority, false);
        }

        /// <summary>
        /// Creates a new filter transport and adds it to the list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, oContext, iPriority, false);
        }

        /// <summary>
        /// Creates a new filter transport and adds it to the list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, null, null, null, oContext, iPriority, false);
        }

        /// <summary>
        /// Creates a new filter transport and adds it to the list of devices.
        /// Priority default is set to Normal.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, object oContext)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, null, null, null, oContext, OMTags.DEFAULT_PRIORITY, false);
        }

        /// <summary>
        /// Creates a new broadcasting filter transport and adds it to the
        /// list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="sEndNotify"> The name of the notify-finish
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, sEndNotify, oContext, iPriority, true);
        }

        /// <summary>
        /// Creates a new broadcasting filter transport and adds it to the
        /// list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, string sFinishOpen, string sStartClose, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, sFinishOpen, sStartClose, null, oContext, iPriority, true);
        }

        /// <summary>
        /// Creates a new broadcasting filter transport and adds it to the
        /// list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <param name="iPriority"> Thread priority for server.
        /// </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, object oContext, ThreadPriority iPriority)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, null, null, null, oContext, iPriority, true);
        }

        /// <summary>
        /// Creates a new broadcasting filter transport and adds it to the
        /// list of devices.
        /// </summary>
        /// <param name="sName"> The new filter's name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// filter is related. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sCallback"> The callback to generate when filtering.</param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastServer(string sName, string sRelatedDevice, string sPageEnc, string sCallbackEnc, string sCallback, object oContext)
        {
            initAddServer(sName, sRelatedDevice, null, "system", sPageEnc, sCallbackEnc, sCallback, null, null, null, oContext, OMTags.DEFAULT_PRIORITY, true);
        }

        /// <summary>
        /// Creates a new admin connector transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new connector's name. </param>
        /// <param name="sCallback"> The callback to generate when data
        /// arrives.</param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddConnector(string sName, string sCallback)
        {
            OMaddConnector(sName, sName, null, CALLBACKS_ENC_NAME, PAGES_ENC_NAME, CONNECTOR_CALLBACK, sCallback, "", "", 1, null);
        }

        /// <summary>
        /// Creates a new connector transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new connector's name. </param>
        /// <param name="sPhysicalDevice"> The new connector's device. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCnnctrCallback"> The callback to generate when data
        /// arrives.</param>
        /// <param name="sAdminCallback"> The callback to receive information
        /// parsed by the connector. </param>
        /// <param name="sFinishOpen"> The name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="iEncoding"> Encoding used. </param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCallbackEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, int iEncoding, object oContext)
        {
            initAddConnector(sName, sPhysicalDevice, sRelatedDevice, sCallbackEnc, sPageEnc, sCnnctrCallback, sAdminCallback, sFinishOpen, sStartClose, oContext, false, 17, null, iEncoding);
        }

        /// <summary>
        /// Creates a new TNL (OMTransNet.dll) connector transport and adds it
        /// to the list of devices.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddTnlConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCallbackEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, object oContext)
        {
            initAddConnector(sName, sPhysicalDevice, sRelatedDevice, sCallbackEnc, sPageEnc, sCnnctrCallback, sAdminCallback, sFinishOpen, sStartClose, oContext, false, 18, null, 1);
        }

        /// <summary>
        /// Creates a new broadcasting connector transport and adds it
        /// to the list of devices.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCallbackEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, object oContext)
        {
            initAddConnector(sName, sPhysicalDevice, sRelatedDevice, sCallbackEnc, sPageEnc, sCnnctrCallback, sAdminCallback, sFinishOpen, sStartClose, oContext, true, 17, null, 1);
        }

        /// <summary>
        /// Creates a new broadcasting TNL (OMTransNet.dll) connector transport and adds it
        /// to the list of devices.
        /// </summary>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastTnlConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCallbackEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, object oContext)
        {
            initAddConnector(sName, sPhysicalDevice, sRelatedDevice, sCallbackEnc, sPageEnc, sCnnctrCallback, sAdminCallback, sFinishOpen, sStartClose, oContext, true, 18, null, 1);
        }

        /// <summary>
        /// Creates a new SSL connector transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new connector's name. </param>
        /// <param name="sPhysicalDevice"> The new connector's device. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sPageEnc"> The name of the page encyclopaedia to
        /// associate with the device </param>
        /// <param name="sCnnctrCallback"> The callback to generate when data
        /// arrives.</param>
        /// <param name="sAdminCallback"> The callback to receive information
        /// parsed by the connector. </param>
        /// <param name="sFinishOpen"> The name of the callback to
        /// generate when the transport has finished opening, may be null </param>
        /// <param name="sStartClose"> The name of the callback to
        /// generate when the transport has finished closing, may be null </param>
        /// <param name="sCertFile"> Name of the certificate file, may be null.</param>
        /// <param name="iEncoding"> Encoding used .</param>
        /// <param name="oContext"> An object to correlate this device with
        /// generated events </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddSslConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCallbackEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, string sCertFile, int iEncoding, object oContext)
        {

            initAddConnector(sName, sPhysicalDevice, sRelatedDevice, sCallbackEnc, sPageEnc, sCnnctrCallback, sAdminCallback, sFinishOpen, sStartClose, oContext, false, 17, sCertFile, iEncoding);
        }

        /// <summary>
        /// Creates a new output file transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new output file's name. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddOutputFile(string sName)
        {
            OMaddOutputFile(sName, sName, null, CALLBACKS_ENC_NAME, null, null);
        }

        /// <summary>
        /// Creates a new output file transport and adds it to the list of
        /// devices.
        /// </summary>
        /// <param name="sName"> The new output file's name. </param>
        /// <param name="sPhysicalName"> The output file name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddOutputFile(string sName, string sPhysicalName, string sRelatedDevice, string sCallbackEnc, string sFinishOpen, string sStartClose)
        {

            initAddOutputFile(sName, sPhysicalName, sRelatedDevice, sCallbackEnc, sFinishOpen, sStartClose, false);
        }

        /// <summary>
        /// Creates a new broadcasting output file transport and adds it to the
        /// list of devices.
        /// </summary>
        /// <param name="sName"> The new output file's name. </param>
        /// <param name="sPhysicalName"> The output file name. </param>
        /// <param name="sRelatedDevice"> The device to which the new
        /// transport is related. </param>
        /// <param name="sCallbackEnc"> The name of the callback encyclopaedia
        /// for the transport's device. </param>
        /// <param name="sFinishOpen"> The name of the open-finish
        /// callback, may be null. </param>
        /// <param name="sStartClose"> The name of the close-start
        /// callback, may be null </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMaddBroadcastOutputFile(string sName, string sPhysicalName, string sRelatedDevice, string sCallbackEnc, string sFinishOpen, string sStartClose)
        {

            initAddOutputFile(sName, sPhysicalName, sRelatedDevice, sCallbackEnc, sFinishOpen, sStartClose, true);
        }

        /// <summary>
        /// Signals transport timer to recover.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenTimer(string sName)
        {
            OMDeviceInfo oDvInfo = null;
            OMTimerDeviceInfo oTimerInfo = null;
            bool updateStateOnFail = false;
            /* get transport info */
            oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenTimer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenTimer");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenTimer");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenTimer");
                }
                updateStateOnFail = true;
                OMRendezvous oMutex = new OMRendezvous();
                oTimerInfo = (OMTimerDeviceInfo)oDvInfo;
                OMTimerDevice oTimer = new OMTimerDevice(oTimerInfo.OMgetDeviceName(), oTimerInfo.OMgetFrequency(), (OMTimerCallback)oTimerInfo.OMgetCallback(), oTimerInfo.OMgetContext(), oTimerInfo.OMgetController(), oTimerInfo, oMutex);
                oMutex.OMsignal(1, 0, false);
                if (oDvInfo.OMgetState() != 5 && oTimer.PRO_oEx != null)
                {
                    throw oTimer.PRO_oEx;
                }
            }
            catch (OMException x)
            {
                if (updateStateOnFail)
                {
                    oDvInfo.OMsetState(2);
                }
                throw OMErrors.OMappend(x, 1004, this, "OMopenTimer");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened timer " + sName);
        }

        /// <summary>
        /// Removes a timer after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveTimer(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveTimer");
                }
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveTimer");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveTimer");
                }
                OMTimerDeviceInfo oTimerInfo = (OMTimerDeviceInfo)oDvInfo;
                com.prideren.zenberix.callbacks.OMStdCB oCallback = null;
                /* put back page enc */
                if ((oCallback = (com.prideren.zenberix.callbacks.OMStdCB)oTimerInfo.OMgetCallback()) != null)
                {
                    OMputEncRef((OMEnc)oCallback.OMgetPageEnc());
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveTimer");
                }
                logAction("removed timer " + sName);
            }
        }

        /// <summary>
        /// Removes a connector after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveConnector(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveConnector");
                }
                if (oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveConnector");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveConnector");
                }
                OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                com.prideren.zenberix.callbacks.OMStdCnnctrCB oCallback;
                if ((oCallback = (com.prideren.zenberix.callbacks.OMStdCnnctrCB)oCnnctrInfo.OMgetCallback()) != null)
                {
                    OMputEncRef(oCallback.OMgetCallbackEnc());
                    oCallback.OMunsetStreamEnc();
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                    if (oCnnctrInfo.OMgetBroadcastFlag())
                    {
                        PRO_oBroadcastDvMap.Remove(sName);
                        PRO_oBroadcastDvList.Remove(oDvInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveConnector");
                }
                logAction("removed connector " + sName);
            }
        }

        /// <summary>
        /// Removes a client after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveClient(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveClient");
                }
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveClient");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveClient");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveClient");
                }
                /* put back page enc */
                com.prideren.zenberix.callbacks.OMStdCB cb;
                if ((cb = (com.prideren.zenberix.callbacks.OMStdCB)oIODvInfo.OMgetCallback()) != null)
                {
                    OMputEncRef((OMEnc)cb.OMgetPageEnc());
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                    if (oIODvInfo.OMgetBroadcastFlag())
                    {
                        PRO_oBroadcastDvMap.Remove(sName);
                        PRO_oBroadcastDvList.Remove(oDvInfo);
                    }
                    oDvInfo.OMclearEnableRecovery();
                    oDvInfo.OMclearRecoveryFlag();
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveClient");
                }
                logAction("removed client " + sName);
            }

        }

        /// <summary>
        /// Removes an input file transport after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveInputFile(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveInputFile");
                }
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveInputFile");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveInputFile");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveInputFile");
                }
                /* put back page enc */
                com.prideren.zenberix.callbacks.OMStdCB cb;
                if ((cb = (com.prideren.zenberix.callbacks.OMStdCB)oIODvInfo.OMgetCallback()) != null)
                {
                    OMputEncRef((OMEnc)cb.OMgetPageEnc());
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                    if (oIODvInfo.OMgetBroadcastFlag())
                    {
                        PRO_oBroadcastDvMap.Remove(sName);
                        PRO_oBroadcastDvList.Remove(oDvInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveInputFile");
                }
                logAction("removed input file " + sName);
            }
        }

        /// <summary>
        /// Removes an output file transport after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveOutputFile(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveOutputFile");
                }
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveOutputFile");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveOutputFile");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveOutputFile");
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                    if (oIODvInfo.OMgetBroadcastFlag())
                    {
                        PRO_oBroadcastDvMap.Remove(sName);
                        PRO_oBroadcastDvList.Remove(oDvInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveOutputFile");
                }
                logAction("removed output file " + sName);
            }
        }

        /// <summary>
        /// Removes a server after release from its transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to remove. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMremoveServer(string sName)
        {
            lock (this)
            {
                OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, false);
                if (oDvInfo == null)
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveServer");
                }
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveServer");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(9, this, "OMremoveServer");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMremoveServer");
                }
                /* put back page enc */
                com.prideren.zenberix.callbacks.OMStdCB cb;
                if ((cb = (com.prideren.zenberix.callbacks.OMStdCB)oIODvInfo.OMgetCallback()) != null)
                {
                    OMputEncRef((OMEnc)cb.OMgetPageEnc());
                }
                try
                {
                    PRO_oDeviceMap.Remove(sName);
                    PRO_oDeviceList.Remove(oDvInfo);
                    if (oIODvInfo.OMgetBroadcastFlag())
                    {
                        PRO_oBroadcastDvMap.Remove(sName);
                        PRO_oBroadcastDvList.Remove(oDvInfo);
                    }
                    oDvInfo.OMclearEnableRecovery();
                    oDvInfo.OMclearRecoveryFlag();
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "OMremoveServer");
                }
                logAction("removed server " + sName);
            }
        }

        /// <summary>
        /// Enables a transport timer for transmission of application-level
        /// messages.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableTimer(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableTimer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableTimer");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableTimer");
                }
                if (oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableTimer");
                }
                oDvInfo.OMenableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled timer " + sName);
        }

        /// <summary>
        /// Sets the frequency of a timer device.
        /// </summary>
        /// <param name="oDvInfo"> Info block of the timer to change
        /// frequency. </param>
        /// <param name="lFreq"> The new frequency. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMsetTimerFreq(string sName, long lFreq)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMsetTimerFreq");
            }
            try
            {
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMsetTimerFreq");
                }
                OMTimerDevice oTimerDv = (OMTimerDevice)oDvInfo.OMgetDevice();
                if (oTimerDv == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMsetTimerFreq");
                }
                oTimerDv.OMsetTimerFreq(lFreq);
                ((OMTimerDeviceInfo)oDvInfo).OMsetFrequency(lFreq);
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("set timer freq of " + sName + " to " + lFreq);
        }

        /// <summary>
        /// Enables a transport for input.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableInput(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableInput");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableInput");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableInput");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableInput");
                }
                if (oIODvInfo.OMisInputEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableInput");
                }
                oIODvInfo.OMenableInput();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled input for " + sName);
        }

        /// <summary>
        /// Enables auto recovery of input device.
        /// </summary>
        /// <param name="oDevInfo"> The dev to recover inp to. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableInputRecovery(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableInputRecovery");
            }
            try
            {
                if (oDvInfo.OMgetType() == 3)
                {
                    OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                    if (oCnnctrInfo.OMgetEnableStateRcvry())
                    {
                        throw OMErrors.OMcreate(8, this, "OMenableInputRecovery");
                    }
                    oCnnctrInfo.OMsetEnableStateRcvry(true);
                }
                else if (oDvInfo.OMgetType() == 2)
                {
                    OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDvInfo;
                    int iIOType = oIODevInfo.OMgetIOType();
                    if (iIOType != 1 && iIOType != 2 && iIOType != 3)
                    {
                        throw OMErrors.OMcreate(6, this, "OMenableInputRecovery");
                    }
                    if (oIODevInfo.OMgetInputRcvry())
                    {
                        throw OMErrors.OMcreate(8, this, "OMenableInputRecovery");
                    }
                    oIODevInfo.OMsetInputRcvry(true);
                }
                else
                {
                    throw OMErrors.OMcreate(6, this, "OMenableInputRecovery");
                }
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        /// <summary>
        /// Enables auto recovery of output device.
        /// </summary>
        /// <param name="oDevInfo"> The dev to recover out to. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableOutputRecovery(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableOutputRecovery");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableOutputRecovery");
                }
                OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODevInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableOutputRecovery");
                }
                if (oIODevInfo.OMgetOutputRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableOutputRecovery");
                }
                oIODevInfo.OMsetOutputRcvry(true);
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        /// <summary>
        /// Disables input auto recovery of input device.
        /// </summary>
        /// <param name="oDevInfo"> The dev to recover input to. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableInputRecovery(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableInputRecovery");
            }
            try
            {
                if (oDvInfo.OMgetType() == 2)
                {
                    OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDvInfo;
                    int iIOType = oIODevInfo.OMgetIOType();
                    if (iIOType != 1 && iIOType != 2 && iIOType != 3)
                    {
                        throw OMErrors.OMcreate(6, this, "OMdisableInputRecovery");
                    }
                    if (!oIODevInfo.OMgetInputRcvry())
                    {
                        throw OMErrors.OMcreate(8, this, "OMdisableInputRecovery");
                    }
                    oIODevInfo.OMsetInputRcvry(false);
                }
                else if (oDvInfo.OMgetType() == 3)
                {
                    OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                    if (!oCnnctrInfo.OMgetEnableStateRcvry())
                    {
                        throw OMErrors.OMcreate(8, this, "OMdisableInputRecovery");
                    }
                    oCnnctrInfo.OMsetEnableStateRcvry(false);
                }
                else
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableInputRecovery");
                }
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        /// <summary>
        /// Disables output auto recovery of output device.
        /// </summary>
        /// <param name="oDevInfo"> The dev to recover out to. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableOutputRecovery(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableOutputRecovery");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableOutputRecovery");
                }
                OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODevInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableOutputRecovery");
                }
                if (!oIODevInfo.OMgetOutputRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableOutputRecovery");
                }
                oIODevInfo.OMsetOutputRcvry(false);
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
        }

        /// <summary>
        /// Enables a transport for output.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableOutput(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableOutput");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableOutput");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableOutput");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableOutput");
                }
                if (oIODvInfo.OMisOutputEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableOutput");
                }
                oIODvInfo.OMenableOutput();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled output for " + sName);
        }

        /// <summary>
        /// Disables a transport for output.
        /// </summary>
        /// <param name="oDvInfo"> The transport to disable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableOutput(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableOutput");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableOutput");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableOutput");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableOutput");
                }
                if (!oIODvInfo.OMisOutputEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableOutput");
                }
                oIODvInfo.OMdisableOutput();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled output for " + sName);
        }

        /// <summary>
        /// Enables a connector transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMenableConnector(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMenableConnector");
            }
            try
            {
                if (oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMenableConnector");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMenableConnector");
                }
                if (oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableConnector");
                }
                oDvInfo.OMenableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("enabled connector " + sName);
        }

        /// <summary>
        /// Disables a connector transport for output.
        /// </summary>
        /// <param name="oDvInfo"> The transport to disable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableConnector(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableConnector");
            }
            try
            {
                if (oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableConnector");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableConnector");
                }
                if (!oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableConnector");
                }
                oDvInfo.OMdisableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled connector " + sName);
        }

        /// <summary>
        /// Disables input of a transport for input.
        /// </summary>
        /// <param name="oDvInfo"> The transport to enable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableInput(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableInput");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableInput");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 && iIOType != 2 && iIOType != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableInput");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableInput");
                }
                if (!oIODvInfo.OMisInputEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableInput");
                }
                oIODvInfo.OMdisableInput();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled input for " + sName);
        }

        /// <summary>
        /// Disables timer transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to disable. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMdisableTimer(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMdisableTimer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableTimer");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(11, this, "OMdisableTimer");
                }
                if (!oDvInfo.OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableTimer");
                }
                oDvInfo.OMdisableDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("disabled timer " + sName);
        }

        /// <summary>
        /// Destroys timer transport created by a call to OMaddTimer.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseTimer(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseTimer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseTimer");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseTimer");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseTimer");
                }
                if (((OMTimerDeviceInfo)oDvInfo).OMisDeviceEnabled())
                {
                    throw OMErrors.OMcreate(9, this, "OMcloseTimer");
                }
                ((OMTimerDeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed timer " + sName);
        }

        /// <summary>
        /// Destroys connector transport created by a call to
        /// OMaddConnector.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseConnector(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseConnector");
            }
            try
            {
                if (oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseConnector");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseConnector");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseConnector");
                }
                if (((OMConnectorInfo)oDvInfo).OMgetStatus().OMisEnabled())
                {
                    throw OMErrors.OMcreate(9, this, "OMcloseConnector");
                }
                ((OMConnectorInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed connector " + sName);
        }

        /// <summary>
        /// Destroys a client transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseClient(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseClient");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseClient");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseClient");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseClient");
                }
                ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed client " + sName);
        }

        /// <summary>
        /// Destroys input file transport created by a call to
        /// OMaddInputFile.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseInputFile(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseInputFile");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseInputFile");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseInputFile");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseInputFile");
                }
                ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed input file " + sName);
        }

        /// <summary>
        /// Destroys output file transport created by a call to
        /// OMaddOutputFile.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseOutputFile(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseOutputFile");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseOutputFile");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseOutputFile");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseOutputFile");
                }
                ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed output file " + sName);
        }

        /// <summary>
        /// Destroys filter transport.
        /// </summary>
        /// <param name="oDvInfo"> The transport to destroy. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMcloseServer(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMcloseServer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMcloseServer");
                }
                if (oDvInfo.OMgetState() == 2)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseServer");
                }
                if (oDvInfo.OMgetState() != 5)
                {
                    throw OMErrors.OMcreate(10, this, "OMcloseServer");
                }
                ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
            }
            catch (OMException x)
            {
                throw x;
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("closed server " + sName);
        }

        /// <summary>
        /// Signals transport to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenClient(string sName)
        {
            initOpenClient(sName, 10);
        }

        /// <summary>
        /// Signals transport to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenClientAsync(string sName)
        {
            initOpenClient(sName, 11);
        }

        /// <summary>
        /// Signals SSL client transport to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenSslClient(string sName)
        {
            OMDeviceInfo oDvInfo = null;
            OMSslDeviceInfo oSslDevInfo = null;
            OMSslClientDevice oSslClient = null;
            /* get transport info */
            oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenSslClient");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenSslClient");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenSslClient");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenSslClient");
                }
                oSslDevInfo = (OMSslDeviceInfo)oDvInfo;
                if (oSslDevInfo.OMgetIOType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenSslClient");
                }

                /* synchronous */
                oSslClient = new OMSslClientDevice(oSslDevInfo.OMgetDeviceName(), oSslDevInfo.OMgetPhysicalName(), oSslDevInfo.OMgetProxy(), (OMStreamCallback)oSslDevInfo.OMgetCallback(), oSslDevInfo.OMgetFinishOpen(), oSslDevInfo.OMgetContext(), oSslDevInfo.OMgetController(), oSslDevInfo, oSslDevInfo.OMgetEncoding());
            }
            catch (OMException x)
            {
                throw OMErrors.OMappend(x, 1004, this, "OMopenSslClient");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened ssl client " + sName);
        }

        /// <summary>
        /// Signals input file to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenInputFile(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenInputFile");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenInputFile");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenInputFile");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenInputFile");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenInputFile");
                }
                /* synchronous */
                new OMIOFileDevice(1, oIODvInfo.OMgetDeviceName(), oIODvInfo.OMgetPhysicalName(), (OMStreamCallback)oIODvInfo.OMgetCallback(), oIODvInfo.OMgetFinishOpen(), oIODvInfo.OMgetStartClose(), oIODvInfo.OMgetContext(), oIODvInfo.OMgetController(), oIODvInfo);
            }
            catch (OMException x)
            {
                throw OMErrors.OMappend(x, 1004, this, "OMopenInputFile");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened input file " + sName);
        }

        /// <summary>
        /// Signals output file to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenOutputFile(string sName)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenOutputFile");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenOutputFile");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenOutputFile");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenOutputFile");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 4)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenOutputFile");
                }
                new OMIOFileDevice(2, oIODvInfo.OMgetDeviceName(), oIODvInfo.OMgetPhysicalName(), null, oIODvInfo.OMgetFinishOpen(), oIODvInfo.OMgetStartClose(), null, oIODvInfo.OMgetController(), oIODvInfo);
            }
            catch (OMException x)
            {
                throw OMErrors.OMappend(x, 1004, this, "OMopenOutputFile");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened output file " + sName);
        }

        /// <summary>
        /// Signals filter transport to open.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <param name="oServerStream"> A user supplied object which actually
        /// implements the byte transport mechanism.  May be null.</param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenServer(string sName, OMServerStream oSrvrStream)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenServer");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenServer");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenServer");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenServer");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenServer");
                }
                new OMIOServerDevice(oIODvInfo.OMgetDeviceName(), oSrvrStream, (OMStreamCallback)oIODvInfo.OMgetCallback(), oIODvInfo.OMgetFinishOpen(), oIODvInfo.OMgetContext(), oIODvInfo.OMgetController(), oIODvInfo, oIODvInfo.OMgetPriority());
            }
            catch (OMException x)
            {
                throw OMErrors.OMappend(x, 1004, this, "OMopenServer");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened server " + sName);
        }

        /// <summary>
        /// Signals timer transport to recover.
        /// </summary>
        /// <param name="oDvInfo"> The transport to reopen. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        public virtual void OMopenConnector(string sName)
        {
            OMDeviceInfo oDvInfo = null;
            OMConnectorInfo oCnnctrInfo = null;
            bool updateStateOnFail = false;
            /* get transport info */
            oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenConnector");
            }
            try
            {
                if (oDvInfo.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenConnector");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenConnector");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenConnector");
                }
                updateStateOnFail = true;
                OMRendezvous oMutex = new OMRendezvous();
                oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                OMConnectorDevice oConnector = new OMConnectorDevice(oCnnctrInfo.OMgetDeviceName(), oCnnctrInfo.OMgetPhysicalName(), (OMConnectorCallback)oCnnctrInfo.OMgetCallback(), oCnnctrInfo.OMgetContext(), oCnnctrInfo.OMgetController(), oCnnctrInfo, oMutex, oCnnctrInfo.OMgetProtocol(), oCnnctrInfo.OMgetCertFile(), oCnnctrInfo.OMgetEncoding());
                /* async open */
                oMutex.OMsignal(1, 0, false);
                if (oDvInfo.OMgetState() != 5 && oConnector.PRO_oEx != null)
                {
                    throw oConnector.PRO_oEx;
                }
            }
            catch (OMException x)
            {
                if (updateStateOnFail)
                {
                    oDvInfo.OMsetState(2);
                }
                throw OMErrors.OMappend(x, 1004, this, "OMopenConnector");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened connector " + sName);
        }

        public virtual bool OMgetRecoverableFlag()
        {
            return PRO_bRecoverable;
        }

        /// <summary>
        /// Returns a list of all device names in the domain.
        /// </summary>
        /// <returns> A list of all device names in the domain. </returns>
        public virtual IList OMgetDeviceList()
        {
            lock (this)
            {
                return new ArrayList(PRO_oDeviceList);
            }
        }

        public virtual IList OMgetAliases()
        {
            return new ArrayList(PRO_oAliases);
        }

        public virtual IList OMgetEncList()
        {
            return new ArrayList(PRO_oEncList);
        }

        public virtual IList OMgetBroadcastDvList()
        {
            return PRO_oBroadcastDvList;
        }

        public virtual string OMgetSalvager()
        {
            return SALVAGER_CALLBACK;
        }

        public virtual OMEnc OMgetEnc(string sEnc)
        {
            if (sEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMgetEnc");
            }
            if (!PRO_oEncMap.Contains(sEnc))
            {
                throw OMErrors.OMcreate(7, this, "OMgetEnc");
            }
            return (OMEnc)PRO_oEncMap[sEnc];
        }

        public virtual OMEnc OMgetEncRef(string sEnc)
        {
            OMEnc oEnc = OMgetEnc(sEnc);
            oEnc.OMincRefCount();
            return oEnc;
        }

        public virtual void OMputEncRef(OMEnc oEnc)
        {
            if (oEnc == null || !((Hashtable)PRO_oEncMap).ContainsValue(oEnc))
            {
                return;
            }
            oEnc.OMdecRefCount();
            if (oEnc.OMgetRefCount() < 0)
            {
                throw OMErrors.OMcreate(1010, this, "OMputEncRef");
            }
        }

        public virtual void OMputEncRef(string sEnc)
        {
            if (sEnc == null || !PRO_oEncMap.Contains(sEnc))
            {
                return;
            }
            OMEnc oEnc = (OMEnc)PRO_oEncMap[sEnc];
            oEnc.OMdecRefCount();
            if (oEnc.OMgetRefCount() < 0)
            {
                throw OMErrors.OMcreate(1010, this, "OMputEncRef");
            }
        }

        public virtual OMPageEnc OMgetPageEnc(string sEnc)
        {
            OMEnc oEnc = OMgetEnc(sEnc);
            if (oEnc.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(7, this, "OMgetPageEnc");
            }
            return (OMPageEnc)oEnc;
        }

        public virtual OMPageEnc OMgetPageEncRef(string sEnc)
        {
            OMPageEnc oEnc = OMgetPageEnc(sEnc);
            oEnc.OMincRefCount();
            return oEnc;
        }

        public virtual void OMrunPage(string sAdminRq, StringBuilder oBuf)
        {
            OMPageEnc pgEnc = OMgetPageEncRef(PAGES_ENC_NAME);
            OMMessage oMsg = new OMMessage();
            OMNM oNm = new OMNM();
            oNm.OMaddAll(sAdminRq);
            string sPageName = oNm.OMgetDataString(0, 0);
            /* add a text tag to the appropriate place in the data tags */
            com.prideren.zenberix.callbacks.standard_admin_callback.addTextHeader(sPageName, new OMNM(), oMsg, "english", OMgetAdminName());
            pgEnc.OMrunPage("no_device", sPageName, oNm, oMsg, "english");
            OMNM oNmResult = new OMNM(oMsg);
            bool first = oNmResult.OMfirst();
            while (first)
            {
                string sText = oNmResult.OMgetDataString(20008, 0);
                if (!OMPage.empty(sText))
                {
                    oBuf.Append(sText);
                }
                first = oNmResult.OMnext();
            }
        }

        public virtual OMLexedEnc OMgetLexedPageEnc(string sEnc)
        {
            OMEnc oEnc = OMgetEnc(sEnc);
            if (oEnc.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(7, this, "OMgetLexedPageEnc");
            }
            try
            {
                return (OMLexedEnc)oEnc;
            }
            catch (InvalidCastException)
            {
                throw OMErrors.OMcreate(6, this, "OMgetLexedPageEnc");
            }
        }

        public virtual OMLexedEnc OMgetLexedPageEncRef(string sEnc)
        {
            OMLexedEnc oEnc = OMgetLexedPageEnc(sEnc);
            oEnc.OMincRefCount();
            return oEnc;
        }

        public virtual OMEnc OMgetCallbackEnc(string sEnc)
        {
            OMEnc oEnc = OMgetEnc(sEnc);
            if (oEnc.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(7, this, "OMgetCallbackEnc");
            }
            return oEnc;
        }

        public virtual OMEnc OMgetCallbackEncRef(string sEnc)
        {
            OMEnc oEnc = OMgetCallbackEnc(sEnc);
            oEnc.OMincRefCount();
            return oEnc;
        }

        /// <summary>
        /// Returns the number of transports in the domain.
        /// </summary>
        /// <returns> The number of transports. </returns>
        public virtual int OMgetDeviceCount()
        {
            lock (this)
            {
                return PRO_oDeviceMap.Count;
            }
        }

        public virtual int OMgetEncCount()
        {
            lock (this)
            {
                return PRO_oEncMap.Count;
            }
        }

        public virtual OMDeviceInfo OMgetDeviceInState(string sName, int iState, int iType, bool bLock)
        {
            OMDeviceInfo oDvInfo = null;
            if (sName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMgetDeviceInState");
            }
            lock (PRO_oDeviceLock)
            {
                if (!PRO_oDeviceMap.Contains(sName))
                {
                    return null;
                }
                oDvInfo = (OMDeviceInfo)PRO_oDeviceMap[sName];
                /* set state not important */
                if (iState != 8)
                {
                    if (oDvInfo.OMgetState() != iState)
                    {
                        return null;
                    }
                }
                /* type not important */
                if (iType != 6)
                {
                    if (oDvInfo.OMgetType() != iType)
                    {
                        return null;
                    }
                }
            }
            if (bLock)
            {
                oDvInfo.OMlockState();
            }
            return oDvInfo;
        }

        public virtual void OMsetUniqueName(string sUniqueName)
        {
            if (sUniqueName == null || sUniqueName.Length == 0)
            {
                throw OMErrors.OMcreate(11, this, "OMsetUniqueName");
            }
            PRO_sUniqueName = sUniqueName;
        }

        public virtual string OMgetUniqueName()
        {
            return PRO_sUniqueName;
        }

        public virtual string OMgetAdminName()
        {
            return PRO_sAdminName;
        }

        public virtual object OMgetCaller()
        {
            return PRO_oCaller;
        }

        public virtual string OMgetOutputCnnctrName()
        {
            return PRO_sOutputCnnctrName;
        }

        public virtual DateTime OMgetStartTime()
        {
            return PRO_oStartTime;
        }

        public virtual void OMaddPageEnc(string sEnc)
        {
            lock (this)
            {
                if (sEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddPageEnc");
                }
                OMPageEnc oEnc = new OMPageEnc(this, sEnc);
                if (PRO_oEncMap.Contains(sEnc))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddPageEnc");
                }
                PRO_oEncMap[sEnc] = oEnc;
                PRO_oEncList.Add(oEnc);
            }
        }

        /// <summary>
        /// Creates a new lexed page encyclopaedia with the given name.
        /// </summary>
        /// <param name="sEnc"> The name of the page encyclopaedia to add. </param>
        public virtual void OMaddLexedPageEnc(string sEnc)
        {
            lock (this)
            {
                if (sEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddLexedPageEnc");
                }
                OMLexedEnc oEnc = new OMLexedEnc(this, sEnc);
                oEnc.OMaddPackage("com.prideren.zenberix.pages");
                oEnc.OMaddPageRef("add_page_ref", "add_page_ref", "no help for now", 0, false);
                oEnc.OMaddPageRef("add_page_tbl", "add_page_tbl", "no help for now", 0, false);
                oEnc.OMaddPageRef("add_package_to_enc", "add_package_to_enc", "no help for now", 0, false);
                if (PRO_oEncMap.Contains(sEnc))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddLexedPageEnc");
                }
                PRO_oEncMap[sEnc] = oEnc;
                PRO_oEncList.Add(oEnc);
            }
        }

        public virtual void OMaddPageEnc(OMPageEnc oEnc)
        {
            lock (this)
            {
                if (oEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddPageEnc");
                }
                if (PRO_oEncMap.Contains(oEnc))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddPageEnc");
                }
                PRO_oEncMap[oEnc.OMgetName()] = oEnc;
                PRO_oEncList.Add(oEnc);
            }
        }

        public virtual void OMaddCallbackEnc(string sEnc)
        {
            lock (this)
            {
                if (sEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddCallbackEnc");
                }
                OMEnc oEnc = new OMEnc(sEnc, 1);
                if (PRO_oEncMap.Contains(sEnc))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddCallbackEnc");
                }
                PRO_oEncMap[sEnc] = oEnc;
                PRO_oEncList.Add(oEnc);
            }
        }

        public virtual void OMaddCallbackEnc(OMEnc oEnc)
        {
            lock (this)
            {
                if (oEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMaddCallbackEnc");
                }
                if (PRO_oEncMap.Contains(oEnc))
                {
                    throw OMErrors.OMcreate(8, this, "OMaddCallbackEnc");
                }
                PRO_oEncMap[oEnc.OMgetName()] = oEnc;
                PRO_oEncList.Add(oEnc);
            }
        }

        public virtual OMEnc OMremoveEnc(string sEnc)
        {
            lock (this)
            {
                OMEnc oEnc = null;
                if (sEnc == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMremoveEnc");
                }
                if (!PRO_oEncMap.Contains(sEnc))
                {
                    throw OMErrors.OMcreate(7, this, "OMremoveEnc");
                }
                oEnc = (OMEnc)PRO_oEncMap[sEnc];
                PRO_oEncMap.Remove(sEnc);
                PRO_oEncList.Remove(oEnc);
                return oEnc;
            }
        }

        /// <summary>
        /// Shutdown the domain controller without exiting the process.
        /// </summary>
        public virtual void OMshutdown()
        {
            lock (this)
            {
                if (!OMPrimal.PRO_bLicensed)
                {
                    return;
                }
                uninit(null);
            }
        }

        public virtual bool OMloggingEnabled()
        {
            return PRO_bLogAction;
        }

        public virtual void OMenableLogging()
        {
            PRO_bLogAction = true;
        }

        public virtual void OMdisableLogging()
        {
            PRO_bLogAction = false;
        }

        public virtual void OMsetLogAction(string sAction)
        {
            if (sAction.CompareTo("log_and_trace") == 0)
            {
                PRO_iLogAction = LOG_ACTION_TRACE_AND_LOG;
            }
            else if (sAction.CompareTo("log_only") == 0)
            {
                PRO_iLogAction = LOG_ACTION_LOG_ONLY;
            }
            else if (sAction.CompareTo("trace_only") == 0)
            {
                PRO_iLogAction = LOG_ACTION_TRACE_ONLY;
            }
            else
            {
                throw OMErrors.OMcreate(6, this, "OMsetLogAction");
            }
        }

        public virtual bool OMpageLoggingEnabled()
        {
            return PRO_bLogPage;
        }

        public virtual void OMenablePageLogging()
        {
            PRO_bLogPage = true;
        }

        public virtual void OMdisablePageLogging()
        {
            PRO_bLogPage = false;
        }

        public virtual OMCallOut OMgetCallOut(bool bAllowDups)
        {
            OMCallOut oCallOut = new OMCallOut(bAllowDups);
            PRO_oCallOutStore.Add(oCallOut);
            return oCallOut;
        }

        public virtual void OMputCallOut(OMCallOut oCallOut)
        {
            if (oCallOut == null)
            {
                throw OMErrors.OMcreate(11, this, "OMputCallOut");
            }
            if (!PRO_oCallOutStore.Contains(oCallOut))
            {
                throw OMErrors.OMcreate(7, this, "OMputCallOut");
            }
            PRO_oCallOutStore.Remove(oCallOut);
            oCallOut.OMclose();
        }

        /// <summary>
        /// Internal admin tools.
        /// </summary>
        public bool OMenableAdminCnnctr()
        {
            if (!PRO_bOpenCnnctrs)
            {
                return false;
            }
            try
            {
                OMenableConnector(PRO_sAdminName);
            }
            catch (OMException x)
            {
                if (x.OMgetLastError() == 8)
                {
                    return false;
                }
                else
                {
                    throw x;
                }
            }
            return true;
        }

        public virtual void OMstoreObject(string sKey, object oObj)
        {
            PRO_oObjectStore[sKey] = oObj;
        }

        public virtual object OMfetchObject(string sKey)
        {
            return PRO_oObjectStore[sKey];
        }

        public virtual void OMremoveObject(object oObj)
        {
            PRO_oObjectStore.Remove(oObj);
        }

        public virtual IDictionary OMgetObjectStore()
        {
            return new Hashtable(PRO_oObjectStore);
        }

        protected internal virtual void logAction(string sLogMsg)
        {
            if (PRO_bLogAction)
            {
                if (PRO_iLogAction == LOG_ACTION_LOG_ONLY || PRO_iLogAction == LOG_ACTION_TRACE_AND_LOG)
                {
                    OMMisc.OMlog(sLogMsg);
                }
                if (PRO_iLogAction == LOG_ACTION_TRACE_ONLY || PRO_iLogAction == LOG_ACTION_TRACE_AND_LOG)
                {
                    OMMisc.OMtrace(sLogMsg);
                }
            }
        }

        protected void initAddClient(string sName, string sPhysicalName, string sProxyAddr, string sRelatedDevice, string sPageEnc, string sCBEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, string sSalvager, string sEnvKey, long lFrequency, object oContext, bool bBroadcast, int iProtocol, int iEncoding)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdStreamCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oEndNotify = null;

                if (sName == null || sCBEnc == null || sCallback == null || sEnvKey == null)
                {
                    throw OMErrors.OMcreate(11, this, "initAddClient");
                }
                if (lFrequency <= 0)
                {
                    throw OMErrors.OMcreate(6, this, "initAddClient");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "initAddClient");
                }

                OMIODeviceInfo oClientInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdStreamCB)createCB(sCBEnc, sCallback, 3);
                    if (sPageEnc != null)
                    {
                        oCallback.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                    }
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    if (sEndNotify != null && sEndNotify.Length != 0)
                    {
                        oEndNotify = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sEndNotify, 5);
                    }
                    oClientInfo = new OMIODeviceInfo(sName, sPhysicalName, sProxyAddr, sRelatedDevice, bBroadcast, oCallback, oFinishOpen, oStartClose, oEndNotify, sSalvager, sEnvKey, oContext, 1, lFrequency, sName, this, OMTags.DEFAULT_PRIORITY, iProtocol, iEncoding);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "initAddClient");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oClientInfo;
                    PRO_oDeviceList.Add(oClientInfo);
                    if (bBroadcast)
                    {
                        PRO_oBroadcastDvMap[sName] = sName;
                        PRO_oBroadcastDvList.Add(oClientInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "initAddClient");
                }
                logAction("added client " + sName);
            }
        }

        protected internal virtual void initOpenClient(string sName, int iBlockingMode)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 8, 6, true);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMopenClient");
            }
            try
            {
                if (oDvInfo.OMgetType() != 2)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenClient");
                }
                if (oDvInfo.OMgetState() == 5)
                {
                    throw OMErrors.OMcreate(8, this, "OMopenClient");
                }
                if (oDvInfo.OMgetState() != 2)
                {
                    throw OMErrors.OMcreate(10, this, "OMopenClient");
                }
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                if (oIODvInfo.OMgetIOType() != 1)
                {
                    throw OMErrors.OMcreate(6, this, "OMopenClient");
                }

                /* synchronous or asynchronous */
                new OMIOClientDevice(oIODvInfo.OMgetDeviceName(), oIODvInfo.OMgetPhysicalName(), oIODvInfo.OMgetProxy(), (OMStreamCallback)oIODvInfo.OMgetCallback(), oIODvInfo.OMgetFinishOpen(), oIODvInfo.OMgetContext(), oIODvInfo.OMgetController(), oIODvInfo, iBlockingMode, oIODvInfo.OMgetProtocol(), oIODvInfo.OMgetEncoding());
            }
            catch (OMException x)
            {
                throw OMErrors.OMappend(x, 1004, this, "OMopenClient");
            }
            finally
            {
                oDvInfo.OMunlockState();
            }
            logAction("opened client " + sName);
        }

        protected void initAddServer(string sName, string sRelatedDevice, string sCertFile, string sEnvKey, string sPageEnc, string sCBEnc, string sCallback, string sFinishOpen, string sStartClose, string sEndNotify, object oContext, ThreadPriority iPriority, bool bBroadcast)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdStreamCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oEndNotify = null;

                if (sName == null || sCBEnc == null || sCallback == null)
                {
                    throw OMErrors.OMcreate(11, this, "initAddServer");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "initAddServer");
                }

                OMIODeviceInfo oServerInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdStreamCB)createCB(sCBEnc, sCallback, 3);
                    if (sPageEnc != null)
                    {
                        oCallback.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                    }
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    if (sEndNotify != null && sEndNotify.Length != 0)
                    {
                        oEndNotify = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sEndNotify, 5);
                    }
                    if (sCertFile == null)
                    {
                        oServerInfo = new OMSslDeviceInfo(sName, sName, null, sRelatedDevice, bBroadcast, oCallback, oFinishOpen, oStartClose, oEndNotify, null, oContext, 2, 0, null, this, iPriority, 17, 1, sCertFile, null, sEnvKey);
                    }
                    else
                    {
                        oServerInfo = new OMIODeviceInfo(sName, sName, null, sRelatedDevice, bBroadcast, oCallback, oFinishOpen, oStartClose, oEndNotify, null, sEnvKey, oContext, 2, 0, null, this, iPriority, 17, 1);
                    }
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "initAddServer");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oServerInfo;
                    PRO_oDeviceList.Add(oServerInfo);
                    if (bBroadcast)
                    {
                        PRO_oBroadcastDvMap[sName] = sName;
                        PRO_oBroadcastDvList.Add(oServerInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "initAddServer");
                }
                logAction("added server " + sName);
            }
        }

        protected void initAddConnector(string sName, string sPhysicalDevice, string sRelatedDevice, string sCBEnc, string sPageEnc, string sCnnctrCallback, string sAdminCallback, string sFinishOpen, string sStartClose, object oContext, bool bBroadcast, int iProtocol, string sCertFile, int iEncoding)
        {

            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdCnnctrCB oCallback = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;

                if (sName == null || sCBEnc == null || sCnnctrCallback == null || sAdminCallback == null)
                {
                    throw OMErrors.OMcreate(11, this, "initAddConnector");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "initAddConnector");
                }

                OMConnectorInfo oCnnctrInfo;
                try
                {
                    oCallback = (com.prideren.zenberix.callbacks.OMStdCnnctrCB)createCB(sCBEnc, sCnnctrCallback, 1);
                    oCallback.OMsetCallbackEnc(OMgetCallbackEncRef(sCBEnc));
                    oCallback.OMsetStreamCB(sAdminCallback);
                    if (sPageEnc != null)
                    {
                        oCallback.OMsetStreamEnc(sPageEnc);
                    }
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    oCnnctrInfo = new OMConnectorInfo(sName, sPhysicalDevice, sRelatedDevice, bBroadcast, oCallback, oFinishOpen, oStartClose, oContext, this, iProtocol, sCertFile, iEncoding);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "initAddConnector");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oCnnctrInfo;
                    PRO_oDeviceList.Add(oCnnctrInfo);
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "initAddConnector");
                }
                logAction("added connector " + sName);
            }
        }

        protected void initAddOutputFile(string sName, string sPhysicalName, string sRelatedDevice, string sCBEnc, string sFinishOpen, string sStartClose, bool bBroadcast)
        {
            lock (this)
            {
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oFinishOpen = null;
                com.prideren.zenberix.callbacks.OMStdOpenCloseCB oStartClose = null;
                if (sName == null)
                {
                    throw OMErrors.OMcreate(11, this, "initAddOutputFile");
                }
                if (PRO_oDeviceMap.Contains(sName))
                {
                    throw OMErrors.OMcreate(8, this, "initAddOutputFile");
                }
                OMIODeviceInfo oFileInfo;
                try
                {
                    if (sFinishOpen != null && sFinishOpen.Length != 0)
                    {
                        oFinishOpen = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sFinishOpen, 5);
                    }
                    if (sStartClose != null && sStartClose.Length != 0)
                    {
                        oStartClose = (com.prideren.zenberix.callbacks.OMStdOpenCloseCB)createCB(sCBEnc, sStartClose, 5);
                    }
                    oFileInfo = new OMIODeviceInfo(sName, sPhysicalName, null, sRelatedDevice, bBroadcast, null, oFinishOpen, oStartClose, null, null, "system", null, 4, 0, sName, this, OMTags.DEFAULT_PRIORITY, 17, 1);
                }
                catch (OMException x)
                {
                    throw OMErrors.OMappend(x, 1004, this, "initAddOutputFile");
                }
                try
                {
                    PRO_oDeviceMap[sName] = oFileInfo;
                    PRO_oDeviceList.Add(oFileInfo);
                    if (bBroadcast)
                    {
                        PRO_oBroadcastDvMap[sName] = sName;
                        PRO_oBroadcastDvList.Add(oFileInfo);
                    }
                }
                catch (Exception)
                {
                    throw OMErrors.OMcreate(1011, this, "initAddOutputFile");
                }
                logAction("added output file " + sName);
            }
        }

        protected internal ZENBERIXVerse(string sAdminName, string sDmnSrvrAddr, string sLocBrokAddr, string sLoggerAddr, string sDomainName, string sLogType, string sLogFile, string sLogDir, string sAdminClnt, string sAdminCertFile, string sAdminCertName, object oCaller, bool bStartReaper, bool bOpenCnnctrs, bool bOpenAdminClnt, bool bEncryptedAdminClnt, bool bUseLexedEnc, bool bDeviceLogging, bool bDelayEnablingCnnctr)
        {
            try
            {
                initZENBERIXVerse(sAdminName, sDmnSrvrAddr, sLocBrokAddr, sLoggerAddr, sDomainName, sLogType, sLogFile, sLogDir, sAdminClnt, sAdminCertFile, sAdminCertName, oCaller, bStartReaper, bOpenCnnctrs, bOpenAdminClnt, bEncryptedAdminClnt, bUseLexedEnc, bDeviceLogging, bDelayEnablingCnnctr);
            }
            catch (Exception x)
            {
                uninit(x);
            }
        }

        protected internal virtual void initZENBERIXVerse(string sAdminName, string sDmnSrvrAddr, string sLocBrokAddr, string sLoggerAddr, string sDomainName, string sLogType, string sLogFile, string sLogDir, string sAdminClnt, string sAdminCertFile, string sAdminCertName, object oCaller, bool bRecoverable, bool bOpenCnnctrs, bool bOpenAdminClnt, bool bEncryptedAdminClnt, bool bUseLexedEnc, bool bDeviceLogging, bool bDelayEnablingCnnctr)
        {
            OMPageEnc oPageEnc = null;
            OMEnc oCallBackEnc = null;
            bool traceConstructor = false;

            /* set tracing flag for all methods in this class */
            if (OMMisc.OMisEnvYes("MML_TRACE_OMV_CONSTRUCTOR"))
            {
                traceConstructor = true;
            }
            else
            {
                traceConstructor = false;
            }
            if (traceConstructor)
            {
                OMMisc.OMgetHostsBlackList();
            }

            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : in");
            }
            if (!OMPrimal.PRO_bLicensed)
            {
                throw OMErrors.OMcreate(13, this, "initZENBERIXVerse");
            }
            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : permission granted");
            }
            if (sAdminName == null || sDmnSrvrAddr == null || sLoggerAddr == null || sDomainName == null || sLocBrokAddr == null)
            {
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : null parameter");
                }
                throw OMErrors.OMcreate(11, this, "initZENBERIXVerse");
            }
            if (bOpenAdminClnt)
            {
                if (sAdminClnt == null || sAdminCertName == null)
                {
                    if (traceConstructor)
                    {
                        OMMisc.OMtrace("initZenberixVerse : bad admin client parameters");
                    }
                    throw OMErrors.OMcreate(11, this, "initZENBERIXVerse");
                }
            }
            PRO_sLogTimer = "log_timer";
            PRO_sProcTimer = "process_log_timer";
            PRO_sAdminName = sAdminName;
            PRO_sAdminClnt = sAdminClnt;
            PRO_sOutputCnnctrName = PRO_sAdminName + "oc";
            PRO_oDeviceMap = Hashtable.Synchronized(new Hashtable());
            PRO_oBroadcastDvMap = Hashtable.Synchronized(new Hashtable());
            PRO_oEncMap = Hashtable.Synchronized(new Hashtable());
            PRO_oDeviceList = ArrayList.Synchronized(new ArrayList());
            PRO_oBroadcastDvList = ArrayList.Synchronized(new ArrayList());
            PRO_oEncList = ArrayList.Synchronized(new ArrayList());
            PRO_oAliases = ArrayList.Synchronized(new ArrayList());
            PRO_oCallOutStore = ArrayList.Synchronized(new ArrayList());
            PRO_oObjectStore = Hashtable.Synchronized(new Hashtable());
            PRO_oStartTime = DateTime.Now;
            PRO_bRecoverable = bRecoverable;
            PRO_oCaller = oCaller;
            PRO_bOkToRun = true;
            PRO_bLogAction = bDeviceLogging;
            PRO_bLogPage = false;
            PRO_oDeviceLock = new object();
            PRO_bOpenCnnctrs = bOpenCnnctrs;
            OMMisc.OMsetProcName(PRO_sAdminName);
            OMMisc.OMsetEnv("MML_DMN_SRVR_ADDR", sDmnSrvrAddr);
            OMMisc.OMsetEnv("MML_LOC_BROK_ADDR", sLocBrokAddr);
            OMMisc.OMsetEnv("MML_LOGGER_ADDR", sLoggerAddr);
            OMMisc.OMsetEnv("MML_DOMAIN_NAME", sDomainName);
            OMMisc.OMsetEnv("MML_LOG_TYPE", sLogType);
            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : initialized structures");
            }

            /* if there are command-line arguments, 
            * assign them to the appropriate system variables. */
            if (sLogFile != null)
            {
                OMMisc.OMsetEnv("MML_LOG_FILE", sLogFile);
            }
            if (sLogDir != null)
            {
                OMMisc.OMsetEnv("MML_LOG_FILE_DIR", sLogDir);
            }
            /* set up the unique name; if a unique name is not passed in by
            * environment, create a default using the admin name and domain
            * name. */
            string sTemp = OMMisc.OMgetEnv("MML_UNIQUE_NAME");
            if (sTemp == null)
            {
                sTemp = PRO_sAdminName + "@" + sDomainName;
            }
            OMsetUniqueName(sTemp);
            OMMisc.OMappendVersion("ZenberixExceptions", "19.6.0.1 (.NET)");
            OMMisc.OMappendVersion("ZenberixVerse", "19.6.0.1 (.NET)");
            OMMisc.OMsetLogger(new OMLogger(sTemp));
            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : started logger");
            }
            /* set up the log action flag */
            string sLogAction = OMMisc.OMgetEnv("MML_LOG_ACTION");
            if (sLogAction != null)
            {
                OMsetLogAction(sLogAction);
            }
            if (bRecoverable)
            {
                try
                {
                    PRO_oReaper = new OMReaper(this);
                }
                catch (OMException x)
                {
                    if (traceConstructor)
                    {
                        OMMisc.OMtrace("initZenberixVerse : exception " + x);
                    }
                    throw OMErrors.OMappend(x, 1004, this, "initZENBERIXVerse");
                }
            }
            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : created reaper");
            }
            try
            {
                if (bUseLexedEnc)
                {
                    oPageEnc = new OMLexedEnc(this, PAGES_ENC_NAME);
                }
                else
                {
                    oPageEnc = new OMPageEnc(this, PAGES_ENC_NAME);
                }

                oCallBackEnc = new OMEnc(CALLBACKS_ENC_NAME, 1);
                oPageEnc.OMaddPackage("com.prideren.zenberix.pages");
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : added page package");
                }
                oCallBackEnc.OMaddPackage("com.prideren.zenberix.callbacks");
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : added callback package");
                }
                OMaddPageEnc(oPageEnc);
                OMaddCallbackEnc(oCallBackEnc);
                setHelpList(oPageEnc);
                setCallBackList(oCallBackEnc);
                if (bOpenCnnctrs)
                {
                    addAdminCnnctr(PRO_sAdminName, bDelayEnablingCnnctr);
                    if (traceConstructor)
                    {
                        OMMisc.OMtrace("initZenberixVerse : added admin connector");
                    }
                }
                addLogTimer(PRO_sLogTimer);
                addProcTimer(PRO_sProcTimer);
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : started timers");
                }
                PRO_oCallOut = new OMCallOut(true);
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : added callout table");
                }
                if (bOpenAdminClnt)
                {
                    addAdminClnt(PRO_sAdminClnt, bEncryptedAdminClnt, sAdminCertFile, sAdminCertName);
                    if (traceConstructor)
                    {
                        OMMisc.OMtrace("initZenberixVerse : added admin client");
                    }
                }
            }
            catch (OMException x)
            {
                if (traceConstructor)
                {
                    OMMisc.OMtrace("initZenberixVerse : exception " + x);
                }
                throw OMErrors.OMappend(x, 1004, this, "initZENBERIXVerse");
            }
            if (traceConstructor)
            {
                OMMisc.OMtrace("initZenberixVerse : out");
            }
        }

        protected internal virtual void uninit(Exception oToThrow)
        {
            OMDeviceInfo oDvInfo = null;
            IList oDvInfoList = null;
            string sEncName = null;
            if (PRO_oDeviceList == null && oToThrow != null) throw oToThrow; /* failed before anything was built */
            oDvInfoList = new ArrayList(OMgetDeviceList());
            if (oDvInfoList != null)
            {
                for (int i = 0; i < oDvInfoList.Count; i++)
                {
                    oDvInfo = (OMDeviceInfo)oDvInfoList[i];
                    try
                    {
                        int iDevType = oDvInfo.OMgetType();
                        /* then remove and destroy it */
                        if (iDevType == 1)
                        {
                            extinguishTimer(oDvInfo);
                        }
                        else if (iDevType == 4)
                        {
                            extinguishQueue(oDvInfo);
                        }
                        else if (iDevType == 5)
                        {
                            extinguishExt(oDvInfo);
                        }
                        else if (iDevType == 3)
                        {
                            extinguishConnector(oDvInfo);
                        }
                        else if (iDevType == 2)
                        {
                            int ioDevType = ((OMIODeviceInfo)oDvInfo).OMgetIOType();
                            if (ioDevType == 1)
                            {
                                extinguishClient(oDvInfo);
                            }
                            else if (ioDevType == 2)
                            {
                                extinguishServer(oDvInfo);
                            }
                            else if (ioDevType == 3)
                            {
                                extinguishInputFile(oDvInfo);
                            }
                            else if (ioDevType == 4)
                            {
                                extinguishOutputFile(oDvInfo);
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        if (oToThrow == null)
                        {
                            OMMisc.OMlog(this + "(" + Thread.CurrentThread + ") in shutdown of device " + oDvInfo.OMgetDeviceName() + " : " + x);
                        }
                    }
                }
                logAction("removed all devices");
            }

            oDvInfoList = new ArrayList(OMgetEncList());
            if (oDvInfoList != null)
            {
                for (int i = 0; i < oDvInfoList.Count; i++)
                {
                    try
                    {
                        sEncName = ((OMEnc)oDvInfoList[i]).OMgetName();
                        OMremoveEnc(sEncName);
                    }
                    catch (Exception x)
                    {
                        if (oToThrow == null)
                        {
                            OMMisc.OMlog(this + "(" + Thread.CurrentThread + ") while removing encyclopedia " + sEncName + " : " + x);
                        }
                    }
                }
                logAction("removed all encyclopaedias.");
            }

            /* shut down the reaper if there is one */
            if (OMgetRecoverableFlag() && PRO_oReaper != null)
            {
                PRO_oReaper.OMstop();
                logAction("stopped reaper");
            }
            /* close the callout tables, first the one inside the devcntrllr */
            if (PRO_oCallOut != null)
            {
                PRO_oCallOut.OMclose();
                logAction("closed event table");
            }
            /* then all the ones we've opened */
            while (PRO_oCallOutStore.Count > 0)
            {
                OMputCallOut((OMCallOut)PRO_oCallOutStore[0]);
            }
            logAction("closed all other event tables");
            /* end logging */
            OMMisc.OMunsetTraceFile();
            OMMisc.OMcloseLog();
            /* rethrow the exception if there was one. */
            if (oToThrow != null)
            {
                throw oToThrow;
            }
        }

        /// <summary>
        /// Adds a log timer.
        /// </summary>
        protected internal virtual void addLogTimer(string sName)
        {
            OMaddTimer(sName, null, LOG_TIMER_FREQUENCY, CALLBACKS_ENC_NAME, LOG_TIMER_CALLBACK, null, null, null);
            OMopenTimer(sName);
            OMenableTimer(sName);
        }

        /// <summary>
        /// Adds a timer for processing log file.
        /// </summary>
        protected internal virtual void addProcTimer(string sName)
        {
            OMaddTimer(sName, null, PROC_TIMER_FREQUENCY, CALLBACKS_ENC_NAME, PROC_TIMER_CALLBACK, null, null, null);
            OMopenTimer(sName);
            OMenableTimer(sName);
        }

        /// <summary>
        /// Add the admin client device.
        /// </summary>
        protected internal virtual void addAdminClnt(string sName, bool bEncrypted, string sCertFile, string sCertName)
        {
            PRO_oAliases.Add(OMgetUniqueName());
            OMgetEnc(PAGES_ENC_NAME).OMaddPageRef(OMgetUniqueName(), "run_page");

            if (bEncrypted)
            {
                OMaddSslClient(PRO_sAdminClnt, sName, OMMisc.OMgetEnv("MML_REP_PROXY_ADDR"), null, sCertFile, sCertName, PAGES_ENC_NAME, CALLBACKS_ENC_NAME, ADMIN_CALLBACK, ADMIN_FINISH_OPEN_CALLBACK, null, null, SALVAGER_CALLBACK, "system", LOG_TIMER_FREQUENCY, null, 1);
            }
            else
            {
                OMaddClient(PRO_sAdminClnt, sName, OMMisc.OMgetEnv("MML_REP_PROXY_ADDR"), null, PAGES_ENC_NAME, CALLBACKS_ENC_NAME, ADMIN_CALLBACK, ADMIN_FINISH_OPEN_CALLBACK, null, null, SALVAGER_CALLBACK, "system", LOG_TIMER_FREQUENCY, null, 1);
            }

            OMenableInputRecovery(PRO_sAdminClnt);
            OMenableOutputRecovery(PRO_sAdminClnt);

            try
            {
                if (bEncrypted)
                {
                    OMopenSslClient(PRO_sAdminClnt);
                }
                else
                {
                    OMopenClient(PRO_sAdminClnt);
                }
            }
            catch (OMException)
            {
                OMgetDeviceInState(PRO_sAdminClnt, 8, 2, false).OMsetRecoveryFlag();
                OMpostNotify(PRO_sAdminClnt);
            }
        }

        /// <summary>
        /// Add the admin connector device.
        /// </summary>
        protected internal virtual void addAdminCnnctr(string sName, bool bDelayEnablingCnnctr)
        {
            OMaddConnector(sName, sName, null, CALLBACKS_ENC_NAME, PAGES_ENC_NAME, CONNECTOR_CALLBACK, ADMIN_CALLBACK, "", "", 1, null);
            OMopenConnector(sName);
            if (!bDelayEnablingCnnctr)
            {
                OMenableConnector(sName);
            }
        }

        /// <summary>
        /// Add the output connector device.
        /// </summary>
        protected internal virtual void addOutputCnnctr(string sName)
        {
            OMaddBroadcastConnector(sName, sName, null, CALLBACKS_ENC_NAME, null, CONNECTOR_CALLBACK, BROADCAST_CALLBACK, "", "", null);
            OMopenConnector(sName);
            OMenableConnector(sName);

        }

        /// <summary>
        /// Creates a implementation of an encapsulated executable.
        /// </summary>
        /// <param name="sEnc"> The object's encyclopaedia. </param>
        /// <param name="sCallback"> The implementing callback object's name. </param>
        /// <param name="iType"> The type of callback expected. </param>
        /// <exception cref="OMException"> on dvc failure </exception>
        protected com.prideren.zenberix.callbacks.OMStdCB createCB(string sEnc, string sCallback, int iType)
        {
            OMEnc oEnc = OMgetCallbackEnc(sEnc);
            com.prideren.zenberix.callbacks.OMStdCB oCB = null;
            try
            {
                oCB = (com.prideren.zenberix.callbacks.OMStdCB)oEnc.OMgetObject(sCallback);
            }
            catch (OMException x)
            {
                oEnc.OMincFailureMeters("no_known_object");
                throw x;
            }
            if (oCB.OMgetType() != iType)
            {
                throw OMErrors.OMcreate(6, this, "createCallback");
            }
            oEnc.OMincSuccessMeters(sCallback);
            oCB.OMsetController(this);
            return oCB;
        }

        protected internal virtual void extinguishTimer(OMDeviceInfo oDvInfo)
        {
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oDvInfo.OMisDeviceEnabled())
            {
                try
                {
                    OMdisableTimer(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oDvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseTimer(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveTimer(oDvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected void extinguishQueue(OMDeviceInfo oDvInfo)
        {
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oDvInfo.OMisDeviceEnabled())
            {
                try
                {
                    OMdisableQueue(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oDvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseQueue(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveQueue(oDvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected void extinguishExt(OMDeviceInfo oDvInfo)
        {
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oDvInfo.OMisDeviceEnabled())
            {
                try
                {
                    OMdisableExt(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oDvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseExt(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveExt(oDvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void extinguishConnector(OMDeviceInfo oDvInfo)
        {
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oDvInfo.OMisDeviceEnabled())
            {
                try
                {
                    OMdisableConnector(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oDvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseConnector(oDvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveConnector(oDvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void extinguishClient(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oIODvInfo.OMisInputEnabled())
            {
                try
                {
                    OMdisableInput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMisOutputEnabled())
            {
                try
                {
                    OMdisableOutput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseClient(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveClient(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void extinguishServer(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oIODvInfo.OMisInputEnabled())
            {
                try
                {
                    OMdisableInput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMisOutputEnabled())
            {
                try
                {
                    OMdisableOutput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseServer(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveServer(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void extinguishInputFile(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oIODvInfo.OMisInputEnabled())
            {
                try
                {
                    OMdisableInput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseInputFile(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveInputFile(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void extinguishOutputFile(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMException x = null;
            // many possible messages, a string buffer is best
            StringBuilder buf = new StringBuilder();
            bool exceptionFlag = false;
            if (oIODvInfo.OMisOutputEnabled())
            {
                try
                {
                    OMdisableOutput(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            if (oIODvInfo.OMgetState() != 2)
            {
                try
                {
                    OMcloseOutputFile(oIODvInfo.OMgetDeviceName());
                }
                catch (Exception e)
                {
                    exceptionFlag = true;
                    x = new OMException(1009, e.ToString());
                    buf.Append(x.OMgetErrorText() + "\n\n");
                }
            }
            try
            {
                OMremoveOutputFile(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception e)
            {
                exceptionFlag = true;
                x = new OMException(1009, e.ToString());
                buf.Append(x.OMgetErrorText() + "\n\n");
            }
            if (exceptionFlag)
            {
                OMMisc.OMlog(buf.ToString());
            }
        }

        protected internal virtual void notifyClient(OMIODeviceInfo oIODvInfo)
        {
            OMIODevice oIODev = null;

            try
            {
                oIODev = oIODvInfo.OMgetIODevice();
                if (!oIODev.getCloseFlag())
                {
                    /* set the recovery flags regardless of opener since for
                    * example the admin transport may not have been opened by
                    * the user */
                    if (oIODvInfo.OMisInputHandler() || oIODvInfo.OMisOutputHandler())
                    {
                        oIODev.setCloseFlag();
                        if (oIODev.OMgetInputStatus().OMisEnabled())
                        {
                            oIODvInfo.OMsetInputRcvry(true);
                        }
                        else
                        {
                            oIODvInfo.OMsetInputRcvry(false);
                        }
                        if (oIODev.OMgetOutputStatus().OMisEnabled())
                        {
                            oIODvInfo.OMsetOutputRcvry(true);
                        }
                        else
                        {
                            oIODvInfo.OMsetOutputRcvry(false);
                        }
                    }
                }
            }
            catch (OMException)
            {
            }
        }

        protected internal virtual void setHelpList(OMEnc oEnc)
        {
            oEnc.OMaddPageRef("add_callback_enc");
            oEnc.OMaddPageRef("add_device");
            oEnc.OMaddPageRef("add_enc");
            oEnc.OMaddPageRef("add_lexed_page_enc");
            oEnc.OMaddPageRef("add_package_to_enc");
            oEnc.OMaddPageRef("add_page_enc");
            oEnc.OMaddPageRef("add_page_ref");
            oEnc.OMaddPageRef("add_page_tbl");
            oEnc.OMaddPageRef("change_timer_frequency");
            oEnc.OMaddPageRef("close_device");
            oEnc.OMaddPageRef("collect");
            oEnc.OMaddPageRef("delete_request");
            oEnc.OMaddPageRef("destroy_device");
            oEnc.OMaddPageRef("disable_connector");
            oEnc.OMaddPageRef("disable_external");
            oEnc.OMaddPageRef("disable_input");
            oEnc.OMaddPageRef("disable_input_recovery");
            oEnc.OMaddPageRef("disable_output");
            oEnc.OMaddPageRef("disable_output_recovery");
            oEnc.OMaddPageRef("disable_queue");
            oEnc.OMaddPageRef("disable_timer");
            oEnc.OMaddPageRef("display_buffer_info");
            oEnc.OMaddPageRef("display_callback_list");
            oEnc.OMaddPageRef("display_device_callbacks");
            oEnc.OMaddPageRef("display_device_counts");
            oEnc.OMaddPageRef("display_device_info");
            oEnc.OMaddPageRef("display_device_meters");
            oEnc.OMaddPageRef("display_enc_page_info");
            oEnc.OMaddPageRef("display_enc_page_meters");
            oEnc.OMaddPageRef("display_env");
            oEnc.OMaddPageRef("list_envs");
            oEnc.OMaddPageRef("display_events");
            oEnc.OMaddPageRef("display_expiration_date");
            oEnc.OMaddPageRef("display_external_info");
            oEnc.OMaddPageRef("display_log_info");
            oEnc.OMaddPageRef("display_io_info");
            oEnc.OMaddPageRef("display_io_meters");
            oEnc.OMaddPageRef("display_object_store");
            oEnc.OMaddPageRef("display_memory_info");
            oEnc.OMaddPageRef("display_peer_info");
            oEnc.OMaddPageRef("display_process_info");
            oEnc.OMaddPageRef("display_uptime");
            oEnc.OMaddPageRef("display_queue_info");
            oEnc.OMaddPageRef("display_requests");
            oEnc.OMaddPageRef("display_timer_info");
            oEnc.OMaddPageRef("display_version_info");
            oEnc.OMaddPageRef("drop_queue");
            oEnc.OMaddPageRef("enable_connector");
            oEnc.OMaddPageRef("enable_external");
            oEnc.OMaddPageRef("enable_input");
            oEnc.OMaddPageRef("enable_input_recovery");
            oEnc.OMaddPageRef("enable_output");
            oEnc.OMaddPageRef("enable_output_recovery");
            oEnc.OMaddPageRef("enable_queue");
            oEnc.OMaddPageRef("enable_timer");
            oEnc.OMaddPageRef("finalize");
            oEnc.OMaddPageRef("flush_cache");
            oEnc.OMaddPageRef("help");
            oEnc.OMaddPageRef("insert_into_broadcast_list");
            oEnc.OMaddPageRef("list_broadcast_devices");
            oEnc.OMaddPageRef("list_devices");
            oEnc.OMaddPageRef("list_enc");
            oEnc.OMaddPageRef("list_threads");
            oEnc.OMaddPageRef("open_async_client");
            oEnc.OMaddPageRef("open_device");
            oEnc.OMaddPageRef("remove_device");
            oEnc.OMaddPageRef("remove_enc");
            oEnc.OMaddPageRef("remove_from_broadcast_list");
            oEnc.OMaddPageRef("remove_package_from_enc");
            oEnc.OMaddPageRef("remove_page_ref");
            oEnc.OMaddPageRef("reopen_log");
            oEnc.OMaddPageRef("reset_device_meters");
            oEnc.OMaddPageRef("reset_io_meters");
            oEnc.OMaddPageRef("run_page");
            oEnc.OMaddPageRef("send_broadcast_data");
            oEnc.OMaddPageRef("send_device_data");
            oEnc.OMaddPageRef("queue_data");
            oEnc.OMaddPageRef("set_device_aka");
            oEnc.OMaddPageRef("set_device_category");
            oEnc.OMaddPageRef("set_device_enc");
            oEnc.OMaddPageRef("set_device_related_name");
            oEnc.OMaddPageRef("set_env");
            oEnc.OMaddPageRef("set_group_name");
            oEnc.OMaddPageRef("set_unique_name");
            oEnc.OMaddPageRef("set_synch_timeout");
            oEnc.OMaddPageRef("shutdown");
            oEnc.OMaddPageRef("toggle_cacheable");
            oEnc.OMaddPageRef("toggle_logging");
            oEnc.OMaddPageRef("toggle_recovery");
            oEnc.OMaddPageRef("unset_device_aka");
            oEnc.OMaddPageRef("unset_device_category");
            oEnc.OMaddPageRef("unset_device_enc");
            oEnc.OMaddPageRef("unset_device_related_name");
            oEnc.OMaddPageRef("unset_env");
            oEnc.OMaddPageRef("unset_group_name");
            oEnc.OMaddPageRef("add_alias");
            oEnc.OMaddPageRef("remove_alias");
            oEnc.OMaddPageRef("list_aliases");
            oEnc.OMaddPageRef("set_io_device_remote_info", "ok");
            oEnc.OMaddPageRef("display_hosts_black_list");
            oEnc.OMaddPageRef("delete_from_hosts_black_list");
            oEnc.OMaddPageRef("clear_hosts_black_list");
            oEnc.OMaddPageRef("set_trace_rollover_bytes");
            oEnc.OMaddPageRef("set_trace_rollover_lines");
            oEnc.OMaddPageRef("set_trace_file");
            oEnc.OMaddPageRef("unset_trace_file");
            oEnc.OMaddPageRef("log_msg");
            oEnc.OMaddPageRef("trace_msg");
            oEnc.OMaddPageRef("toggle_tracing_logging");
        }

        protected void setCallBackList(OMEnc oEnc)
        {
            oEnc.OMaddPageRef(ADMIN_FINISH_OPEN_CALLBACK);
            oEnc.OMaddPageRef("broadcast_stream_callback");
            oEnc.OMaddPageRef("call_collector_callback");
            oEnc.OMaddPageRef(CONNECTOR_CALLBACK);
            oEnc.OMaddPageRef("delay_callback");
            oEnc.OMaddPageRef("busy_callback");
            oEnc.OMaddPageRef("dump_stream_callback");
            oEnc.OMaddPageRef("dump_nm_callback");
            oEnc.OMaddPageRef("finish_open_client_callback");
            oEnc.OMaddPageRef("open_close_error_callback");
            oEnc.OMaddPageRef("finish_open_fail_callback");
            oEnc.OMaddPageRef(LOG_TIMER_CALLBACK);
            oEnc.OMaddPageRef(PROC_TIMER_CALLBACK);
            oEnc.OMaddPageRef("null_pointer_callback");
            oEnc.OMaddPageRef("null_stream_callback");
            oEnc.OMaddPageRef("parse_and_redirect_callback");
            oEnc.OMaddPageRef("print_timer_callback");
            oEnc.OMaddPageRef("redirect_queue_callback");
            oEnc.OMaddPageRef("redirect_stream_callback");
            oEnc.OMaddPageRef("request_handler_callback");
            oEnc.OMaddPageRef(SALVAGER_CALLBACK);
            oEnc.OMaddPageRef(BROADCAST_CALLBACK);
            oEnc.OMaddPageRef("silent_nm_callback");
            oEnc.OMaddPageRef(ADMIN_CALLBACK);
            oEnc.OMaddPageRef("standard_admin_nm_callback");
            oEnc.OMaddPageRef("start_close_client_callback");
            oEnc.OMaddPageRef("tell_tale_callback");
            oEnc.OMaddPageRef("exception_timer_callback");
            oEnc.OMaddPageRef("exception_stream_callback");
            oEnc.OMaddPageRef("exception_nm_callback");
            oEnc.OMaddPageRef("status_callback");
        }
    }
}
