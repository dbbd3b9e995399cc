using System;
using System.Collections;
using System.Threading;

namespace com.prideren.zenberix.om
{
    /// <summary>
    /// Queue device is a device that queues up the messages and dispatches them to
    /// the user-registered callback.
    /// <para />
    /// Who should use this device?
    /// When callback is running in one of our threads, normally it must be very fast
    /// and non I/O oriented, because the callback runs within our thread context.
    /// For example, if application performs long computation or do some I/O such as
    /// database access or writing into the file, other devices can not function properly.
    /// It would be nice to run the callback in our threads but,
    /// at the same time the callback is allowed to be slow. That is what this
    /// QueueDevice provides.
    /// <para />
    /// An instance of this class is running on its own thread and
    /// lets callback run on the thread created by queue device instance.
    /// <para />
    /// A message when it is added to the instance's queue and the thread which sits
    /// waiting for the message to arrive wakes up as soon as it is added and invokes
    /// the callback while passing the message to the callback.
    /// </summary>
    internal class OMQueueDevice : OMDevice
    {

        /// <summary>
        /// queue that holds messages.
        /// </summary>
        protected internal ArrayList PRO_oList;

        /// <summary>
        /// object on which thread sits and waits until signaled.
        /// </summary>
        protected internal OMRendezvous PRO_oTrigger;

        /// <summary>
        /// array to hold recently grabbed messages from the queue.
        /// </summary>
        protected internal object[] PRO_oCurItems;

        /// <summary>
        /// master constructor which is intended be used by the subclass constructor.
        /// values for the instance variables are given as arguments.
        /// </summary>
        /// <param name="sName"> name of instance.  </param>
        /// <param name="oCallback"> Callback </param>
        /// <param name="oController"> OMNotifier </param>
        /// <param name="oDeviceInfo"> QueueDeviceInfo </param>
        /// <param name="oLock"> OMRendezvous </param>
        /// <param name="oContext"> context </param>
        protected internal OMQueueDevice(string sName, OMStreamCallback oCallback, OMNotifier oController, OMQueueDeviceInfo oDeviceInfo, OMRendezvous oLock, object oContext)
            : base(sName, oCallback, oContext, oController, oDeviceInfo, oLock, true)
        {
            initQueueDevice(sName, OMTags.SERVER_PRIORITY);
        }

        /// <summary>
        /// initializes instance variables and others.
        /// </summary>
        /// <param name="sName"> string </param>
        /// <param name="iPriority"> ThreadPriority </param>
        protected internal virtual void initQueueDevice(string sName, ThreadPriority iPriority)
        {
            PRO_oTrigger = new OMRendezvous();
            PRO_oList = new System.Collections.ArrayList();
            PRO_oStatus = new OMStatus();
            PRO_oMeters = new OMQueueMeters();
            PRO_oThread = new Thread(Run);
            PRO_oThread.Name = sName;
            OMMisc.OMaddToProcGroup(PRO_oThread);
            PRO_oThread.Priority = iPriority;
            PRO_oThread.Start();
        }


        /// <summary>
        /// add the specified message to the queue. The blocked thread is signaled
        /// that the first item is added to the queue.
        /// The recommended use of the queue device is to
        /// use it for callbacks that are going to take a long time; such as
        /// logging and db waits.
        /// </summary>
        /// <param name="oMsg"> OMMessage to be added </param>
        /// <returns> void
        /// @throws OMException </returns>
        public virtual void OMaddToQueue(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "OMqueueMessage");
            }
            lock (PRO_oTrigger)
            {
                PRO_oList.Add(oMsg);
                ((OMQueueMeters)PRO_oMeters).OMincQueued();
                ((OMQueueMeters)PRO_oMeters).OMincBytesQueued(oMsg.OMgetMsgLen());
                PRO_oTrigger.OMsignal(OMTags.SINGLE_SIGNAL, OMTags.SIGNAL_BROADCAST, true);
            }

        }

        /// <summary>
        /// drop the waiting queue.
        /// </summary>
        /// <returns> int number of messages in queue before drop.
        /// @throws OMException </returns>
        public int OMdropQueue()
        {
            OMQueueMeters oMeters = (OMQueueMeters)PRO_oMeters;
            int iSize = 0;
            lock (PRO_oTrigger)
            {
                iSize = PRO_oList.Count;
                for (int i = 0; i < iSize; i++)
                {
                    OMMessage oMsg = (OMMessage)PRO_oList[i];
                    oMeters.OMdecQueued();
                    oMeters.OMdecBytesQueued(oMsg.OMgetMsgLen());
                }
                PRO_oList.Clear();
            }
            return iSize;
        }

        /// <summary>
        /// invoked internally when the Device is being opened.
        /// </summary>
        protected override void doOpen()
        {
            OMQueueDeviceInfo oDevInfo;

            if ((oDevInfo = (OMQueueDeviceInfo)OMgetDeviceInfo()) != null)
            {
                string sDeviceName;
                OMOpenCloseCallback oCallback;

                oDevInfo.OMsetState(OMTags.DEVICE_STATE_OPENING);
                sDeviceName = oDevInfo.OMgetDeviceName();
                oCallback = oDevInfo.OMgetFinishOpen();
                PRO_oEx = null;
                if (oCallback != null)
                {
                    try
                    {
                        oCallback.OMcall(sDeviceName, oDevInfo.OMgetContext());
                    }
                    catch (OMException e)
                    {
                        PRO_oEx = e;
                    }
                    catch (System.Exception e)
                    {
                        PRO_oEx = OMErrors.OMcreate(OMErrors.PRO_UNEXPECTED_ID, this, "Exception : " + e);
                    }
                    finally
                    {
                        if (PRO_oEx != null)
                        {
                            oDevInfo.OMsetState(OMTags.DEVICE_STATE_OPEN);
                            doSignal();
                            throw OMErrors.OMcreate(OMErrors.PRO_CANT_OPEN_DEVICE_ID, this, "doOpen");
                        }
                    }
                }
                oDevInfo.OMsetDevice(this);
                oDevInfo.OMsetDeviceMeters(OMgetDeviceMeters());
                oDevInfo.OMsetStatus(OMgetStatus());
                oDevInfo.OMincOpenCount();
                oDevInfo.OMsetState(OMTags.DEVICE_STATE_AVAILABLE);
            }
        }


        /// <summary>
        /// invoked internally when the Device is being closed.
        /// </summary>
        protected override void doClose()
        {
            bool bHasEx = false;
            OMException oExS = null;
            OMQueueDeviceInfo oDevInfo;

            if ((oDevInfo = (OMQueueDeviceInfo)OMgetDeviceInfo()) != null)
            {
                string sDeviceName;
                OMOpenCloseCallback oCallback;

                oDevInfo.OMsetState(OMTags.DEVICE_STATE_CLOSING);
                sDeviceName = oDevInfo.OMgetDeviceName();
                oCallback = oDevInfo.OMgetStartClose();
                if (oCallback != null)
                {
                    try
                    {
                        oCallback.OMcall(sDeviceName, oDevInfo.OMgetContext());
                    }
                    catch (OMException e)
                    {
                        bHasEx = true;
                        oExS = e;
                    }
                    catch (System.Exception e)
                    {
                        bHasEx = true;
                        oExS = OMErrors.OMcreate(OMErrors.PRO_UNEXPECTED_ID, this, "Exception : " + e);
                    }
                }

                oDevInfo.OMincCloseCount();

                oDevInfo.OMsetDevice(null);
                oDevInfo.OMsetDeviceMeters(null);
                oDevInfo.OMsetState(OMTags.DEVICE_STATE_OPEN);
            }
            try
            {
                if (!PRO_oStatus.OMisEnabled())
                {
                    enable();
                }
                PRO_oTrigger.OMsignal(OMTags.SINGLE_SIGNAL, OMTags.SIGNAL_BROADCAST, true);
                return;
            }
            catch (OMException e)
            {
                if (bHasEx)
                {
                    throw oExS;
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                if (bHasEx)
                {
                    throw oExS;
                }
            }
        }

        /// <summary>
        /// signals the OMdevice by itself.
        /// </summary>
        protected override void doSignal()
        {
            if (PRO_oLock != null)
            {
                PRO_oLock.OMsignal(OMTags.SINGLE_SIGNAL, OMTags.SIGNAL_BROADCAST, true);
            }
        }

        /// <summary>
        /// Run OMrun method </summary>
        public override void OMrun()
        {
            OMQueueMeters oMeters = (OMQueueMeters)PRO_oMeters;
            OMStreamCallback oCallback = (OMStreamCallback)OMgetCallback();
            OMMessage oMsg = null;

            try
            {
                PRO_oTrigger.OMsignalAndReset(1, false);
                if (!PRO_bOkToRun)
                {
                    PRO_oStatus.OMsetDisable();
                    return;
                }
                lock (PRO_oTrigger)
                {
                    if (!PRO_bEnabled)
                    {
                        if (PRO_oList.Count > 0)
                        {
                            PRO_oTrigger.OMsignal(OMTags.SINGLE_SIGNAL, OMTags.SIGNAL_BROADCAST, true);
                        }
                        return;
                    }
                    PRO_oCurItems = PRO_oList.ToArray();
                    PRO_oList.Clear();
                }

                for (int i = 0, pSize = PRO_oCurItems.Length; i < pSize; i++)
                {
                    if (!PRO_bEnabled)
                    {
                        lock (PRO_oTrigger)
                        {
                            int n = 0;
                            while (i < pSize)
                            {
                                oMsg = (OMMessage)PRO_oCurItems[i];
                                PRO_oList.Insert(n, oMsg);
                                i++;
                                n++;
                            }
                            PRO_oTrigger.OMsignal(OMTags.SINGLE_SIGNAL, OMTags.SIGNAL_BROADCAST, true);
                            return;
                        }
                    }
                    oMsg = (OMMessage)PRO_oCurItems[i];
                    oMeters.OMincConsumed();
                    oMeters.OMincBytesConsumed(oMsg.OMgetMsgLen());

                    // this is the callback for the stream
                    try
                    {
                        oCallback.OMcall(OMgetDeviceName(), oMsg, OMgetContext());
                    }
                    catch (OMException e)
                    {
                        OMMisc.OMlog(this + "(" + OMgetDeviceName() + ")" + e);
                    }
                    catch (System.Exception e) when (PRO_bOkToRun)
                    {
                        OMMisc.OMlog(this + "(" + OMgetDeviceName() + ")" + e);
                    }
                }
            }
            catch (System.Exception e)
            {
                if (PRO_bOkToRun)
                {
                    OMMisc.OMlog(this + "(" + OMgetDeviceName() + ") : " + e);
                }
            }
            return;
        }
    }
}
