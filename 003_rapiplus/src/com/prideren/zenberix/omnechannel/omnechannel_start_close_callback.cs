/*
 * Runs when a channel's transport starts closing. It first sends any message held in the channel's
 * close buffer, folds the meters from the close attempt into the current and lifetime sets, and
 * counts the close. It then lets the user's start-close callback run before queuing a destroy
 * request, so the user's messages are ahead of that request. The destroy request is metered like
 * other writes, and the caller is notified last.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

  // overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_start_close_callback']/*"/>
  internal class omnechannel_start_close_callback : OMStdOpenCloseCB
  {
    // public          methods
  
/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_start_close_callback.#ctor']/*"/>
    public omnechannel_start_close_callback()
    { }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_start_close_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDevice, object oContext)
    { 
      ZenberixChannel channel = (ZenberixChannel)oContext;
      ZenberixChannelMeters lclmeters = new ZenberixChannelMeters();
      // send memento of close attempts, if any
      int mementolen = channel.PRO_oCloseBuffer.OMgetCurLen();
      if(mementolen > 0)
      { 
        // Unlike the open path, this buffered message goes out through a send call rather than
        // through the queue.
        PRO_oVerse.OMsendMessage(sDevice, new OMMessage(channel.PRO_oCloseBuffer));
        channel.PRO_oMeters.OMincLogicalWrites();
        channel.PRO_oLifeTimeMeters.OMincLogicalWrites();
        if(mementolen > channel.PRO_oMeters.OMgetLargestLogicalSent())
          channel.PRO_oMeters.OMsetLargestLogicalSent(mementolen);
        if(mementolen > channel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
          channel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(mementolen);
      }

      // The close meters are added whether or not the buffer held anything.
      channel.PRO_oMeters.accumulate(channel.PRO_oCloseMeters);
      channel.PRO_oLifeTimeMeters.accumulate(channel.PRO_oCloseMeters);

      ++channel.PRO_lTpCloseCount;

      // if the user has designated a custom close operation,
      // perform it here so the best chance for any messages
      // that should be queued to the transport already are.

      if(channel.PRO_oStrtClsCB != null)
        channel.PRO_oStrtClsCB.OMcall(sDevice, channel.PRO_oContext);

      // The destroy request is queued before it is measured, so if queuing throws, none of its
      // meters are recorded.
      OMMessage destroymsg = OMMisc.OMcreateDestroyRequest();
      PRO_oVerse.OMqueueMessage(sDevice, destroymsg);

      channel.measure(destroymsg, lclmeters);

      channel.PRO_oMeters.accumulate(lclmeters);
      channel.PRO_oMeters.OMincLogicalWrites();
      channel.PRO_oLifeTimeMeters.accumulate(lclmeters);
      channel.PRO_oLifeTimeMeters.OMincLogicalWrites();
      // Running maximum kept per meter set: a destroy request no longer than the recorded largest
      // leaves it unchanged.
      if(destroymsg.OMgetMsgLen() > channel.PRO_oMeters.OMgetLargestLogicalSent())
        channel.PRO_oMeters.OMsetLargestLogicalSent(destroymsg.OMgetMsgLen());
      if(destroymsg.OMgetMsgLen() > channel.PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
        channel.PRO_oLifeTimeMeters.OMsetLargestLogicalSent(destroymsg.OMgetMsgLen());

      if(OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT"))
        OMMisc.OMtrace("connection closing on " + channel.PRO_sChannel);

      channel.notifyCaller(sDevice, 2, 3);
    }
  }
}
