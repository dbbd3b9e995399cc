namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

  // overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_salvager_callback']/*"/>
  internal class omnechannel_salvager_callback : OMStdTimerCB
  {
    // private          data

    private bool PRI_bInit;
    /// <summary>
    /// True until the last device in the list has been tried during the current break. It controls
    /// the single switch to the regular recovery frequency.
    /// </summary>
    private bool PRI_bFirstPass;
    /// <summary>
    /// The open count seen at the last initialization. A rise in the count means a new break needs
    /// a new recovery cycle.
    /// </summary>
    private long PRI_lLastTpCount;

    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_salvager_callback.#ctor']/*"/>
    public omnechannel_salvager_callback()
    {
      // The first tick always performs the break initialization.
      PRI_bInit      = true;
      PRI_bFirstPass = true;
    }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_salvager_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDeviceName, object oContext)
    {
      ZenberixChannel    channel  = (ZenberixChannel)oContext;

      // The lock attempt does not block; a busy channel waits for the next timer tick.
      if(!channel.getLock(false))
        return;

      try
      { 
        lock(channel)
        { 
          OMDeviceInfo recoveryinfo =
            PRO_oVerse.OMgetDeviceInState(sDeviceName,
                8,
                1,
                false);
            
          OMDeviceInfo channelinfo  =
             PRO_oVerse.OMgetDeviceInState(recoveryinfo.OMgetRelatedDevice(),
                 8,
                 2,
                 false);

          // Returning here still runs the finally block, which releases the channel lock.
          if(channelinfo == null)
            return;

          // if this is the first time through after a break, do the initialization.
          // these are reset here rather at end of salvage because of the scoping
          // of the if(bInit). I mean you couldn't use bInit to tell when initialization
          // needed to be done on a subsequent TP cycle. you'd need a stateful variable that's
          // maintained outside of salvage processing.

          if(PRI_bInit)
            PRI_lLastTpCount = channel.PRO_lTpOpenCount;

          // The finish-open callback raises PRO_lTpOpenCount, so a higher count means the channel
          // reopened since the last cycle. Initialization and the first-pass flag are then armed
          // again.
          if(channel.PRO_lTpOpenCount > PRI_lLastTpCount)
          { 
            PRI_bInit = true;
            PRI_bFirstPass = true;
            PRI_lLastTpCount = channel.PRO_lTpOpenCount;
          }

          // check for shutdown
          if(channel.PRO_bExtinguish)
          { 
            channel.extinguishRcvryTimer(sDeviceName);
            return;
          }

          // count the number of times salvage was invoked
          // without success
          ++channel.PRO_iRecoverAttempts;

          // Initialization resets the device index to 0, so the prime device is always the first
          // one tried after a break.
          if(PRI_bInit)
          { 
            channel.PRO_iCurDv         = 0;
            channel.PRO_sCurTransport  = null;
            channel.PRO_sCurPhysDv     = null;
            channel.PRO_bInRecovery    = true;   // begin recovery
            channel.PRO_sRecoveryTimer = sDeviceName;
            channel.PRO_bSuspended     = false;
            PRI_bInit                  = false;
            // Breaks are counted once per recovery cycle, not once per attempt.
            ++channel.PRO_lTpBreakCount;

            // The caller hears about the break only when the channel is not already cleaned.
            if(!channel.cleaned())
            { 
              if(OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT"))
                OMMisc.OMtrace("connection broken on " + channel.PRO_sChannel);
              channel.notifyCaller(channelinfo.OMgetDeviceName(), 1, 4);
            }

            // if recovery mode was not initiated by the
            // notifyCaller call. It won't be when the transport
            // breaks. because things like that result in an exception
            // being thrown by the pci. bad device, no device, etc.
            //
            // note:
            // this causes a little hard-coded recovery behavior of honoring
            // the PRO_lInitRecoverFreq migh go awry if the
            // notifyCaller is turned around quickly enough in the future.

            if(!channel.PRO_bInRecovery)
              return;

            // The first cycle runs at the initial recovery frequency. It drops to PRO_lRecoverFreq
            // after the whole list has been tried once.
            resetFreq(((OMTimerDeviceInfo)recoveryinfo),
                channel.PRO_lInitRecoverFreq,
                channel.PRO_oVerse);
          }
          else
          { 
            if(channel.PRO_sRecoveryTimer == null)
            { 
              channel.extinguishRcvryTimer(sDeviceName);
              return;
            }

            // force a final distress signalling after all
            // transports have been tried.

            if(!channel.PRO_bInRecovery)
            { 
              channel.extinguishRcvryTimer(sDeviceName);
              OMMisc.OMlog("Recovery of " + channel.PRO_sChannel + " has been abandoned.");
              return;
            }

            // An empty device list leaves the index alone and waits for the next tick.
            if(channel.PRO_oPhysDvList.Count == 0)
              return;

            // the logic looks a little odd, but try to reason it out. because oPhysDvList will
            // have at least one element in it. the expression works out so every pass through
            // follows the prime transport each time.

            // the first call through sets the prime device to the real first device in the set,
            // then when the recovery is in progress, this determines when to go back ot the prime
            // after trying everything else in the set.

            ++channel.PRO_iCurDv;
            // For example, with 3 devices the index runs 1, 2, 0, 1, so the prime device at 0
            // comes back after every other device has been tried.
            channel.PRO_iCurDv %= channel.PRO_oPhysDvList.Count;
          }

          int    index             = channel.PRO_iCurDv;
          string candidatetransport = channel.getTransport(index);
          
          if(isOpen(candidatetransport))
          { 
            // call extinguish before changing the values in channel because there is a possibility
            // that extinguish can be called from another thread to stop the salvage process
            channel.extinguishRcvryTimer(sDeviceName);

            // maintain for cleanliness
            // only open will change them
            channel.PRO_sCurTransport  = candidatetransport;
            channel.PRO_sCurPhysDv     = channel.getPhysicalDevice(index);
            channel.PRO_iCurDv         = index;

            OMMisc.OMlog("The recovery of " + channel.PRO_sChannel +
                " has been satisfied by the opening of " + candidatetransport + ".");
          }
          else
          { 
            // Reaching the last index ends the first pass. The frequency changes only once per
            // cycle because PRI_bFirstPass is cleared.
            if(index == (channel.PRO_oPhysDvList.Count - 1))
            { 
              // reduce the potentially aggressive interval
              // caused by removal of serial ports.
              if(PRI_bFirstPass)
                resetFreq(((OMTimerDeviceInfo)recoveryinfo),
                    channel.PRO_lRecoverFreq,
                    channel.PRO_oVerse);
              PRI_bFirstPass = false;
            }

            if(channel.inRecoverTrace())
              OMMisc.OMlog("Attempting to recover " + channel.PRO_sChannel +
                  " by opening " + candidatetransport + " (recovery attempt " +
                  channel.PRO_iRecoverAttempts.ToString() + ").");

            // A failed open ends this tick, and the next tick moves on to the next index.
            try
            { channel.open(false); }
            catch(Exception)
            { return; }
            
            // The state is checked again because a return from open does not mean the transport
            // reached the open state.
            if(isOpen(candidatetransport))
            {
              channel.extinguishRcvryTimer(sDeviceName);
              
            // maintain for cleanliness
              channel.PRO_sCurTransport  = candidatetransport;
              channel.PRO_sCurPhysDv     = channel.getPhysicalDevice(index);
              channel.PRO_iCurDv         = index;
              OMMisc.OMlog("The recovery of " + channel.PRO_sChannel +
                  " has been satisfied by the opening of " + candidatetransport + ".");
            }
          }
          return;
        }
      }
      finally
      { channel.putLock(); }
    }
    /// <summary>
    /// The stored frequency is always updated. The live timer device is retuned only when the timer
    /// is not in state 2 and a device is attached.
    /// </summary>
    private void resetFreq(OMTimerDeviceInfo oTimerInfo, long lFreq, ZENBERIXVerse oVerse)
    {
      oTimerInfo.OMsetFrequency(lFreq);
      if(oTimerInfo.OMgetState() != 2)
      { 
        OMTimerDevice thwdv;
        if((thwdv = (OMTimerDevice)oTimerInfo.OMgetDevice()) != null)
          thwdv.OMsetTimerFreq(lFreq);
      }
    }
    /// <summary>
    /// True only when the device is found in state 2 for kind 5.
    /// </summary>
    private bool isOpen(string sDevice)
    {
      if(PRO_oVerse.OMgetDeviceInState(sDevice, 5,
          2, false) != null)
        return true;

      return false;
    }
  }
}
