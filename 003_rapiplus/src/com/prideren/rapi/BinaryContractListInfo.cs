/*
 * Holds the result of a binary contract listing: exchanges, products, contract types, period
 * codes, expirations and the matching instruments, plus a response code and a caller context. The
 * lists are filled inside the assembly and exposed publicly only as read-only views. Dump prints
 * the levels from exchange down to instruments, and clearHandles empties everything so the object
 * can be reused.
 */
namespace com.prideren.rapi
{
using System.Collections.Generic;

// ========================================================================= //
public class BinaryContractListInfo
{
   /// <summary>
   /// Internal so the assembly can add to the lists directly; callers outside see them only through
   /// the read-only properties below.
   /// </summary>
   internal List<string> PRO_oExchangeList;
   internal List<string> PRO_oProductList;
   internal List<string> PRO_oTypeList;
   internal List<string> PRO_oPeriodList;
   internal List<string> PRO_oExpirationList;
   internal List<RefDataInfo> PRO_oRefDataList;

   int PRI_iRpCode;

   object PRI_oUserCtx;

   /// <summary>
   /// AsReadOnly wraps the live list rather than copying it, so a view taken earlier shows later
   /// additions and clearHandles.
   /// </summary>
   public System.Collections.ObjectModel.ReadOnlyCollection<string> Exchanges
   {
      get { return PRO_oExchangeList.AsReadOnly(); }
   }
   
   public System.Collections.ObjectModel.ReadOnlyCollection<string> Products
   {
      get { return PRO_oProductList.AsReadOnly(); }
   }
   
   public System.Collections.ObjectModel.ReadOnlyCollection<string> Types
   {
      get { return PRO_oTypeList.AsReadOnly(); }
   }
   
   public System.Collections.ObjectModel.ReadOnlyCollection<string> Periods
   {
      get { return PRO_oPeriodList.AsReadOnly(); }
   }

   public System.Collections.ObjectModel.ReadOnlyCollection<string> ExpirationTimes
   {
      get { return PRO_oExpirationList.AsReadOnly(); }
   }

   public System.Collections.ObjectModel.ReadOnlyCollection<RefDataInfo>
      Instruments
   {
      get { return PRO_oRefDataList.AsReadOnly(); }
   }

   public int RpCode
   {
      get { return PRI_iRpCode; }
      set { PRI_iRpCode = value; }
   }

   public object Context
   {
      get { return PRI_oUserCtx; }
      set { PRI_oUserCtx = value; }
   }
   
   public BinaryContractListInfo()
   {
      PRO_oExchangeList = new List<string>();
      PRO_oProductList = new List<string>();
      PRO_oTypeList = new List<string>();
      PRO_oPeriodList = new List<string>();
      PRO_oExpirationList = new List<string>();
      PRO_oRefDataList = new List<RefDataInfo>();
   }

   public void Dump( System.Text.StringBuilder sb )
   {
      sb.AppendFormat( " BinaryContractListInfo : \n" );
      sb.AppendFormat( "                Context : {0}\n", PRI_oUserCtx );
      sb.AppendFormat( "                Rp Code : {0}\n", PRI_iRpCode );

      // Each level prints a count and every entry when the next level is empty or this level has
      // more than one entry; otherwise it prints only its single value. For example, one exchange
      // with two products prints "Exchange : (X)", then "Products : (2)" and both names.
      if (PRO_oExchangeList.Count > 0)
      {
         if (PRO_oProductList.Count == 0 || PRO_oExchangeList.Count > 1)
         {
            sb.AppendFormat("              Exchanges : ({0})\n", PRO_oExchangeList.Count);
            foreach (string s in PRO_oExchangeList)
            {
               sb.AppendFormat("                        : {0}\n", s);
            }
         }
         else
         {
            sb.AppendFormat("               Exchange : ({0})\n", PRO_oExchangeList[0]);
         }
      }

      if (PRO_oProductList.Count > 0)
      {
         if (PRO_oTypeList.Count == 0 || PRO_oProductList.Count > 1)
         {
            sb.AppendFormat("               Products : ({0})\n", PRO_oProductList.Count);
            foreach (string s in PRO_oProductList)
            {
               sb.AppendFormat("                        : {0}\n", s);
            }
         }
         else
         {
            sb.AppendFormat("                Product : ({0})\n", PRO_oProductList[0]);
         }
      }

      if (PRO_oTypeList.Count > 0)
      {
         if (PRO_oPeriodList.Count == 0 || PRO_oTypeList.Count > 1)
         {
            sb.AppendFormat("  Binary Contract Types : ({0})\n", PRO_oTypeList.Count);
            foreach (string s in PRO_oTypeList)
            {
               sb.AppendFormat("                        : {0}\n", s);
            }
         }
         else
         {
            sb.AppendFormat("   Binary Contract Type : ({0})\n", PRO_oTypeList[0]);
         }
      }

      if (PRO_oPeriodList.Count > 0)
      {
         if (PRO_oExpirationList.Count == 0 || PRO_oPeriodList.Count > 1)
         {
            sb.AppendFormat("           Period Codes : ({0})\n", PRO_oPeriodList.Count);
            foreach (string s in PRO_oPeriodList)
            {
               sb.AppendFormat("                        : {0}\n", s);
            }
         }
         else
         {
            sb.AppendFormat("            Period Code : ({0})\n", PRO_oPeriodList[0]);
         }
      }

      if (PRO_oExpirationList.Count > 0)
      {
         if (PRO_oRefDataList.Count == 0 || PRO_oExpirationList.Count > 1)
         {
            sb.AppendFormat("            Expirations : ({0})\n", PRO_oExpirationList.Count);
            foreach (string s in PRO_oExpirationList)
            {
               sb.AppendFormat("                        : {0}\n", s);
            }
         }
         else
         {
            sb.AppendFormat("             Expiration : ({0})\n", PRO_oExpirationList[0]);
         }
      }

      // Instruments are always listed in full, each through its own Dump.
      if (PRO_oRefDataList.Count > 0)
      {
         sb.AppendFormat("            RefDataInfo : ({0})\n", PRO_oRefDataList.Count);
         foreach (RefDataInfo refData in PRO_oRefDataList)
         {
            refData.Dump(sb);
         }
      }
   }

   /// <summary>
   /// Also resets the response code and drops the caller context, not just the lists.
   /// </summary>
   internal void clearHandles()
   {
      PRO_oExchangeList.Clear();
      PRO_oProductList.Clear();
      PRO_oTypeList.Clear();
      PRO_oPeriodList.Clear();
      PRO_oExpirationList.Clear();
      PRO_oRefDataList.Clear();
      PRI_iRpCode = 0;
      PRI_oUserCtx = null;
   }
}
}
