/*
 * Runs a device whose open, run and close work is delegated to three overridable hooks, each given
 * the external parameter from the device's OMExtDeviceInfo. doOpen moves the info from OPENING to
 * CONNECTED by running the open hook and then the finish-open callback; any failure marks it
 * DISCONNECTED, signals the rendezvous and throws OM_FAILED. doClose runs the start-close callback
 * and the close hook, clears the info whatever happens, re-enables the status, then rethrows a
 * stored failure. initExtDevice reads the device info, so that info must be set first.
 */
using System;
using System.Threading;

namespace com.prideren.zenberix.om
{

internal class OMExtDevice : OMDevice
{
    /// <summary>
    /// This is a copy taken in initExtDevice, and OMrun passes it on, so later changes to the
    /// info's value do not reach the run hook.
    /// </summary>
    protected internal string PRO_sExtParam;

// For the subsequent APIs, the passed in sExtParam is always
// OMExtDeviceInfo.OMgetExtParam().

public OMExtDevice(){}
		
//=====================================================
// This method is called in Thread context.
//=====================================================
public virtual  void  OMopenExternal(string sExtParam){}
		
//=====================================================
// This method is called in Thread context.
//=====================================================

public virtual void OMrunExternal(string sExtParam){}
		
// This method is called in Thread context.
//=====================================================

public virtual void OMcloseExternal(string sExtParam){}
		
//=====================================================

protected override void doOpen()
{
    OMExtDeviceInfo oInfo;

    // A null info skips the whole open silently; an info of another type throws
    // InvalidCastException.
    if ((oInfo = (OMExtDeviceInfo) OMgetDeviceInfo()) != null)
    {
        oInfo.OMsetState(OMnames.OM_OPENING);

        // Cleared so that an error left over from an earlier attempt does not trip the finally
        // block.
        PRO_oEx = null;
        try
        {
            OMopenExternal(oInfo.OMgetExtParam());
        }
        catch (OMException oEx)
        {
            PRO_oEx = oEx;
        }
        catch (Exception e)
        {
            PRO_oEx = OMErrors.OMcreate(OMErrors.OM_TYPE_UNEXPECTED, this, "Exception : " + e);
        }
        finally
        {
            // Throwing from finally replaces the cause with OM_FAILED; the cause stays readable in
            // PRO_oEx. When nothing failed, the finally block does nothing and the open continues.
            if (PRO_oEx != null)
            {
                oInfo.OMsetState(OMnames.OM_DISCONNECTED);
                // Signalling before the throw releases whoever waits on the rendezvous, even
                // though the open failed.
                doSignal();
                throw OMErrors.OMcreate(OMErrors.OM_FAILED, this, "doOpen");
            }
        }

        string sName = oInfo.OMgetDeviceName();
        OMOpenCloseCallback oFinish = oInfo.OMgetFinishOpen();

        PRO_oEx = null;
        if (oFinish != null)
        {
            try
            {
                oFinish.OMcall(sName, oInfo.OMgetContext());
            }
            catch (OMException oEx)
            {
                PRO_oEx = oEx;
            }
            catch (Exception e)
            {
                PRO_oEx = OMErrors.OMcreate(OMErrors.OM_TYPE_UNEXPECTED, this, "Exception : " + e);
            }
            finally
            {
                if (PRO_oEx != null)
                {
                    oInfo.OMsetState(OMnames.OM_DISCONNECTED);
                    doSignal();
                    throw OMErrors.OMcreate(OMErrors.OM_FAILED, this, "doOpen");
                }
            }
        }

        // The info is linked to the device and counted as opened only after both the hook and the
        // callback succeed.
        oInfo.OMsetDevice(this);
        oInfo.OMsetDeviceMeters(OMgetDeviceMeters());
        oInfo.OMsetStatus(OMgetStatus());
        oInfo.OMincOpenCount();
        oInfo.OMsetState(OMnames.OM_CONNECTED);
    }
}	

/******************************************************/

/******************************************************/
protected override void  doClose()
{

    // bException records any failure, but oOpenFinEx keeps only the latest one, so if both the
    // callback and the close hook fail, the close hook's error is the one thrown.
    bool bException = false;
    OMException oOpenFinEx = null;
    OMExtDeviceInfo oInfo;

    if ((oInfo = (OMExtDeviceInfo) OMgetDeviceInfo()) != null)
    {
        oInfo.OMsetState(OMnames.OM_CLOSING);

        string sDeviceName = oInfo.OMgetDeviceName();
        OMOpenCloseCallback oCloseStart = oInfo.OMgetStartClose();

        if (oCloseStart != null)
        {
            try
            {
                oCloseStart.OMcall(sDeviceName, oInfo.OMgetContext());
            }
            catch (OMException oEx)
            {
                bException = true;
                oOpenFinEx = oEx;
            }
            catch (Exception e)
            {
                bException = true;
                oOpenFinEx = OMErrors.OMcreate(OMErrors.OM_TYPE_UNEXPECTED, this, "Exception : " + e); 
            }
        }

        // The close hook runs even if the start-close callback failed.
        try
        {
            OMcloseExternal(oInfo.OMgetExtParam());
        }
        catch (OMException oEx)
        {
            bException = true;
            oOpenFinEx = oEx;
        }
        catch (Exception e)
        {
            bException = true;
            oOpenFinEx = OMErrors.OMcreate(OMErrors.OM_TYPE_UNEXPECTED, this, "Exception : " + e); 
        }

        // These steps run whether or not anything failed, so the info always ends DISCONNECTED
        // with its device and meters cleared.
        oInfo.OMincCloseCount();
        oInfo.OMsetDevice(null);
        oInfo.OMsetDeviceMeters(null);
        oInfo.OMsetState(OMnames.OM_DISCONNECTED);
    }

    try
    {
        // This runs even when the info is null. If enable throws, a stored close failure takes
        // priority over the enable error; if it does not throw, the finally block still throws any
        // stored failure.
        if (! PRO_oStatus.OMisEnabled())
        {
            enable();
        }
    }
    catch (OMException oEx)
    {
        if (bException)
        {
            throw oOpenFinEx;
        }
        throw oEx;
    }
    finally
    {
        if (bException)
        {
            throw oOpenFinEx;
        }
    }
}

/******************************************************/

/******************************************************/
protected override void doSignal()
{
    // With no rendezvous given, nothing is signalled.
    if (PRO_oLock != null)
    {
        PRO_oLock.OMsignal(OMAccessProtectors.OM_METHOD_SUCCEED, OMAccessProtectors.OM_ALREADY_SIGNALED, true);
    }
}

/******************************************************/
public override void OMrun()
{
    try
    {
        // When the run is not allowed, the status is disabled and the hook is skipped; when only
        // disabled, the method returns without touching the status.
        if (! PRO_bOkToRun)
        {
            PRO_oStatus.OMsetDisable();
            return;
        }

        if (! PRO_bEnabled)
        {
            return;
        }

        OMrunExternal(PRO_sExtParam);
    }
    catch (Exception t)
    {
        // Exceptions never leave OMrun; they are logged only while PRO_bOkToRun is true, so errors
        // after it is cleared are dropped silently.
        if (PRO_bOkToRun)
        {
            OMMisc.OMlog(this + "(" + OMgetDeviceName() + ") : " + t);
        }
    }
}			

/******************************************************/

/******************************************************/
protected internal virtual  void  initExtDevice(string sName, OMRendezvous oLock, ThreadPriority iPriority)
{
    PRO_oLock = oLock;
    // The device info must already be set and be an OMExtDeviceInfo, or this throws before any
    // thread starts.
    PRO_sExtParam = ((OMExtDeviceInfo) OMgetDeviceInfo()).OMgetExtParam();
    PRO_oThread = new Thread(new ThreadStart(Run));
    // The name and priority are set before Start, because the thread begins running Run as soon as
    // it is started.
    PRO_oThread.Name = sName;
    OMMisc.OMaddToProcGroup(PRO_oThread);
    PRO_oThread.Priority = iPriority;
    PRO_oThread.Start();
}
}

}
