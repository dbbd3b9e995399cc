/*
 * Pairs a required string key with an optional user context object. Both constructors reject a
 * null or empty key by throwing the error built by OMErrors.OMcreate with code 6. The display
 * method writes the pair as "key : context" on one line.
 */
using com.prideren.zenberix.om;
using System.Text;

namespace com.prideren.rapi
{
  class OrderNumContext
  {
    protected internal string  PRO_sKey;
    protected internal object  PRO_oUserCtx;
    protected internal OrderNumContext(string sKey)
    {
      if (sKey == null || sKey.Length == 0)
      {
        throw OMErrors.OMcreate(6, this, "constructor");
      }
      PRO_sKey = sKey;
    }
    /// <summary>
    /// A null context is accepted; only the key is checked.
    /// </summary>
    protected internal OrderNumContext(string sKey, object oContext)
    {
      if (sKey == null || sKey.Length == 0)
      {
        throw OMErrors.OMcreate(6, this, "constructor");
      }
      PRO_sKey = sKey;
      PRO_oUserCtx = oContext;
    }
    protected internal void display(StringBuilder sb)
    {
      // A null context formats as an empty string, giving "key : ".
      sb.AppendFormat("{0} : {1}\n", PRO_sKey, PRO_oUserCtx);
    }
  }
}
