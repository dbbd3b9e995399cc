/*
 * Keeps two running counts, serviced and unserviced, on top of the base meters. The copy
 * constructor takes a snapshot of another instance's counts and creation time. OMreset zeroes both
 * counts and then lets the base class reset its own fields.
 */
using System;

namespace com.prideren.zenberix.om
{

internal class OMDeviceMeters : OMMeters
{
    protected internal long PRO_lSrvcCount;
    protected internal long PRO_lUnsrvcCount;

public OMDeviceMeters()
{
    initOMDeviceMeters();
}
		

/******************************************************/
public OMDeviceMeters (OMDeviceMeters oMeters)
{
    // The DateTime.Now value is overwritten at once, so the copy carries the source's creation
    // time, not the time it was copied.
    DateTime CreationTime = DateTime.Now;
    CreationTime = oMeters.OMgetCreationTime();
    PRO_lSrvcCount = oMeters.OMgetSrvcCount();
    PRO_lUnsrvcCount = oMeters.OMgetUnsrvcCount();
    PRO_oCreationTime = CreationTime;
}
		

/******************************************************/
public virtual  long OMgetSrvcCount()
{
    return PRO_lSrvcCount;
}
		

/******************************************************/
public virtual  void  OMincSrvcCount()
{
    PRO_lSrvcCount++;
}
		

/******************************************************/
public virtual  long OMgetUnsrvcCount()
{
    return PRO_lUnsrvcCount;
}
		

/******************************************************/
public virtual  void  OMincUnsrvcCount()
{
    PRO_lUnsrvcCount++;
}
		

/******************************************************/
public override void  OMreset()
{
    // Only these two counts are cleared here; base.OMreset handles the fields the base meters own.
    PRO_lSrvcCount = 0;
    PRO_lUnsrvcCount = 0;
    base.OMreset();
}
		

/******************************************************/
protected internal virtual  void  initOMDeviceMeters()
{
    // This is called from the default constructor only; the copy constructor sets the counts
    // directly from its source.
    PRO_lSrvcCount = 0;
    PRO_lUnsrvcCount = 0;
}
}
}
