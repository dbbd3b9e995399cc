/*
 * Stores a book-rebuild request's exchange, symbol and caller context so that redo can send the
 * same request again through the stored connection's engine.
 */
namespace com.prideren.rapi {
/// Internal use only.
class RebuildBookRqCtx : BaseRqCtx {

    private BaseConn PRI_oConn;
    private string PRI_sExch;
    private string PRI_sSym;
    private object PRI_oUserCtx;

    public RebuildBookRqCtx(
        BaseConn oConn,
        string sExch,
        string sSym,
        object oContext
    ) {
        PRI_oConn = oConn;
        PRI_sExch = sExch;
        PRI_sSym = sSym;
        PRI_oUserCtx = oContext;
    }
    /// <summary>
    /// The Engine is read from the connection when redo runs, not when this object is built.
    /// </summary>
    protected internal override void redo() {
        PRI_oConn.Engine.rebuildBook(PRI_sExch, PRI_sSym, PRI_oUserCtx);
    }}
}
