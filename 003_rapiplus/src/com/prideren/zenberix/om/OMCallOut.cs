using System;
using System.Text;
using System.Collections;
using System.Threading;

namespace com.prideren.zenberix.om{
/**
 * CallOutEntry - Container class for call entries made in OMCallOut.
 */
internal class CallOutEntry 
{
    /** the time for the event to occur in milli-seconds */
    private long PRI_lWakeTime;

    /** the object that when object runs handle() */
    private Object PRI_oObj;

    /** the context to be passed into the object when object runs handle() */
    private Object PRI_oContext;
	
    /** the handle async switch */
    private bool PRI_bHandleAsync;

    internal long WakeTime
    {
        get
        {
            return PRI_lWakeTime;
        }
    }
    internal Object Object
    {
        get
        {
            return PRI_oObj;
        }
    }
    internal Object Context
    {
        get
        {
            return PRI_oContext;
        }
    }
    /* ********************************* */
    /* CONSTRUCTION METHOD(S)            */
    /* ********************************* */
    /**
     * Class constructor
     *
     * @param lWakeTime the wake time for this entry
     * @param oObj the object associated with this entry
     * @param oContext the context associated with this entry
     * @param bHandleAsync the handleAsync flag for this entry
     */
    internal CallOutEntry(long lWakeTime, Object oObj, Object oContext, 
                          bool bHandleAsync) 
    {
        this.PRI_lWakeTime = lWakeTime;
        this.PRI_oObj = oObj;
        this.PRI_oContext = oContext;
        this.PRI_bHandleAsync = bHandleAsync;
    }

    /* ********************************* */
    /* INTERNAL METHOD(S)                */
    /* ********************************* */
    /**
     * handleAsync - an accessor. Accesses the handleAsync switch.
     *
     * @return the handleAsync switch
     */
    internal bool handleAsync()
    {
        return this.PRI_bHandleAsync;
    }

}

/**
 * Scheduler - the scheduling daemon for ZENBERIXVerse.
 */
internal class Scheduler 
{

    /** block forever wait time constant */
    internal static long FOREVER = -1;

    /* blink wait time constant - the lowest quanta of wait time possible */
    internal const long BLINK = 1;
	
    /**
     * Class constructor
     *
     * @param oCallOut the callout table for this daemon
     */
    OMCallOut PRI_oCallOut = null;
    long PRI_lWakeTime;

    internal Scheduler(OMCallOut oCallOut) 
    {
        this.PRI_oCallOut = oCallOut;
        this.PRI_lWakeTime = FOREVER;
    }
	
    /** 
     * Process
     */
    protected internal virtual void process()
    {
        PRI_oCallOut.generate();
		
        // Set the things that we need to set that cannot be done from
        // within the callout table before we go to sleep
        //
        if (PRI_oCallOut.WakeTime != -1) 
        {
            this.PRI_lWakeTime = PRI_oCallOut.WakeTime - 
                (DateTime.Now.Ticks - 621355968000000000)/10000;
            if (PRI_lWakeTime <= 0) 
            {
                PRI_lWakeTime = BLINK;
            }
        } 
        else 
        {
            PRI_lWakeTime = FOREVER;
        }
    }
    /**
     * Run
     */
    public void Run()
    {
        while (true) 
        {
            try 
            {
                Thread.Sleep(new TimeSpan(10000L*Math.Min(PRI_lWakeTime, int.MaxValue)));
            }
            catch (ThreadInterruptedException) 
            {
                // If we are no longer supposed to run, then exit
                if (!PRI_oCallOut.OMisRunning()) 
                {
                    break;
                }
            }
            // Internal error in the callout table
            //
            catch (SystemException e) 
            {
                String []s = {this?.ToString(), "(", Thread.CurrentThread?.ToString(),
                              ") RuntimeException : ", e?.ToString()};
                OMMisc.OMlog(String.Concat(s));
                break;
            }
            // Something really bad happened in the SE apps
            //
            catch (Exception oEx) 
            {
                String []s = {this?.ToString(), "(", Thread.CurrentThread?.ToString(),
                              ") Error : ", oEx?.ToString()};
                OMMisc.OMlog(String.Concat(s));
                break;
            }

            //
            // It is eminently possible that we could toss an exception here
            // fetch the time and then why should we die? 
            //
            try 
            {
                process();
            }
            catch (OMException) 
            {
            }
            catch (ThreadInterruptedException) 
            {
                if (!PRI_oCallOut.OMisRunning()) 
                {
                    break;
                }
                PRI_lWakeTime = BLINK;
            }
        }
        OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
    }
}

/**
 * EventHandler - event handler for the callout table and scheduling daemon
 */
internal class EventHandler 
{
	
    /** the callout table */
    OMCallOut PRI_oCallOut = null;

    /** the entry in this callout table associated with this handler */
    CallOutEntry PRI_oEntry = null;

    /* ********************************* */
    /* CONSTRUCTION METHOD(S)            */
    /* ********************************* */
    /**
     * Class constructor
     *
     * @param oCallOut the callout table for this event
     * @param oEntry the entry in that callout table for this event
     */
    internal EventHandler(OMCallOut oCallOut, CallOutEntry oEntry) 
    {
        this.PRI_oCallOut = oCallOut;
        this.PRI_oEntry = oEntry;
    }

    /* ********************************* */
    /* OVERRIDE METHOD(S)                */
    /* ********************************* */
    /**
     * Run
     */
    public void Run()
    {
        try 
        {
            PRI_oCallOut.handle(PRI_oEntry.Object, PRI_oEntry.Context);
        } 
        catch (Exception) 
        {
        } 
        finally
        {
            OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
        }
    }
}

/**
 * Class OMCallOut - class used to handle time driven tasks.
 */
internal class OMCallOut : OMPrimal 
{
    /* The callout table for this instance of the class */

    /** the meters for this callout table instance */
    private OMCallOutMeters PRI_oMeters;

    /** the wake time for this callout table instance */
    private long PRI_lWakeTime;

    /** 
     * the shift amount for this callout table instance. Every callout
     * insertion increments this value and every activation decrements it.
     */
    private long PRI_lShift;

    /** 
     * the list of waiting events for this callout table instance. This
     * allows for duplicate insertions.
     */
    private IList PRI_oEntryList;

    /** 
     * the table of waiting events for this callout table instance. This
     * does not allow for duplicate insertions.
     */
    private IDictionary PRI_oEntryMap;

    /** 
     * the table of waiting events for this callout table instance. This
     * allows for duplicate insertions.
     */
    private OMList PRI_oEntryHash;

    /** the scheduling daemon thread for this callout table instance */
    private Thread PRI_oScheduler;

    /** 
     * the allow duplicate flag for this callout table instance; if set to
     * true duplicate insertions are allowed.
     */
    private bool PRI_bAllowDups;

    /** the running flag for this callout table instance */
    private bool PRI_bRunning;

    /** the next instance number for a callout table instance */
    static int PRI_iInstance = 0;

    /** the next async event wakeup instance number */
    static int PRI_iAsyncHandler = 0;


    protected internal virtual long WakeTime
    {
        get
        {
            return PRI_lWakeTime;
        }
    }
    /**
     * Constructor
     */
    public OMCallOut() 
    {
        this.initCallOut(false);
    }

    /**
     * Constructor Overload - allows you to specify if this callout
     * allows duplicate insertions.
     *
     * @param bAllowDups - default is false, do not allow duplicate
     * insertions.
     */
    public OMCallOut(bool bAllowDups) 
    {
        this.initCallOut(bAllowDups);
    }
    /**
     * Insert - registers an object for callouts
     *
     * @param oObj the object to be registered
     * @param lDelta the number of milli-seconds to remain inactive in the
     * callout table
     * @param bHandleAsync allows the handle() method to be handled
     * asychronously or synchronously. If true, the handle() method 
     * is executed in its own thread, otherwise it is executed in the
     * timer thread.
     * @param oContext the context of the handle() method
     * @exception OMException an error occurred while executing the request
     */
    public virtual void OMinsert(Object oObj, Object oContext, bool bHandleAsync, long lDelta) 
    {
        lock (this) 
        {
            // Do basic error checking
            //
            if (!PRI_bRunning) 
            {
                throw OMErrors.OMcreate(OMErrors.BADARGS, this, 
                                        "OMinsert");
            } 
            if (oObj == null) 
            {
                throw OMErrors.OMcreate(OMErrors.BADARGS, this,
                                        "OMinsert");
            } 
            if (lDelta < 0) 
            {
                throw OMErrors.OMcreate(OMErrors.INVALID_DATA, this,
                                        "OMinsert");
            }

            // Compute the wake time
            //
            DateTime dt = System.DateTime.Now;
            long lCurTime = ((dt.Ticks)-621355968000000000)/10000;

            long lWakeTime = lCurTime + lDelta;

            //
            // Find the insert point for the new entry
            //
            int i = 0;
            int n = PRI_oEntryList.Count;
            for (i = 0; i < n; i++) 
            {
                if (((CallOutEntry) PRI_oEntryList[i]).WakeTime > lWakeTime) 
                {
                    break;
                }
            }
            CallOutEntry oEntry =
                new CallOutEntry(lWakeTime, oObj, oContext, bHandleAsync);

            // Remember the insert point for the object
            //
            if (PRI_bAllowDups) 
            {
                PRI_oEntryHash.OMadd(oObj, i);
            }
            else 
            {
                if (PRI_oEntryMap.Contains(oObj)) 
                {
                    throw OMErrors.OMcreate(OMErrors.DUPLICATE, this,
                                            "OMinsert");
                }
                PRI_oEntryMap[oObj] = i;
            }
            PRI_oEntryList.Insert(i, oEntry);

            // Incriment some meters and update the wake time
            //
            PRI_oMeters.OMincInsertions();
            PRI_lShift++;
	
            // If we need to wake the scheduling daemon up, then make
            // that happen
            //
            if (lWakeTime < PRI_lWakeTime || (PRI_lWakeTime == -1)) 
            {
                PRI_lWakeTime = lWakeTime;
                PRI_oScheduler.Interrupt();
            }
        }
    }

    /**
     * Delete - unregisters an object for callouts
     *
     * @param oObj the object to be unregistered
     * @return true means the deletion was successful, false means the
     * the command failed.
     * @exception OMException an error occurred while executing the request
     */
    public virtual bool OMdelete(Object oObj)
    {
        lock (this) 
        {
            // Do some basic error checking first
            if (!PRI_bRunning) 
            {
                throw OMErrors.OMcreate(OMErrors.BADARGS, this, 
                        "OMdelete");
            } 
            if (oObj == null) 
            {
                throw OMErrors.OMcreate(OMErrors.BADARGS, this, 
                        "OMdelete");
            }
            //
            // Get the index into the entry list
            //
            Object entry;
            if (PRI_bAllowDups) 
            {
                entry = PRI_oEntryHash.OMremove(oObj, 0);
            }
            else 
            {
                entry = PRI_oEntryMap[oObj];
                PRI_oEntryMap.Remove(oObj);
            }

            if (entry == null) 
            {
                return false;
            } 

            // Set up and delete
            //
            long lStartIndex = (int) entry;
            lStartIndex += PRI_lShift;
            long lMaxIndex = PRI_oEntryList.Count;
            if (lStartIndex > (lMaxIndex-1)) 
            {
                lStartIndex = lMaxIndex-1;
            }

            //
            // Do not need to search until end of vector since they are sorted
            // by WakeTime
            //
            for (int i = (int) lStartIndex; i >=0; i--) 
            {
                if (((CallOutEntry) PRI_oEntryList[i]).Object == oObj) 
                {
                    PRI_oEntryList.RemoveAt(i);
                    PRI_oMeters.OMincDeletions();
                    return true;
                }
            }
            throw OMErrors.OMcreate(OMErrors.CRITICAL_FAILURE, this,
                                    "OMdelete");
        }
    }

    /**
     * OMisRunning - tell the world whether we are running
     *
     * @return true if we are running, false if we are down
     */
    public bool OMisRunning()
    {
        return PRI_bRunning;
    }

    /**
     * OMclose - stop the callout table service.
     */
    public void OMclose()
    {
        PRI_bRunning = false;
                lock (this)
                {
                        PRI_oScheduler.Interrupt();
                }
    }

    /**
     * Dumps the callout queue to stdout
     */
    public virtual void OMdump() 
    {
        StringBuilder sb = new StringBuilder();
        OMdump(sb);
        System.Console.Out.WriteLine(sb.ToString());
    }

    /**
     * Resets the callout meters
     */
    public virtual void OMresetMeters() 
    {
        PRI_oMeters.OMreset();
    }

    /**
     * Dumps the callout queue to a StringBuilder
     *
     * @param oBuf the StringBuilder to which we dump
     */
    public virtual void OMdump(StringBuilder oBuf) 
    {
        lock (this) 
        {
            DateTime dt = System.DateTime.Now;
            long lCurTime = ((dt.Ticks)-621355968000000000)/10000;
            oBuf.Append("<OMCallout> (" + GetHashCode().ToString() + ")\n");
            oBuf.Append(" Insertions : " + 
                        PRI_oMeters.OMgetInsertions().ToString()+"\n");
            oBuf.Append("  Deletions : " + 
                        PRI_oMeters.OMgetDeletions().ToString()+"\n");
            oBuf.Append("Activations : " + 
                        PRI_oMeters.OMgetActivations().ToString()+"\n");

            if (PRI_bAllowDups)
                oBuf.Append(" Duplicates : allowed.\n\n");
            else
                oBuf.Append(" Duplicates : not allowed.\n\n");

            for (int i = 0; i < PRI_oEntryList.Count; i++) 
            {
                CallOutEntry entry = (CallOutEntry) PRI_oEntryList[i];

                float fWakeTime = ((float) (entry.WakeTime - lCurTime))/1000;

                oBuf.Append("  Event # : " + i.ToString() + "\n");
                oBuf.Append("   Object : " + entry.Object?.ToString() + "\n");
                oBuf.Append("Time left : " + fWakeTime.ToString() + 
                            " seconds\n");
                if (entry.handleAsync())
                    oBuf.Append("  Handled : asynchronously.\n");
                else 
                    oBuf.Append("  Handled : synchronously.\n");
                oBuf.Append("\n");
            }
        }
    }

    /* ********************************* */
    /* PROTECTED METHOD(S)               */
    /* ********************************* */
    /**
     * Schedules threads that need to be awoken. It also adjusts the
     * the wake times for those threads important for scheduling
     */
    protected internal virtual void generate()
    {
        lock (this) 
        {
            // Fetch the current time
            DateTime dt = System.DateTime.Now;
            long lCurTime = (dt.Ticks-621355968000000000)/10000;
			
            // Wake up all those threads who want to be called out at this
            // time
            int n = PRI_oEntryList.Count;
            for (int i=0; i < n; i++) 
            {
                CallOutEntry entry = (CallOutEntry) PRI_oEntryList[i];

                if (entry.WakeTime <= lCurTime) 
                {
                    PRI_oEntryList.RemoveAt(i);
                    if (PRI_bAllowDups) 
                    {
                        PRI_oEntryHash.OMremove(entry.Object, 0);
                    }
                    else 
                    {
                        PRI_oEntryMap.Remove(entry.Object);
                    }

                    PRI_oMeters.OMincActivations();
                    PRI_lShift--;
                    i--;
                    dispatch(entry);
                    n = PRI_oEntryList.Count;
                }
            }

            // Calculate the next wake time based on what is left in the
            // queue.
            if (PRI_oEntryList.Count == 0) 
            {
                PRI_lWakeTime = Scheduler.FOREVER;
            } 
            else 
            {
                CallOutEntry entry = (CallOutEntry) PRI_oEntryList[0];
                PRI_lWakeTime = entry.WakeTime;
            }
        }
    }

    /**
     * Dispatches a request. This method will handle the event in two ways.
     * If the request is specified to be handled asynchronously it will
     * spawn a handler for that object. Otherwise, this method executes the
     * handle() method of the object in the current thread.
     *
     * @param oEntry the calloutable entry which has requested a wakeup
     */
    protected internal virtual void
        dispatch(CallOutEntry oEntry)
    {
        // Handle the request by spawning off a new event handler with
        // its own thread of execution.
        //
        if (oEntry.handleAsync()) 
        {
            Thread thread = new Thread(new ThreadStart(new EventHandler(this, oEntry).Run));
            thread.Name = "event_handler:" + PRI_iAsyncHandler++;
            OMMisc.OMaddToProcGroup(thread);
            thread.Priority = OMTags.DEFAULT_PRIORITY;
            thread.IsBackground = true;
            thread.Start();
        }
        // The run the object in the current thread, catching any 
        // exceptions that come about
        //
        else 
        {
            try 
            {
                handle(oEntry.Object, oEntry.Context);
            } 
            catch (Exception) 
            {
            }
        }
    }

    /**
     * Handles the wake-up request.
     *
     * @param oObj the object requesting the callout
     * @param oContext a user definable staring point for the callout object
     * @exception OMException an error occurred while executing the request
     */
    protected internal virtual void
        handle(Object oObj, Object oContext)
    {
        try 
        {
            ((Observable) oObj).notifyObservers(oContext);
        } 
        catch (InvalidCastException e) 
        {
            OMMisc.OMlog("Casting error : " + e);
        }
    }

    /**
     * initCallOut - a class initializer that initializes a callout
     * instance based on the single input. It's utilized in the constructors.
     *
     * @param bAllowDups - allow duplicate inserts flag. 
     */
    protected internal virtual void initCallOut(bool bAllowDups)
    {
        PRI_oMeters = new OMCallOutMeters();
        PRI_lShift = 0;
        PRI_lWakeTime = Scheduler.FOREVER;
        PRI_oEntryList = new ArrayList();
        PRI_bAllowDups = bAllowDups;
        if (bAllowDups)
        {
            PRI_oEntryHash = new OMList();
        }
        else
        {
            PRI_oEntryMap = new Hashtable();
        }
        PRI_oScheduler = new Thread(new ThreadStart(new Scheduler(this).Run));
        PRI_oScheduler.Name = "event_table:" + PRI_iInstance++;
        OMMisc.OMaddToProcGroup(PRI_oScheduler);
        PRI_oScheduler.Priority = OMTags.CALLOUT_PRIORITY;
        PRI_oScheduler.Start();
        this.PRI_bRunning = true;
    }
}

/**
 * Class OMCallOutMeters - contains the information re: a particular instance
 * of the callout table.
 */
internal class OMCallOutMeters : OMMeters 
{

    /** the insertions meter */
    private long PRI_lInsertions;

    /** the deletions meter */
    private long PRI_lDeletions;

    /** the activation meter */
    private long PRI_lActivations;

    /* ********************************* */
    /* CONSTRUCTION METHOD(S)            */
    /* ********************************* */
    /**
     * Constructor
     */
    public OMCallOutMeters() 
    {
        this.PRI_lInsertions = 0;
        this.PRI_lDeletions = 0;
        this.PRI_lActivations = 0;
    }

    /* ********************************* */
    /* INTERFACE METHOD(S)               */
    /* ********************************* */
    /**
     * Increase the insertions meter
     */
    public virtual void OMincInsertions() 
    {
        PRI_lInsertions++;
    }
	
    /**
     * Increase the deletions meter
     */
    public virtual void OMincDeletions() 
    {
        PRI_lDeletions++;
    }
	
    /**
     * Increase the activation meters
     */
    public virtual void OMincActivations() 
    {
        PRI_lActivations++;
    }

    /**
     * Gets the insertion meter
     *
     * @return the insertions meter
     */
    public virtual long OMgetInsertions() 
    {
        return this.PRI_lInsertions;
    }

    /**
     * Gets the deletions meter
     *
     * @return the deletions meter
     */
    public virtual long OMgetDeletions() 
    {
        return this.PRI_lDeletions;
    }
	
    /**
     * Gets the activation meter
     *
     * @return the activation meter
     */
    public virtual long OMgetActivations() 
    {
        return this.PRI_lActivations;
    }

    /**
     * Resets the meters in the meter entry
     */
    public override void OMreset()
    {
        this.PRI_lInsertions = 0;
        this.PRI_lDeletions = 0;
        this.PRI_lActivations = 0;
        base.OMreset();
    }
}
}
