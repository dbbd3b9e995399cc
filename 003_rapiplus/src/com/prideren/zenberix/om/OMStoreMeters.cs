namespace com.prideren.zenberix.om
{
    /// <summary>This class provides meter collection facilities for stores.
/// </summary>
/// <version>    V7.7
/// </version>
    internal class OMStoreMeters:OMMeters
{
	/// <summary>Create a new meter object with the default values.
	/// Invocation of the operations on this object after construction will
	/// be equivalent to the invocation of the operations of a
	/// <i>OMStore</i> object on a non-existent store.
	/// </summary>
	/// <seealso cref="OMStore">
	/// </seealso>
	public OMStoreMeters():base()
        {
        // This runs after the base constructor. A subclass override of this virtual method runs
        // before the subclass's own constructor body.
        initOMStoreMeters();
        }
	
	/// <summary>Increments the number of stores recorded by the meters.
	/// </summary>
	public virtual void  OMincStores()
        {
        // These counters are not synchronized. OMStore updates them only while holding its own
        // lock.
        PRO_lStores++;
        }
	
	/// <summary>Increments the number of fetches recorded by the meters.
	/// </summary>
	public virtual void  OMincFetches()
        {
        PRO_lFetches++;
        }
	
	/// <summary>Return the number of stores recorded by the meters.
	/// </summary>
	public virtual long OMgetStores()
        {
        return PRO_lStores;
        }
	
	/// <summary>Returns the number of fetches recorded by the meters.
	/// </summary>
	public virtual long OMgetFetches()
        {
        return PRO_lFetches;
        }
	
	/// <summary>Reinitialize measures.
	/// Invoking this operation is equivalent to invoking the operations of
	/// a newly constructed <i>OMStoreMeters</i> object.
	/// </summary>
	public override void  OMreset()
        {
        // The store counters are cleared first, and then the base meters are reset as well.
        PRO_lStores = 0;
        PRO_lFetches = 0;
        
        base.OMreset();
        }
	
	
	/// <summary>Initialize the measures.
	/// Private subroutine of the constructor.
	/// Initializes OMStoreMeters.PRO_lStores, OMStoreMeters.PRO_lFetches.
	/// </summary>
	protected internal virtual void  initOMStoreMeters()
        {
        PRO_lStores = 0;
        PRO_lFetches = 0;
        }

    #region fields
			/// <summary>current count of the number of stores
	/// </summary> 
        protected internal long PRO_lStores;
	
	/// <summary>current count of the number of fetches
	/// </summary>
	protected internal long PRO_lFetches;

    #endregion fields
    }
}
