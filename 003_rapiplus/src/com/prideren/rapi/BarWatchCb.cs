/*
 * Turns each incoming bar message into a BarInfo and passes it to the engine's bar callback, with
 * BarWatchCtx as the state kept for one watch. A BarWatchCtx holds the price reference data, the
 * user context and its own copies of a field list and a data list, and writes them into publish or
 * unpublish messages. protectedNotify expects its context argument to be such a BarWatchCtx.
 */
using com.prideren.zenberix.om;
using com.prideren.zenberix.ose;

namespace com.prideren.rapi
{
    // Bar watch cb owner
    internal class BarWatchCb : BaseWatchCb
    {
        public BarWatchCb(BaseConn oConn) : base(oConn)
        {
        }

        /// <summary>
        /// A non-null context of any type other than BarWatchCtx makes the cast below throw
        /// InvalidCastException.
        /// </summary>
        protected internal override void protectedNotify(OMNM oNM, int iType, WatchInfo oWatch, object oContext)
        {
            // Without a context there is no price reference data or user context to use, so the
            // notification is dropped and no callback runs.
            if (oContext == null)  return;

            BarWatchCtx oCtx = (BarWatchCtx)oContext;

            // The user context is attached to the BarInfo so the callback receives the same object
            // that was given when the watch context was built.
            BarInfo oBarInfo = new BarInfo(oNM, oCtx.Prd);
            oBarInfo.Context = oCtx.UserCtx;

            PRO_oEngine.invokeBarCb(oBarInfo);
            return;
        }

    } // class BarWatchCb

    // Bar Watch context
    internal class BarWatchCtx
    {
        /// <summary>
        /// Rq and Watch are not set by the constructor; they remain null until they are assigned
        /// through their properties.
        /// </summary>
        private PriceRefData PRI_oPrd       = null;
        private object PRI_oUserCtx         = null;
        private WatchInfo PRI_oWatch        = null;
        private OMRequest PRI_oRq           = null;
        private int [] PRI_aiFldArray       = null;
        private string [] PRI_asDataArray   = null;
        private string PRI_sPublishRq       = null;
        private string PRI_sUnpublishRq     = null;

        public PriceRefData Prd
        {
            get { return PRI_oPrd; } set { PRI_oPrd = value; }
        }
        public string PublishRq
        {
            get { return PRI_sPublishRq; } set { PRI_sPublishRq = value; }
        }
        public string UnpublishRq
        {
            get { return PRI_sUnpublishRq; } set { PRI_sUnpublishRq = value; }
        }
        public OMRequest Rq
        {
            get { return PRI_oRq; } set { PRI_oRq = value; }
        }
        public WatchInfo Watch
        {
            get { return PRI_oWatch; } set { PRI_oWatch = value; }
        }
        public object UserCtx
        {
            get { return PRI_oUserCtx; } set { PRI_oUserCtx = value; }
        }
 
        /// <summary>
        /// Both arrays are copied element by element, so later changes to the caller's arrays do
        /// not alter the messages built here; passing a null array throws.
        /// </summary>
        protected internal BarWatchCtx(PriceRefData oPrd, int [] aiFldArray, string [] asDataArray, string sPubRq, string sUnpubRq, object oUserCtx)
        {
            PRI_oPrd        = oPrd;
            PRI_oUserCtx    = oUserCtx;

            PRI_aiFldArray = new int[aiFldArray.Length];
            for (int i=0; i<aiFldArray.Length; i++)
            {
                PRI_aiFldArray[i] = aiFldArray[i];
            }

            PRI_asDataArray = new string[asDataArray.Length];
            for (int i=0; i<asDataArray.Length; i++)
            {
                PRI_asDataArray[i] = asDataArray[i];
            }

            PRI_sPublishRq = sPubRq;
            PRI_sUnpublishRq = sUnpubRq;
        }

        /// <summary>
        /// The publish string goes under field id 0 first, then each field id is paired with the
        /// data at the same index, so fields {10, 20} with data {"a", "b"} add (0, publish), (10,
        /// "a") and (20, "b"). The data list must be at least as long as the field list.
        /// </summary>
        public void preparePubRq(OMNM oNM)
        {
            oNM.OMaddData(0, PRI_sPublishRq);

            for (int i=0; i<PRI_aiFldArray.Length; i++)
            {
                oNM.OMaddData(PRI_aiFldArray[i], PRI_asDataArray[i]);
            }
        }

        /// <summary>
        /// Builds the same field and data pairs as preparePubRq; the only difference is the
        /// unpublish string placed under field 0.
        /// </summary>
        public void prepareUnpubRq(OMNM oNM)
        {
            oNM.OMaddData(0, PRI_sUnpublishRq);

            for (int i=0; i<PRI_aiFldArray.Length; i++)
            {
                oNM.OMaddData(PRI_aiFldArray[i], PRI_asDataArray[i]);
            }
        }
    } // class BarWatchCtx
}
