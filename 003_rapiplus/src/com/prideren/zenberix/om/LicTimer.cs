/*
 * Tries a list of license servers in order. For a server whose state reads not contacted it starts
 * a LicSrvr worker thread, then polls that state after short pauses. PRI_oSrvrState holds one
 * LicState per server, matched by index with PRI_oSrvrList; workers update it and the shared
 * License, and madeContact checks the License so that success on any server ends the search. A
 * cycle count of zero retries until contact, and any other count makes that many passes. After
 * each failed pass License.iPass is raised under the license lock and PRI_lCycleDelay is waited
 * out.
 */
using System;
using System.Threading;
using System.Collections;

namespace com.prideren.zenberix.om;

class LicTimer {
    /// <summary>
    /// These must match the codes LicSrvr writes into the same LicState field.
    /// </summary>
    private const int NOT_CONTACTED = 1;
    private const int TRYING_TO_CONTACT = 2;
    private const int CONTACTED = 3;

    internal ArrayList  PRI_oSrvrList;
    internal ArrayList  PRI_oSrvrState;
    internal License    PRI_oLicense;
    internal int        PRI_iCurSrvr;
    internal int        PRI_iCnnctCycles; // Number of times through the loop
    /// <summary>
    /// This pause is taken once more when a worker is still running after the short first check,
    /// before the loop moves to the next server.
    /// </summary>
    internal long       PRI_lReadTimeOut; 
    internal long       PRI_lCycleDelay;
    /// <summary>
    /// Holds the server names joined with "~", e.g. "a~b~c", and is used only in the failure
    /// messages.
    /// </summary>
    internal System.Text.StringBuilder  PRI_oBuf;
    
    /// <summary>
    /// Creates one LicState per server, all sharing the same License.
    /// </summary>
    internal LicTimer(ArrayList oSrvrList, License oLic, int iCnnctCycles, long lReadTimeOut, long lCycleDelay) {
        this.PRI_oLicense = oLic;
        this.PRI_oSrvrList = oSrvrList;
        PRI_oSrvrState = new ArrayList ();
        PRI_oBuf = new System.Text.StringBuilder();
        PRI_iCurSrvr = 0;
        PRI_iCnnctCycles = iCnnctCycles;
        PRI_lReadTimeOut = lReadTimeOut;
        PRI_lCycleDelay = lCycleDelay;
        for(int i = 0; i < oSrvrList.Count; i++) {
            PRI_oSrvrState.Add(new LicState(PRI_oLicense));
            LicInfo sri = (LicInfo)PRI_oSrvrList[i];
            PRI_oBuf.Append(sri.sSrvr);
            if(i < oSrvrList.Count-1) 
                PRI_oBuf.Append("~");
        }
    }
    public void Run() {
        LicState lics = null;
        LicInfo srvr = null;
        String monitor_srvrs = PRI_oBuf.ToString();
        bool bDone = false;
        bool cntlogged = false;
        // Call engageSrvr using a license server from the PRI_oSrvrList
        // Then wait and see whether we get some sort of response
        if(PRI_iCnnctCycles == 0) {
            // A cycle count of zero means the loop keeps retrying until some server answers.
            while (!bDone) {
                for(int i = 0; i < PRI_oSrvrList.Count && !bDone; i++) {
                    lics = (LicState)PRI_oSrvrState[i];
                    srvr = (LicInfo)PRI_oSrvrList[i];
                    bool bQueryAddr = false;
                    // engageSrvr starts a worker only for a server in NOT_CONTACTED. A server
                    // still TRYING_TO_CONTACT from an earlier pass gets no second thread, and its
                    // running worker may still succeed. engageSrvr returns true only for
                    // CONTACTED.
                    bDone = engageSrvr(lics, srvr);
                    // Gives a quick worker a chance to finish before its state is read.
                    OMMisc.OMpause((long)100);
                    int lcs = getState(lics);
                    if(lcs == CONTACTED)
                        bDone = true;
                    else {
                        if(lcs == TRYING_TO_CONTACT)
                            bQueryAddr = true;
                    }
                    // This is also true when another worker has already set License.bDone, so the
                    // pass stops early.
                    if(madeContact(bDone, PRI_oLicense)) {
                        break;
                    }
                    // A worker that is still running gets one read-timeout pause. If it is not
                    // done by then, the loop moves on and leaves that worker running.
                    if(bQueryAddr) {
                        OMMisc.OMpause((long)PRI_lReadTimeOut);
                        lcs = getState(lics);
                        if(lcs == CONTACTED)
                            bDone = true;
                        if(madeContact(bDone, PRI_oLicense)) {
                            break;
                        }
                    }
                }
                if(madeContact(bDone, PRI_oLicense))
                    break;
                if(!cntlogged) {
                    System.Console.Error.WriteLine("Failed to contact any license server in the list " + monitor_srvrs +".\nAttempts to contact a license server in this list shall continue.");
                    cntlogged = true;
                }
                lock(PRI_oLicense) {
                    PRI_oLicense.iPass++;
                }
                OMMisc.OMpause(PRI_lCycleDelay);
            }
        }
        else {
            for(int i = 0; i < PRI_iCnnctCycles; i++) {
                for(int j = 0; j < PRI_oSrvrList.Count && !bDone; j++) {
                    lics = (LicState)PRI_oSrvrState[j];
                    srvr = (LicInfo)PRI_oSrvrList[j];
                    bool bQueryAddr = false;
                    bDone = engageSrvr(lics,srvr);
                    OMMisc.OMpause((long)100);
                    int lcs = getState(lics);
                    if(lcs == CONTACTED)
                        bDone = true;
                    else {
                        if(lcs == TRYING_TO_CONTACT)
                            bQueryAddr = true;
                    }
                    if(madeContact(bDone, PRI_oLicense))
                        break;
                    if(bQueryAddr) {
                        OMMisc.OMpause(PRI_lReadTimeOut);
                        lcs = getState(lics);
                        if(lcs == CONTACTED)
                            bDone = true;
                        if(madeContact(bDone, PRI_oLicense))
                            break;
                    }
                }
                if(madeContact(bDone, PRI_oLicense))
                    break;
                // Logged only once; with 3 cycles, for example, the message announces 2 further
                // attempts.
                if(!cntlogged && PRI_iCnnctCycles == 1) {
                    System.Console.Error.WriteLine("Failed to contact any license server in the list " + monitor_srvrs +".\nAs configured, no more attempts to contact a license server in this list shall be made.");
                    cntlogged = true;
                }
                if(!cntlogged && PRI_iCnnctCycles > 1) {
                    System.Console.Error.WriteLine("Failed to contact any license server in the list " + monitor_srvrs +".\nAs configured, "
                                                         + (PRI_iCnnctCycles-1).ToString() + " further attempt(s) to contact a license server in this list shall be made.");
                    cntlogged = true;
                }
                lock(PRI_oLicense) {
                    PRI_oLicense.iPass++;
                }
                OMMisc.OMpause(PRI_lCycleDelay);
            }
        }
        // From here on this flag means the license is still not done.
        cntlogged = false;
        // Announce if we failed to contact a license server for the very last time...
        if(!bDone) {
            // Reached when the cycles run out, or after an early break because another server's
            // worker set License.bDone. Waiters are pulsed either way, so a thread in Monitor.Wait
            // on the license wakes and can re-check bDone.
            lock(PRI_oLicense) {
                if(!PRI_oLicense.bDone)
                    cntlogged = true;
                Monitor.PulseAll(PRI_oLicense);
            }
            if(cntlogged && PRI_iCnnctCycles > 1) {
                System.Console.Error.WriteLine("Failed to contact any license server in the list " + monitor_srvrs 
                                               + " after " + PRI_iCnnctCycles.ToString() + " attempts.\nAs configured, no more attempts to contact a license server in this list shall be made.");
                cntlogged = true;
            }
        }
    }
    /// <summary>
    /// Holding the LicState lock while reading the state and starting the worker keeps two callers
    /// from starting two workers for one server.
    /// </summary>
    internal virtual bool engageSrvr(LicState oState, LicInfo oInfo) {
        lock(oState) {
            int iState = oState.oState;
            if(iState == CONTACTED) {
                return true;
            }
            if(iState == NOT_CONTACTED) {
                engageLicSrvr(oInfo.sSrvr, oInfo.sMachine, oInfo.sProxy,
                oInfo.iPort, oInfo.iProxyPort, oInfo.iAddrType, oState);
                return false;
            }
            return false;
        }
    }
    internal virtual int getState(LicState oState) {
        lock(oState) {
            return oState.oState;
        }
    }
    internal virtual bool madeContact(bool bDone, License oLic) {
        if(bDone == true)
            return true;
        lock(PRI_oLicense) {
            if(PRI_oLicense.bDone == true)
                return true;
        }
        return false;
    }
    /// <summary>
    /// The state is set to TRYING_TO_CONTACT before Start, so this write cannot overwrite the
    /// worker's own later result. Background threads do not keep the process alive.
    /// </summary>
    protected internal static void engageLicSrvr(String sSrvr, String sMachine, String sProxy, int iPort, int iProxyPort, int iAddrType, LicState oSrvr) {
        Thread sri = new Thread(new LicSrvr(sSrvr, sMachine, sProxy, iPort, iProxyPort, iAddrType, oSrvr).Run);
        sri.Name = "license_server";
        oSrvr.oState = TRYING_TO_CONTACT;
        sri.IsBackground = true;
        sri.Start();
    }
}
