/*
 * On each timer tick, decides whether an open channel has been idle long enough to need a
 * keep-alive request and, on the tick after one was sent, whether the channel has stayed quiet for
 * a full heartbeat interval. Idle time is the larger of the times since the last receipt and the
 * last send. The channel lock is tried without waiting, and a tick that cannot get it is skipped.
 * The sent flag carried between ticks lets the listener fire only when a request went out on the
 * previous tick.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

// overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_heartbeat_timer_callback']/*"/>
  internal class omnechannel_heartbeat_timer_callback : OMStdTimerCB
  {
    // private          data

    private const int APPROX_TRANSIT_TIME = 1000;

    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_heartbeat_timer_callback.#ctor']/*"/>
    public omnechannel_heartbeat_timer_callback()
    {
    }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_heartbeat_timer_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDeviceName, object oContext)
    {
      ZenberixChannel channel = (ZenberixChannel)oContext;

      // The flag is read and cleared before the lock attempt, so it reflects only the immediately
      // preceding tick.
      bool heartbeatsent = channel.PRO_bHeartbeatSent;
      channel.PRO_bHeartbeatSent = false;
      if(!channel.getLock(false))
        return;

      // if the channel is not in the open state, there
      // is nothing to do here....

      if(channel.getStatus() != 1)
      { 
        channel.putLock();
        return;
      }

      DateTime clicked = DateTime.Now;

      TimeSpan lastrcdelapsed = clicked.Subtract(channel.PRO_oLastMsgRcpt);
      TimeSpan lastsndelapsed = clicked.Subtract(channel.PRO_oLastMsgSent);

      long ellasttorcd = (long)lastrcdelapsed.TotalMilliseconds;
      long ellasttosnd = (long)lastsndelapsed.TotalMilliseconds;

      // An interval of 30000 ms gives 15000, so a request goes out once idle time reaches 14000 ms
      // after the transit allowance is taken off. An interval of 0 or 1 halves to 0 and is forced
      // to 1, which makes the threshold negative so every tick sends.
      long sendafter = channel.PRO_lHeartBeatInterval / 2;
      if(sendafter == 0)
        sendafter = 1;

      long ellasttochg;

      // Takes whichever event is older: a last receipt 20000 ms ago and a last send 3000 ms ago
      // give 20000.
      if(ellasttosnd > ellasttorcd)
        ellasttochg = ellasttosnd;
      else
        ellasttochg = ellasttorcd;

      // Any failure in the listener or the send is discarded, and the finally block always
      // releases the lock taken above.
      try
      { 
        if( heartbeatsent &&
            ellasttochg >= channel.PRO_lHeartBeatInterval &&
            channel.PRO_oHeartBeatListener != null)
          channel.PRO_oHeartBeatListener.quietChannel(ellasttochg, channel, channel.PRO_oContext);

        if(ellasttochg >= (sendafter - APPROX_TRANSIT_TIME))
        { 
          OMNM msg = new OMNM();
          DateTime wallclock = clicked.ToUniversalTime();
          // Ticks are 100 ns, so dividing by 10000 yields milliseconds. The two fields then carry
          // whole seconds and the leftover milliseconds scaled by 1000; for example, 1234567 ms
          // gives 1234 and 567000.
          long millis = (wallclock.Ticks - 621355968000000000L) / 10000;
          long m1secs = millis / 1000;
          long m2secs = millis % 1000 * 1000;
          msg.OMaddData(0, channel.PRO_sHeartBeatRq);
          msg.OMaddData(32752, System.Convert.ToString(m1secs));
          msg.OMaddData(32752, System.Convert.ToString(m2secs));
          msg.OMaddField(32753);
          channel.sendMsg(msg);
          channel.PRO_bHeartbeatSent = true;
        }
      }
      catch(Exception)
      { }
      finally
      { channel.putLock(); }

    }
  }
}
