namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

// overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_queue_callback']/*"/>
  internal class omnechannel_queue_callback : OMStdStreamCB
  {
    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_queue_callback.#ctor']/*"/>
    public omnechannel_queue_callback()
    { }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_queue_callback.OMcall(System.String,Zenberix.Om.OMMessage,System.Object)']/*"/>
    public override void OMcall(string sDeviceName, OMMessage oReadMsg, object oContext)
    { 
      ZenberixChannel channel  = (ZenberixChannel)oContext;

      // When a queue is in use, receipt time is stamped here rather than in the stream callback.
      channel.PRO_oLastMsgRcpt = DateTime.Now;

      // in the presence of a queue, all protocol messages go through it
      // first, so write those to the queue instead.
      //
      // 'channel.PRO_oVerse' is acting as the device queuing delegate/proxy.
      // thus, this code queues not to the verse itself, but
      // to the verse on behalf of 'this' ZenberixChannel object. (but the
      // queue name is stored in the devices' eyes, here)

      long threshold;
      long numbytes;

      // With flow control mode 1, input is disabled once the unconsumed bytes exceed the
      // threshold. The check runs before this message is added, so the message is still queued.
      // The stream callback enables input again once the queue is empty.
      if(channel.PRO_iFlowControl == 1)
      { 
        // This lock is the same one the stream callback takes before it re-enables input.
        lock(channel.PRO_oMsgStoreLock)
        { 
                  threshold = channel.PRO_lMemThreshold;
          numbytes = channel.PRO_oQueueMeters.OMgetBytesQueued()
              - channel.PRO_oQueueMeters.OMgetBytesConsumed();

          if(numbytes > threshold)
            channel.disableInput();
        }
      }

      try
      { 
        channel.PRO_oVerse.OMaddToQueue(channel.PRO_sQueue, oReadMsg);

        OMQueueMeters qm;

        // A value of -1 turns byte watermarks off. Otherwise the flag is set at or above the high
        // mark and cleared only at or below the low mark, so each crossing is traced once. For
        // example, with high 1000 and low 200, nothing is traced between the two marks.
        if(channel.PRO_lHiMarkBytes != -1)
        { 
          qm       = channel.PRO_oQueueMeters;
          numbytes = qm.OMgetBytesQueued() - qm.OMgetBytesConsumed();
          if(channel.PRO_bHiMarkBytes)
          { 
            if(numbytes <= channel.PRO_lLoMarkBytes)
            { 
              OMMisc.OMtrace(channel.PRO_sChannel + " low water mark : " + 
                  numbytes.ToString() + " bytes.");
              channel.PRO_bHiMarkBytes = false;
            }
          }
          else
            if(numbytes >= channel.PRO_lHiMarkBytes)
            { 
              OMMisc.OMtrace(channel.PRO_sChannel + " high water mark : " + 
                  numbytes.ToString() + " bytes.");
              channel.PRO_bHiMarkBytes = true;
            }
        }

        if(channel.PRO_lHiMarkMsgs != -1)
        { 
                  qm      = channel.PRO_oQueueMeters;
          // numbytes is reused here to hold a message count.
          numbytes = qm.OMgetQueued() - qm.OMgetConsumed();
          if(channel.PRO_bHiMarkMsgs)
          { 
            if(numbytes <= channel.PRO_lLoMarkMsgs)
            { 
              OMMisc.OMtrace(channel.PRO_sChannel + " low water mark : " + 
                  numbytes.ToString() + " messages.");
              channel.PRO_bHiMarkMsgs = false;
            }
          }
          else
            if(numbytes >= channel.PRO_lHiMarkMsgs)
            { 
              OMMisc.OMtrace(channel.PRO_sChannel + " high water mark : " + 
                  numbytes.ToString() + " messages.");
              channel.PRO_bHiMarkMsgs = true;
            }
        }
      }
      catch(OMException omex)
      { 
        // if we hit some configured threshold, we will experience this
        // user limit exception until the queue drains. it is only passed
        // on while a transport is open.

        if(omex.OMgetLastError() == OMErrors.OMibERR_SRC.OMibERR_UserLimit)
        {
          // A user limit error is passed on only while a current transport is set; otherwise it is
          // dropped. All other errors are always rethrown.
          if(channel.PRO_sCurTransport != null)
            throw omex;
        }
        else
          throw omex;
      }
      return;
    }
  }
}
