/*
 * Handles one record read from a channel's stream. It optionally copies the record to a clone
 * device and charges it to the channel's current and lifetime meters. It then walks each message
 * packed in the record, classifying and counting it, turning input back on once the queue backlog
 * is empty, and handing it to the heartbeat handler and the user's message callback. A single
 * parsed-message object is held on the instance and reused, so each record overwrites the previous
 * record's parse state. After the walk, an optional end-of-record callback receives the message
 * count and the record length.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;
  using System.Threading;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

// overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_stream_callback']/*"/>
  internal class omnechannel_stream_callback : OMStdStreamCB
  {
    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_stream_callback.#ctor']/*"/>
    public omnechannel_stream_callback()
    {
      PRI_oNM = new OMNM2();
    }
/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_stream_callback.OMcall(System.String,Zenberix.Om.OMMessage,System.Object)']/*"/>
    public override void OMcall(string sDevice, OMMessage oMsg, object oContext) 
    { 
      ZenberixChannel channel = (ZenberixChannel)oContext;

      long cwm = 0;
      long lastmsglen = 0;
      if(channel.PRO_sInputClone != null)
      { 
        // A failed clone send is ignored, so the record is still processed.
        try
        { PRO_oVerse.OMsendMessage(channel.PRO_sInputClone, oMsg); }
        catch(OMException) { }
      }

      if(!channel.PRO_bQueued)
        channel.PRO_oLastMsgRcpt = DateTime.Now;

      int len;
      // A zero-length record resets the parser instead of loading it, and it still counts as one
      // logical read of 0 bytes.
      if((len = oMsg.OMgetMsgLen()) > 0)
        PRI_oNM.OMsetMsg(oMsg);
      else
        PRI_oNM.OMreset();

      lastmsglen = oMsg.OMgetMsgLen();
      channel.PRO_oMeters.OMincLogicalReads();
      channel.PRO_oMeters.OMincBytesRecv(len);
      channel.PRO_oLifeTimeMeters.OMincLogicalReads();
      channel.PRO_oLifeTimeMeters.OMincBytesRecv(len);
      if(len > channel.PRO_oMeters.OMgetLargestLogicalRcvd())
        channel.PRO_oMeters.OMsetLargestLogicalRcvd(len);
      if(len > channel.PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
        channel.PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(len);

      bool bmore = PRI_oNM.OMfirst();

      while(bmore)
      { 
         ++cwm;

        channel.PRO_oMeters.incMsgsRcvd();
        channel.PRO_oLifeTimeMeters.incMsgsRcvd();

        // The order of these checks matters. A message with field 32767 is counted as a reply even
        // if it also has field 0. Otherwise, a field 0 whose first item is null counts as implicit
        // and any other field 0 counts as a bare request. Everything else counts as else, and
        // messages with no fields are counted as empty in addition.
        if(PRI_oNM.OMgetFieldCount(32767) > 0)
        { 
          channel.PRO_oMeters.incRpsRcvd();
          channel.PRO_oLifeTimeMeters.incRpsRcvd();
        }
        else
          if(PRI_oNM.OMgetFieldCount(0) > 0)
          { 
            if(PRI_oNM.OMgetDataItem(0, 0) == null)
            { 
              channel.PRO_oMeters.incImplicitRqsRcvd();
              channel.PRO_oLifeTimeMeters.incImplicitRqsRcvd();
            }
            else
            { 
              channel.PRO_oMeters.incRqsRcvd();
              channel.PRO_oLifeTimeMeters.incRqsRcvd();
            }
          }
          else
          { 
            channel.PRO_oMeters.incElseRcvd();
            channel.PRO_oLifeTimeMeters.incElseRcvd();

            if(PRI_oNM.OMgetNumberOfFields() == 0)
            { 
              channel.PRO_oMeters.incEmptyRcvd();
              channel.PRO_oLifeTimeMeters.incEmptyRcvd();
            }
          }

        long lnmlen = PRI_oNM.OMgetCurMsgLen();
        if(lnmlen > channel.PRO_oMeters.getLargestMsgRcvd())
          channel.PRO_oMeters.setLargestMsgRcvd(lnmlen);
        if(lnmlen > channel.PRO_oLifeTimeMeters.getLargestMsgRcvd())
          channel.PRO_oLifeTimeMeters.setLargestMsgRcvd(lnmlen);

        channel.PRO_bMore = PRI_oNM.OMmore();

        // Under flow control, input that the queue callback disabled when the backlog passed the
        // memory threshold is turned back on only once the backlog is fully drained and the
        // channel is not suspended.
        if(channel.PRO_iFlowControl == 1)
        { 
          long numbytes;
          lock(channel.PRO_oMsgStoreLock)
          { 
            numbytes = channel.PRO_oQueueMeters.OMgetBytesQueued() 
                - channel.PRO_oQueueMeters.OMgetBytesConsumed();


            if(numbytes == 0  &&  !channel.PRO_bSuspended)
                channel.enableInput();
          }
        }

        // Exceptions from the heartbeat handler or the user callback are logged, and the walk
        // continues with the next message.
        PRI_oNM.OMdisableWalk();
        try
        { 
          channel.procHeartBeat(PRI_oNM);
          channel.PRO_oNmCB.OMcall(sDevice, PRI_oNM, channel.PRO_oContext);
        }
        catch(Exception e)
        { OMMisc.OMlog(this + "(" + Thread.CurrentThread + ") Exception : " + e); }

        PRI_oNM.OMenableWalk();
        bmore = PRI_oNM.OMnext();
      }

      // allow the user a callback
      if(channel.PRO_oEndOfRcdCB != null)
      { 
        try
        { channel.PRO_oEndOfRcdCB.endOfRcd(cwm, lastmsglen, channel.PRO_oContext); }
        catch(Exception e)
        { OMMisc.OMlog(this + "(" + Thread.CurrentThread + ") Exception : " + e); }
      }
    }
  
    private OMNM PRI_oNM;
  }
}
