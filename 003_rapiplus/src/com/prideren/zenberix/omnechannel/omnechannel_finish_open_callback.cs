/*
 * Runs when a transport for a channel finishes opening. It queues a device info request and then,
 * if the channel's open buffer holds anything, a message built from that buffer, and charges both
 * writes to the channel's current and lifetime meters. It folds the meters gathered during the
 * open attempt into both sets, bumps the open count that the salvager timer compares against to
 * spot a new open, and clears the recovery attempt counter. Only then does it hand control to the
 * user's finish-open callback and notify the caller.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

  // overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_finish_open_callback']/*"/>
  internal class omnechannel_finish_open_callback : OMStdOpenCloseCB
  {
    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_finish_open_callback.#ctor']/*"/>
    public omnechannel_finish_open_callback()
    {
    }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_finish_open_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDevice, object oContext)
    {
      // The context passed with the callback must be the ZenberixChannel, since any other object
      // makes this cast throw.
      ZenberixChannel channel = (ZenberixChannel)oContext;
      // The request is measured into this fresh local meters object so the same figures can be
      // added to both the current and the lifetime meters below.
      ZenberixChannelMeters lclmeters = new ZenberixChannelMeters();

      // Counting the open as a receipt restarts the heartbeat timer's idle clock from now.
      channel.PRO_oLastMsgRcpt = DateTime.Now;

      OMMessage heartbeatmsg = OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse,
          sDevice);
      channel.measure(heartbeatmsg, lclmeters);

      PRO_oVerse.OMqueueMessage(sDevice, heartbeatmsg);
      channel.PRO_oMeters.accumulate(lclmeters);
      channel.PRO_oMeters.OMincLogicalWrites();
      channel.PRO_oLifeTimeMeters.accumulate(lclmeters);
      channel.PRO_oLifeTimeMeters.OMincLogicalWrites();
      // Largest-sent is a running maximum kept separately in each meter set; for example, a
      // 40-byte request against a recorded 120 leaves 120.
      if(heartbeatmsg.OMgetMsgLen() > channel.PRO_oMeters.OMgetLargestLogicalSent())
        channel.PRO_oMeters.OMsetLargestLogicalSent(heartbeatmsg.OMgetMsgLen());
      if(heartbeatmsg.OMgetMsgLen() > channel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
        channel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(heartbeatmsg.OMgetMsgLen());
      ++channel.PRO_lTpOpenCount;
      channel.PRO_iRecoverAttempts = 0;

      // send memento of open attempts, if any
      int mementolen = channel.PRO_oOpenBuffer.OMgetCurLen();
      // An empty buffer (length 0) sends nothing, but the open meters are still accumulated below
      // either way.
      if(mementolen > 0)
      { 
        PRO_oVerse.OMqueueMessage(sDevice, new OMMessage( channel.PRO_oOpenBuffer));
        channel.PRO_oMeters.OMincLogicalWrites();
        channel.PRO_oLifeTimeMeters.OMincLogicalWrites();
        if(mementolen > channel.PRO_oMeters.OMgetLargestLogicalSent())
          channel.PRO_oMeters.OMsetLargestLogicalSent(mementolen);
        if(mementolen > channel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
          channel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(mementolen);
      }
      channel.PRO_oMeters.accumulate(channel.PRO_oOpenMeters);
      channel.PRO_oLifeTimeMeters.accumulate(channel.PRO_oOpenMeters);

      // The user callback runs only after all internal messages are queued and metered, and it
      // receives the channel's own context rather than this callback's.
      if(channel.PRO_oFnshOpnCB != null)
        channel.PRO_oFnshOpnCB.OMcall(sDevice, channel.PRO_oContext);

      if(OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT"))
        OMMisc.OMtrace("connection opened on " + channel.PRO_sChannel);

      channel.notifyCaller(sDevice, 3, 2);

      return;
    }
  }
}
