/*
 * Emits two network log records per timer tick for one channel. The first holds counter deltas
 * since the previous tick plus pending input and output, and the second turns the same deltas into
 * per-second rates. Deltas come from comparing the channel's live meters with a snapshot replaced
 * at the end of each call, and the period comes from the stored last-tick time. Because of that,
 * the instance keeps state across ticks and each instance serves a single channel. Both records
 * share the same header fields, and optional trace output of the queue and channel meters comes
 * before them.
 */
namespace com.prideren.zenberix.omnechannel
{
  using System;

  using com.prideren.zenberix.callbacks;
  using com.prideren.zenberix.om;

  // overrides

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='T:Zenberix.Omnechannel.omnechannel_metrics_timer_callback']/*"/>
  internal class omnechannel_metrics_timer_callback : OMStdTimerCB
  {
    // protected       data

    protected ZenberixChannelMeters PRO_oPrevMeters;
    /// <summary>
    /// Start of the current measuring period, which is also reported in whole seconds as the
    /// timestamp field of both records.
    /// </summary>
    protected DateTime          PRO_oLastTick;
    /// <summary>
    /// Set only by the constructor and cleared on the first call, which has no previous tick to
    /// measure from.
    /// </summary>
    protected bool              PRO_bFirstTime;

    // public          methods

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_metrics_timer_callback.#ctor']/*"/>
    public omnechannel_metrics_timer_callback()
    {
      // The first call's deltas are taken against this newly constructed meters object rather than
      // against an earlier snapshot.
      PRO_oPrevMeters = new ZenberixChannelMeters();
      PRO_bFirstTime  = true;
    }

/// <include file="CodeDoc/libomnet13_cs.xml" path="doc/members/member[@name='M:Zenberix.Omnechannel.omnechannel_metrics_timer_callback.OMcall(System.String,System.Object)']/*"/>
    public override void OMcall(string sDeviceName, object oContext)
    { 
      ZenberixChannel channel = (ZenberixChannel)oContext;
      DateTime    wallclock;
      double       seconds;
      TimeSpan     elapsed;

      // wallclock time used for absolute timestamp marker and
      // elapsed time calculations

      if(PRO_bFirstTime)
      { 
        wallclock          = DateTime.Now;
        PRO_bFirstTime     = false;
        // With no previous tick, the period length comes from the channel meters'
        // elapsed-since-creation value.
        seconds            = channel.PRO_oMeters.OMelapsedSinceCreation();
        // Assigned here so the timestamp field below has a value on the first call.
        PRO_oLastTick      = DateTime.Now;
      }
      else
      { 
        wallclock = DateTime.Now;
        // For example, a previous tick at 12:00:00.000 and a current time of 12:00:10.500 give
        // 10.5 seconds.
        elapsed   = wallclock.Subtract(PRO_oLastTick);
        seconds   = elapsed.TotalMilliseconds/1000;
      }

      // A zero period would make each rate below infinite, or undefined when the delta is also
      // zero, so it is replaced by 1e-8 seconds.
      if(seconds == 0)
        seconds = 1d/100000000;

      if(channel.PRO_bTraceMeters)
      { 
        // Queue meters are traced only when the channel has a queue name.
        if(channel.PRO_sQueue != null)
          OMMisc.OMtrace("\n                   channel : " +
              channel.PRO_sChannel +
              "\n" +
              channel.getQueueMeters().ToString() +
              "\n");

        // Channel meters are traced whenever meter tracing is on, whether or not there is a queue.
        OMMisc.OMtrace("\n                   channel : " +
            channel.PRO_sChannel +
            "\n" +
            channel.PRO_oMeters.ToString() +
            "\n");
      }

      // Each counter below goes to the first record as a raw delta and to the second record as a
      // rate.
      OMNM aggregatenm  = new OMNM();
      OMNM periodicnm   = new OMNM();
      long a;

      aggregatenm.OMaddData(30003, channel.PRO_oVerse.OMgetUniqueName());
      periodicnm.OMaddData(30003, channel.PRO_oVerse.OMgetUniqueName());

      aggregatenm.OMaddData(23000, channel.PRO_sChannel);
      periodicnm.OMaddData(23000, channel.PRO_sChannel);

      aggregatenm.OMaddData(10123, OMMisc.OMgetProcCategory());
      periodicnm.OMaddData(10123, OMMisc.OMgetProcCategory());

      // Both records carry the period length, formatted to two decimals.
      aggregatenm.OMaddData(31227, OMMisc.OMfmtDbl(seconds, 2));
      periodicnm.OMaddData(31227, OMMisc.OMfmtDbl(seconds, 2));

      // Converts the period start to UTC and truncates it to whole seconds past this 1970 base;
      // for example, 2.9 seconds past the base reports 2.
      DateTime safirstdt     = new DateTime(1970, 1, 1, 0, 0, 0);
      DateTime flastticktime = PRO_oLastTick.ToUniversalTime();
      TimeSpan satttleframe  = flastticktime.Subtract(safirstdt);
      long saolastticktime   = (long)(satttleframe.TotalMilliseconds / 1000);

      aggregatenm.OMaddData(31222, System.Convert.ToString(saolastticktime));
      periodicnm.OMaddData(31222, System.Convert.ToString(saolastticktime));

      long lgpending;

      // A failed pending-input query reports 0 instead of ending the tick, and the same holds for
      // pending output below.
      try
      { lgpending = channel.getPendingInput(); }
      catch(OMException)
      { lgpending = 0; }

      // Pending counts go only into the first record and have no rate counterpart.
      aggregatenm.OMaddData(31210, System.Convert.ToString(lgpending));

      try
      { lgpending = channel.getPendingOutput(); }
      catch(OMException)
      { lgpending = 0; }

      aggregatenm.OMaddData(31211, System.Convert.ToString(lgpending));

      // For example, 1500 reads now against 1000 in the snapshot over 10.5 seconds give a delta of
      // 500 and a rate near 47.6.
      a      = channel.PRO_oMeters.OMgetLogicalReads() -
        PRO_oPrevMeters.OMgetLogicalReads();
      // Dividing the long delta by a double gives a fractional rate rather than integer division.
      double dbl    = a/seconds;
      aggregatenm.OMaddData(60113, System.Convert.ToString(a));
          // logical requests read
      periodicnm.OMaddData(60213, OMMisc.OMfmtDbl(dbl, 2));
          // read logical requests per second

      a      = channel.PRO_oMeters.getMsgsRcvd() -
        PRO_oPrevMeters.getMsgsRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60100, System.Convert.ToString(a));
          // zenberix messages read
      periodicnm.OMaddData(60200, OMMisc.OMfmtDbl(dbl, 2));
          // zenberix message read per second

      a      = channel.PRO_oMeters.OMgetBytesRecv() -
        PRO_oPrevMeters.OMgetBytesRecv();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60114, System.Convert.ToString(a));
          // bytes read
      periodicnm.OMaddData(60214, OMMisc.OMfmtDbl(dbl, 2));
          // bytes read per second

      a      = channel.PRO_oMeters.getRqsRcvd() -
        PRO_oPrevMeters.getRqsRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60104, System.Convert.ToString(a));
          // bare requests read
      periodicnm.OMaddData(60204, OMMisc.OMfmtDbl(dbl, 2));
          // bare requests read per second

      a      = channel.PRO_oMeters.getImplicitRqsRcvd() -
        PRO_oPrevMeters.getImplicitRqsRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60107, System.Convert.ToString(a));
          // implied requests read
      periodicnm.OMaddData(60207, OMMisc.OMfmtDbl(dbl, 2));
          // implied requests read per second

      a      = channel.PRO_oMeters.getRpsRcvd() -
        PRO_oPrevMeters.getRpsRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60101, System.Convert.ToString(a));
          // bare replies read
      periodicnm.OMaddData(60201, OMMisc.OMfmtDbl(dbl, 2));
          // bare replies read per second

      a      = channel.PRO_oMeters.getElseRcvd() -
        PRO_oPrevMeters.getElseRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60108, System.Convert.ToString(a));
          // messages neither requests nor replies read
      periodicnm.OMaddData(60208, OMMisc.OMfmtDbl(dbl, 2));
          // messages neither requests nor replies read per second

      a      = channel.PRO_oMeters.getEmptyRcvd() -
        PRO_oPrevMeters.getEmptyRcvd();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60119, System.Convert.ToString(a));
          // empty messages read
      periodicnm.OMaddData(60217, OMMisc.OMfmtDbl(dbl, 2));
          // empty messages read per second

      a      = channel.PRO_oMeters.OMgetLogicalWrites() -
        PRO_oPrevMeters.OMgetLogicalWrites();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60300, System.Convert.ToString(a));
          // logical requests written
      periodicnm.OMaddData(60400, OMMisc.OMfmtDbl(dbl, 2));
          // logical requests written per second

      a      = channel.PRO_oMeters.getMsgsSent() -
        PRO_oPrevMeters.getMsgsSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60301, System.Convert.ToString(a));
          // zenberix messages written
      periodicnm.OMaddData(60401, OMMisc.OMfmtDbl(dbl, 2));
          // zenberix messages written per second

      a      = channel.PRO_oMeters.OMgetBytesSent() -
        PRO_oPrevMeters.OMgetBytesSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60314, System.Convert.ToString(a));
          // bytes written
      periodicnm.OMaddData(60412, OMMisc.OMfmtDbl(dbl, 2));
          // bytes written per second

      a      = channel.PRO_oMeters.getRqsSent() -
        PRO_oPrevMeters.getRqsSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60311, System.Convert.ToString(a));
          // bare requests written
      periodicnm.OMaddData(60409, OMMisc.OMfmtDbl(dbl, 2));
          // bare requests written per second

      a      = channel.PRO_oMeters.getImplicitRqsSent() -
        PRO_oPrevMeters.getImplicitRqsSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60122, System.Convert.ToString(a));
          // implicit requests written
      periodicnm.OMaddData(60415, OMMisc.OMfmtDbl(dbl, 2));
          // implicit requests written per second

      a      = channel.PRO_oMeters.getRpsSent() -
        PRO_oPrevMeters.getRpsSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60308, System.Convert.ToString(a));
          // bare replies written
      periodicnm.OMaddData(60406, OMMisc.OMfmtDbl(dbl, 2));
          // bare replies written per second

      a      = channel.PRO_oMeters.getElseSent() -
        PRO_oPrevMeters.getElseSent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60316, System.Convert.ToString(a));
          // messages neither requests nor replies written
      periodicnm.OMaddData(60414, OMMisc.OMfmtDbl(dbl, 2));
          // messages neither requests nor replies written per second

      a      = channel.PRO_oMeters.getEmptySent() -
        PRO_oPrevMeters.getEmptySent();
      dbl    = a/seconds;
      aggregatenm.OMaddData(60315, System.Convert.ToString(a));
          // empty messages written
      periodicnm.OMaddData(60413, OMMisc.OMfmtDbl(dbl, 2));
          // empty messages written per second

      OMMisc.OMlogNet(aggregatenm);
      // Both records are logged before the snapshot is replaced, so an exception while logging
      // leaves the previous snapshot and tick in place for the next call.
      OMMisc.OMlogNet(periodicnm);

      // Replacing the snapshot and the tick together makes the next call measure only the period
      // that starts at this call's wallclock.
      PRO_oPrevMeters     = new ZenberixChannelMeters(channel.PRO_oMeters);
      PRO_oLastTick       = wallclock;
    }
  }
}
