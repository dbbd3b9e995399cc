namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

// overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_user_timer_callback']/*"/>
  internal class omnechannel_user_timer_callback : OMStdTimerCB
  {
  // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_user_timer_callback.#ctor']/*"/>
    public omnechannel_user_timer_callback()
    { }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_user_timer_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDeviceName, object oContext)
    { 
      ZenberixChannel channel = (ZenberixChannel)oContext;
      // A null entry means the user's timer was extinguished while events for it were still
      // pending.
      TimerPair   tp      = (TimerPair)channel.PRO_oTimerMap[sDeviceName];

      // The lock attempt does not block; if the channel is busy, this event is dropped.
      if(!channel.getLock(false))
        return;
      try
      { 
        if(tp == null)
        { 
          // the user has executed an extinguishTimer, but there are events
          // on the heap waiting to executed. Placing extinguishTimers in the get
          // execution path by the timer callbacks would be way too expensive.

          channel.extinguishTimer(sDeviceName);
          return;
        }

        OMTimerCallback caller  = tp.PRO_oCallback;
        object          context = tp.PRO_oContext;
        // The user callback runs under the channel lock. Its exceptions are swallowed, and the
        // lock is always released in the finally block.
        caller.OMcall(sDeviceName, context);
      }
      catch(Exception)
      { }
      finally
      { channel.putLock(); }
    }
  }
}
