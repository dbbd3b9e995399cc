/*
 * Tracks a device's state code plus enabled and locked flags, each read or written under a monitor
 * on the instance. OMlock and OMunlock pair calls on a rendezvous object, and OMunlock returns
 * true only after a successful OMlock.
 */
namespace com.prideren.zenberix.om {
internal class OMStatus : OMPrimal{
    public const int DEVICE_CLOSED=2;
    public const int DEVICE_OPEN_IN_PROGRESS=3;
    public const int DEVICE_FINISH_OPEN_IN_PROGRESS=4;
    public const int DEVICE_OPEN=5;
    public const int DEVICE_START_CLOSE_IN_PROGRESS=6;
    public const int DEVICE_CLOSE_IN_PROGRESS=7;
    public const int DEVICE_STATE_ANY=8;
    /// <summary>
    /// The VALID_ names are aliases for four device states above, not new values.
    /// </summary>
    public const int VALID_CLOSED=DEVICE_CLOSED, VALID_OPENING=DEVICE_OPEN_IN_PROGRESS, VALID_OPENED=DEVICE_OPEN, VALID_CLOSING=DEVICE_CLOSE_IN_PROGRESS;
    public const int IO=1001, BAD_ARGUMENT=6, BAD_ARG_ENC=6, BAD_INDEX=6, NOT_FOUND=7, ALREADY_EXIST=8, SECURITY=1003, BAD_MSG_RECV=1005;
    private OMRendezvous PRI_oBlock;
    private bool PRI_bEnabled;
    private bool PRI_bLocked;
    private int PRI_iState;
    public OMStatus() {
        PRI_bLocked=false;
        PRI_bEnabled=false;
        // 2 is DEVICE_CLOSED, so a new status starts closed, disabled and unlocked.
        PRI_iState=2;
        PRI_oBlock=new OMRendezvous();
    }
    public virtual int OMgetState() {
        lock (this) {
            return PRI_iState;
        }
    }
    public virtual void OMsetState(int iState) {
        lock (this) {
            PRI_iState=iState;
        }
    }
    public virtual bool OMlock() {
        // Runs before the monitor is taken, so it happens even when the lock attempt fails.
        PRI_oBlock.OMsignal(0,0,false);
        lock (this) {
            // A repeated OMlock without OMunlock returns false instead of blocking.
            if (PRI_bLocked) {
                return false;
            }
            PRI_oBlock.OMset(-1);
            PRI_bLocked=true;
            return true;
        }
    }
    public virtual bool OMunlock() {
        lock (this) {
            if (!PRI_bLocked) {
                return false;
            }
            // Reached only while locked, pairing with OMset(-1) in OMlock.
            PRI_oBlock.OMsignal(-1,1,true);
            PRI_bLocked=false;
            return true;
        }
    }
    public virtual bool OMisEnabled() {
        lock (this) {
            return PRI_bEnabled;
        }
    }
    public virtual void OMsetEnable() {
        lock (this) {
            PRI_bEnabled=true;
        }
    }
    public virtual void OMsetDisable() {
        lock (this) {
            PRI_bEnabled=false;
        }
    }
}
}
