using System.Collections.Generic;
using System.Text;

namespace com.prideren.rapi
{
    /// <summary>
    /// IB list information.
    /// </summary>
    public class IbListInfo
    {
        public System.Collections.ObjectModel.Collection<string> Ibs
        {
            // Collection<T> wraps the list it is given rather than copying it, so Add or Remove
            // through the returned collection changes this object's list.
            get { return new System.Collections.ObjectModel.Collection<string>(PRI_oIbList); }
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public object Context
        {
            get { return PRI_oUserCtx; }
            set { PRI_oUserCtx = value; }
        }

        /// <summary>
        /// Gets or sets the RP code.
        /// </summary>
        /// <value>The RP code.</value>
        public int RpCode
        {
            get { return PRI_iRpCode; }
            set { PRI_iRpCode = value; }
        }

        public IbListInfo()
        {
            PRI_oIbList = new List<string>();
            // The list must be created first, because clearHandles calls Clear on it.
            this.clearHandles();
        }

        /// <summary>
        /// Dump the contents of the object.
        /// </summary>
        /// <param name="sb">Accepts string builder from the caller</param>
        public void Dump(StringBuilder sb)
        {
            sb.AppendFormat(" IbListInfo : \n");
            sb.AppendFormat("    Context : {0}\n", this.PRI_oUserCtx);
            sb.AppendFormat("    Rp Code : {0}\n", this.PRI_iRpCode); 
            foreach (var ib in PRI_oIbList)
	        {
                sb.AppendFormat("            : {0}\n", ib);
	        }
        }

        /// <summary>
        /// Resets to an empty list, a zero code and a null context, reusing the same list instance.
        /// </summary>
        internal void clearHandles()
        {
            PRI_oIbList.Clear();
            PRI_iRpCode = 0;
            PRI_oUserCtx = null;
        }

        private List<string> PRI_oIbList;
        private int          PRI_iRpCode;
        private object       PRI_oUserCtx;
    }
}
