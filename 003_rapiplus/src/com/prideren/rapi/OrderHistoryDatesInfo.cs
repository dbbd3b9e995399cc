using System;
using com.prideren.zenberix.om;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace com.prideren.rapi
{
  public class OrderHistoryDatesInfo
  {
    private List<string>      PRI_oDateList;
    int                       PRI_iRpCode;
    object                    PRI_oUserCtx;
    /**
      * A list of dates in YYYYMMDD format for which one
      * may have order history.
      */
    public Collection<string> Dates
    {
      // Each read wraps the live list in a new Collection, which is a view and not a copy. Edits
      // made through it reach the internal list, and later list changes show through it.
      get { return new Collection<string>(PRI_oDateList); }
    }
    /**
      * The user specified context, if any, that was passed as part of
      * the call to OMserver.getOrderHistoryDates. 
      */
    public object Context
    {
      set { PRI_oUserCtx = value; }
      get { return PRI_oUserCtx; }
    }
    /**
      * The overal success/fail indicator for the request in the form of an
      * integer code. Note that there may have also been 1 or more errors
      * encountered if the code says "failed".
      */
    public int  RpCode
    {
      get { return PRI_iRpCode; }
      set { PRI_iRpCode = value; }
    }
    public OrderHistoryDatesInfo()
    {
      PRI_oDateList = new List<string>();
      clearHandles();
    }
    public void Dump(StringBuilder sb)
    {
      sb.AppendFormat(" OrderHistoryDatesInfo : {0} dates\n",
        Utils.FormatInt(Dates.Count));
      sb.AppendFormat("               Context : {0}\n", Context);
      sb.AppendFormat("               Rp Code : {0}\n", RpCode);
      foreach (string
            sDate
           in PRI_oDateList)
      {
        sb.AppendFormat("                       : {0}\n", sDate);
      }
    }
    /// <summary>
    /// Resets to the empty state with no dates, code 0 and no context. The list object is kept, so
    /// it must already exist, as the constructor ensures.
    /// </summary>
    internal void clearHandles()
    {
      PRI_oDateList.Clear();
      PRI_iRpCode = 0;
      PRI_oUserCtx = null;
    }
  }
}
